/*
 * Drops the first number characters of a string and returns the rest, recording failures in the
 * error data of globdata instead of throwing. A null or empty source gives error 1000 and a
 * negative count gives error 506; both return an empty string. The double overload truncates its
 * count and forwards to the int version.
 */
using System;
using System.Resources;
using bravavia.gen.csu;
using bravavia.gen.exits.operation;
using bravavia.gen.exits.display;
using bravavia.gen.exits.common;
using bravavia.gen.exits.operation.sw;
using bravavia.gen.exits.operation.que;
using bravavia.gen.exits.operation.mf;
using bravavia.gen.exits.operation.xe;
using bravavia.gen.exits.operation.misc;
using bravavia.gen.exits.operation.inmf;
using bravavia.gen.exits.operation.svcsrv;
using bravavia.gen.vwrt;
using bravavia.gen.abrt;
using bravavia.gen.abrt.dynamic;
using bravavia.gen.abrt.functions;
using bravavia.gen.abrt.user;

namespace bravavia.gen.abrt.functions
{
    public class LeftRemove 
    {
       /// <summary>
       /// IMPLEMENTED FUNCTION LEFT-REMOVE
       /// </summary>
       /// <param name="rp1">used internally for generated code</param>
       /// <param name="rp2">used internally for generated code</param>
       /// <param name="globdata">contains all global variables for runtime</param>
       /// <param name="source">[IN]</param>
       /// <param name="number">[IN]</param>
       /// <returns>string</returns>
       public static String Execute(Object rp1, IRuntimePStepContext rp2, GlobData globdata, String source, int number)
       {
          globdata.GetErrorData().SetFunctionName("LeftRemove");
          globdata.GetErrorData().SetErrorMessage("");
          globdata.GetErrorData().SetErrorMessageNumber(0);
          if (source == null || source.Length == 0)
          {
             globdata.GetErrorData().SetErrorMessageNumber(1000);
             globdata.GetErrorData().SetErrorMessage(bravavia.gen.localizationrt.MessageBundle.GetMessage("abrt", "MissingMandatoryParm", null, globdata.GetStateData().Culture));
             return "";
          }
          else if (number < 0)
          {
             globdata.GetErrorData().SetErrorMessageNumber(506);
             globdata.GetErrorData().SetErrorMessage(bravavia.gen.localizationrt.MessageBundle.GetMessage("abrt", "InputLessThanZero", null, globdata.GetStateData().Culture));
             return "";
          }
          else if (number > source.Length)
          {
             return "";
          }
          // Example: "abcdef" with a count of 2 gives "cdef".
          return source.Substring(number);
       }
       public static String Execute(Object rp1, IRuntimePStepContext rp2, GlobData globdata, String source, double number)
       {
          // The cast truncates toward zero. So 2.9 removes 2 characters, and -0.5 becomes 0 and is
          // not reported as negative.
          return Execute(rp1, rp2, globdata, source, (int)number);
       }
    }
}
