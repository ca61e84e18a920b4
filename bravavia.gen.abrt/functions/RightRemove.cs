/*
 * Drops the given number of characters from the end of a string. It returns the empty string when
 * the count reaches the length or an argument is invalid.
 */
using System;

using bravavia.gen.exits;
using bravavia.gen.vwrt;
using bravavia.gen.localizationrt;

namespace bravavia.gen.abrt.functions
{
	public class RightRemove
	{

		public static String Execute(Object rp1, IRuntimePStepContext rp2, GlobData globdata, String source, int number)
		{
			globdata.GetErrorData().SetFunctionName("RightRemove");
			globdata.GetErrorData().SetErrorMessage("");
			globdata.GetErrorData().SetErrorMessageNumber(0);

			if (source == null)
			{
				globdata.GetErrorData().SetErrorMessageNumber(1000);
				globdata.GetErrorData().SetErrorMessage(MessageBundle.GetMessage("abrt", "MissingMandatoryParm", null, globdata.GetStateData().Culture));
				return "";
			}
			if (number < 0)
			{
				globdata.GetErrorData().SetErrorMessageNumber(1001);
				globdata.GetErrorData().SetErrorMessage(MessageBundle.GetMessage("abrt", "InputLessThanZero", null, globdata.GetStateData().Culture));
				return "";
			}
			if (number >= source.Length)
				return "";
			// For example, "ABCDE" with 2 keeps Substring(0, 3), which gives "ABC".
			return source.Substring(0, source.Length - number);
		}

		public static String Execute(Object rp1, IRuntimePStepContext rp2, GlobData globdata, String source, double number)
		{
			// The cast truncates toward zero, so 2.9 removes two characters and -0.5 becomes 0,
			// which passes the negative check.
			return Execute(rp1, rp2, globdata, source, (int)number);
		}
	}
}
