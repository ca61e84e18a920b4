/*
 * Returns the arc cosine in radians for inputs in [-1, 1]; anything outside sets error 500 and
 * returns -2, a value Acos cannot produce since its results lie in [0, π].
 */
using System;
using bravavia.gen.csu.trace;
using bravavia.gen.localizationrt;
namespace bravavia.gen.abrt.functions
{
	public class ArcCosine
	{
		public static double  Execute(System.Object rp1, IRuntimePStepContext rp2, GlobData globdata, double value)
		{
			globdata.GetErrorData().SetFunctionName("ArcCosine");
			globdata.GetErrorData().SetErrorMessage(""); 
			globdata.GetErrorData().SetErrorMessageNumber(0);
			if (value < - 1 || value > 1)
			{
				globdata.GetErrorData().SetErrorMessageNumber(500); 
				globdata.GetErrorData().SetErrorMessage(MessageBundle.GetMessage("abrt", "InputOutOfRange", new string[]{"-1.0", "1.0"}, globdata.GetStateData().Culture));
				return - 2;
			}
			else
				return System.Math.Acos(value);
		}
	}
}
