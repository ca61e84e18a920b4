/*
 * Packs the hour, minute and second of a DateTime into one integer. Date and fractional seconds
 * are discarded. The null-time check compares against GetNullTime for the logical name.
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

public class TIRT2VW {

    // Returns a single (packed) 6 digit integer (hhmmss), or 0 for the null time.
    public static int Execute(
        Object rp1,
        IRuntimePStepContext pstepContext,
        GlobData globdata,
        String logicalName,
        DateTime data) {

        int time = 0;
        // For 14:05:09 this gives 14*10000 + 5*100 + 9 = 140509.
        time= data.Hour * 10000 + data.Minute * 100 + data.Second;
        
        if (globdata.GetDBMSData().GetDBMSManager().
             GetNullTime(pstepContext, logicalName) == time) {
            return 0;
        } 
        return time;
    }
    
}	
}
