/*
 * Runs TIRFTRIM with the same arguments and then overwrites the recorded function name with
 * "TIRFTRDB". The name must be set after the call, because TIRFTRIM sets its own first.
 */
using bravavia.gen.abrt.exits;
using System;
using bravavia.gen.vwrt;
using bravavia.gen.vwrt.types;
using bravavia.gen.vwrt.services;
using bravavia.gen.vwres;


namespace bravavia.gen.abrt.functions
{
  public class TIRFTRDB
  {
    public static void Execute(System.Object rp1, IRuntimePStepContext rp2, GlobData globdata, String inStr, StringAttr outStr)
    {
      TIRFTRIM.Execute(rp1, rp2, globdata, inStr, outStr);
      globdata.GetErrorData().SetFunctionName("TIRFTRDB");
    }
  }
}
