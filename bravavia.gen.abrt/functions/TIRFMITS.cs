namespace bravavia.gen.abrt.functions
{
	using System;
	using bravavia.gen.localizationrt;
	using bravavia.gen.vwrt.types;
	/// <summary>Returns, as an integer, the minute portion of a Time Stamp. 
	/// </summary>
	 
	public class TIRFMITS
	{
		
		/// <summary>
		/// A null input or output reports 130. An invalid time part reports 141 and sets the output
		/// to 0.
		/// </summary>
		public static void  Execute(System.Object rp1, IRuntimePStepContext rp2, GlobData globdata, System.String inTS, ShortAttr outMinute)
		{
			
			globdata.GetErrorData().SetFunctionName("TIRFMITS");
			
			// verify the input and the output are not null
			if (outMinute == null || inTS == null)
			{
				globdata.GetErrorData().SetErrorEncountered('Y');
				globdata.GetErrorData().SetLastStatus("IE");
				globdata.GetErrorData().SetErrorMessageNumber(130);
				globdata.GetErrorData().SetErrorMessage(MessageBundle.GetMessage("abrt", "TIRM130E", null, globdata.GetStateData().Culture));
				if (outMinute != null)
					outMinute.Set((short) 0);
			}
			else
			{
				// verify the time portion of inTS
				IntAttr tempTime = IntAttr.GetInstance();
                StringAttr tempTS = StringAttr.GetInstance(inTS);
                TIRDAT2.GetTimestampTimeValue(tempTS, tempTime, TIRDAT2.TF_HHMMSS);
                // tempTS can be freed here because the time part has already been copied into
                // tempTime.
                tempTS.FreeInstance();
                if (!TIRDAT2.ValidateTime(tempTime, TIRDAT2.TF_HHMMSS, null))
				{
					globdata.GetErrorData().SetErrorEncountered('Y');
					globdata.GetErrorData().SetLastStatus("IE");
					globdata.GetErrorData().SetErrorMessageNumber(141);
					globdata.GetErrorData().SetErrorMessage(MessageBundle.GetMessage("abrt", "TIRM141E", null, globdata.GetStateData().Culture));
					outMinute.Set((short) 0);
                    // Free up the temporary instance of an IntAttr
                    tempTime.FreeInstance();
                    return;
                } else {
                    outMinute.Set(TIRDAT2.GetTimeMinuteValue(tempTime, TIRDAT2.TF_HHMMSS));
                    // Free up the temporary instance of an IntAttr
                    tempTime.FreeInstance();
                }
			}
		}
	}
}
