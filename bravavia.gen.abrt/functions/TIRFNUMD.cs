/*
 * Validates an integer date in YYYYMMDD form and copies it into a date attribute. The check is
 * done by TIRDAT2.ValidateDate. Failures are not thrown. They are recorded in the shared error
 * data as status "IE" with a message number and a localized message. A null output records 130. A
 * date that fails validation records 137 and sets the output to 0.
 */
using bravavia.gen.abrt.exits;
using System;
using bravavia.gen.vwrt;
using bravavia.gen.vwrt.types;
using bravavia.gen.vwrt.services;
using bravavia.gen.vwres;


namespace bravavia.gen.abrt.functions
{
  public class TIRFNUMD
  {
    public static void Execute(System.Object rp1, IRuntimePStepContext rp2, GlobData globdata, int inDate, DateAttr outDate)
    {
      globdata.GetErrorData().SetFunctionName("TIRFNUMD");
      if (outDate == null)
      {
        globdata.GetErrorData().SetErrorEncountered('Y');
        globdata.GetErrorData().SetLastStatus("IE");
        globdata.GetErrorData().SetErrorMessageNumber(130);
        globdata.GetErrorData().SetErrorMessage(bravavia.gen.localizationrt.MessageBundle.GetMessage("abrt", "TIRM130E", null, globdata.GetStateData().Culture));
      }
      else
      {
        // The integer is wrapped in a pooled IntAttr only because ValidateDate takes an attribute
        // rather than a plain int.
        IntAttr theDate = IntAttr.GetInstance(inDate);
        if (!TIRDAT2.ValidateDate(theDate, TIRDAT2.DF_YYYYMMDD, null))
        {
          globdata.GetErrorData().SetErrorEncountered('Y');
          globdata.GetErrorData().SetLastStatus("IE");
          globdata.GetErrorData().SetErrorMessageNumber(137);
          globdata.GetErrorData().SetErrorMessage(bravavia.gen.localizationrt.MessageBundle.GetMessage("abrt", "TIRM137E", null, globdata.GetStateData().Culture));
          outDate.Set(0);
        }
        else
        {
          theDate.FreeInstance();
          // The output receives the original integer, so a valid date passes through unchanged.
          outDate.Set(inDate);
        }
      }
    }
  }
}
