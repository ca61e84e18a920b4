/*
 * Forwards a window name to the step context's OpenWindow, through matching StringAttr and
 * FixedStringAttr overloads. Each overload first records "TIRGWOP" as the function name in the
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

public class TIRGWOP {

    public static void Execute(
        System.Object rp1,
        IRuntimePStepContext rp2,
        GlobData globdata,
        StringAttr window) {
         
        globdata.GetErrorData().SetFunctionName("TIRGWOP");

        // Testing for null before calling Get keeps a missing attribute from throwing; OpenWindow
        // receives null instead.
        if (window == null) {
            rp2.OpenWindow(null);
        } else {
            rp2.OpenWindow(window.Get());
        }
    }

    public static void Execute(
        System.Object rp1,
        IRuntimePStepContext rp2,
        GlobData globdata,
        FixedStringAttr window) {

        globdata.GetErrorData().SetFunctionName("TIRGWOP");
         
        if (window == null) {
            rp2.OpenWindow(null);
        } else {
            rp2.OpenWindow(window.Get());
        }
    }
}	
}
