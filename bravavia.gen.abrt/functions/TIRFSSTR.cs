/*
 * Takes a substring using a 1-based start and an optional length. Out-of-range values are clamped
 * instead of failing. A null input or output records error 130 and empties the output when it
 * exists.
 */
using bravavia.gen.abrt.exits;
using System;
using bravavia.gen.vwrt;
using bravavia.gen.vwrt.types;
using bravavia.gen.vwrt.services;
using bravavia.gen.vwres;


namespace bravavia.gen.abrt.functions
{
  public class TIRFSSTR
  {
    public static void Execute(System.Object rp1, IRuntimePStepContext rp2, GlobData globdata, String str1, char startMissing, short start, char lengthMissing, short length, StringAttr outStr)
    {
      globdata.GetErrorData().SetFunctionName("TIRFSSTR");
      if (outStr == null || str1 == null)
      {
        globdata.GetErrorData().SetErrorEncountered('Y');
        globdata.GetErrorData().SetLastStatus("IE");
        globdata.GetErrorData().SetErrorMessageNumber(130);
        globdata.GetErrorData().SetErrorMessage(bravavia.gen.localizationrt.MessageBundle.GetMessage("abrt", "TIRM130E", null, globdata.GetStateData().Culture));
        if (outStr != null) outStr.Set("");
      }
      else
      {
        int realStart = 0;
        // When the start is flagged 'Y', it is converted to 0-based. Otherwise the substring
        // begins at 0. A start of 0 gives -1, which is clamped back to 0.
        if (startMissing == 'Y') realStart = start - 1;
        if (realStart < 0) realStart = 0;
        int realLength = 0;
        // When no length is flagged, the substring runs to the end. For example, "HELLO" with
        // start 2 gives realStart 1 and realLength 4, which yields "ELLO".
        if (lengthMissing == 'Y') realLength = length; else realLength = str1.Length - realStart;
        if (realLength < 0) realLength = 0;

        // A zero length, or a start past the end, yields an empty string with no error.
        if (realLength == 0 || realStart >= str1.Length) //nothing to copy
        {
          outStr.Set("");
          return;
        }

        // An overlong length is clamped. For example, "HELLO" with start 4 and length 10 gives
        // realStart 3 and realLength 2, which yields "LO".
        if (realStart + realLength > str1.Length)
          realLength = str1.Length - realStart;

        try
        {
          outStr.Set(str1.Substring(realStart, realLength));
        }
        catch (System.ArgumentOutOfRangeException)
        {
          globdata.GetErrorData().SetErrorEncountered('Y');
          globdata.GetErrorData().SetLastStatus("IE");
          globdata.GetErrorData().SetErrorMessageNumber(130);
          globdata.GetErrorData().SetErrorMessage(bravavia.gen.localizationrt.MessageBundle.GetMessage("abrt", "TIRM130E", null, globdata.GetStateData().Culture));
          if (outStr != null) outStr.Set("");
        }
      }
    }
  }
}
