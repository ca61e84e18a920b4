/*
 * Converts a CCYYMMDD integer to CYYMMDD through TIRDAT2.ConvertDateFormat, after checking for an
 * output field and a bounded input; failures go to the error data.
 */
using bravavia.gen.vwrt.types;
using bravavia.gen.vwrt.services;
using bravavia.gen.vwrt.action;
using bravavia.gen.cwrt;
using bravavia.gen.abrt;
using bravavia.gen.abrt.dispatcher;
using bravavia.gen.abrt.dispatcher.task;

namespace bravavia.gen.abrt.functions
{
	/// <summary>
	/// Date Conversion from yyyymmdd to cyymmdd
	/// </summary>
	public class TIRFCYYN
	{
		public static void Execute(object rp1, IRuntimePStepContext rp2, GlobData globdata, int inDate, IntAttr outDate)
		{
			globdata.GetErrorData().SetFunctionName("TIRFCYYN");
			if (outDate == null)
			{
				globdata.GetErrorData().SetErrorEncountered('Y');
				globdata.GetErrorData().SetLastStatus("IE");
				globdata.GetErrorData().SetErrorMessageNumber(130);
				globdata.GetErrorData().SetErrorMessage(
					bravavia.gen.localizationrt.MessageBundle.GetMessage(
					"abrt", "TIRM130E", null, globdata.GetStateData().Culture));
				return;
			}
			else if (inDate < 16000101 || inDate > 25991231)
			{
				// The bound compares whole numbers, not calendar days; out of range gives message
				// 137 and output zero.
				globdata.GetErrorData().SetErrorEncountered('Y');
				globdata.GetErrorData().SetLastStatus("IE");
				globdata.GetErrorData().SetErrorMessageNumber(137);
				globdata.GetErrorData().SetErrorMessage(
					bravavia.gen.localizationrt.MessageBundle.GetMessage(
					"abrt", "TIRM137E", null, globdata.GetStateData().Culture));
				if (outDate != null)
					outDate.Set(0);
				return;
			}

			// The work attribute holds inDate for conversion. Traced: 20240315 has leading part
			// 20, century 20 % 10 + 1 = 1, giving 1240315; 19991231 gives 9 + 1 = 10, wrapped to
			// 0, giving 991231.
			bravavia.gen.vwrt.types.IntAttr work = bravavia.gen.vwrt.types.IntAttr.GetInstance(inDate);
			TIRDAT2.ConvertDateFormat(work, TIRDAT2.DF_YYYYMMDD, TIRDAT2.DF_CYYMMDD);
			outDate.Set(work.Get());
			work.FreeInstance();
			return;
		}
	}
}
