/*
 * Records Abort as the current function with a cleared error, then ends the process with the given
 * exit code. The double overload truncates toward zero, so 3.9 exits with 3, and the parameterless
 * one exits with 0.
 */
using System;
using bravavia.gen.csu.trace;
using bravavia.gen.localizationrt;
namespace bravavia.gen.abrt.functions
{
	public class Abort
	{
		public static void  Execute(System.Object rp1, IRuntimePStepContext rp2, GlobData globdata, int status)
		{
			globdata.GetErrorData().SetFunctionName("Abort");
			globdata.GetErrorData().SetErrorMessage(""); 
			globdata.GetErrorData().SetErrorMessageNumber(0);
			System.Environment.Exit(status);
		}
		public static void  Execute(System.Object rp1, IRuntimePStepContext rp2, GlobData globdata, double status)
		{
			Execute(rp1, rp2, globdata, (int)status);
		}
		public 	static void  Execute(System.Object rp1, IRuntimePStepContext rp2, GlobData globdata)
		{
			Execute(rp1, rp2, globdata, 0);
		}
	}
}
