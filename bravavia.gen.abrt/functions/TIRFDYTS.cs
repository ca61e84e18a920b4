/*
 * Takes the date part of a timestamp string and returns its day of the month. It follows the same
 * steps as TIRFDSTS, but reads the day with TIRDAT2.GetDateDayValue instead of calling TIRFDAYS. A
 * null input or output is reported with message 130, and an invalid date part with message 137. In
 * both cases outDay is set to 0 when it exists.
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

	public class TIRFDYTS
	{
		public static void Execute(Object rp1, bravavia.gen.abrt.IRuntimePStepContext rp2, GlobData globdata, String inTS, bravavia.gen.vwrt.types.ShortAttr outDay) 
		{
			globdata.GetErrorData().SetFunctionName("TIRFDYTS");
			if (outDay == null || inTS == null) 
			{
				globdata.GetErrorData().SetErrorEncountered('Y');
				globdata.GetErrorData().SetLastStatus("IE");
				globdata.GetErrorData().SetErrorMessageNumber(130);
				globdata.GetErrorData().SetErrorMessage( MessageBundle.GetMessage("abrt", "TIRM130E", null, globdata.GetStateData().Culture) );
				// Here the output is cleared with Set(0), whereas TIRFDSTS uses Reset.
				if ( outDay != null)
				{
					outDay.Set((short)0);
				}
			} 
			else 
			{
				IntAttr datein = bravavia.gen.vwrt.types.IntAttr.GetInstance();
				StringAttr tstr = bravavia.gen.vwrt.types.StringAttr.GetInstance(inTS);
				// The date part is extracted into datein, and the string wrapper is released as
				// soon as this is done.
				TIRDAT2.GetTimestampDateValue(tstr, datein, TIRDAT2.DF_YYYYMMDD);
				tstr.FreeInstance();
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
					// The day is copied without the 1..31 range check that TIRFDAY makes.
					outDay.Set(TIRDAT2.GetDateDayValue(datein, TIRDAT2.DF_YYYYMMDD));
					datein.FreeInstance();
				}
			}
		}
	}
}
