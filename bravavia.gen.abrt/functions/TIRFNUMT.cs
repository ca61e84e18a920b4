/*
 * Validates an integer time in TF_HHMMSS form and copies it into a time attribute, recording any
 * error in globdata's error data. A null output records error 130 and writes nothing. An invalid
 * time records error 141 and writes 0. A valid time is written unchanged. The function name is set
 * first, so any error recorded later is tagged with it.
 */
using bravavia.gen.abrt.exits;
using System;
using bravavia.gen.vwrt;
using bravavia.gen.vwrt.types;
using bravavia.gen.vwrt.services;
using bravavia.gen.vwres;


namespace bravavia.gen.abrt.functions
{
  /// <summary>
  /// Copies an integer time into a time attribute only after it passes validation.
  /// </summary>
  public class TIRFNUMT
  {
    public static void Execute(System.Object rp1, IRuntimePStepContext rp2, GlobData globdata, int inTime, TimeAttr outTime)
    {
      globdata.GetErrorData().SetFunctionName("TIRFNUMT");
      // With no output there is nowhere to write, so only the error data changes and no temporary
      // attribute is taken.
      if (outTime == null)
      {
        globdata.GetErrorData().SetErrorEncountered('Y');
        globdata.GetErrorData().SetLastStatus("IE");
        globdata.GetErrorData().SetErrorMessageNumber(130);
        globdata.GetErrorData().SetErrorMessage(bravavia.gen.localizationrt.MessageBundle.GetMessage("abrt", "TIRM130E", null, globdata.GetStateData().Culture));
      }
      else
      {
        IntAttr theTime = IntAttr.GetInstance(inTime);
        // An invalid time sets error 141 and writes 0; a valid time is copied through unchanged.
        if (!TIRDAT2.ValidateTime(theTime, TIRDAT2.TF_HHMMSS, null))
        {
          globdata.GetErrorData().SetErrorEncountered('Y');
          globdata.GetErrorData().SetLastStatus("IE");
          globdata.GetErrorData().SetErrorMessageNumber(141);
          globdata.GetErrorData().SetErrorMessage(bravavia.gen.localizationrt.MessageBundle.GetMessage("abrt", "TIRM141E", null, globdata.GetStateData().Culture));
          theTime.FreeInstance();
          outTime.Set(0);
        }
        else
        {
          // The temporary attribute is released on both branches once validation has used it.
          theTime.FreeInstance();
          outTime.Set(inTime);
        }
      }
    }
  }
}
