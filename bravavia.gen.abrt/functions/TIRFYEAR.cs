/*
 * Validates an integer date in DF_YYYYMMDD form and writes its year into a short, recording errors
 * in globdata. A null output records error 130 only. A date that fails validation records error
 * 137 and writes 0, and so does a year outside 0 to 9999. The year is taken with
 * TIRDAT2.GetDateYearValue, using the same format as the validation.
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
  /// Extracts the year from an integer date, returning 0 on any failure.
  /// </summary>
  public class TIRFYEAR
  {
    public static void Execute(System.Object rp1, IRuntimePStepContext rp2, GlobData globdata, int inDate, ShortAttr outYear)
    {
      globdata.GetErrorData().SetFunctionName("TIRFYEAR");
      // With no output there is nothing to write, so the error data is the only effect and no
      // temporary attribute is taken.
      if (outYear == null)
      {
        globdata.GetErrorData().SetErrorEncountered('Y');
        globdata.GetErrorData().SetLastStatus("IE");
        globdata.GetErrorData().SetErrorMessageNumber(130);
        globdata.GetErrorData().SetErrorMessage(bravavia.gen.localizationrt.MessageBundle.GetMessage("abrt", "TIRM130E", null, globdata.GetStateData().Culture));
      }
      else
      {
        IntAttr theDate = IntAttr.GetInstance(inDate);
        if (!TIRDAT2.ValidateDate(theDate, TIRDAT2.DF_YYYYMMDD, null))
        {
          globdata.GetErrorData().SetErrorEncountered('Y');
          globdata.GetErrorData().SetLastStatus("IE");
          globdata.GetErrorData().SetErrorMessageNumber(137);
          globdata.GetErrorData().SetErrorMessage(bravavia.gen.localizationrt.MessageBundle.GetMessage("abrt", "TIRM137E", null, globdata.GetStateData().Culture));
          outYear.Set(0);
          theDate.FreeInstance();
        }
        else
        {
          // The year is copied into a local before the temporary date is released, and the range
          // check below works on that copy.
          short year = TIRDAT2.GetDateYearValue(theDate, TIRDAT2.DF_YYYYMMDD);
          theDate.FreeInstance();
          // Even a valid date is held to years 0 to 9999 before the year is returned.
          if ((year < 0) || (year > 9999))
          {
            globdata.GetErrorData().SetErrorEncountered('Y');
            globdata.GetErrorData().SetLastStatus("IE");
            globdata.GetErrorData().SetErrorMessageNumber(137);
            globdata.GetErrorData().SetErrorMessage(bravavia.gen.localizationrt.MessageBundle.GetMessage("abrt", "TIRM137E", null, globdata.GetStateData().Culture));
            outYear.Set(0);
          }
          else
          {
            outYear.Set(year);
          }
        }
      }
    }
  }
}
