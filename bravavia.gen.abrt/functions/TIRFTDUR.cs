/*
 * Adds an hours, minutes and seconds offset to an integer time through TIRDAT2.IncrementTime and
 * writes the result to a time attribute. Each offset part is used only when its flag is 'Y'. If
 * all three flags are 'N', the call records error 130 and changes nothing. When skipValidation is
 * false, the time is checked in TF_HHMMSS form both before and after the increment, and either
 * failure records error 141. No failure path here writes to the output.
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
  /// Adds hours, minutes and seconds to an integer time.
  /// </summary>
  public class TIRFTDUR
  {
    public static void Execute(System.Object rp1, IRuntimePStepContext rp2, GlobData globdata, int inTime, char hoursMissing, int hours, char minutesMissing, int minutes, char secondsMissing, int seconds, bool skipValidation, TimeAttr outTime)
    {
      globdata.GetErrorData().SetFunctionName("TIRFTDUR");
      if (outTime == null)
      {
        globdata.GetErrorData().SetErrorEncountered('Y');
        globdata.GetErrorData().SetLastStatus("IE");
        globdata.GetErrorData().SetErrorMessageNumber(130);
        globdata.GetErrorData().SetErrorMessage(bravavia.gen.localizationrt.MessageBundle.GetMessage("abrt", "TIRM130E", null, globdata.GetStateData().Culture));
      }
      else if ((hoursMissing == 'N') && (minutesMissing == 'N') && (secondsMissing == 'N'))
      {
        // Example: flags 'N', 'N', 'N' land here, while flags 'N', 'Y', 'N' pass this check and
        // add only the minutes.
        globdata.GetErrorData().SetErrorEncountered('Y');
        globdata.GetErrorData().SetLastStatus("IE");
        globdata.GetErrorData().SetErrorMessageNumber(130);
        globdata.GetErrorData().SetErrorMessage(bravavia.gen.localizationrt.MessageBundle.GetMessage("abrt", "TIRM130E", null, globdata.GetStateData().Culture));
      }
      else
      {
        // Only a flag of exactly 'Y' keeps its value; anything else counts as 0.
        if (hoursMissing != 'Y')
        {
          hours = 0;
        }
        if (minutesMissing != 'Y')
        {
          minutes = 0;
        }
        if (secondsMissing != 'Y')
        {
          seconds = 0;
        }
        // The time is wrapped in a temporary attribute because the TIRDAT2 calls work on
        // attributes. It is released on every path below.
        IntAttr theTime = IntAttr.GetInstance(inTime);
        // The time is checked before and after the increment unless skipValidation is set, and on
        // failure the output keeps its prior value.
        if (!skipValidation && !TIRDAT2.ValidateTime(theTime, TIRDAT2.TF_HHMMSS, null))
        {
          globdata.GetErrorData().SetErrorEncountered('Y');
          globdata.GetErrorData().SetLastStatus("IE");
          globdata.GetErrorData().SetErrorMessageNumber(141);
          globdata.GetErrorData().SetErrorMessage(bravavia.gen.localizationrt.MessageBundle.GetMessage("abrt", "TIRM141E", null, globdata.GetStateData().Culture));
          theTime.FreeInstance();
        }
        else
        {
          // IncrementTime changes theTime in place, so the value checked next and written to the
          // output is the incremented one.
          TIRDAT2.IncrementTime(theTime, TIRDAT2.TF_HHMMSS, hours, minutes, seconds);
          if (!skipValidation && !TIRDAT2.ValidateTime(theTime, TIRDAT2.TF_HHMMSS, null))
          {
            globdata.GetErrorData().SetErrorEncountered('Y');
            globdata.GetErrorData().SetLastStatus("IE");
            globdata.GetErrorData().SetErrorMessageNumber(141);
            globdata.GetErrorData().SetErrorMessage(bravavia.gen.localizationrt.MessageBundle.GetMessage("abrt", "TIRM141E", null, globdata.GetStateData().Culture));
            theTime.FreeInstance();
          }
          else
          {
            // With skipValidation set, the incremented value reaches this write without either
            // check.
            outTime.Set(theTime.Get());
            theTime.FreeInstance();
          }
        }
      }
    }
  }
}
