/*
 * Appends a line of text to a file that was opened elsewhere and registered in
 * FileHandle.handleList under a numeric id. Failures set error 300, 307 or 310 and return -1.
 */
namespace bravavia.gen.abrt.functions
{

	using bravavia.gen.vwrt;

	public class PutText
	{

		/// PutText
		/// Returns the number of characters added to the file.

		public static int Execute(object rp1, IRuntimePStepContext rp2, GlobData globdata, int fileId, string text)
		{
			globdata.GetErrorData().SetFunctionName("PutText");
			globdata.GetErrorData().SetErrorMessage("");
			globdata.GetErrorData().SetErrorMessageNumber(0);
	
			FileHandle h1 = null;
			// Null text is written as an empty line, so only the newline is added.
			if (text == null) {
				text = "";
			}
			string newLine = System.Environment.NewLine;
			int counter;

			// The list is locked only for the search; the found handle is then locked on its own
			// while writing.
			lock (FileHandle.handleList)
			{
				for (counter = 0; counter < FileHandle.handleList.Count; counter++)
				{
					if (fileId == ((FileHandle) FileHandle.handleList[counter]).id)
					{
						h1 = (FileHandle) FileHandle.handleList[counter];
						break;
					}
				}
			}

			if (h1 == null)
			{
				// file not yet opened
				globdata.GetErrorData().SetErrorMessageNumber(300);
				// Error 300: no registered handle has this id.
				globdata.GetErrorData().SetErrorMessage(bravavia.gen.localizationrt.MessageBundle.GetMessage("abrt", "InvalidFileNumber", null, globdata.GetStateData().Culture));
				return -1;
			}
	    
			lock (h1)
			{
				// A handle without a writer counts as opened for reading only.
				if (h1.writer == null)
				{
					// file not writeable
					globdata.GetErrorData().SetErrorMessageNumber(307);
					globdata.GetErrorData().SetErrorMessage(bravavia.gen.localizationrt.MessageBundle.GetMessage("abrt", "FileReadOnly", null, globdata.GetStateData().Culture));
					return -1;
				}

				try
				{
					h1.writer.Write(text + newLine);
				}
				catch (System.IO.IOException e) {
					globdata.GetErrorData().SetErrorMessageNumber(310);
					ErrorData errorData = globdata.GetErrorData();
					string context = "abrt";
					string key = "IOException";
					string[] args = new string[]{e.Message};
					errorData.SetErrorMessage(bravavia.gen.localizationrt.MessageBundle.GetMessage(context, key, args, globdata.GetStateData().Culture));
					return -1;
				}
			}

			h1 = null;
			// Counts the text plus the line break, e.g. "abc" with a two-character newline returns
			// 5.
			return text.Length + newLine.Length;

		}

		public static int Execute(object rp1, IRuntimePStepContext rp2, GlobData globdata, double fileId, string text)
		{
			// The id is truncated toward zero, so 3.7 selects file 3.
			return Execute(rp1, rp2, globdata, (int) fileId, text);
		}

	}
}
