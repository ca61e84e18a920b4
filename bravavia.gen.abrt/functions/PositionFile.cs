/*
 * Moves the read position of a text file opened by OpenTextFile, found by its id in
 * FileHandle.handleList, returning 1 on success and -1 on failure. NEXT reads one line. PREVIOUS
 * rewinds and rereads all but the last line read. END reads until GetText reports an error. Any
 * other value, including BEGIN and empty, reopens the reader at the start. GetText.Execute writes
 * into the same error record, so after each call the function name is restored and, on success,
 * the number and message are cleared.
 */
using System;
using System.IO;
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
    public class PositionFile 
    {
       /// <summary>
       /// IMPLEMENTED FUNCTION POSITION-FILE
       /// </summary>
       /// <param name="rp1">used internally for generated code</param>
       /// <param name="rp2">used internally for generated code</param>
       /// <param name="globdata">contains all global variables for runtime</param>
       /// <param name="fileId">[IN]</param>
       /// <param name="position">[IN]</param>
       /// <returns>int</returns>
       public static int Execute(Object rp1, IRuntimePStepContext rp2, GlobData globdata, int fileId, String position)
       {
          globdata.GetErrorData().SetFunctionName("PositionFile");
          globdata.GetErrorData().SetErrorMessage("");
          globdata.GetErrorData().SetErrorMessageNumber(0);
          FileHandle fileHandle = null;
          // A null position becomes empty, which falls through to the rewind branch.
          if (position == null)
             position = "";
          lock (FileHandle.handleList)
          {
             for (int i = 0; i < FileHandle.handleList.Count; i++)
             {
                if (fileId == ((FileHandle)FileHandle.handleList[i]).id)
                {
                   fileHandle = (FileHandle)FileHandle.handleList[i];
                   break;
                }
             }
          }
          if (fileHandle == null)
          {
             // An id not found in the list gives error 300 and -1.
             globdata.GetErrorData().SetErrorMessageNumber(300);
             globdata.GetErrorData().SetErrorMessage(bravavia.gen.localizationrt.MessageBundle.GetMessage("abrt", "InvalidFileNumber", null, globdata.GetStateData().Culture));
             return -1;
          }
          lock (fileHandle)
          {
             // A handle opened in a write mode has no reader, so positioning is refused with error
             // 308.
             if (fileHandle.reader == null)
             {
                globdata.GetErrorData().SetErrorMessageNumber(308);
                globdata.GetErrorData().SetErrorMessage(bravavia.gen.localizationrt.MessageBundle.GetMessage("abrt", "FileWriteOnly", null, globdata.GetStateData().Culture));
                return -1;
             }
             try
             {
                if (position.Equals("NEXT"))
                {
                   String readValue = GetText.Execute(rp1, rp2, globdata, fileId);
                   // GetText's error number decides success. On failure its number and message are
                   // kept, and only the function name is restored.
                   if (globdata.GetErrorData().GetErrorMessageNumber() != 0)
                   {
                      globdata.GetErrorData().SetFunctionName("PositionFile");
                      return -1;
                   }
                   globdata.GetErrorData().SetFunctionName("PositionFile");
                   globdata.GetErrorData().SetErrorMessageNumber(0);
                   globdata.GetErrorData().SetErrorMessage("");
                   return 1;
                }
                else if (position.Equals("PREVIOUS"))
                {
                   int linesToRead = fileHandle.linesRead - 1;
                   // This recursive call takes the rewind branch, which reopens the reader and
                   // sets linesRead to 0. It re-enters the lock on fileHandle, which C# monitors
                   // allow on the same thread.
                   Execute(rp1, rp2, globdata, fileId, "BEGIN");
                   while (linesToRead > 0)
                   {
                      String readValue = GetText.Execute(rp1, rp2, globdata, fileId);
                      if (globdata.GetErrorData().GetErrorMessageNumber() != 0)
                      {
                         globdata.GetErrorData().SetFunctionName("PositionFile");
                         return -1;
                      }
                      linesToRead--;
                   }
                   globdata.GetErrorData().SetFunctionName("PositionFile");
                   globdata.GetErrorData().SetErrorMessageNumber(0);
                   globdata.GetErrorData().SetErrorMessage("");
                   return 1;
                }
                else if (position.Equals("END"))
                {
                   // The loop stops only once GetText sets a nonzero error number. That error is
                   // then cleared, so whatever ended the loop is reported as success.
                   while (globdata.GetErrorData().GetErrorMessageNumber() == 0)
                   {
                      GetText.Execute(rp1, rp2, globdata, fileId);
                   }
                   globdata.GetErrorData().SetFunctionName("PositionFile");
                   globdata.GetErrorData().SetErrorMessageNumber(0);
                   globdata.GetErrorData().SetErrorMessage("");
                   return 1;
                }
                // Every other position value lands here. The reader is closed, a new StreamReader
                // is opened on the same full path, and linesRead is reset to 0.
                fileHandle.reader.Close();
                fileHandle.reader = null;
                fileHandle.reader = new StreamReader(fileHandle.fileInfo.FullName);
                fileHandle.linesRead = 0;
                return 1;
             }
             catch (IOException ioe)
             {
                // Only IOException is caught here, with error 310; other exceptions from the
                // stream calls propagate to the caller.
                globdata.GetErrorData().SetErrorMessageNumber(310);
                globdata.GetErrorData().SetErrorMessage(bravavia.gen.localizationrt.MessageBundle.GetMessage("abrt", "IOException", new String[] {ioe.Message}, globdata.GetStateData().Culture));
                return -1;
             }
          }
       }
       public static int Execute(Object rp1, IRuntimePStepContext rp2, GlobData globdata, double fileId, String position)
       {
          // The id is truncated toward zero, so 3.7 looks up handle 3.
          return Execute(rp1, rp2, globdata, (int)fileId, position);
       }
    }
}
