/*
 * Takes the date part of a timestamp string in YYYYMMDD form and returns its day count by calling
 * TIRFDAYS. A null input or output is reported with message 130. A date part that fails validation
 * is reported with message 137 and gives output 0.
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

	public class TIRFDSTS
	{
		public static void Execute(Object rp1, bravavia.gen.abrt.IRuntimePStepContext rp2, GlobData globdata, String inTS, bravavia.gen.vwrt.types.IntAttr outDays) 
		{
			globdata.GetErrorData().SetFunctionName("TIRFDSTS");
			if (outDays == null || inTS == null) 
			{
				globdata.GetErrorData().SetErrorEncountered('Y');
				globdata.GetErrorData().SetLastStatus("IE");
				globdata.GetErrorData().SetErrorMessageNumber(130);
				globdata.GetErrorData().SetErrorMessage( MessageBundle.GetMessage("abrt", "TIRM130E", null, globdata.GetStateData().Culture) );
				// Here the output is cleared with Reset instead of Set(0).
				if (outDays != null)
				{
					outDays.Reset();
				}
			} 
			else 
			{
				IntAttr date = bravavia.gen.vwrt.types.IntAttr.GetInstance();
				StringAttr tstr = bravavia.gen.vwrt.types.StringAttr.GetInstance(inTS);
				// The date part is written into date. The string wrapper is released at once
				// because only date is used after this.
				TIRDAT2.GetTimestampDateValue(tstr, date, TIRDAT2.DF_YYYYMMDD);
				tstr.FreeInstance();
				if (!TIRDAT2.ValidateDate(date, TIRDAT2.DF_YYYYMMDD, null)) 
				{
					globdata.GetErrorData().SetErrorEncountered('Y');
					globdata.GetErrorData().SetLastStatus("IE");
					globdata.GetErrorData().SetErrorMessageNumber(137);
					globdata.GetErrorData().SetErrorMessage( MessageBundle.GetMessage("abrt", "TIRM137E", null, globdata.GetStateData().Culture) );					
					outDays.Set(0);
					date.FreeInstance();
				} 	
				else 
				{
					// TIRFDAYS sets the function name to "TIRFDAYS" again, so after this call, and
					// after any error it reports, the recorded name is not "TIRFDSTS".
					TIRFDAYS.Execute(rp1, rp2, globdata, date.Get(), outDays);
					date.FreeInstance();
				}
			}
		}
	}
}
