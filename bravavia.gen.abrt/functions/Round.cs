/*
 * Rounds a number to scale decimal places; a negative scale rounds to the left of the decimal
 * point.
 */
using System;

using bravavia.gen.exits;
using bravavia.gen.vwrt;
using bravavia.gen.localizationrt;

namespace bravavia.gen.abrt.functions
{
	public class Round
	{

		public static double Execute(Object rp1, IRuntimePStepContext rp2, GlobData globdata, double number, double scale)
		{
			globdata.GetErrorData().SetFunctionName("Round");
			globdata.GetErrorData().SetErrorMessage("");
			globdata.GetErrorData().SetErrorMessageNumber(0);

			if (scale > 14 || scale < -14)
			{
				globdata.GetErrorData().SetErrorMessageNumber(506);
				globdata.GetErrorData().SetErrorMessage(MessageBundle.GetMessage("abrt", "InputOutOfRange", new String[] { "-14", "14" }, globdata.GetStateData().Culture));
				return number;
			}
			double ss = Math.Pow(10, scale);
			// With 3.14159 and scale 2, ss is 100, 314.159 rounds to 314, and the result is 3.14.
			// With 1234 and scale -2, the steps give 12.34, then 12, then 1200. Midpoints go to
			// the even neighbour.
			return Math.Round(number * ss) / ss;
		}
	}
}
