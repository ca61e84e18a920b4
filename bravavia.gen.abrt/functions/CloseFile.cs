/*
 * Closes an open file by its id from the shared FileHandle list. The matching handle is removed
 * from the list under the list's lock, then its reader and writer are closed under the handle's
 * own lock. Returns 1 on success, or -1 with error 300 for an unknown id or 310 on an I/O error.
 */
using System;
using bravavia.gen.csu.trace;
using bravavia.gen.localizationrt;
namespace bravavia.gen.abrt.functions
{
	public class CloseFile
	{
		public static int  Execute(System.Object rp1, IRuntimePStepContext rp2, GlobData globdata, int fileId)
		{
			globdata.GetErrorData().SetFunctionName("CloseFile");
			globdata.GetErrorData().SetErrorMessage(""); 
			globdata.GetErrorData().SetErrorMessageNumber(0);
			FileHandle fh = null;
			
			lock(FileHandle.handleList)
			{
				for (int i = 0; i < FileHandle.handleList.Count; i++)
				{
					if (fileId == ((FileHandle) FileHandle.handleList[i]).id)
					{
						fh = (FileHandle) FileHandle.handleList[i];
						// The handle leaves the list before its streams are closed, so even when
						// closing fails the id can no longer be found here.
						FileHandle.handleList.RemoveAt(i);
						break;
					}
				}
			}
			
			if (fh == null)
			{
				globdata.GetErrorData().SetErrorMessageNumber(300); 
				globdata.GetErrorData().SetErrorMessage(MessageBundle.GetMessage("abrt", "InvalidFileNumber", null, globdata.GetStateData().Culture));
				return - 1;
			}
			lock(fh)
			{
				try
				{
					if (fh.reader != null)
					{
						fh.reader.Close();
						fh.reader = null;
					}
						
					if (fh.writer != null)
					{
						// Buffered text is flushed before the writer closes.
						fh.writer.Flush();
						fh.writer.Close();
						fh.writer = null;
					}
				}
				catch (System.IO.IOException ioe)
				{
					globdata.GetErrorData().SetErrorMessageNumber(310); 
					globdata.GetErrorData().SetErrorMessage(MessageBundle.GetMessage("abrt", "IOException", new string[]{ioe.Message}, globdata.GetStateData().Culture));
					return - 1;
				}
			}
			fh = null;
			return 1;
		}
	
	
		public static int  Execute(System.Object rp1, IRuntimePStepContext rp2, GlobData globdata, double fileId)
		{
			return Execute(rp1, rp2, globdata, (int) fileId);
		}
	}
}
