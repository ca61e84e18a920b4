/*
 * Computes the natural logarithm of a number, first resetting the error data in globdata so that
 * number 0 signals success.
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
    public class NaturalLog 
    {
       /// <summary>
       /// IMPLEMENTED FUNCTION NATURAL-LOG
       /// </summary>
       /// <param name="rp1">used internally for generated code</param>
       /// <param name="rp2">used internally for generated code</param>
       /// <param name="globdata">contains all global variables for runtime</param>
       /// <param name="number">[IN]</param>
       /// <returns>double</returns>
       public static double Execute(Object rp1, IRuntimePStepContext rp2, GlobData globdata, double number)
       {
          globdata.GetErrorData().SetFunctionName("NaturalLog");
          globdata.GetErrorData().SetErrorMessage("");
          globdata.GetErrorData().SetErrorMessageNumber(0);
          // Zero and negative values set error 502 with the InputIsZeroOrNegative message and
          // return -2. A genuine result can also be -2 (for an input of about 0.1353), so the
          // value alone does not reveal failure. NaN is not caught here and yields NaN.
          if (number <= 0)
          {
             globdata.GetErrorData().SetErrorMessageNumber(502);
             globdata.GetErrorData().SetErrorMessage(bravavia.gen.localizationrt.MessageBundle.GetMessage("abrt", "InputIsZeroOrNegative", null, globdata.GetStateData().Culture));
             return -2;
          }
          // Example: Math.Log(Math.E) is 1, and Math.Log(1) is 0.
          return Math.Log(number);
       }
    }
}
