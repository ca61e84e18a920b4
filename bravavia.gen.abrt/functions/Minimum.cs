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
    /// <summary>
    /// Returns the smaller of two numbers; no error is ever set beyond the reset.
    /// </summary>
    public class Minimum 
    {
       /// <summary>
       /// IMPLEMENTED FUNCTION MINIMUM
       /// </summary>
       /// <param name="rp1">used internally for generated code</param>
       /// <param name="rp2">used internally for generated code</param>
       /// <param name="globdata">contains all global variables for runtime</param>
       /// <param name="number1">[IN]</param>
       /// <param name="number2">[IN]</param>
       /// <returns>double</returns>
       public static double Execute(Object rp1, IRuntimePStepContext rp2, GlobData globdata, double number1, double number2)
       {
          globdata.GetErrorData().SetFunctionName("Minimum");
          globdata.GetErrorData().SetErrorMessage("");
          globdata.GetErrorData().SetErrorMessageNumber(0);
          // When the values are equal, number1 is returned. If either is NaN the comparison is
          // false, so number1 is returned.
          if (number1 > number2)
             return number2;
          return number1;
       }
    }
}
