/*
 * Converts a date integer from the DF_YYYYNNN form to DF_YYYYMMDD and stores it in a DateAttr,
 * reporting failures in the error data of globdata. The IntAttr is validated in its input format
 * and then converted in place by ConvertDateFormat, so the value read afterwards is the converted
 * one. The converted date is not validated again.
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

	public class TIRFJDTE
	{
		/// <summary>
		/// Converts a format-51 date to format 48. An invalid input gives 0 and error 139.
		/// </summary>
		public static void Execute(Object rp1, bravavia.gen.abrt.IRuntimePStepContext rp2, GlobData globdata, int inDate, bravavia.gen.vwrt.types.DateAttr outDate) 
		{
			globdata.GetErrorData().SetFunctionName("TIRFJDTE");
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
				// The check uses the input format, because the conversion has not happened yet.
				if ( !TIRDAT2.ValidateDate( julianDate, TIRDAT2.DF_YYYYNNN, null ) )
				{
					globdata.GetErrorData().SetErrorEncountered('Y');
					globdata.GetErrorData().SetLastStatus("IE");
					globdata.GetErrorData().SetErrorMessageNumber(139);
					globdata.GetErrorData().SetErrorMessage( MessageBundle.GetMessage("abrt", "TIRM139E", null, globdata.GetStateData().Culture) );
					outDate.Set(0);
					julianDate.FreeInstance();
			}
				else
			{
					// ConvertDateFormat changes julianDate itself, so the Get that follows returns
					// the DF_YYYYMMDD value.
					TIRDAT2.ConvertDateFormat(julianDate, TIRDAT2.DF_YYYYNNN, TIRDAT2.DF_YYYYMMDD);
					outDate.Set(julianDate.Get());
					julianDate.FreeInstance();
			}
		}
	}
}
}
