/*
 * Forwards a command name to the step context's UnmarkCommand, with StringAttr and FixedStringAttr
 * overloads that behave the same. Before the call, each overload records "TIRGCUM" as the function
 * name in the error data.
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

public class TIRGCUM {
    
    public static void Execute(
        System.Object rp1,
        IRuntimePStepContext rp2,
        GlobData globdata,
        StringAttr command) {

        globdata.GetErrorData().SetFunctionName("TIRGCUM");

        // Checking for null first avoids calling Get on a missing attribute; UnmarkCommand then
        // receives null itself.
        if (command == null) {
            rp2.UnmarkCommand(null);
        } else {
            rp2.UnmarkCommand(command.Get());
        }
    }

    public static void Execute(
        System.Object rp1,
        IRuntimePStepContext rp2,
        GlobData globdata,
        FixedStringAttr command) {
        
        globdata.GetErrorData().SetFunctionName("TIRGCUM");
        
        if (command == null) {
            rp2.UnmarkCommand(null);
        } else {
            rp2.UnmarkCommand(command.Get());
        }
    }
}
}
