/*
 * Finds the 1-based position of the first character in str1 that does not occur in str2, or
 * returns 0 when every character occurs. Both strings lose their trailing whitespace through
 * TIRFTRIM before the comparison. A null argument records error 130 and sets the output to 0 when
 * it exists.
 */
using bravavia.gen.abrt.exits;
using System;
using bravavia.gen.vwrt;
using bravavia.gen.vwrt.types;
using bravavia.gen.vwrt.services;
using bravavia.gen.vwres;


namespace bravavia.gen.abrt.functions
{
  public class TIRFVRFY
  {
    public static void Execute(System.Object rp1, IRuntimePStepContext rp2, GlobData globdata, String str1, String str2, ShortAttr outIndex)
    {
      globdata.GetErrorData().SetFunctionName("TIRFVRFY");
      if (outIndex == null || str1 == null || str2 == null)
      {
        globdata.GetErrorData().SetErrorEncountered('Y');
        globdata.GetErrorData().SetLastStatus("IE");
        globdata.GetErrorData().SetErrorMessageNumber(130);
        globdata.GetErrorData().SetErrorMessage(bravavia.gen.localizationrt.MessageBundle.GetMessage("abrt", "TIRM130E", null, globdata.GetStateData().Culture));
        if (outIndex != null) outIndex.Set(0);
      }
      else
      {
        int length1 = str1.Length, length2 = str2.Length;
        // If either string is empty, the result is 1, even when both strings are empty.
        if (length1 == 0 || length2 == 0)
        {
          outIndex.Set((short)1);
          return;
        }

        StringAttr trimString1 = StringAttr.GetInstance();
        if (length1 != 0)
        {
          TIRFTRIM.Execute(rp1, rp2, globdata, str1, trimString1);
          // TIRFTRIM writes into the shared error data and overwrites the function name. This
          // check therefore returns 0, and the name is restored before returning.
          if (globdata.GetErrorData().GetErrorEncountered() == 'Y')
          {
            globdata.GetErrorData().SetFunctionName("TIRFVRFY");
            outIndex.Set((short)0);
            return;
          }
        }
        StringAttr trimString2 = StringAttr.GetInstance();
        if (length2 != 0)
        {
          TIRFTRIM.Execute(rp1, rp2, globdata, str2, trimString2);
          if (globdata.GetErrorData().GetErrorEncountered() == 'Y')
          {
            globdata.GetErrorData().SetFunctionName("TIRFVRFY");
            outIndex.Set((short)0);
            return;
          }
        }

        // If str1 consisted only of whitespace, the result is 1 when the trimmed str2 contains no
        // space, and 0 otherwise.
        if (trimString1.Get().Length == 0 && length1 != 0)
        {
          if (trimString2.Get().IndexOf(' ') == -1)
          {
            outIndex.Set((short)1);
            return;
          }
          else
          {
            outIndex.Set((short)0);
            return;
          }
        }

        // The comparison is by exact character. For example, "ABX" against "ABC" stops at 'X' and
        // returns 3, while "AB  " against "BA" returns 0.
        for (short i = 0; i < trimString1.Get().Length; i++)
        {
          if (trimString2.Get().IndexOf(trimString1.Get()[i]) == -1)
          {
             outIndex.Set((short)(i+1));
             return;
          }
        }  
        outIndex.Set((short)0);
      }
    }
  }
}
