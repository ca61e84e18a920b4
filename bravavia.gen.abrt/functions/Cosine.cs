/*
 * Clears the shared error data under the name Cosine and returns the cosine of an angle given in
 * radians, so 0 gives 1.
 */
using System;
using bravavia.gen.csu.trace;
namespace bravavia.gen.abrt.functions
{
	public class Cosine
	{
		public static double  Execute(System.Object rp1, IRuntimePStepContext rp2, GlobData globdata, double angle)
		{
			globdata.GetErrorData().SetFunctionName("Cosine");
			globdata.GetErrorData().SetErrorMessage(""); 
			globdata.GetErrorData().SetErrorMessageNumber(0);
			
			return System.Math.Cos(angle);
		}
	}
}
