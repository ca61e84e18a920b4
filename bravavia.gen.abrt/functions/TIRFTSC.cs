/*
 * Parses a timestamp string through TIRDAT2.ParseTimestamp and stores the result in a
 * TimestampAttr. A nonzero parser status becomes the error number and selects the message key
 * "TIRM<status>E". Unlike the time and date functions, a failure calls Reset on the output instead
 * of setting it to 0. A null input or output records error 130.
 */
using bravavia.gen.abrt.exits;
using System;
using bravavia.gen.vwrt;
using bravavia.gen.vwrt.types;
using bravavia.gen.vwrt.services;
using bravavia.gen.vwres;


namespace bravavia.gen.abrt.functions
{
  public class TIRFTSC
  {
    public static void Execute(System.Object rp1, IRuntimePStepContext rp2, GlobData globdata, String inStr, TimestampAttr outTimestamp)
    {
      globdata.GetErrorData().SetFunctionName("TIRFTSC");
      if (outTimestamp == null || inStr == null)
      {
        globdata.GetErrorData().SetErrorEncountered('Y');
        globdata.GetErrorData().SetLastStatus("IE");
        globdata.GetErrorData().SetErrorMessageNumber(130);
        globdata.GetErrorData().SetErrorMessage(bravavia.gen.localizationrt.MessageBundle.GetMessage("abrt", "TIRM130E", null, globdata.GetStateData().Culture));
        if (outTimestamp != null) outTimestamp.Reset();
      }
      else
      {
        // The parser writes into this pooled string. It is freed on both paths, but only after its
        // value has been copied into the output.
        StringAttr theTimestamp = StringAttr.GetInstance();
        short returnStatus = TIRDAT2.ParseTimestamp(inStr, theTimestamp);
        if (returnStatus != 0)
        {
          globdata.GetErrorData().SetErrorEncountered('Y');
          globdata.GetErrorData().SetLastStatus("IE");
          globdata.GetErrorData().SetErrorMessageNumber(returnStatus);
          // The message key is built from the status number, so each parser status needs a
          // matching message entry.
          globdata.GetErrorData().SetErrorMessage(bravavia.gen.localizationrt.MessageBundle.GetMessage("abrt", "TIRM" + returnStatus + "E", null, globdata.GetStateData().Culture));
          outTimestamp.Reset();
          theTimestamp.FreeInstance();
        }
        else
        {
          outTimestamp.Set(theTimestamp.Get());
          theTimestamp.FreeInstance();
        }
      }
    }
  }
}
