using System;
using System;
using bravavia.gen.vwrt.types;
using bravavia.gen.vwrt.services;
using bravavia.gen.vwrt.action;
using bravavia.gen.cwrt;
using bravavia.gen.abrt;
using bravavia.gen.abrt.dispatcher;
using bravavia.gen.abrt.dispatcher.task;

namespace bravavia.gen.abrt.functions
{
	/// <summary>
	/// Concatenate Two String Ignoring Trailing Blanks and Copybook Formatting Characters
	/// </summary>
	public class TIRFCCAT
	{
		public static void Execute(object rp1, IRuntimePStepContext rp2, GlobData globdata, String str1, String str2, StringAttr outStr)
		{
			globdata.GetErrorData().SetFunctionName("TIRFCCAT");
			// Any null argument sets error 130; the output is cleared when it exists.
			if (outStr == null || str1 == null || str2 == null)
			{
				globdata.GetErrorData().SetErrorEncountered('Y');
				globdata.GetErrorData().SetLastStatus("IE");
				globdata.GetErrorData().SetErrorMessageNumber(130);
				globdata.GetErrorData().SetErrorMessage(
					bravavia.gen.localizationrt.MessageBundle.GetMessage(
					"abrt", "TIRM130E", null, globdata.GetStateData().Culture));
				if (outStr != null)
					outStr.Set("");
				return;
			}

			// Trailing blanks of the first string are removed before the strings are joined.
			outStr.Set(str1.TrimEnd(' ') + str2);
		}
	}
}
