/*
 * Turns a day count back into a YYYYMMDD date by adding it to 00010101. This matches the numbering
 * TIRFDAYS uses, where 00010101 is day 1. Counts below 1 are rejected with message 136, counts
 * above 3652059 with message 140, and results that fail validation with message 139. A null output
 * is reported with message 130. Every other error path writes 0.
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

	public class TIRFDTEN
	{
		public static void Execute(Object rp1, bravavia.gen.abrt.IRuntimePStepContext rp2, GlobData globdata, int inDays, bravavia.gen.vwrt.types.DateAttr outDate) 
		{
			globdata.GetErrorData().SetFunctionName("TIRFDTEN");
			if (outDate == null) 
			{
				globdata.GetErrorData().SetErrorEncountered('Y');
				globdata.GetErrorData().SetLastStatus("IE");
				globdata.GetErrorData().SetErrorMessageNumber(130);
				globdata.GetErrorData().SetErrorMessage( MessageBundle.GetMessage("abrt", "TIRM130E", null, globdata.GetStateData().Culture) );
			} 
			else if (inDays < 1) 
			{
				globdata.GetErrorData().SetErrorEncountered('Y');
				globdata.GetErrorData().SetLastStatus("IE");
				globdata.GetErrorData().SetErrorMessageNumber(136);
				globdata.GetErrorData().SetErrorMessage( MessageBundle.GetMessage("abrt", "TIRM136E", null, globdata.GetStateData().Culture) );
				outDate.Set(0);
			} 
			else if (inDays > 3652059) 
			{
				globdata.GetErrorData().SetErrorEncountered('Y');
				globdata.GetErrorData().SetLastStatus("IE");
				globdata.GetErrorData().SetErrorMessageNumber(140);
				globdata.GetErrorData().SetErrorMessage( MessageBundle.GetMessage("abrt", "TIRM140E", null, globdata.GetStateData().Culture) );
				outDate.Set(0);
			} 
			else 
			{
				// 10101 is 00010101 written as an integer, so the count starts from that date.
				IntAttr myDate = bravavia.gen.vwrt.types.IntAttr.GetInstance(10101);
				// Adding inDays - 1 means inDays 1 leaves 10101 unchanged, and inDays 2 should
				// give 10102.
				TIRDAT2.IncrementDate(myDate, TIRDAT2.DF_YYYYMMDD, inDays - 1);
				
				// The shifted value is checked before it is copied out, even though the count
				// already passed the range checks.
				if (!TIRDAT2.ValidateDate(myDate, TIRDAT2.DF_YYYYMMDD, null)) 
				{
					globdata.GetErrorData().SetErrorEncountered('Y');
					globdata.GetErrorData().SetLastStatus("IE");
					globdata.GetErrorData().SetErrorMessageNumber(139);
					globdata.GetErrorData().SetErrorMessage( MessageBundle.GetMessage("abrt", "TIRM139E", null, globdata.GetStateData().Culture) );
					outDate.Set(0);
					myDate.FreeInstance();
				} 
				else 
				{
					outDate.Set(myDate.Get());
					myDate.FreeInstance();
				}
			}
		}
	}
}
