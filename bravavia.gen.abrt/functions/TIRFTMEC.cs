/*
 * Parses a time string into a TimeAttr through TIRDAT2.ParseTime, using the HHMMSS format. A
 * nonzero status from the parser becomes the error number. It also selects the message key by
 * concatenation, so status 141 selects "TIRM141E". Any failure sets the output to 0. A null input
 * or output records 130.
 */
using bravavia.gen.abrt.exits;
using System;
using bravavia.gen.vwrt;
using bravavia.gen.vwrt.types;
using bravavia.gen.vwrt.services;
using bravavia.gen.vwres;


namespace bravavia.gen.abrt.functions
{
  public class TIRFTMEC
  {
    public static void Execute(System.Object rp1, IRuntimePStepContext rp2, GlobData globdata, String inStr, TimeAttr outTime)
    {
      globdata.GetErrorData().SetFunctionName("TIRFTMEC");
      if (outTime == null || inStr == null)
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
        // The parsed value lands in the pooled theTime. That value is copied out only when the
        // status is 0.
        short returnStatus = TIRDAT2.ParseTime(inStr, theTime, TIRDAT2.TF_HHMMSS);
        if (returnStatus != 0)
        {
          globdata.GetErrorData().SetErrorEncountered('Y');
          globdata.GetErrorData().SetLastStatus("IE");
          globdata.GetErrorData().SetErrorMessageNumber(returnStatus);
          globdata.GetErrorData().SetErrorMessage(bravavia.gen.localizationrt.MessageBundle.GetMessage("abrt", "TIRM" + returnStatus + "E", null, globdata.GetStateData().Culture));
          outTime.Set(0);
          theTime.FreeInstance();
        }
        else
        {
          // theTime is freed only after its value has been copied into the output.
          outTime.Set(theTime.Get());
          theTime.FreeInstance();
        }
      }
    }
  }
}
