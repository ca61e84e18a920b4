/*
 * Clears the shared error data under the name Ceiling and returns the smallest whole number not
 * below the input, so -1.5 gives -1.
 */
using System;
using bravavia.gen.csu.trace;
namespace bravavia.gen.abrt.functions
{
	public class Ceiling
	{
		public static double  Execute(System.Object rp1, IRuntimePStepContext rp2, GlobData globdata, double data)
		{
			globdata.GetErrorData().SetFunctionName("Ceiling");
			globdata.GetErrorData().SetErrorMessage(""); 
			globdata.GetErrorData().SetErrorMessageNumber(0);
			
			return System.Math.Ceiling(data);
		}
	}
}
