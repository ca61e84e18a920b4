/*
 * Extracts the month from an integer YYYYMMDD date into outMonth. A zero date is accepted and
 * gives month 0 with no error. Other dates are wrapped in a temporary IntAttr, checked by
 * TIRDAT2.ValidateDate, and read with GetDateMonthValue; the temporary is freed on each path that
 * creates it. Any failure sets error 137 and stores 0.
 */
namespace bravavia.gen.abrt.functions
{
	using System;
	using bravavia.gen.localizationrt;
	using bravavia.gen.vwrt.types;
	/// <summary>Converts a Function Yyymmdd Date into month (1-12) and returns it as an integer. 
	/// </summary>
	 
	public class TIRFMTH
	{
		
		public static void  Execute(System.Object rp1, IRuntimePStepContext rp2, GlobData globdata, int inDate, ShortAttr outMonth)
		{
			
			globdata.GetErrorData().SetFunctionName("TIRFMTH");
			
			// verify the output is not null
			if (outMonth == null)
			{
				// A null output only records error 130, since there is nowhere to write a result.
				globdata.GetErrorData().SetErrorEncountered('Y');
				globdata.GetErrorData().SetLastStatus("IE");
				globdata.GetErrorData().SetErrorMessageNumber(130);
				globdata.GetErrorData().SetErrorMessage(MessageBundle.GetMessage("abrt", "TIRM130E", null, globdata.GetStateData().Culture));
			}
			else if (inDate == 0)
			{
				outMonth.Set((short) 0);
			}
			else
			{
				// verify inDate
				IntAttr tempDate = IntAttr.GetInstance(inDate);
                if (!TIRDAT2.ValidateDate(tempDate, TIRDAT2.DF_YYYYMMDD, null))
				{
					globdata.GetErrorData().SetErrorEncountered('Y');
					globdata.GetErrorData().SetLastStatus("IE");
					globdata.GetErrorData().SetErrorMessageNumber(137);
					globdata.GetErrorData().SetErrorMessage(MessageBundle.GetMessage("abrt", "TIRM137E", null, globdata.GetStateData().Culture));
					outMonth.Set((short) 0);
                    // Free up the temporary instance of an IntAttr
                    tempDate.FreeInstance();
                    return;
				}

                // For example, 20240315 gives a month of 3.
                short tempVal = TIRDAT2.GetDateMonthValue(tempDate, TIRDAT2.DF_YYYYMMDD);
                // Free up the temporary instance of an IntAttr
                tempDate.FreeInstance();
                // A month outside 1 to 12 is reported as 137 instead of being stored, even after
                // validation has passed.
                if (tempVal < 1 || tempVal > 12)
                {
                    globdata.GetErrorData().SetErrorEncountered('Y');
                    globdata.GetErrorData().SetLastStatus("IE");
                    globdata.GetErrorData().SetErrorMessageNumber(137);
                    globdata.GetErrorData().SetErrorMessage(MessageBundle.GetMessage("abrt", "TIRM137E", null, globdata.GetStateData().Culture));
                    outMonth.Set((short)0);
                }
                else
                    outMonth.Set(tempVal);
            }
		}
	}
}
