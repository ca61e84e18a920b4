/*
 * Unpacks a yyyymmdd integer into a DateTime. When the input is 0, the value GetNullDate returns
 * for the logical name is used instead.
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

public class TIRVW2D
{

    public static DateTime Execute(
         Object rp1,
        IRuntimePStepContext pstepContext,
        GlobData globdata,
        String          logicalName,
        int             data) {

        if (data == 0) {
            data = globdata.GetDBMSData().GetDBMSManager().GetNullDate(pstepContext, logicalName);
        }

        // For 12340506: year 1234, month (12340506 - 12340000) / 100 = 5, day 6. An impossible
        // month or day makes the DateTime constructor throw.
        int year = data / 10000;
        int month = (data - (year * 10000)) / 100;
        int day = data - (year * 10000) - (month * 100);

        return new DateTime(year, month, day);
    }
}	
}
