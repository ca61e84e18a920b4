/*
 * Returns the sine of an angle given in radians after clearing the error data; no input sets an
 * error.
 */
using System;

using bravavia.gen.exits;
using bravavia.gen.vwrt;
using bravavia.gen.localizationrt;

namespace bravavia.gen.abrt.functions
{
	public class Sine
	{

		public static double Execute(Object rp1, IRuntimePStepContext rp2, GlobData globdata, double angle)
		{
			globdata.GetErrorData().SetFunctionName("Sine");
			globdata.GetErrorData().SetErrorMessage("");
			globdata.GetErrorData().SetErrorMessageNumber(0);

			return Math.Sin(angle);
		}
	}
}
