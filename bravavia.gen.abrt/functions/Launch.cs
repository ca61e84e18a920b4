/*
 * Starts an external program from one command-line string and returns without waiting for it to
 * finish. The error record in globdata is first reset to this function's name, an empty message
 * and number 0, so a caller can read number 0 as success. A null or empty command sets error 1000
 * and starts nothing. Any exception thrown while starting the process becomes error 301 carrying
 * the exception's message, so nothing propagates to the caller.
 */
using System;
using System.Diagnostics;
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
    public class Launch 
    {
       /// <summary>
       /// IMPLEMENTED FUNCTION LAUNCH
       /// </summary>
       /// <param name="rp1">used internally for generated code</param>
       /// <param name="rp2">used internally for generated code</param>
       /// <param name="globdata">contains all global variables for runtime</param>
       /// <param name="commandLine">[IN]</param>
       public static void Execute(Object rp1, IRuntimePStepContext rp2, GlobData globdata, String commandLine)
       {
          globdata.GetErrorData().SetFunctionName("Launch");
          globdata.GetErrorData().SetErrorMessage("");
          globdata.GetErrorData().SetErrorMessageNumber(0);
          if (commandLine == null || commandLine.Length == 0)
          {
             globdata.GetErrorData().SetErrorMessageNumber(1000);
             globdata.GetErrorData().SetErrorMessage(bravavia.gen.localizationrt.MessageBundle.GetMessage("abrt", "MissingMandatoryParm", null, globdata.GetStateData().Culture));
             return ;
          }
          try
          {
             // Only the first space or tab splits the string. "notepad.exe a.txt" gives exec
             // "notepad.exe" and param "a.txt", and any further separators stay inside param. An
             // executable path that contains a space is therefore cut at that space.
             char[] separators = new char[2] {' ', '\t'};
             string[] tokens = commandLine.Split(separators, 2);
             string exec = tokens[0];
             string param = tokens.Length > 1 ? tokens[1] : "";
             ProcessStartInfo processInfo = new ProcessStartInfo(exec, param);
             processInfo.CreateNoWindow = true;
             processInfo.WindowStyle = ProcessWindowStyle.Hidden;
             Process.Start(processInfo);
          }
          catch (Exception e)
          {
             // The exception text is passed as the message argument so that the localized text can
             // include it.
             globdata.GetErrorData().SetErrorMessageNumber(301);
             globdata.GetErrorData().SetErrorMessage(bravavia.gen.localizationrt.MessageBundle.GetMessage("abrt", "LaunchUnexpectedException", new String[] {e.Message}, globdata.GetStateData().Culture));
          }
       }
    }
}
