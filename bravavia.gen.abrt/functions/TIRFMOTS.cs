namespace bravavia.gen.abrt.functions
{
	using System;
	using bravavia.gen.localizationrt;
	using bravavia.gen.vwrt.types;
	/// <summary>Returns, as an integer, the month portion of a Time Stamp. 
	/// </summary>
	 
	public class TIRFMOTS
	{
		
		/// <summary>
		/// A null input or output reports 130. An invalid date part reports 137 and sets the output
		/// to 0.
		/// </summary>
		public static void  Execute(System.Object rp1, IRuntimePStepContext rp2, GlobData globdata, System.String inTS, ShortAttr outMonth)
		{
			
			globdata.GetErrorData().SetFunctionName("TIRFMOTS");
			
			// verify the input and the output are not null
			if (outMonth == null || inTS == null)
			{
				globdata.GetErrorData().SetErrorEncountered('Y');
				globdata.GetErrorData().SetLastStatus("IE");
				globdata.GetErrorData().SetErrorMessageNumber(130);
				globdata.GetErrorData().SetErrorMessage(MessageBundle.GetMessage("abrt", "TIRM130E", null, globdata.GetStateData().Culture));
				if (outMonth != null)
					outMonth.Set((short) 0);
			}
			else
			{
				// verify the date portion of inTS
				IntAttr tempDate = IntAttr.GetInstance();
                StringAttr tempTS = StringAttr.GetInstance(inTS);
                // Only the date part is checked, in format 48; the time part of the timestamp is
                // not validated.
                TIRDAT2.GetTimestampDateValue(tempTS, tempDate, TIRDAT2.DF_YYYYMMDD);
                tempTS.FreeInstance();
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
                } else {
                    outMonth.Set(TIRDAT2.GetDateMonthValue(tempDate, TIRDAT2.DF_YYYYMMDD));
                    // Free up the temporary instance of an IntAttr
                    tempDate.FreeInstance();
                }
			}
		}
	}
}
