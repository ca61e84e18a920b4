/*
 * Extracts the day of the month from an integer date in YYYYMMDD form into outDay, reporting
 * problems through globdata's error data rather than by throwing. The function name is recorded
 * first, so later error fields are attributed to it. A null output is rejected with message 130,
 * and a zero date yields 0. Other dates are validated through TIRDAT2 before the day is read. Each
 * failure sets the flag 'Y', status "IE", a message number and its localized text.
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

	public class TIRFDAY
	{
		public static void Execute(Object rp1, bravavia.gen.abrt.IRuntimePStepContext rp2, GlobData globdata, int inDate, bravavia.gen.vwrt.types.ShortAttr outDay) 
		{
			globdata.GetErrorData().SetFunctionName("TIRFDAY");
			if (outDay == null) 
			{
				globdata.GetErrorData().SetErrorEncountered('Y');
				globdata.GetErrorData().SetLastStatus("IE");
				globdata.GetErrorData().SetErrorMessageNumber(130);
				globdata.GetErrorData().SetErrorMessage( MessageBundle.GetMessage("abrt", "TIRM130E", null, globdata.GetStateData().Culture) );
			} 
			else if (inDate == 0) 
			{
				// A zero date skips validation and gives day 0 without flagging an error.
				outDay.Set((short)0);
			} 
			else 
			{
				// The wrapper from GetInstance is released with FreeInstance on both branches
				// below, so any new exit path must release it too.
				IntAttr datein = IntAttr.GetInstance(inDate);
				if (!TIRDAT2.ValidateDate(datein, TIRDAT2.DF_YYYYMMDD, null)) 
				{
					globdata.GetErrorData().SetErrorEncountered('Y');
					globdata.GetErrorData().SetLastStatus("IE");
					globdata.GetErrorData().SetErrorMessageNumber(137);
					globdata.GetErrorData().SetErrorMessage( MessageBundle.GetMessage("abrt", "TIRM137E", null, globdata.GetStateData().Culture) );
					outDay.Set((short)0);
					datein.FreeInstance();
				} 
				else 
				{
					// Example: 20240315 gives 15; datein is released straight away because nothing
					// below reads it.
					short day = TIRDAT2.GetDateDayValue(datein, TIRDAT2.DF_YYYYMMDD);
					datein.FreeInstance();
					// A day outside 1..31 is reported with the same message 137 as an invalid
					// date, and the output is set to 0.
					if (day < 1 || day > 31) 
					{
						globdata.GetErrorData().SetErrorEncountered('Y');
						globdata.GetErrorData().SetLastStatus("IE");
						globdata.GetErrorData().SetErrorMessageNumber(137);
						globdata.GetErrorData().SetErrorMessage( MessageBundle.GetMessage("abrt", "TIRM137E", null, globdata.GetStateData().Culture) );									
						outDay.Set((short)0);
			}
					else 
			{
						outDay.Set(day);
			}
		}
	}
		}
	}
}
