namespace bravavia.gen.abrt.functions
{
	using System;
	using bravavia.gen.localizationrt;
	using bravavia.gen.vwrt.types;
	
	/// <summary>Returns, as an integer, the microsecond portion of a Time Stamp. 
	/// </summary>
	 
	public class TIRFMICR
	{
		
		/// <summary>
		/// The time part is validated before the microseconds are read. A null or invalid input
		/// sets outMicrosecond to 0.
		/// </summary>
		public static void  Execute(System.Object rp1, IRuntimePStepContext rp2, GlobData globdata, System.String inTS, IntAttr outMicrosecond)
		{
			
			globdata.GetErrorData().SetFunctionName("TIRFMICR");
			
			// verify the input and the output are not null
			if (outMicrosecond == null || inTS == null)
			{
				globdata.GetErrorData().SetErrorEncountered('Y');
				globdata.GetErrorData().SetLastStatus("IE");
				globdata.GetErrorData().SetErrorMessageNumber(130);
				globdata.GetErrorData().SetErrorMessage(MessageBundle.GetMessage("abrt", "TIRM130E", null, globdata.GetStateData().Culture));
				if (outMicrosecond != null)
					outMicrosecond.Set(0);
			}
			else
			{
				// verify the time portion of inTS
				IntAttr tempTime = IntAttr.GetInstance();
				StringAttr tempTS = StringAttr.GetInstance(inTS);
				// Extracts the time part into tempTime; 66 selects the time format used by
				// validation here as well.
				TIRDAT2.GetTimestampTimeValue(tempTS, tempTime, TIRDAT2.TF_HHMMSS);
				if (!TIRDAT2.ValidateTime(tempTime, TIRDAT2.TF_HHMMSS, null)) {
					globdata.GetErrorData().SetErrorEncountered('Y');
					globdata.GetErrorData().SetLastStatus("IE");
					globdata.GetErrorData().SetErrorMessageNumber(141);
					globdata.GetErrorData().SetErrorMessage(MessageBundle.GetMessage("abrt", "TIRM141E", null, globdata.GetStateData().Culture));
					outMicrosecond.Set(0);
					// Both temporaries are freed on this early return; on success tempTS is still
					// needed below.
					tempTS.FreeInstance();
					tempTime.FreeInstance();
					return;
				} else {
					// Free up the temporary instance of an IntAttr
					tempTime.FreeInstance();
				}
				
				TIRDAT2.GetTimestampMicrosecondValue(tempTS, outMicrosecond);
				tempTS.FreeInstance();
			}
		}
	}
}
