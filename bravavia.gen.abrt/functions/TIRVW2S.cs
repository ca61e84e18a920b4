/*
 * Parses a 20-digit timestamp string into a DateTime using invariant culture. Null input, input of
 * the wrong length, and either of two all-zero forms are replaced by GetNullTimestamp's value for
 * the logical name.
 */
namespace bravavia.gen.abrt.functions
{
using System;
using System.Globalization;
using bravavia.gen.abrt.dispatch;
using bravavia.gen.exits.common;
using bravavia.gen.localizationrt;
using bravavia.gen.vwrt;
using bravavia.gen.vwrt.types;
using bravavia.gen.vwrt.services;
using bravavia.gen.vwrt.exit;
using bravavia.gen.vwrt.functions;

public class TIRVW2S
{

    public static DateTime Execute(
         Object rp1,
         IRuntimePStepContext pstepContext,
         GlobData globdata,
         String          logicalName,
         String data) {

        // Any other 20-character string that does not fit the digit layout still reaches
        // ParseExact and throws a FormatException.
        if(data==null || data.Length!=20 || data.Equals("00010101000000000000") || data.Equals("00000000000000000000")){
            data = globdata.GetDBMSData().GetDBMSManager().GetNullTimestamp(pstepContext, logicalName);
        }
        return DateTime.ParseExact(data, "yyyyMMddHHmmssffffff", DateTimeFormatInfo.InvariantInfo); 
    }
	
}
}
