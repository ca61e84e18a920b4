/*
 * Renames or moves a file after checking both names, the shared list of open file handles and the
 * file system. It returns 1 on success and -1 on any failure, leaving an error number and message
 * in globdata. Both paths are checked against FileHandle.handleList under its lock, so a file
 * listed there as open is neither renamed nor replaced.
 */
using System;

using bravavia.gen.exits;
using bravavia.gen.vwrt;
using bravavia.gen.localizationrt;


namespace bravavia.gen.abrt.functions
{
	public class RenameFile
	{

		public static int Execute(Object rp1, IRuntimePStepContext rp2, GlobData globdata, String fromFilename, String toFilename)
		{
			globdata.GetErrorData().SetFunctionName("RenameFile");
			globdata.GetErrorData().SetErrorMessage("");
			globdata.GetErrorData().SetErrorMessageNumber(0);

			// Both names are checked as they will be after trimming, so a name made only of blanks
			// fails this check.
			if ((toFilename == null) || (toFilename.Trim().Length == 0)
				|| (fromFilename == null) || (fromFilename.Trim().Length == 0))
			{
				globdata.GetErrorData().SetErrorMessageNumber(301);
				globdata.GetErrorData().SetErrorMessage(MessageBundle.GetMessage("abrt", "MissingMandatoryParm", null, globdata.GetStateData().Culture));
				return -1;
			}
			fromFilename = fromFilename.Trim();
			toFilename = toFilename.Trim();

			// toChkFile describes the source path (fromFilename) and fromChkFile the target path
			// (toFilename); the checks and the move below rely on that pairing.
			System.IO.FileInfo toChkFile = new System.IO.FileInfo(fromFilename);
			if (toChkFile == null)
			{
				globdata.GetErrorData().SetErrorMessageNumber(301);
				globdata.GetErrorData().SetErrorMessage(MessageBundle.GetMessage("abrt", "MissingMandatoryParm", null, globdata.GetStateData().Culture));
				return -1;
			}

			System.IO.FileInfo fromChkFile = new System.IO.FileInfo(toFilename);
			if (fromChkFile == null)
			{
				globdata.GetErrorData().SetErrorMessageNumber(301);
				globdata.GetErrorData().SetErrorMessage(MessageBundle.GetMessage("abrt", "MissingMandatoryParm", null, globdata.GetStateData().Culture));
				return -1;
			}

			lock (FileHandle.handleList)
			{
				for (int ii = 0; ii < FileHandle.handleList.Count; ii++)
				{
					// FullName turns relative paths into absolute ones, and the paths are then
					// compared as plain strings, so the match is case-sensitive.
					if (toChkFile.FullName.Equals(((FileHandle)FileHandle.handleList[ii]).fileInfo.FullName))
					{
						globdata.GetErrorData().SetErrorMessageNumber(305);
						globdata.GetErrorData().SetErrorMessage(MessageBundle.GetMessage("abrt", "FileAlreadyOpen", null, globdata.GetStateData().Culture));
						return -1;
					}
					if (fromChkFile.FullName.Equals(((FileHandle)FileHandle.handleList[ii]).fileInfo.FullName))
					{
						globdata.GetErrorData().SetErrorMessageNumber(305);
						globdata.GetErrorData().SetErrorMessage(MessageBundle.GetMessage("abrt", "FileAlreadyOpen", null, globdata.GetStateData().Culture));
						return -1;
					}
				}
			}

			try
			{
				// The source must exist (error 311) and the target must not (error 302), so an
				// existing file is never overwritten.
				if (toChkFile.Exists == false)
				{
					globdata.GetErrorData().SetErrorMessageNumber(311);
					globdata.GetErrorData().SetErrorMessage(MessageBundle.GetMessage("abrt", "IOException", new String[] { "file does not exist" }, globdata.GetStateData().Culture));
					return -1;
				}
				if (fromChkFile.Exists == true)
				{
					globdata.GetErrorData().SetErrorMessageNumber(302);
					globdata.GetErrorData().SetErrorMessage(MessageBundle.GetMessage("abrt", "FileAlreadyExists", null, globdata.GetStateData().Culture));
					return -1;
				}
                try
                {
                    // The target may name another directory, which makes this a move rather than a
                    // plain rename.
                    toChkFile.MoveTo(toFilename);
                    return 1;
                }
                catch (System.IO.IOException)
                {
                    // An IOException from the move reports error 305 with a fixed text; any other
                    // exception reaches the outer handler, which passes on its own message.
                    globdata.GetErrorData().SetErrorMessageNumber(305);
                    globdata.GetErrorData().SetErrorMessage(MessageBundle.GetMessage("abrt", "UnexpectedException", new String[] { "file rename returned false" }, globdata.GetStateData().Culture));
                    return -1;
                }
			}
			catch (System.Exception e) 
			{
				globdata.GetErrorData().SetErrorMessageNumber(305);
				globdata.GetErrorData().SetErrorMessage(MessageBundle.GetMessage("abrt", "UnexpectedException", new String[] { e.Message }, globdata.GetStateData().Culture));
				return -1;
			}

		}

	}
}
