/*
 * Parses a date string into YYYYMMDD form and writes it to outDate. A null input or output is
 * reported with message 130, and outDate is set to 0 when it exists. A nonzero status from
 * TIRDAT2.ParseDate becomes both the message number and the message key. On every error path
 * outDate is set to 0.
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

	public class TIRFDTEC
	{
		public static void Execute(Object rp1, bravavia.gen.abrt.IRuntimePStepContext rp2, GlobData globdata, String inStr, bravavia.gen.vwrt.types.DateAttr outDate) 
		{
			globdata.GetErrorData().SetFunctionName("TIRFDTEC");
			if (outDate == null || inStr == null) 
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
				IntAttr myDate = bravavia.gen.vwrt.types.IntAttr.GetInstance();
				// A status of 0 means success, and any other value is treated as a message number.
				short status = TIRDAT2.ParseDate(inStr, myDate, TIRDAT2.DF_YYYYMMDD);
				if (status != 0) 
				{
					globdata.GetErrorData().SetErrorEncountered('Y');
					globdata.GetErrorData().SetLastStatus("IE");
					globdata.GetErrorData().SetErrorMessageNumber(status);
					// The key is built from the status, so status 137 looks up "TIRM137E"; every
					// status ParseDate can return needs a matching message.
					globdata.GetErrorData().SetErrorMessage( MessageBundle.GetMessage("abrt", "TIRM" + status + "E", null, globdata.GetStateData().Culture) );
					outDate.Set(0);
					myDate.FreeInstance();
				} 
				else 
				{
					// The parsed value is copied out before the wrapper is released.
					outDate.Set(myDate.Get());
					myDate.FreeInstance();
			}
		}
	}
}
}
