/*
 * Formats a DateTime as a 20-digit timestamp string, running from the year down to microseconds,
 * using invariant culture. If the result equals the value GetNullTimestamp returns for the logical
 * name, all zeros are returned instead.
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

public class TIRS2VW
{
    private const string timestampFormatString = "yyyyMMddHHmmssffffff";

    public static String Execute(
         Object rp1,
         IRuntimePStepContext pstepContext,
         GlobData globdata,
         String          logicalName,
         DateTime data) {

        String result = data.ToString(timestampFormatString, DateTimeFormatInfo.InvariantInfo);
        // The match is on the formatted text, so it succeeds only when GetNullTimestamp returns a
        // string in the same 20-digit layout.
        if (result.Equals(globdata.GetDBMSData().GetDBMSManager().GetNullTimestamp(pstepContext, logicalName))) {
            result = "00000000000000000000";
        }
        return result;
    }
	
}
}
