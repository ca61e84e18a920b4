/*
 * Shows a message box through the step context rp2 and returns whatever string that call produces,
 * recording problems in the error data of globdata. The error record is reset first. An empty or
 * null message and a null rp2 both set error 1000 with the missing-parameter message and return an
 * empty string, so a caller cannot tell the two cases apart by number. The double overload
 * truncates the default button and window handle to int and forwards to the int version.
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
    public class MessageBox 
    {
       /// <summary>
       /// IMPLEMENTED FUNCTION MESSAGE-BOX
       /// </summary>
       /// <param name="rp1">used internally for generated code</param>
       /// <param name="rp2">used internally for generated code</param>
       /// <param name="globdata">contains all global variables for runtime</param>
       /// <param name="message">[IN]</param>
       /// <param name="title">[IN]</param>
       /// <param name="buttonStyle">[IN]</param>
       /// <param name="defaultButton">[IN]</param>
       /// <param name="iconStyle">[IN]</param>
       /// <param name="modalityStyle">[IN]</param>
       /// <param name="windowHandle">[IN]</param>
       /// <returns>string</returns>
       public static String Execute(Object rp1, IRuntimePStepContext rp2, GlobData globdata, String message, String title, String buttonStyle, int defaultButton, String iconStyle, String modalityStyle, int windowHandle)
       {
          globdata.GetErrorData().SetFunctionName("MessageBox");
          globdata.GetErrorData().SetErrorMessage("");
          globdata.GetErrorData().SetErrorMessageNumber(0);
          if (message == null || message.Length == 0)
          {
             globdata.GetErrorData().SetErrorMessageNumber(1000);
             globdata.GetErrorData().SetErrorMessage(bravavia.gen.localizationrt.MessageBundle.GetMessage("abrt", "MissingMandatoryParm", null, globdata.GetStateData().Culture));
             return "";
          }
          // A null title becomes empty, so the dialog always receives a string title. buttonStyle,
          // iconStyle and modalityStyle are passed on unchanged, null included.
          if (title == null)
             title = "";
          if (rp2 != null)
             return rp2.MessageBox(message, title, buttonStyle, defaultButton, iconStyle, modalityStyle, windowHandle, false);
          globdata.GetErrorData().SetErrorMessageNumber(1000);
          globdata.GetErrorData().SetErrorMessage(bravavia.gen.localizationrt.MessageBundle.GetMessage("abrt", "MissingMandatoryParm", null, globdata.GetStateData().Culture));
          return "";
       }
       public static String Execute(Object rp1, IRuntimePStepContext rp2, GlobData globdata, String message, String title, String buttonStyle, double defaultButton, String iconStyle, String modalityStyle, double windowHandle)
       {
          // Casting truncates toward zero, so a default button of 2.7 is passed as 2.
          return Execute(rp1, rp2, globdata, message, title, buttonStyle, (int)defaultButton, iconStyle, modalityStyle, (int)windowHandle);
       }
    }
}
