/*
 * Converts a string to lower case through LowerCaseExit.LowerCase, after resetting the error data
 * in globdata to this function's name, an empty message and number 0.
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
    public class Lower 
    {
       /// <summary>
       /// IMPLEMENTED FUNCTION LOWER
       /// </summary>
       /// <param name="rp1">used internally for generated code</param>
       /// <param name="rp2">used internally for generated code</param>
       /// <param name="globdata">contains all global variables for runtime</param>
       /// <param name="source">[IN]</param>
       /// <returns>string</returns>
       public static String Execute(Object rp1, IRuntimePStepContext rp2, GlobData globdata, String source)
       {
          globdata.GetErrorData().SetFunctionName("Lower");
          globdata.GetErrorData().SetErrorMessage("");
          globdata.GetErrorData().SetErrorMessageNumber(0);
          // Null and empty input are treated alike as a missing mandatory parameter. Either one
          // sets error 1000 with a localized message in the culture from the state data and
          // returns an empty string, so the exit is never called with them.
          if (source == null || source.Length == 0)
          {
             globdata.GetErrorData().SetErrorMessageNumber(1000);
             globdata.GetErrorData().SetErrorMessage(bravavia.gen.localizationrt.MessageBundle.GetMessage("abrt", "MissingMandatoryParm", null, globdata.GetStateData().Culture));
             return "";
          }
          // The result comes entirely from the exit, so the casing rules applied are whatever that
          // class implements.
          return bravavia.gen.exits.common.LowerCaseExit.LowerCase(source);
       }
    }
}
