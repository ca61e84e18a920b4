/*
 * Builds a DateTime whose time of day comes from an hhmmss integer and whose date always comes
 * from GetNullDate for the logical name. A zero time is first replaced by GetNullTime's value.
 */
namespace bravavia.gen.abrt.functions
{
using System;
using bravavia.gen.abrt.dispatch;
using bravavia.gen.exits.common;
using bravavia.gen.localizationrt;
using bravavia.gen.vwrt;
using bravavia.gen.vwrt.types;
using bravavia.gen.vwrt.services;
using bravavia.gen.vwrt.exit;
using bravavia.gen.vwrt.functions;

public class TIRVW2T
{

    public static DateTime Execute(
         Object rp1,
         IRuntimePStepContext pstepContext,
         GlobData globdata,
         String          logicalName,
         int             data) {

        if (data == 0) {
            data = globdata.GetDBMSData().GetDBMSManager().GetNullTime(pstepContext, logicalName);
        }

        // The input never supplies the date. It is unpacked from the yyyymmdd null date the same
        // way TIRVW2D does.
        int nullDattim  = globdata.GetDBMSData().GetDBMSManager().GetNullDate(pstepContext, logicalName);

        int year = nullDattim / 10000;
        int month = (nullDattim - (year * 10000)) / 100;
        int day = nullDattim - (year * 10000) - (month * 100);
        // For 93005: hour 9, minute (93005 - 90000) / 100 = 30, second 5. Out-of-range parts make
        // the DateTime constructor throw.
        int hour = data / 10000;
        int minute = (data - (hour * 10000)) / 100;
        int second = data - (hour * 10000) - (minute * 100);

        return new DateTime(year, month, day, hour, minute, second);
        
    }
	
}	
}
