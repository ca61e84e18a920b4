/*
 * Reads the hour from an hhmmss time integer into a ShortAttr. TIRDAT2 checks the time first and
 * then this method checks the range itself, with failures reported through the error data of
 * globdata. Both failure paths set error 141 and write 0. A valid time at hour 0 also writes 0, so
 * the output alone cannot tell a rejected time from midnight; the error data has to be checked.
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

	public class TIRFHOUR
	{
		/// <summary>
		/// Sets the hour of inTime. Invalid times, or hours outside 0..24, give 0 and error 141. An
		/// hour of 24 is accepted.
		/// </summary>
		public static void Execute(Object rp1, bravavia.gen.abrt.IRuntimePStepContext rp2, GlobData globdata, int inTime, bravavia.gen.vwrt.types.ShortAttr outHour) 
		{
			globdata.GetErrorData().SetFunctionName("TIRFHOUR");
			// With no output, only error 130 is set and no IntAttr is taken.
			if (outHour == null) 
			{
				globdata.GetErrorData().SetErrorEncountered('Y');
				globdata.GetErrorData().SetLastStatus("IE");
				globdata.GetErrorData().SetErrorMessageNumber(130);
				globdata.GetErrorData().SetErrorMessage( MessageBundle.GetMessage("abrt", "TIRM130E", null, globdata.GetStateData().Culture) );
			} 
			else 
			{
				IntAttr timein = IntAttr.GetInstance(inTime);
				// The same TF_HHMMSS constant is passed here and to GetTimeHourValue, so
				// validation and reading interpret inTime the same way.
				if (!TIRDAT2.ValidateTime(timein, TIRDAT2.TF_HHMMSS, null)) 
				{
					globdata.GetErrorData().SetErrorEncountered('Y');
					globdata.GetErrorData().SetLastStatus("IE");
					globdata.GetErrorData().SetErrorMessageNumber(141);
					globdata.GetErrorData().SetErrorMessage( MessageBundle.GetMessage("abrt", "TIRM141E", null, globdata.GetStateData().Culture) );
					outHour.Set((short)0);
					timein.FreeInstance();
				} 
				else 
				{
					short hour = TIRDAT2.GetTimeHourValue(timein, TIRDAT2.TF_HHMMSS);
					// It is released before the range check, because the check only needs the
					// local hour.
					timein.FreeInstance();
					// The upper bound is inclusive, so 24 passes through to outHour.
					if (hour < 0 || hour > 24) 
					{
						globdata.GetErrorData().SetErrorEncountered('Y');
						globdata.GetErrorData().SetLastStatus("IE");
						globdata.GetErrorData().SetErrorMessageNumber(141);
						globdata.GetErrorData().SetErrorMessage( MessageBundle.GetMessage("abrt", "TIRM141E", null, globdata.GetStateData().Culture) );
						outHour.Set((short)0);
			}
					else 
			{
						outHour.Set(hour);
			}
		}
	}
		}
	}
}
