/*
 * Raises a number to a power for the runtime and records failures in the shared error data instead
 * of throwing. Error state is cleared first, then two invalid cases are rejected before Math.Pow
 * runs.
 */
namespace bravavia.gen.abrt.functions
{

	using System;
	using bravavia.gen.vwrt;

	/// <summary>
	/// POWER
	/// This function will find the nth power
	/// Return type is Double.
	/// </summary>

	public class Power
	{

		public static double Execute(object rp1, IRuntimePStepContext rp2, GlobData globdata, double number, double power)
		{
			// An empty message and number 0 are set first, so a caller can read 0 afterwards as
			// success.
			globdata.GetErrorData().SetFunctionName("Power");
			globdata.GetErrorData().SetErrorMessage("");
			globdata.GetErrorData().SetErrorMessageNumber(0);

			// Zero raised to zero or to a negative power is refused with error 504, e.g. Power(0,
			// -1).
			if (number == 0 && power <= 0)
			{
				globdata.GetErrorData().SetErrorMessageNumber(504);
				globdata.GetErrorData().SetErrorMessage(bravavia.gen.localizationrt.MessageBundle.GetMessage("abrt", "PowerZeroNegative", null, globdata.GetStateData().Culture));
				// -2 is also a real result, e.g. Power(-2, 1), so only the error number tells the
				// two cases apart.
				return -2;
			}
			// A negative base with a fractional power, e.g. (-8, 0.5), has no real result, so it
			// also gets 504.
			if (number < 0 && power != Math.Floor(power))
			{
				globdata.GetErrorData().SetErrorMessageNumber(504);
				globdata.GetErrorData().SetErrorMessage(bravavia.gen.localizationrt.MessageBundle.GetMessage("abrt", "PowerNegativeNonintegral", null, globdata.GetStateData().Culture));
				return -2;
			}
			try
			{
					return Math.Pow(number, power);
			}
			catch (System.ArithmeticException e) {
				globdata.GetErrorData().SetErrorMessageNumber(504);
				ErrorData errorData = globdata.GetErrorData();
				string context = "abrt";
				string key = "ArithmeticException";
				string []args = new string[]{e.Message};
				errorData.SetErrorMessage(bravavia.gen.localizationrt.MessageBundle.GetMessage(context, key, args, globdata.GetStateData().Culture));
				return -2;
			}
		}
	}
}
