/*
 * Removes trailing whitespace only and leaves leading whitespace in place. A null input or output
 * records error 130 and sets the output to "" when it exists.
 */
using bravavia.gen.abrt.exits;
using System;
using bravavia.gen.vwrt;
using bravavia.gen.vwrt.types;
using bravavia.gen.vwrt.services;
using bravavia.gen.vwres;


namespace bravavia.gen.abrt.functions
{
  public class TIRFTRIM
  {
    public static void Execute(System.Object rp1, IRuntimePStepContext rp2, GlobData globdata, String inStr, StringAttr outStr)
    {
      globdata.GetErrorData().SetFunctionName("TIRFTRIM");
      if (outStr == null || inStr == null)
      {
        globdata.GetErrorData().SetErrorEncountered('Y');
        globdata.GetErrorData().SetLastStatus("IE");
        globdata.GetErrorData().SetErrorMessageNumber(130);
        globdata.GetErrorData().SetErrorMessage(bravavia.gen.localizationrt.MessageBundle.GetMessage("abrt", "TIRM130E", null, globdata.GetStateData().Culture));
        if (outStr != null) outStr.Set("");
      }
      else
      {
        int length = inStr.Length;
        // Walks length back while the last remaining character is whitespace, as defined by
        // Char.IsWhiteSpace. For example, "AB  " stops at 2 and gives "AB", while an empty or
        // all-whitespace string ends at 0 and gives "".
        for ( ; length > 0; length--)
        {
          if (!Char.IsWhiteSpace(inStr[length-1]))
          {
            break;
          }
        }
        outStr.Set(inStr.Substring(0, length));
      }
    }
  }
}
