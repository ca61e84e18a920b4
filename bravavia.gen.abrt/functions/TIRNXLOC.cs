/*
 * Hands a location name to the step context's SetNextLocation, through overloads for StringAttr
 * and FixedStringAttr. Both overloads record "TIRNXLOC" as the function name in the error data
 * before making the call.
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

public class TIRNXLOC {

    public static void Execute(
        System.Object rp1,
        IRuntimePStepContext rp2,
        GlobData globdata,
        StringAttr nextLocation) {

        globdata.GetErrorData().SetFunctionName("TIRNXLOC");
        
        // A null attribute becomes a null argument rather than a NullReferenceException from
        // calling Get on it.
        if (nextLocation == null) {
            rp2.SetNextLocation(null);
        } else {
            rp2.SetNextLocation(nextLocation.Get());
        }
    }

    public static void Execute(
        System.Object rp1,
        IRuntimePStepContext rp2,
        GlobData globdata,
        FixedStringAttr nextLocation) {

        globdata.GetErrorData().SetFunctionName("TIRNXLOC");
        
        if (nextLocation == null) {
            rp2.SetNextLocation(null);
        } else {
            rp2.SetNextLocation(nextLocation.Get());
        }
    }
}
}
