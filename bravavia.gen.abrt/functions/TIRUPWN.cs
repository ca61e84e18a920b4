/*
 * Records "TIRUPWN" as the function name in the error data, then asks the step context to refresh
 * its window. No argument besides the global data and the context is read.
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

public class TIRUPWN {
	
    public static void Execute(
        Object rp1,
        IRuntimePStepContext rp2,
        GlobData globdata) {        
        
        globdata.GetErrorData().SetFunctionName("TIRUPWN");
        
        rp2.RefreshWindow();
    }
}
}
