/*
 * Upper-cases a string through UpperCaseExit.UpperCase from the common exits. The casing rules are
 * whatever that exit applies. A null input or output records error 130 and sets the output to ""
 * when it exists.
 */
using bravavia.gen.abrt.exits;
using System;
using bravavia.gen.vwrt;
using bravavia.gen.vwrt.types;
using bravavia.gen.vwrt.services;
using bravavia.gen.exits.common;
using bravavia.gen.vwres;


namespace bravavia.gen.abrt.functions
{

  public class TIRFUPPR
  {
    public static void Execute(System.Object rp1, IRuntimePStepContext rp2, GlobData globdata, String inStr, StringAttr outStr)
    {
      globdata.GetErrorData().SetFunctionName("TIRFUPPR");
      if (outStr == null || inStr == null)
      {
        globdata.GetErrorData().SetErrorEncountered('Y');
        globdata.GetErrorData().SetLastStatus("IE");
        globdata.GetErrorData().SetErrorMessageNumber(130);
        globdata.GetErrorData().SetErrorMessage(bravavia.gen.localizationrt.MessageBundle.GetMessage("abrt", "TIRM130E", null, globdata.GetStateData().Culture));
        if (outStr != null) outStr.Set("");
      }
      else
        outStr.Set(UpperCaseExit.UpperCase(inStr));
    }
  }
}
