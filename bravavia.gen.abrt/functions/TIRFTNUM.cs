/*
 * Copies an integer time into an IntAttr unchanged. There is no validation, unlike the date check
 * in TIRFNUMD. A null output records error 130, and nothing is written.
 */
using bravavia.gen.abrt.exits;
using System;
using bravavia.gen.vwrt;
using bravavia.gen.vwrt.types;
using bravavia.gen.vwrt.services;
using bravavia.gen.vwres;


namespace bravavia.gen.abrt.functions
{
  public class TIRFTNUM
  {
    public static void Execute(System.Object rp1, IRuntimePStepContext rp2, GlobData globdata, int inTime, IntAttr outTime)
    {
      globdata.GetErrorData().SetFunctionName("TIRFTNUM");
      if (outTime == null)
      {
        globdata.GetErrorData().SetErrorEncountered('Y');
        globdata.GetErrorData().SetLastStatus("IE");
        globdata.GetErrorData().SetErrorMessageNumber(130);
        globdata.GetErrorData().SetErrorMessage(bravavia.gen.localizationrt.MessageBundle.GetMessage("abrt", "TIRM130E", null, globdata.GetStateData().Culture));
      }
      else
        outTime.Set(inTime);
    }
  }
}
