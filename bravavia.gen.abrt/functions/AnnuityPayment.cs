/*
 * Computes the rounded periodic payment that repays a loan over a number of periods at a percent
 * rate per period. Failures go through the shared error data with sentinel returns: -1 with code
 * 502 when the amount is negative or the rate or count is not positive, and -2 with code 506 on an
 * arithmetic exception.
 */
using System;
using bravavia.gen.csu.trace;
using bravavia.gen.localizationrt;
namespace bravavia.gen.abrt.functions
{
	public class AnnuityPayment
	{
		public static double  Execute(System.Object rp1, IRuntimePStepContext rp2, GlobData globdata, double loanAmount, double interestRate, int payments)
		{
			globdata.GetErrorData().SetFunctionName("AnnuityPayment");
			globdata.GetErrorData().SetErrorMessage(""); 
			globdata.GetErrorData().SetErrorMessageNumber(0);


			if (loanAmount < 0 || interestRate <= 0 || payments <= 0)
			{
				globdata.GetErrorData().SetErrorMessageNumber(502); 
				globdata.GetErrorData().SetErrorMessage(MessageBundle.GetMessage("abrt", "InputIsZeroOrNegative", null, globdata.GetStateData().Culture));
				return -1;
			}

			double r = interestRate / 100; // convert from percent
			
			try
			{
				// t is the discount factor (1+r)^-n; for 1000 at 10 percent over 2 periods, t =
				// 1/1.21 ≈ 0.8264, (1 - t)/r ≈ 1.7355 and the payment is 1000/1.7355 ≈ 576.19.
				double t = 1.0 / System.Math.Pow(1.0 + r, (double)payments);
				double ap = loanAmount / ((1.0 - t) / r); 
				
				return System.Math.Round(ap, 2);
			}
			catch (System.ArithmeticException aex)
			{
				globdata.GetErrorData().SetErrorMessageNumber(506); 
				globdata.GetErrorData().SetErrorMessage(MessageBundle.GetMessage("abrt", "ArithmeticException", new string[]{aex.Message}, globdata.GetStateData().Culture));
				return -2;
			}
		}
		

		// convenience function
		public static double  Execute(System.Object rp1, IRuntimePStepContext rp2, GlobData globdata, double loanAmount, double interestRate, double payments)
		{
			return Execute(rp1, rp2, globdata, loanAmount, interestRate, (int)payments);
		}
	}
}
