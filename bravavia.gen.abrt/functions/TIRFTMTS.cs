/*
 * Extracts the time portion of a timestamp string into a time attribute, using
 * TIRDAT2.GetTimestampTimeValue in TF_HHMMSS form and then validating the result. A null input or
 * output records error 130 and zeroes the output when it exists. A time that fails validation
 * records error 141 and writes 0. Otherwise the extracted value is written. The timestamp
 * attribute is released right after extraction, since only the integer time is needed from then
 * on.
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
  /// Takes the time portion of a timestamp string into a time attribute.
  /// </summary>
  public class TIRFTMTS
  {
    public static void Execute(System.Object rp1, IRuntimePStepContext rp2, GlobData globdata, String inTS, TimeAttr outTime)
    {
      globdata.GetErrorData().SetFunctionName("TIRFTMTS");
      if (outTime == null || inTS == null)
      {
        globdata.GetErrorData().SetErrorEncountered('Y');
        globdata.GetErrorData().SetLastStatus("IE");
        globdata.GetErrorData().SetErrorMessageNumber(130);
        globdata.GetErrorData().SetErrorMessage(bravavia.gen.localizationrt.MessageBundle.GetMessage("abrt", "TIRM130E", null, globdata.GetStateData().Culture));
        if (outTime != null) outTime.Set(0);
      }
      else
      {
        IntAttr theTime = IntAttr.GetInstance();
        // The string is wrapped in an attribute because the extraction call takes attributes, and
        // its result lands in theTime.
        StringAttr theTimestamp = StringAttr.GetInstance(inTS);
        TIRDAT2.GetTimestampTimeValue(theTimestamp, theTime, TIRDAT2.TF_HHMMSS);
        theTimestamp.FreeInstance();
        // Only the extracted time is validated, and it is zeroed on failure.
        if (!TIRDAT2.ValidateTime(theTime, TIRDAT2.TF_HHMMSS, null))
        {
          globdata.GetErrorData().SetErrorEncountered('Y');
          globdata.GetErrorData().SetLastStatus("IE");
          globdata.GetErrorData().SetErrorMessageNumber(141);
          globdata.GetErrorData().SetErrorMessage(bravavia.gen.localizationrt.MessageBundle.GetMessage("abrt", "TIRM141E", null, globdata.GetStateData().Culture));
          outTime.Set(0);
          theTime.FreeInstance();
        }
        else
        {
          outTime.Set(theTime.Get());
          theTime.FreeInstance();
        }
      }
    }
  }
}
