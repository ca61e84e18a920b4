/*
 * Clears the shared error data under the name AbsoluteValue and returns the magnitude of the
 * input, so -2.5 gives 2.5.
 */
using System;
using bravavia.gen.csu.trace;
namespace bravavia.gen.abrt.functions
{
	public class AbsoluteValue
	{
		public static double  Execute(System.Object rp1, IRuntimePStepContext rp2, GlobData globdata, double data)
		{
			globdata.GetErrorData().SetFunctionName("AbsoluteValue");
			globdata.GetErrorData().SetErrorMessage(""); 
			globdata.GetErrorData().SetErrorMessageNumber(0);
			return System.Math.Abs(data);
		}
	}
}
