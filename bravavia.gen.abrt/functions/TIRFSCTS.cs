/*
 * Extracts the seconds part of a timestamp string into a short. TIRDAT2.GetTimestampTimeValue
 * pulls out the time as an HHMMSS integer, ValidateTime checks it, and GetTimeSecondValue takes
 * the seconds from it. A null input or output records error 130. An invalid time records 141. In
 * both cases the output is set to 0 whenever it exists.
 */
using bravavia.gen.abrt.exits;
using System;
using bravavia.gen.vwrt;
using bravavia.gen.vwrt.types;
using bravavia.gen.vwrt.services;
using bravavia.gen.vwres;


namespace bravavia.gen.abrt.functions
{
  public class TIRFSCTS
  {
    public static void Execute(System.Object rp1, IRuntimePStepContext rp2, GlobData globdata, String inTS, ShortAttr outSecond)
    {
      globdata.GetErrorData().SetFunctionName("TIRFSCTS");
      if (outSecond == null || inTS == null)
      {
        globdata.GetErrorData().SetErrorEncountered('Y');
        globdata.GetErrorData().SetLastStatus("IE");
        globdata.GetErrorData().SetErrorMessageNumber(130);
        globdata.GetErrorData().SetErrorMessage(bravavia.gen.localizationrt.MessageBundle.GetMessage("abrt", "TIRM130E", null, globdata.GetStateData().Culture));
        // The output may still be non-null here when only inTS was null, so it is cleared in that
        // case.
        if (outSecond != null) outSecond.Set(0);
      }
      else
      {
        IntAttr theTime = IntAttr.GetInstance();
        StringAttr theTimestamp = StringAttr.GetInstance(inTS);
        TIRDAT2.GetTimestampTimeValue(theTimestamp, theTime, TIRDAT2.TF_HHMMSS);
        // The timestamp wrapper is freed as soon as the time is extracted, because only theTime is
        // used afterwards.
        theTimestamp.FreeInstance();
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
          // This is the only path that writes a nonzero value.
          outSecond.Set(TIRDAT2.GetTimeSecondValue(theTime, TIRDAT2.TF_HHMMSS));
          theTime.FreeInstance();
        }
      }
    }
  }
}
