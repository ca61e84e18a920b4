/*
 * Compares two strings through CompareExit.CompareTo, optionally upper-casing both first; a null
 * argument sets error 700 and returns -2.
 */
using System;

using bravavia.gen.exits;
using bravavia.gen.exits.common;
using bravavia.gen.vwrt;
using bravavia.gen.localizationrt;

namespace bravavia.gen.abrt.functions
{
	public class StringCompare
	{

		public static int Execute(Object rp1, IRuntimePStepContext rp2, GlobData globdata, String string1, String string2, String caseFlag)
		{
			globdata.GetErrorData().SetFunctionName("StringCompare");
			globdata.GetErrorData().SetErrorMessage("");
			globdata.GetErrorData().SetErrorMessageNumber(0);

			if (string1 == null || string2 == null)
			{
				globdata.GetErrorData().SetErrorMessageNumber(700);
				globdata.GetErrorData().SetErrorMessage(MessageBundle.GetMessage("abrt", "MissingMandatoryParm", null, globdata.GetStateData().Culture));
				return -2;
			}
			// Only the exact text "Case_Insensitive" selects case folding; null or any other value
			// compares the strings as given.
			if (caseFlag != null && caseFlag.Equals("Case_Insensitive"))
			{
				string1 = UpperCaseExit.UpperCase(string1);
				string2 = UpperCaseExit.UpperCase(string2);
			}
			return CompareExit.CompareTo(string1, string2);
		}

	}
}
