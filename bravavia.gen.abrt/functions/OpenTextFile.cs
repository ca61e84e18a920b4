/*
 * Opens a text file for reading, appending or replacing, registers it in the shared
 * FileHandle.handleList, and returns the new handle's id, or -1 on failure. The name is trimmed,
 * and the reserved name File_Dialog asks rp2 to show a file dialog instead. A path already in the
 * list is refused. Otherwise a StreamReader or StreamWriter is created, and only after that
 * succeeds is the handle added under a lock on the list. PositionFile later finds the handle by
 * that id.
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
    public class OpenTextFile 
    {
       /// <summary>
       /// IMPLEMENTED FUNCTION OPEN-TEXT-FILE
       /// </summary>
       /// <param name="rp1">used internally for generated code</param>
       /// <param name="rp2">used internally for generated code</param>
       /// <param name="globdata">contains all global variables for runtime</param>
       /// <param name="filename">[IN]</param>
       /// <param name="accessMode">[IN]</param>
       /// <param name="shareMode">[IN]</param>
       /// <returns>int</returns>
       public static int Execute(Object rp1, IRuntimePStepContext rp2, GlobData globdata, String filename, String accessMode, String shareMode)
       {
          globdata.GetErrorData().SetFunctionName("OpenTextFile");
          globdata.GetErrorData().SetErrorMessage("");
          globdata.GetErrorData().SetErrorMessageNumber(0);
          // A name made only of whitespace counts as missing. This check uses error number 301
          // with the MissingMandatoryParm message.
          if (filename == null || filename.Trim().Length == 0)
          {
             globdata.GetErrorData().SetErrorMessageNumber(301);
             globdata.GetErrorData().SetErrorMessage(bravavia.gen.localizationrt.MessageBundle.GetMessage("abrt", "MissingMandatoryParm", null, globdata.GetStateData().Culture));
             return -1;
          }
          filename = filename.Trim();
          FileInfo fileInfo = null;
          // The comparison is exact and case-sensitive and applies after trimming, so "
          // File_Dialog " also opens the dialog.
          if (filename.Equals("File_Dialog"))
          {
             if (rp2 == null)
             {
                globdata.GetErrorData().SetErrorMessageNumber(301);
                globdata.GetErrorData().SetErrorMessage(bravavia.gen.localizationrt.MessageBundle.GetMessage("abrt", "MissingMandatoryParm", null, globdata.GetStateData().Culture));
                return -1;
             }
             // There are two filters, text files and all files. The 1 passed with them is handed
             // to rp2.OpenFileDialog unchanged.
             String[,] filters = new String[2,2] {{"Text Files", "*.txt"}, { "All Files", "*.*"}};
             fileInfo = rp2.OpenFileDialog(filters, 1);
             // A null result from the dialog is reported as the action being cancelled by the
             // user, error 316.
             if (fileInfo == null)
             {
                globdata.GetErrorData().SetErrorMessageNumber(316);
                globdata.GetErrorData().SetErrorMessage(bravavia.gen.localizationrt.MessageBundle.GetMessage("abrt", "ActionCancelledByUser", null, globdata.GetStateData().Culture));
                return -1;
             }
          }
          else
          {
             fileInfo = new FileInfo(filename);
             if (fileInfo == null)
             {
                globdata.GetErrorData().SetErrorMessageNumber(301);
                globdata.GetErrorData().SetErrorMessage(bravavia.gen.localizationrt.MessageBundle.GetMessage("abrt", "MissingMandatoryParm", null, globdata.GetStateData().Culture));
                return -1;
             }
          }
          // Paths are compared by FullName, so relative and absolute names for the same file both
          // resolve to the same full path, but the match is case-sensitive string equality.
          lock (FileHandle.handleList)
          {
             for (int i = 0; i < FileHandle.handleList.Count; i++)
             {
                if (fileInfo.FullName.Equals(((FileHandle)FileHandle.handleList[i]).fileInfo.FullName))
                {
                   globdata.GetErrorData().SetErrorMessageNumber(305);
                   globdata.GetErrorData().SetErrorMessage(bravavia.gen.localizationrt.MessageBundle.GetMessage("abrt", "IOException", new String[] {"File already opened"}, globdata.GetStateData().Culture));
                   return -1;
                }
             }
          }
          // Null modes become empty, so the Equals calls below cannot throw. Trimming means "
          // Write " matches Write.
          if (accessMode == null)
             accessMode = "";
          else
             accessMode = accessMode.Trim();
          if (shareMode == null)
             shareMode = "";
          else
             shareMode = shareMode.Trim();
          FileHandle newHandle = new FileHandle();
          newHandle.fileInfo = fileInfo;
          try
          {
             // Write and Write_Append open with append true, adding to an existing file.
             // Write_Replace opens with append false, overwriting it. Any other value, including
             // empty, opens the file for reading. Each handle therefore holds either a writer or a
             // reader, and PositionFile checks which one.
             if (accessMode.Equals("Write") || accessMode.Equals("Write_Append"))
             {
                newHandle.writer = new StreamWriter(fileInfo.FullName, true);
             }
             else if (accessMode.Equals("Write_Replace"))
             {
                newHandle.writer = new StreamWriter(fileInfo.FullName, false);
             }
             else
             {
                newHandle.reader = new StreamReader(fileInfo.FullName);
             }
          }
          catch (IOException e)
          {
             // Errors opening the stream, such as a missing file when reading, return -1 before
             // the handle is added, so a failed open leaves the list unchanged.
             globdata.GetErrorData().SetErrorMessageNumber(305);
             globdata.GetErrorData().SetErrorMessage(bravavia.gen.localizationrt.MessageBundle.GetMessage("abrt", "IOException", new String[] {e.Message}, globdata.GetStateData().Culture));
             return -1;
          }
          catch (Exception unexpected)
          {
             globdata.GetErrorData().SetErrorMessageNumber(305);
             globdata.GetErrorData().SetErrorMessage(bravavia.gen.localizationrt.MessageBundle.GetMessage("abrt", "UnexpectedException", new String[] {unexpected.Message}, globdata.GetStateData().Culture));
             return -1;
          }
          // The list is locked again only for the Add; the stream above is opened outside any
          // lock.
          lock (FileHandle.handleList)
          {
             FileHandle.handleList.Add(newHandle);
          }
          // The id is whatever FileHandle assigned to the new object, and callers pass it to later
          // file functions.
          return newHandle.id;
       }
    }
}
