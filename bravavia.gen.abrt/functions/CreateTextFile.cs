/*
 * Creates a new empty file, opens it for writing or reading and registers it in the shared
 * FileHandle list, returning the handle's id for later calls such as CloseFile. The name is
 * trimmed and must be non-blank (error 301). A path already in the list gives 305, an existing
 * file on disk gives 302, and any exception while creating or opening gives 305. Every failure
 * returns -1 and registers nothing.
 */
using System;
using System.IO;
using bravavia.gen.csu.trace;
using bravavia.gen.localizationrt;
namespace bravavia.gen.abrt.functions
{
	public class CreateTextFile
	{
		public static int  Execute(System.Object rp1, IRuntimePStepContext rp2, GlobData globdata, System.String filename, System.String accessMode, System.String shareMode)
		{
			globdata.GetErrorData().SetFunctionName("CreateTextFile");
			globdata.GetErrorData().SetErrorMessage(""); 
			globdata.GetErrorData().SetErrorMessageNumber(0);
	
			if (filename == null || filename.Trim().Length == 0)
			{
				globdata.GetErrorData().SetErrorMessageNumber(301); 
				globdata.GetErrorData().SetErrorMessage(MessageBundle.GetMessage("abrt", "MissingMandatoryParm", null, globdata.GetStateData().Culture));
				return - 1;
			}
			
			filename = filename.Trim();
			
			System.IO.FileInfo fileInfo = new System.IO.FileInfo(filename);
			if (fileInfo == null)
			{
				globdata.GetErrorData().SetErrorMessageNumber(301); 
				globdata.GetErrorData().SetErrorMessage(MessageBundle.GetMessage("abrt", "MissingMandatoryParm", null, globdata.GetStateData().Culture));
				return - 1;
			}

			lock(FileHandle.handleList)
			{
				for (int i = 0; i < FileHandle.handleList.Count; i++)
				{
					// Paths are compared by full name, so a relative and an absolute spelling of
					// the same file count as the same handle.
					if (fileInfo.FullName.Equals(((FileHandle) FileHandle.handleList[i]).fileInfo.FullName))
					{
						globdata.GetErrorData().SetErrorMessageNumber(305); 
						globdata.GetErrorData().SetErrorMessage(MessageBundle.GetMessage("abrt", "IOException", new string[]{"File already opened"}, globdata.GetStateData().Culture));
						return - 1;
					}
				}
			}

			// A null mode becomes empty, which later selects reading.
			if (accessMode == null)
			{
				accessMode = "";
			}
			else
			{
				accessMode = accessMode.Trim();
			}
			if (shareMode == null)
			{
				shareMode = "";
			}
			else
			{
				shareMode = shareMode.Trim();
			}
			
			FileHandle fh = new FileHandle(); 
			fh.fileInfo = fileInfo;
			try
			{
				if (fh.fileInfo.Exists)
				{
					globdata.GetErrorData().SetErrorMessageNumber(302); 
					globdata.GetErrorData().SetErrorMessage(MessageBundle.GetMessage("abrt", "FileAlreadyExists", null, globdata.GetStateData().Culture));
					return - 1;
				}
				
				// The file is created and closed first, so the streams below open an existing
				// empty file.
				fh.fileInfo.Create().Close();
				// Mode names are matched exactly after trimming: Write and Write_Append open an
				// appending writer, Write_Replace an overwriting one, and any other value,
				// including a differently cased one, opens a reader.
				if (accessMode.Equals("Write") || accessMode.Equals("Write_Append"))
				{
					fh.writer = new System.IO.StreamWriter(fileInfo.FullName, true);
				}
				else if (accessMode.Equals("Write_Replace"))
				{
					fh.writer = new System.IO.StreamWriter(fileInfo.FullName, false);
				}
				else
				{
					fh.reader = new System.IO.StreamReader(fileInfo.FullName);
				}
			}
			catch (System.IO.IOException ioe)
			{
				globdata.GetErrorData().SetErrorMessageNumber(305); 
				globdata.GetErrorData().SetErrorMessage(MessageBundle.GetMessage("abrt", "IOException", new string[]{ioe.Message}, globdata.GetStateData().Culture));
				return - 1;
			}
			catch (System.Exception ioe)
			{
				globdata.GetErrorData().SetErrorMessageNumber(305); 
				globdata.GetErrorData().SetErrorMessage(MessageBundle.GetMessage("abrt", "UnexpectedException", new string[]{ioe.Message}, globdata.GetStateData().Culture));
				return - 1;
			}

			lock(FileHandle.handleList)
			{
				// The handle is added only after its stream opened, so failed calls never leave an
				// entry behind.
				FileHandle.handleList.Add(fh);
			}
			return fh.id;
		}
	}
}
