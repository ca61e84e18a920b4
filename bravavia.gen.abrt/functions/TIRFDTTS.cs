/*
 * Pulls the yyyymmdd date out of a timestamp string, validates it and stores it in a DateAttr,
 * recording problems in the error data of globdata. The text is wrapped in a StringAttr only for
 * the extraction call and is released straight after. The IntAttr holding the date is kept until
 * the value has been checked and copied out.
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

	public class TIRFDTTS
	{
		/// <summary>
		/// Sets the date part of a timestamp. Null input reports error 130, and an invalid date
		/// reports error 137. Either way, an existing output is set to 0.
		/// </summary>
		public static void Execute(Object rp1, bravavia.gen.abrt.IRuntimePStepContext rp2, GlobData globdata, String inTS, bravavia.gen.vwrt.types.DateAttr outDate) 
		{
			globdata.GetErrorData().SetFunctionName("TIRFDTTS");
			if (outDate == null || inTS == null) 
			{
				globdata.GetErrorData().SetErrorEncountered('Y');
				globdata.GetErrorData().SetLastStatus("IE");
				globdata.GetErrorData().SetErrorMessageNumber(130);
				globdata.GetErrorData().SetErrorMessage( MessageBundle.GetMessage("abrt", "TIRM130E", null, globdata.GetStateData().Culture) );
				if (outDate != null)
				{
					outDate.Set(0);
				}
			} 
			else 
			{
				IntAttr date = bravavia.gen.vwrt.types.IntAttr.GetInstance();
				StringAttr tstr = bravavia.gen.vwrt.types.StringAttr.GetInstance(inTS);
				// GetTimestampDateValue fills date from tstr, and tstr is not used after this, so
				// it is freed before validation.
				TIRDAT2.GetTimestampDateValue(tstr, date, TIRDAT2.DF_YYYYMMDD);
				tstr.FreeInstance();
				if (!TIRDAT2.ValidateDate(date, TIRDAT2.DF_YYYYMMDD, null)) 
				{
					globdata.GetErrorData().SetErrorEncountered('Y');
					globdata.GetErrorData().SetLastStatus("IE");
					globdata.GetErrorData().SetErrorMessageNumber(137);
					globdata.GetErrorData().SetErrorMessage( MessageBundle.GetMessage("abrt", "TIRM137E", null, globdata.GetStateData().Culture) );
					outDate.Set(0);
					date.FreeInstance();
				} 
				else 
				{
					// The value is copied out first, and date is freed only after the copy.
					outDate.Set(date.Get());
					date.FreeInstance();				
				}
			}
		}
	}
}
