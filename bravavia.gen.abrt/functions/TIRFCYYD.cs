/*
 * Runs the same yyyymmdd to cyymmdd conversion as TIRFCYYN, then sets its own name as the function
 * name.
 */
using bravavia.gen.vwrt.types;
using bravavia.gen.vwrt.services;
using bravavia.gen.vwrt.action;
using bravavia.gen.cwrt;
using bravavia.gen.abrt;
using bravavia.gen.abrt.dispatcher;
using bravavia.gen.abrt.dispatcher.task;

namespace bravavia.gen.abrt.functions
{
	/// <summary>
	/// Date Conversion from yyyymmdd to cyymmdd
	/// </summary>
	public class TIRFCYYD
	{
		public static void Execute(object rp1, IRuntimePStepContext rp2, GlobData globdata, int inDate, IntAttr outDate)
		{
			bravavia.gen.abrt.functions.TIRFCYYN.Execute(rp1, rp2, globdata, inDate, outDate);

			// Set after the call, so it replaces the name TIRFCYYN wrote, even on error.
			globdata.GetErrorData().SetFunctionName("TIRFCYYD");
			return;
		}
	}
}
