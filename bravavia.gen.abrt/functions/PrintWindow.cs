/*
 * Sends a print request for a window handle to the step context after clearing the error state.
 * The double overload truncates the handle, so 7.9 becomes 7.
 */
namespace bravavia.gen.abrt.functions
{

	using bravavia.gen.vwrt;

	public class PrintWindow
	{

		public static void Execute(object rp1, IRuntimePStepContext rp2, GlobData globdata, int windowHandle, string printer)
		{

			globdata.GetErrorData().SetFunctionName("PrintWindow");
			globdata.GetErrorData().SetErrorMessage("");
			globdata.GetErrorData().SetErrorMessageNumber(0);

			// With no context, nothing is printed and no error is set.
			if (rp2 != null)
				rp2.PrintWindow(windowHandle, printer);

		}

		public static void Execute(object rp1, IRuntimePStepContext rp2, GlobData globdata, double windowHandle, string printer)
		{
			Execute(rp1, rp2, globdata, (int) windowHandle, printer);
		}

	}

}
