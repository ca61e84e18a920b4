/*
 * Shifts a YYYYMMDD date by a number of years, months and days and writes the resulting date to
 * outDate. Each amount counts only when its matching flag is 'Y'. TIRDAT2.IncrementDate changes
 * the date held in a temporary wrapper, and that value is then copied out. Unless skipValidation
 * is set, the date is validated both before and after the shift, and either failure reports
 * message 141. On every error path outDate is left unchanged.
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

	public class TIRFDDUR
	{
		public static void Execute(Object rp1, bravavia.gen.abrt.IRuntimePStepContext rp2, GlobData globdata, int inDate, char yearsMissing, int years, char monthsMissing, int months, char daysMissing, int days, bool skipValidation, bravavia.gen.vwrt.types.DateAttr outDate) 
		{
			globdata.GetErrorData().SetFunctionName("TIRFDDUR");
			if (outDate == null) 
			{
				globdata.GetErrorData().SetErrorEncountered('Y');
				globdata.GetErrorData().SetLastStatus("IE");
				globdata.GetErrorData().SetErrorMessageNumber(130);
				globdata.GetErrorData().SetErrorMessage( MessageBundle.GetMessage("abrt", "TIRM130E", null, globdata.GetStateData().Culture) );
			} 
			else if (yearsMissing == 'N' && monthsMissing == 'N' && daysMissing == 'N') 
			{
				globdata.GetErrorData().SetErrorEncountered('Y');
				globdata.GetErrorData().SetLastStatus("IE");
				globdata.GetErrorData().SetErrorMessageNumber(130);
				globdata.GetErrorData().SetErrorMessage( MessageBundle.GetMessage("abrt", "TIRM130E", null, globdata.GetStateData().Culture) );
			} 
			else 
			{
				// Any flag value other than 'Y' discards the amount passed with it.
				if ( ! (yearsMissing == 'Y') )
				{
					years = 0;
				}
				if ( ! (monthsMissing == 'Y') )
				{
					months = 0;
				}
				if ( ! (daysMissing == 'Y') )
				{
					days = 0;
				}
				IntAttr datein = IntAttr.GetInstance(inDate);
				// When skipValidation is true, neither check runs, and whatever IncrementDate
				// leaves in datein is copied out.
				if (!skipValidation && !TIRDAT2.ValidateDate(datein, TIRDAT2.DF_YYYYMMDD, null)) 
				{
					globdata.GetErrorData().SetErrorEncountered('Y');
					globdata.GetErrorData().SetLastStatus("IE");
					globdata.GetErrorData().SetErrorMessageNumber(141);
					globdata.GetErrorData().SetErrorMessage( MessageBundle.GetMessage("abrt", "TIRM141E", null, globdata.GetStateData().Culture) );
					datein.FreeInstance();
				} 
				else 
				{
					// The shifted date is read back from datein below, so this call must come
					// before the second check and the copy to outDate.
					TIRDAT2.IncrementDate(datein, TIRDAT2.DF_YYYYMMDD, years, months, days);
					if( !skipValidation && !TIRDAT2.ValidateDate(datein, TIRDAT2.DF_YYYYMMDD, null)) 
					{
						globdata.GetErrorData().SetErrorEncountered('Y');
						globdata.GetErrorData().SetLastStatus("IE");
						globdata.GetErrorData().SetErrorMessageNumber(141);
						globdata.GetErrorData().SetErrorMessage( MessageBundle.GetMessage("abrt", "TIRM141E", null, globdata.GetStateData().Culture) );
						datein.FreeInstance();
					} 
					else 
					{
						// Only this path writes outDate; datein is released on all three branches.
						outDate.Set(datein.Get());
						datein.FreeInstance();
					}
				}
			}
		}
	}
}
