/*
 * Returns Math.Tan of an angle in radians, after setting the error data to name "Tangent" with no
 * error.
 */
using System;
using bravavia.gen.vwrt;

namespace bravavia.gen.abrt.functions
{


	public class Tangent 
	{
		public static double Execute(Object rp1, IRuntimePStepContext rp2, GlobData globdata, double angle)
		{
		
			globdata.GetErrorData().SetFunctionName("Tangent");
			globdata.GetErrorData().SetErrorMessage("");
			globdata.GetErrorData().SetErrorMessageNumber(0);
			return Math.Tan(angle);
		}
	}
}
