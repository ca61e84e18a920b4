/*
 * Asks the step context rp2 to disable a command through DisableCommand. The two overloads differ
 * only in whether the command comes from a StringAttr or a FixedStringAttr. A null attribute is
 * forwarded as a null command. Only the function name is recorded, and no error is ever set.
 */
using bravavia.gen.abrt.exits;
using System;
using bravavia.gen.vwrt;
using bravavia.gen.vwrt.types;
using bravavia.gen.vwrt.services;
using bravavia.gen.vwres;


namespace bravavia.gen.abrt.functions
{
  public class TIRGCDS
  {
    public static void Execute(System.Object rp1, IRuntimePStepContext rp2, GlobData globdata, StringAttr command)
    {
      globdata.GetErrorData().SetFunctionName("TIRGCDS");
      if (command == null)
      {
        // The null case is passed straight through, so its handling is left to DisableCommand.
        rp2.DisableCommand(null);
      }
      else
      {
        rp2.DisableCommand(command.Get());
      }
    }

    /// <summary>
    /// This overload behaves the same as the first one, for fixed-length string attributes.
    /// </summary>
    public static void Execute(System.Object rp1, IRuntimePStepContext rp2, GlobData globdata, FixedStringAttr command)
    { 
      globdata.GetErrorData().SetFunctionName("TIRGCDS");
      if (command == null)
      {
        rp2.DisableCommand(null);
      }
      else
      {
        rp2.DisableCommand(command.Get());
      }
    }
  }
}
