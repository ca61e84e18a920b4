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
    /// Returns number times pi raised to power, e.g. number 2 and power 1 gives 2π, and power 0
    /// gives number itself.
    /// </summary>
    public class PiMultiplier 
    {
       /// <summary>
       /// IMPLEMENTED FUNCTION PI-MULTIPLIER
       /// </summary>
       /// <param name="rp1">used internally for generated code</param>
       /// <param name="rp2">used internally for generated code</param>
       /// <param name="globdata">contains all global variables for runtime</param>
       /// <param name="number">[IN]</param>
       /// <param name="power">[IN]</param>
       /// <returns>double</returns>
       public static double Execute(Object rp1, IRuntimePStepContext rp2, GlobData globdata, double number, double power)
       {
          globdata.GetErrorData().SetFunctionName("PiMultiplier");
          globdata.GetErrorData().SetErrorMessage("");
          globdata.GetErrorData().SetErrorMessageNumber(0);
          return number * Math.Pow(Math.PI, power);
       }
    }
}
