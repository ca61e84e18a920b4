/*
 * Turns a yyyymmdd integer into the weekday text that TIRDAT2 returns, writes it to a StringAttr
 * and records failures in the error data of globdata. The date is wrapped in an IntAttr from
 * GetInstance, validated, read for its weekday name and then released with FreeInstance. Each
 * branch after GetInstance calls FreeInstance once, so a change to the branching must keep that
 * pairing.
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

	public class TIRFDOW
	{
		/// <summary>
		/// Sets the day-of-week text for inDate. An invalid date, or a null or empty name from
		/// TIRDAT2, sets "" and error 137.
		/// </summary>
		public static void Execute(Object rp1, bravavia.gen.abrt.IRuntimePStepContext rp2, GlobData globdata, int inDate, bravavia.gen.vwrt.types.StringAttr outDOW) 
		{
			globdata.GetErrorData().SetFunctionName("TIRFDOW");
			// With no output, only error 130 is set: nothing is written and no IntAttr is taken.
			if (outDOW == null) 
			{
				globdata.GetErrorData().SetErrorEncountered('Y');
				globdata.GetErrorData().SetLastStatus("IE");
				globdata.GetErrorData().SetErrorMessageNumber(130);
				globdata.GetErrorData().SetErrorMessage( MessageBundle.GetMessage("abrt", "TIRM130E", null, globdata.GetStateData().Culture) );
			} 
			else 
			{
				IntAttr datein = IntAttr.GetInstance(inDate);
				if (!TIRDAT2.ValidateDate(datein, TIRDAT2.DF_YYYYMMDD, null)) 
				{
					globdata.GetErrorData().SetErrorEncountered('Y');
					globdata.GetErrorData().SetLastStatus("IE");
					globdata.GetErrorData().SetErrorMessageNumber(137);
					globdata.GetErrorData().SetErrorMessage( MessageBundle.GetMessage("abrt", "TIRM137E", null, globdata.GetStateData().Culture) );					
					// The output is cleared, so a caller that ignores the error sees "" rather
					// than a weekday left over from an earlier call.
					outDOW.Set("");
					datein.FreeInstance();
				} 
				else 
				{
					String theDate = TIRDAT2.GetDateDayOfWeekValue(datein, TIRDAT2.DF_YYYYMMDD);
					// It is released right after the read, because only the returned string is
					// used from here on.
					datein.FreeInstance();
					// An empty result is treated as a failure even when the date passed
					// validation.
					if (theDate == null || theDate.Equals("")) 
					{
						globdata.GetErrorData().SetErrorEncountered('Y');
						globdata.GetErrorData().SetLastStatus("IE");
						globdata.GetErrorData().SetErrorMessageNumber(137);
						globdata.GetErrorData().SetErrorMessage( MessageBundle.GetMessage("abrt", "TIRM137E", null, globdata.GetStateData().Culture) );
						outDOW.Set("");
			}
					else 
			{
						outDOW.Set(theDate);
			}
		}
	}
		}
	}
}
