/*
 * Clears the shared error data under the name ArcTangent and returns the arc tangent of any input
 * in radians, between -π/2 and π/2.
 */
using System;
using bravavia.gen.csu.trace;
namespace bravavia.gen.abrt.functions
{
	public class ArcTangent
	{
		public static double  Execute(System.Object rp1, IRuntimePStepContext rp2, GlobData globdata, double value)
		{
			globdata.GetErrorData().SetFunctionName("ArcTangent");
			globdata.GetErrorData().SetErrorMessage(""); 
			globdata.GetErrorData().SetErrorMessageNumber(0);
			return System.Math.Atan(value);
		}
	}
}
