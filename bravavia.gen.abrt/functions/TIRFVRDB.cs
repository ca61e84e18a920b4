/*
 * Runs TIRFVRFY with the same arguments and then overwrites the recorded function name with
 * "TIRFVRDB". The name must be set after the call, because TIRFVRFY sets its own first.
 */
using bravavia.gen.abrt.exits;
using System;
using bravavia.gen.vwrt;
using bravavia.gen.vwrt.types;
using bravavia.gen.vwrt.services;
using bravavia.gen.vwres;


namespace bravavia.gen.abrt.functions
{
  public class TIRFVRDB
  {
    public static void Execute(System.Object rp1, IRuntimePStepContext rp2, GlobData globdata, String str1, String str2, ShortAttr outIndex)
    {
      TIRFVRFY.Execute(rp1, rp2, globdata, str1, str2, outIndex);
      globdata.GetErrorData().SetFunctionName("TIRFVRDB");
    }
  }
}
