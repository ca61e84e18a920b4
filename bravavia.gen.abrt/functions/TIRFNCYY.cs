/*
 * Converts an integer date in CYYMMDD layout to YYYYMMDD in place in outDate. A null output only
 * records error 130.
 */
namespace bravavia.gen.abrt.functions
{
	using System;
	using bravavia.gen.localizationrt;
	using bravavia.gen.vwrt.types;
	/// <summary>Converts a function YYMMDD date to a four-digit, Function YYYMMDD date. 
	/// </summary>
	 
	public class TIRFNCYY
	{
		
		public static void  Execute(System.Object rp1, IRuntimePStepContext rp2, GlobData globdata, int inDate, IntAttr outDate)
		{
			
			globdata.GetErrorData().SetFunctionName("TIRFNCYY");
			
			// verify the output is not null
			if (outDate == null)
			{
				globdata.GetErrorData().SetErrorEncountered('Y');
				globdata.GetErrorData().SetLastStatus("IE");
				globdata.GetErrorData().SetErrorMessageNumber(130);
				globdata.GetErrorData().SetErrorMessage(MessageBundle.GetMessage("abrt", "TIRM130E", null, globdata.GetStateData().Culture));
				if (outDate != null)
					outDate.Set(0);
			}
			else
			{
				// The input is copied into outDate first because ValidateDate and
				// ConvertDateFormat both work on that IntAttr, so no temporary is needed. An
				// invalid date is overwritten with 0.
				outDate.Set(inDate);
				if (!TIRDAT2.ValidateDate(outDate, TIRDAT2.DF_CYYMMDD, null))
				{
					globdata.GetErrorData().SetErrorEncountered('Y');
					globdata.GetErrorData().SetLastStatus("IE");
					globdata.GetErrorData().SetErrorMessageNumber(137);
					globdata.GetErrorData().SetErrorMessage(MessageBundle.GetMessage("abrt", "TIRM137E", null, globdata.GetStateData().Culture));
					outDate.Set(0);
				}
				else
					TIRDAT2.ConvertDateFormat(outDate, TIRDAT2.DF_CYYMMDD, TIRDAT2.DF_YYYYMMDD);
			}
		}
	}
}
