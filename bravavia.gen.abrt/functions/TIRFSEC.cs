/*
 * Validates an integer time and writes its seconds field into a short, recording errors in
 * globdata. A null output records error 130 only. A time that fails TF_HHMMSS validation records
 * error 141 and writes 0, and so do extracted seconds outside 0 to 59. On success the seconds come
 * from TIRDAT2.GetTimeSecondValue, using the same TF_HHMMSS format as the validation.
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
  /// Extracts the seconds from an integer time, returning 0 on any failure.
  /// </summary>
  public class TIRFSEC
  {
    public static void Execute(System.Object rp1, IRuntimePStepContext rp2, GlobData globdata, int inTime, ShortAttr outSecond)
    {
      globdata.GetErrorData().SetFunctionName("TIRFSEC");
      // A null output is checked before any TIRDAT2 call, so no temporary attribute is taken in
      // that case.
      if (outSecond == null)
      {
        globdata.GetErrorData().SetErrorEncountered('Y');
        globdata.GetErrorData().SetLastStatus("IE");
        globdata.GetErrorData().SetErrorMessageNumber(130);
        globdata.GetErrorData().SetErrorMessage(bravavia.gen.localizationrt.MessageBundle.GetMessage("abrt", "TIRM130E", null, globdata.GetStateData().Culture));
      }
      else
      {
        IntAttr theTime = IntAttr.GetInstance(inTime);
        if (!TIRDAT2.ValidateTime(theTime, TIRDAT2.TF_HHMMSS, null))
        {
          globdata.GetErrorData().SetErrorEncountered('Y');
          globdata.GetErrorData().SetLastStatus("IE");
          globdata.GetErrorData().SetErrorMessageNumber(141);
          globdata.GetErrorData().SetErrorMessage(bravavia.gen.localizationrt.MessageBundle.GetMessage("abrt", "TIRM141E", null, globdata.GetStateData().Culture));
          outSecond.Set(0);
          theTime.FreeInstance();
        }
        else
        {
          // The seconds are copied into a local before the temporary attribute is released, so the
          // range check below works on the copy alone.
          short s = TIRDAT2.GetTimeSecondValue(theTime, TIRDAT2.TF_HHMMSS);
          theTime.FreeInstance();
          // A further range check of 0 to 59 on the extracted seconds, applied even after the time
          // has passed validation.
          if ((s < 0) || (s > 59))
          {
            globdata.GetErrorData().SetErrorEncountered('Y');
            globdata.GetErrorData().SetLastStatus("IE");
            globdata.GetErrorData().SetErrorMessageNumber(141);
            globdata.GetErrorData().SetErrorMessage(bravavia.gen.localizationrt.MessageBundle.GetMessage("abrt", "TIRM141E", null, globdata.GetStateData().Culture));
            outSecond.Set(0);
          }
          else
          {
            outSecond.Set(s);
          }
        }
      }
    }
  }
}
