/*
 * Works the annuity the other way round: from a per-period payment, a percent rate and a period
 * count, it returns the rounded principal those payments repay. It uses the same sentinels: -1
 * with code 502 for a negative payment or a non-positive rate or count, and -2 with code 506 on an
 * arithmetic exception.
 */
using System;
using bravavia.gen.csu.trace;
using bravavia.gen.localizationrt;
namespace bravavia.gen.abrt.functions
{
	public class AnnuityPrincipalPayment
	{
		public static double  Execute(System.Object rp1, IRuntimePStepContext rp2, GlobData globdata, double paymentAmount, double interestRate, int payments)
		{
			globdata.GetErrorData().SetFunctionName("AnnuityPrincipalPayment");
			globdata.GetErrorData().SetErrorMessage(""); 
			globdata.GetErrorData().SetErrorMessageNumber(0);
			
			
			if (paymentAmount < 0 || interestRate <= 0 || payments <= 0)
			{
				globdata.GetErrorData().SetErrorMessageNumber(502); 
				globdata.GetErrorData().SetErrorMessage(MessageBundle.GetMessage("abrt", "InputIsZeroOrNegative", null, globdata.GetStateData().Culture));
				return -1;
			}
			
			double r = interestRate / 100; // convert from percent
			
			try
			{
				double t = 1.0 / System.Math.Pow(1.0 + r, (double)payments);
				// Multiplies by the factor AnnuityPayment divides by, so 576.19 at 10 percent over
				// 2 periods gives 576.19 × 1.7355 ≈ 1000.00.
				double pp = paymentAmount * ((1.0 - t) / r); 
				
				return System.Math.Round(pp, 2);
			}
			catch (System.ArithmeticException aex)
			{
				globdata.GetErrorData().SetErrorMessageNumber(506); 
				globdata.GetErrorData().SetErrorMessage(MessageBundle.GetMessage("abrt", "ArithmeticException", new string[]{aex.Message}, globdata.GetStateData().Culture));
				return -2;
			}
		}
		

		// convenience function
		public static double  Execute(System.Object rp1, IRuntimePStepContext rp2, GlobData globdata, double paymentAmount, double interestRate, double payments)
		{
			return Execute(rp1, rp2, globdata, paymentAmount, interestRate, (int)payments);
		}
	}
}
