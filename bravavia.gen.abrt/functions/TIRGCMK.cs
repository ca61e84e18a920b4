/*
 * Forwards a command name to the step context's MarkCommand, with one overload for StringAttr and
 * one for FixedStringAttr input. Each overload first records "TIRGCMK" as the function name in the
 * error data.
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

public class TIRGCMK {

    public static void Execute(
        System.Object rp1,
        IRuntimePStepContext rp2,
        GlobData globdata,
        StringAttr command) {

        globdata.GetErrorData().SetFunctionName("TIRGCMK");

        // A missing attribute reaches MarkCommand as null rather than being dereferenced, so no
        // NullReferenceException is raised here.
        if (command == null) {
            rp2.MarkCommand(null);
        } else {
            rp2.MarkCommand(command.Get());
        }
    }

    public static void Execute(
        System.Object rp1,
        IRuntimePStepContext rp2,
        GlobData globdata,
        FixedStringAttr command) {

        globdata.GetErrorData().SetFunctionName("TIRGCMK");

        if (command == null) {
            rp2.MarkCommand(null);
        } else {
            rp2.MarkCommand(command.Get());
        }
    }
}
}
