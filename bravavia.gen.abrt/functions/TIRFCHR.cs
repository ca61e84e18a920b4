/*
 * Turns a number into a string of the digits of its whole part, with the sign and fraction
 * dropped, and records error 130 when no output field is given.
 */
using System;
using System;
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
	/// Convert Numeric to String
	/// </summary>
	public class TIRFCHR
	{
		public static void Execute(object rp1, IRuntimePStepContext rp2, GlobData globdata, double inNum, StringAttr outStr)
		{
			globdata.GetErrorData().SetFunctionName("TIRFCHR");
			if (outStr == null)
			{
				globdata.GetErrorData().SetErrorEncountered('Y');
				globdata.GetErrorData().SetLastStatus("IE");
				globdata.GetErrorData().SetErrorMessageNumber(130);
				globdata.GetErrorData().SetErrorMessage(
					bravavia.gen.localizationrt.MessageBundle.GetMessage(
					"abrt", "TIRM130E", null, globdata.GetStateData().Culture));
				return;
			}

			// Abs then Floor drops sign and fraction: -123.9 becomes 123, padded on the left to
			// 000000000000123; longer numbers get no padding.
			string numStr = Convert.ToString((long)(Math.Floor(Math.Abs(inNum))));
			while (numStr.Length < 15)
				numStr = '0' + numStr;

			outStr.Set(numStr);
			return;
		}
	}
}
