/*
 * Extracts the minute from an integer time in HHMMSS layout into outMinute. The input is wrapped
 * in a temporary IntAttr, checked with TIRDAT2.ValidateTime, and read with GetTimeMinuteValue. The
 * temporary is freed on each path that creates it. An invalid time, or a minute outside 0 to 59,
 * sets error 141 and stores 0.
 */
namespace bravavia.gen.abrt.functions
{
	using System;
	using bravavia.gen.localizationrt;
	using bravavia.gen.vwrt.types;
	/// <summary>Returns, as an integer, the minute portion of a Time Value. 
	/// </summary>
	 
	public class TIRFMIN
	{
		
		public static void  Execute(System.Object rp1, IRuntimePStepContext rp2, GlobData globdata, int inTime, ShortAttr outMinute)
		{
			
			globdata.GetErrorData().SetFunctionName("TIRFMIN");
			
			// verify the output is not null
			if (outMinute == null)
			{
				// A null output only records error 130, since there is nowhere to write a result.
				globdata.GetErrorData().SetErrorEncountered('Y');
				globdata.GetErrorData().SetLastStatus("IE");
				globdata.GetErrorData().SetErrorMessageNumber(130);
				globdata.GetErrorData().SetErrorMessage(MessageBundle.GetMessage("abrt", "TIRM130E", null, globdata.GetStateData().Culture));
			}
			else
			{
				// verify inTime
				IntAttr tempInTime = IntAttr.GetInstance(inTime);
                if (!TIRDAT2.ValidateTime(tempInTime, TIRDAT2.TF_HHMMSS, null))
				{
					globdata.GetErrorData().SetErrorEncountered('Y');
					globdata.GetErrorData().SetLastStatus("IE");
					globdata.GetErrorData().SetErrorMessageNumber(141);
					globdata.GetErrorData().SetErrorMessage(MessageBundle.GetMessage("abrt", "TIRM141E", null, globdata.GetStateData().Culture));
					outMinute.Set(0);
                    // Free up the temporary instance of an IntAttr
                    tempInTime.FreeInstance();
                    return;
				}

                // For example, an inTime of 143005 gives a minute of 30.
                short tempVal = TIRDAT2.GetTimeMinuteValue(tempInTime, TIRDAT2.TF_HHMMSS);
                // Free up the temporary instance of an IntAttr
                tempInTime.FreeInstance();
                // The bound is checked again after validation, so an out-of-range result is
                // reported as 141 instead of being stored.
                if (tempVal < 0 || tempVal > 59)
                {
                    globdata.GetErrorData().SetErrorEncountered('Y');
                    globdata.GetErrorData().SetLastStatus("IE");
                    globdata.GetErrorData().SetErrorMessageNumber(141);
                    globdata.GetErrorData().SetErrorMessage(MessageBundle.GetMessage("abrt", "TIRM141E", null, globdata.GetStateData().Culture));
                    outMinute.Set(0);
                }
                else 
                    outMinute.Set(tempVal);
            }
		}
	}
}
