/*
 * Forwards a command name to the step context's EnableCommand. One overload takes a StringAttr and
 * the other a FixedStringAttr. Both first record "TIRGCEN" as the function name in the error data,
 * then pass on either null or the attribute's string value.
 */
namespace bravavia.gen.abrt.functions
{
using System;
using System.Net.Sockets;
using bravavia.gen.abrt.dispatch;
using bravavia.gen.exits.common;
using bravavia.gen.localizationrt;
using bravavia.gen.vwrt;
using bravavia.gen.vwrt.types;
using bravavia.gen.vwrt.services;
using bravavia.gen.vwrt.exit;
using bravavia.gen.vwrt.functions;

public class TIRGCEN {
    public static void Execute(
        System.Object rp1,
        IRuntimePStepContext rp2,
        GlobData globdata,
        StringAttr command) {
        
        globdata.GetErrorData().SetFunctionName("TIRGCEN");
        
        // A null attribute is passed on as null instead of calling Get on it, which would throw a
        // NullReferenceException.
        if (command == null) {
            rp2.EnableCommand(null);
        } else {
            rp2.EnableCommand(command.Get());
        }
    }
    
    public static void Execute(
        System.Object rp1,
        IRuntimePStepContext rp2,
        GlobData globdata,
        FixedStringAttr command) {
        
        globdata.GetErrorData().SetFunctionName("TIRGCEN");
        
        if (command == null) {
            rp2.EnableCommand(null);
        } else {
            rp2.EnableCommand(command.Get());
        }
    }
}
}
