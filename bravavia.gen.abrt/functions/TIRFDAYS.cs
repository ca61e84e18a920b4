/*
 * Converts a YYYYMMDD date into a running day count, so that 00010101 gives 1 and 20240315 gives
 * 738960. After checking the output and validating the date through TIRDAT2, it computes the count
 * directly from inDate's digits with a calendar formula. A null output is reported with message
 * 130, and an invalid date with message 137 and output 0.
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

	public class TIRFDAYS
	{
		public static void Execute(Object rp1, bravavia.gen.abrt.IRuntimePStepContext rp2, GlobData globdata, int inDate, bravavia.gen.vwrt.types.IntAttr outDays) 
		{
			globdata.GetErrorData().SetFunctionName("TIRFDAYS");
			if (outDays == null) 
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
					outDays.Set(0);
					datein.FreeInstance();
				} 
				else 
				{					
					datein.FreeInstance();
					// Only the validity check uses datein; the arithmetic below reads the raw
					// inDate.
					int year, month, day,cent,yr,nbdays,adjust;
					
					adjust = 1721425;

					year = inDate / 10000;
					month = ((inDate/100)%100);
					day = (inDate % 100);

					// The year is shifted to start in March (March becomes 0, February of the same
					// year becomes 11 of the previous year), so the leap day falls at the end of a
					// year.
					if ( month > 2 )
						month = month - 3;
					else
					{
						month = month + 9;
						year = year - 1;
					}
					cent = year/100;
					yr = year - 100 * cent;
					// Trace for 20240315: month 0, cent 20, yr 24, giving 730485 + 8766 + 0 + 15 +
					// 1721119 - 1721425 = 738960. For 10101: month 10, year 0, giving 306 + 1 -
					// 306 = 1.
					nbdays= ((146097 * cent) / 4 + (1461 * yr) / 4 + (153 * month + 2) / 5 + day + 1721119 - adjust);

					outDays.Set(nbdays);
					
		}
	}
		}
	}
}
