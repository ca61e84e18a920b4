/*
 * Returns the square root of a number; a negative input sets error 502 and returns -2 instead.
 */
using System;

using bravavia.gen.exits;
using bravavia.gen.vwrt;
using bravavia.gen.localizationrt;

namespace bravavia.gen.abrt.functions
{
	public class SquareRoot
	{

		public static double Execute(Object rp1, IRuntimePStepContext rp2, GlobData globdata, double number)
		{
			globdata.GetErrorData().SetFunctionName("SquareRoot");
			globdata.GetErrorData().SetErrorMessage("");
			globdata.GetErrorData().SetErrorMessageNumber(0);

			if (number < 0)
			{
				globdata.GetErrorData().SetErrorMessageNumber(502);
				globdata.GetErrorData().SetErrorMessage(MessageBundle.GetMessage("abrt", "InputLessThanZero", null, globdata.GetStateData().Culture));
				return -2;
			}
			// NaN fails the negative test and comes back from Math.Sqrt as NaN with no error set.
			return Math.Sqrt(number);
		}

	}
}
