/*
 * Runs TIRFSSTR with the same arguments, then overwrites the function name that TIRFSSTR recorded
 * with "TIRFSSDB".
 */
using bravavia.gen.abrt.exits;
using System;
using bravavia.gen.vwrt;
using bravavia.gen.vwrt.types;
using bravavia.gen.vwrt.services;
using bravavia.gen.vwres;


namespace bravavia.gen.abrt.functions
{
  public class TIRFSSDB
  {
    public static void Execute(System.Object rp1, IRuntimePStepContext rp2, GlobData globdata, String str1, char startMissing, short start, char lengthMissing, short length, StringAttr outStr)
    {
      TIRFSSTR.Execute(rp1, rp2, globdata, str1, startMissing, start, lengthMissing, length, outStr);
      // This must follow the call, because TIRFSSTR sets its own name first.
      globdata.GetErrorData().SetFunctionName("TIRFSSDB");
    }
  }
}
