/*
 * Takes the time part of a timestamp string through GetTimestampTimeValue, validates it and stores
 * its hour in a ShortAttr, recording failures in the error data of globdata. TIRFHOUR reads from
 * an hhmmss integer, while this method first extracts the time from text. The StringAttr lives
 * only for the extraction, and the IntAttr lives until the hour has been read.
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

	public class TIRFHRTS
	{
		/// <summary>
		/// Sets the hour from a timestamp. Null input reports error 130, and an invalid time
		/// reports error 141. No range check is made on the hour beyond ValidateTime.
		/// </summary>
		public static void Execute(Object rp1, bravavia.gen.abrt.IRuntimePStepContext rp2, GlobData globdata, String inTS, bravavia.gen.vwrt.types.ShortAttr outHour) 
		{
			globdata.GetErrorData().SetFunctionName("TIRFHRTS");
			if (outHour == null || inTS == null) 
			{
				globdata.GetErrorData().SetErrorEncountered('Y');
				globdata.GetErrorData().SetLastStatus("IE");
				globdata.GetErrorData().SetErrorMessageNumber(130);
				globdata.GetErrorData().SetErrorMessage( MessageBundle.GetMessage("abrt", "TIRM130E", null, globdata.GetStateData().Culture) );
				// An output that does exist is zeroed here, so it does not keep an earlier hour
				// when the timestamp is null.
				if (outHour != null)
				{
					outHour.Set((short)0);
				}
			} 
			else 
			{
				IntAttr timein = bravavia.gen.vwrt.types.IntAttr.GetInstance();
				StringAttr tstr = bravavia.gen.vwrt.types.StringAttr.GetInstance(inTS);
				// The time is written into timein in TF_HHMMSS form, and the same format constant
				// is then used to validate it and to read the hour.
				TIRDAT2.GetTimestampTimeValue(tstr, timein, TIRDAT2.TF_HHMMSS);
				tstr.FreeInstance();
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
					// The hour is read before timein is freed, and it goes to the output without a
					// range check of its own.
					outHour.Set(TIRDAT2.GetTimeHourValue(timein, TIRDAT2.TF_HHMMSS));
					timein.FreeInstance();
				}
			}
		}
	}
}
