/*
 * Copies one file to a new name for the runtime and reports any failure through the error data on
 * globdata, as a message number plus a localized message, while returning 1 or -1. The error data
 * is reset first. Both names are then checked before and after trimming, and each path is checked
 * against the shared FileHandle list under its lock. Existence checks on the source and
 * destination come next, and only then the copy. Exceptions are turned into message numbers
 * instead of escaping, with the more specific directory case caught first.
 */
using System;
using System.IO;
using bravavia.gen.csu.trace;
using bravavia.gen.localizationrt;
namespace bravavia.gen.abrt.functions
{
	public class CopyFile
	{
		/// <summary>
		/// Copies one file to a new name; returns 1 on success, -1 with error data set on failure.
		/// </summary>
		public static int  Execute(System.Object rp1, IRuntimePStepContext rp2, GlobData globdata, System.String fromFilename, System.String toFilename)
		{
			// Clearing the error data on entry means that after a return of 1 the caller sees
			// number 0 and an empty message, never a leftover error from an earlier function.
			globdata.GetErrorData().SetFunctionName("CopyFile");
			globdata.GetErrorData().SetErrorMessage(""); 
			globdata.GetErrorData().SetErrorMessageNumber(0);
			
			// Both names are required; this check runs before trimming, so whitespace-only names
			// still pass here.
			if (toFilename == null || toFilename.Length == 0 || fromFilename == null || fromFilename.Length == 0)
			{
				globdata.GetErrorData().SetErrorMessageNumber(301); 
				globdata.GetErrorData().SetErrorMessage(MessageBundle.GetMessage("abrt", "MissingMandatoryParm", null, globdata.GetStateData().Culture));
				return - 1;
			}
			
			// Trimming means " a.txt " and "a.txt" name the same file; a name made only of spaces
			// becomes empty here and fails with 301 below.
			fromFilename = fromFilename.Trim();
			toFilename = toFilename.Trim();
			if (fromFilename.Length == 0 || toFilename.Length == 0)
			{
				globdata.GetErrorData().SetErrorMessageNumber(301); 
				globdata.GetErrorData().SetErrorMessage(MessageBundle.GetMessage("abrt", "MissingMandatoryParm", null, globdata.GetStateData().Culture));
				return - 1;
			}
			
			System.IO.FileInfo fromFile = new System.IO.FileInfo(fromFilename);
			if (fromFile == null)
			{
				globdata.GetErrorData().SetErrorMessageNumber(301); 
				globdata.GetErrorData().SetErrorMessage(MessageBundle.GetMessage("abrt", "MissingMandatoryParm", null, globdata.GetStateData().Culture));
				return - 1;
			}

			System.IO.FileInfo toFile = new System.IO.FileInfo(toFilename);
			if (toFile == null)
			{
				globdata.GetErrorData().SetErrorMessageNumber(301); 
				globdata.GetErrorData().SetErrorMessage(MessageBundle.GetMessage("abrt", "MissingMandatoryParm", null, globdata.GetStateData().Culture));
				return - 1;
			}

			// Full paths are compared against every open handle, so a file this runtime holds open
			// cannot be copied from or onto.
			lock(FileHandle.handleList)
			{
				// A return inside the loop still releases the lock, because lock exits its monitor
				// on every path out of the block; the first matching handle ends the call.
				for (int i = 0; i < FileHandle.handleList.Count; i++)
				{
					// The comparison is an ordinal, case-sensitive match on full paths.
					if (fromFile.FullName.Equals(((FileHandle) FileHandle.handleList[i]).fileInfo.FullName))
					{
						globdata.GetErrorData().SetErrorMessageNumber(305); 
						globdata.GetErrorData().SetErrorMessage(MessageBundle.GetMessage("abrt", "FileAlreadyOpen", null, globdata.GetStateData().Culture));
						return - 1;
					}
					if (toFile.FullName.Equals(((FileHandle) FileHandle.handleList[i]).fileInfo.FullName))
					{
						globdata.GetErrorData().SetErrorMessageNumber(305); 
						globdata.GetErrorData().SetErrorMessage(MessageBundle.GetMessage("abrt", "FileAlreadyOpen", null, globdata.GetStateData().Culture));
						return - 1;
					}
				}
			}

			try
			{
				if (!fromFile.Exists)
				{
					globdata.GetErrorData().SetErrorMessageNumber(311); 
					globdata.GetErrorData().SetErrorMessage(MessageBundle.GetMessage("abrt", "IOException", new string[]{"file does not exist"}, globdata.GetStateData().Culture));
					return - 1;
				}
				
				// An existing destination is never overwritten.
				if (toFile.Exists)
				{
					globdata.GetErrorData().SetErrorMessageNumber(302); 
					globdata.GetErrorData().SetErrorMessage(MessageBundle.GetMessage("abrt", "FileAlreadyExists", null, globdata.GetStateData().Culture));
					return - 1;
				}
				
				// The trimmed destination name is used, and this CopyTo overload does not
				// overwrite: a file that appears after the Exists check makes it throw an
				// IOException, which the 305 handler reports.
				if (fromFile.CopyTo(toFilename) == null)
				{
					globdata.GetErrorData().SetErrorMessageNumber(302); 
					globdata.GetErrorData().SetErrorMessage(MessageBundle.GetMessage("abrt", "UnableToCopy", null, globdata.GetStateData().Culture));
					return - 1;
				}
			
				return 1;
			}
			catch (DirectoryNotFoundException)
			{
				// DirectoryNotFoundException derives from IOException, so this clause must stay
				// before the IOException clause, or a missing destination directory would be
				// reported as 305 instead of 310.
				globdata.GetErrorData().SetErrorMessageNumber(310); 
				globdata.GetErrorData().SetErrorMessage(MessageBundle.GetMessage("abrt", "IOException", new string[]{"destination directory does not exist"}, globdata.GetStateData().Culture));
				return - 1;
			}
			catch (System.IO.IOException ioe)
			{
				globdata.GetErrorData().SetErrorMessageNumber(305); 
				globdata.GetErrorData().SetErrorMessage(MessageBundle.GetMessage("abrt", "IOException", new string[]{ioe.Message}, globdata.GetStateData().Culture));
				return - 1;
			}
			catch (System.Exception e)
			{
				// Failures outside the IOException family, such as UnauthorizedAccessException for
				// a denied path, land here and also use 305, but with the UnexpectedException
				// message.
				globdata.GetErrorData().SetErrorMessageNumber(305); 
				globdata.GetErrorData().SetErrorMessage(MessageBundle.GetMessage("abrt", "UnexpectedException", new string[]{e.Message}, globdata.GetStateData().Culture));
				return - 1;
			}
		}

	}
}
