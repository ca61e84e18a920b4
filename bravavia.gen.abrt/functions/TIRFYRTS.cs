/*
 * Takes the date portion of a timestamp string with TIRDAT2.GetTimestampDateValue in DF_YYYYMMDD
 * form, validates it, and writes its year into a short. A null input or output records error 130
 * and zeroes the output when it exists. An invalid date records error 137 and writes 0. Otherwise
 * the year is read from the validated date with GetDateYearValue.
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
  /// Extracts the year from the date portion of a timestamp string.
  /// </summary>
  public class TIRFYRTS
  {
    public static void Execute(System.Object rp1, IRuntimePStepContext rp2, GlobData globdata, String inTS, ShortAttr outYear)
    {
      globdata.GetErrorData().SetFunctionName("TIRFYRTS");
      if (outYear == null || inTS == null)
      {
        globdata.GetErrorData().SetErrorEncountered('Y');
        globdata.GetErrorData().SetLastStatus("IE");
        globdata.GetErrorData().SetErrorMessageNumber(130);
        globdata.GetErrorData().SetErrorMessage(bravavia.gen.localizationrt.MessageBundle.GetMessage("abrt", "TIRM130E", null, globdata.GetStateData().Culture));
        if (outYear != null) outYear.Set(0);
      }
      else
      {
        IntAttr theDate = IntAttr.GetInstance();
        StringAttr theTS = StringAttr.GetInstance(inTS);
        TIRDAT2.GetTimestampDateValue(theTS, theDate, TIRDAT2.DF_YYYYMMDD);
        // The timestamp attribute is released as soon as the date is extracted, since only theDate
        // is used after this point.
        theTS.FreeInstance();
        // Only the extracted date is validated; unlike TIRFYEAR, no separate 0 to 9999 check is
        // made.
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
          // The year is read before theDate is released, because the read needs the attribute.
          outYear.Set(TIRDAT2.GetDateYearValue(theDate, TIRDAT2.DF_YYYYMMDD));
          theDate.FreeInstance();
        }
      }
    }
  }
}
