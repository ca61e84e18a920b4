/*
 * Returns the floating-point remainder of numerator divided by denominator, after resetting the
 * error data in globdata to number 0.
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
    public class Modulus 
    {
       /// <summary>
       /// IMPLEMENTED FUNCTION MODULUS
       /// </summary>
       /// <param name="rp1">used internally for generated code</param>
       /// <param name="rp2">used internally for generated code</param>
       /// <param name="globdata">contains all global variables for runtime</param>
       /// <param name="numerator">[IN]</param>
       /// <param name="denominator">[IN]</param>
       /// <returns>double</returns>
       public static double Execute(Object rp1, IRuntimePStepContext rp2, GlobData globdata, double numerator, double denominator)
       {
          globdata.GetErrorData().SetFunctionName("Modulus");
          globdata.GetErrorData().SetErrorMessage("");
          globdata.GetErrorData().SetErrorMessageNumber(0);
          // Zero, including negative zero, sets error 501 and returns -2. Since -2 is also a
          // possible remainder (-2 % 5 is -2), callers must check the error number.
          if (denominator == 0)
          {
             globdata.GetErrorData().SetErrorMessageNumber(501);
             globdata.GetErrorData().SetErrorMessage(bravavia.gen.localizationrt.MessageBundle.GetMessage("abrt", "InputDivisionByZero", null, globdata.GetStateData().Culture));
             return -2;
          }
          // C# % on doubles keeps the sign of the numerator and allows fractions. For example, 7.5
          // % 2 is 1.5, -7 % 3 is -1, and 7 % -3 is 1.
          return (numerator % denominator);
       }
    }
}
