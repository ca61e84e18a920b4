/*
 * Passes a date integer straight through to an IntAttr output. Only the error data in globdata is
 * touched, and only when there is no output to write to.
 */
namespace bravavia.gen.abrt.functions
{
	using System;
	using bravavia.gen.abrt.dispatcher.dbio;
	using bravavia.gen.abrt.serversync;
	using bravavia.gen.cobpdt;
	using bravavia.gen.csu;
	using bravavia.gen.vwrt;
	using bravavia.gen.msgs.abrt;
	using bravavia.gen.vwrt.types;
	using bravavia.gen.localizationrt;

	public class TIRFDNUM
	{
		/// <summary>
		/// Copies inDate unchanged, with no validation. This only sets the function name and
		/// rejects a missing output.
		/// </summary>
		public static void Execute(Object rp1, bravavia.gen.abrt.IRuntimePStepContext rp2, GlobData globdata, int inDate, bravavia.gen.vwrt.types.IntAttr outDate) 
		{
			// The name is recorded before the null check, so a 130 error set below is reported
			// under this function.
			globdata.GetErrorData().SetFunctionName("TIRFDNUM");
			if (outDate == null) 
			{
				globdata.GetErrorData().SetErrorEncountered('Y');
				globdata.GetErrorData().SetLastStatus("IE");
				globdata.GetErrorData().SetErrorMessageNumber(130);
				globdata.GetErrorData().SetErrorMessage( MessageBundle.GetMessage("abrt", "TIRM130E", null, globdata.GetStateData().Culture) );
			} 
			else 
			{
				// Any int is stored as given, including 0 or a value that is not a real date.
				outDate.Set(inDate);
			}
		}
	}
}
