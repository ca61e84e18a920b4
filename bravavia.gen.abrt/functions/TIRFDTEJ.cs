/*
 * Converts an integer date from DF_YYYYMMDD to DF_YYYYNNN form through TIRDAT2.ConvertDateFormat
 * and copies the result to outDate. Only a null output is reported, with message 130. No
 * ValidateDate call is made here, so the result for a bad input depends entirely on
 * ConvertDateFormat.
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

	public class TIRFDTEJ
	{
		public static void Execute(Object rp1, bravavia.gen.abrt.IRuntimePStepContext rp2, GlobData globdata, int inDate, bravavia.gen.vwrt.types.IntAttr outDate) 
		{
			globdata.GetErrorData().SetFunctionName("TIRFDTEJ");
			if (outDate == null) 
			{
				globdata.GetErrorData().SetErrorEncountered('Y');
				globdata.GetErrorData().SetLastStatus("IE");
				globdata.GetErrorData().SetErrorMessageNumber(130);
				globdata.GetErrorData().SetErrorMessage( MessageBundle.GetMessage("abrt", "TIRM130E", null, globdata.GetStateData().Culture) );
			} 
			else 
			{		
				IntAttr julianDate = bravavia.gen.vwrt.types.IntAttr.GetInstance(inDate);
				// The conversion rewrites the wrapper's value, which is why the value is read from
				// julianDate afterwards and not from inDate.
				TIRDAT2.ConvertDateFormat(julianDate, TIRDAT2.DF_YYYYMMDD, TIRDAT2.DF_YYYYNNN);
				outDate.Set(julianDate.Get());
				julianDate.FreeInstance();
			}
		}
	}
}
