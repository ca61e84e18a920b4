/*
 * Adds a duration, given as separate year-to-microsecond components, to a timestamp string and
 * writes the result to outTimestamp. Each component has a flag character, and its value is used
 * only when that flag is 'Y'. Otherwise the component counts as 0. Unless skipValidation is true,
 * the input timestamp is validated before TIRDAT2.IncrementTimestamp runs and the result is
 * validated after it. Either failure records 141 and leaves outTimestamp untouched. A null output,
 * or every flag equal to 'N', records 130.
 */
using bravavia.gen.abrt.exits;
using System;
using bravavia.gen.vwrt;
using bravavia.gen.vwrt.types;
using bravavia.gen.vwrt.services;
using bravavia.gen.vwres;


namespace bravavia.gen.abrt.functions
{
  public class TIRFSDUR
  {
    public static void Execute(System.Object rp1, IRuntimePStepContext rp2, GlobData globdata, String inTimestamp, char yearsMissing, int years, char monthsMissing, int months, char daysMissing, int days, char hoursMissing, int hours, char minutesMissing, int minutes, char secondsMissing, int seconds, char microsecondsMissing, int microseconds, bool skipValidation, TimestampAttr outTimestamp)
    {
      globdata.GetErrorData().SetFunctionName("TIRFSDUR");
      if (outTimestamp == null)
      {
        globdata.GetErrorData().SetErrorEncountered('Y');
        globdata.GetErrorData().SetLastStatus("IE");
        globdata.GetErrorData().SetErrorMessageNumber(130);
        globdata.GetErrorData().SetErrorMessage(bravavia.gen.localizationrt.MessageBundle.GetMessage("abrt", "TIRM130E", null, globdata.GetStateData().Culture));
      }
      else if ((yearsMissing == 'N') && (monthsMissing == 'N') && (daysMissing == 'N') && (hoursMissing == 'N') && (minutesMissing == 'N') && (secondsMissing == 'N') && (microsecondsMissing == 'N'))
      {
        globdata.GetErrorData().SetErrorEncountered('Y');
        globdata.GetErrorData().SetLastStatus("IE");
        globdata.GetErrorData().SetErrorMessageNumber(130);
        globdata.GetErrorData().SetErrorMessage(bravavia.gen.localizationrt.MessageBundle.GetMessage("abrt", "TIRM130E", null, globdata.GetStateData().Culture));
      }
      else
      {
        // Every flag other than 'Y' zeroes its value. For example, yearsMissing 'N' with years 5
        // adds no years, while yearsMissing 'Y' with years 5 adds five.
        if (yearsMissing != 'Y')
        {
          years = 0;
        }
        if (monthsMissing != 'Y')
        {
          months = 0;
        }
        if (daysMissing != 'Y')
        {
          days = 0;
        }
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
        if (microsecondsMissing != 'Y')
        {
          microseconds = 0;
        }
        StringAttr theTimestamp = StringAttr.GetInstance(inTimestamp);
        // With skipValidation true, both checks are bypassed and the increment runs on the string
        // as given.
        if (!skipValidation && !TIRDAT2.ValidateTimestamp(theTimestamp, null))
        {
          globdata.GetErrorData().SetErrorEncountered('Y');
          globdata.GetErrorData().SetLastStatus("IE");
          globdata.GetErrorData().SetErrorMessageNumber(141);
          globdata.GetErrorData().SetErrorMessage(bravavia.gen.localizationrt.MessageBundle.GetMessage("abrt", "TIRM141E", null, globdata.GetStateData().Culture));
          theTimestamp.FreeInstance();
        }
        else
        {
          // The increment is applied to theTimestamp itself, and the result is read back from it
          // further down.
          TIRDAT2.IncrementTimestamp(theTimestamp, years, months, days, hours, minutes, seconds, microseconds);
          // Checking the incremented value means an out-of-range result is reported as 141 instead
          // of being written to the output.
          if (!skipValidation && !TIRDAT2.ValidateTimestamp(theTimestamp, null))
          {
            globdata.GetErrorData().SetErrorEncountered('Y');
            globdata.GetErrorData().SetLastStatus("IE");
            globdata.GetErrorData().SetErrorMessageNumber(141);
            globdata.GetErrorData().SetErrorMessage(bravavia.gen.localizationrt.MessageBundle.GetMessage("abrt", "TIRM141E", null, globdata.GetStateData().Culture));
            theTimestamp.FreeInstance();
          }
          else
          {
            // outTimestamp is written only on this path, so every error path keeps its previous
            // value.
            outTimestamp.Set(theTimestamp.Get());
            theTimestamp.FreeInstance();
          }
        }
      }
    }
  }
}
