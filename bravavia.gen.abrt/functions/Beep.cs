/*
 * Validates a tone request and forwards it to the step context's Beep. Frequencies outside 37 to
 * 32767 inclusive set error 102, a negative duration sets error 506, and the frequency check wins
 * when both fail.
 */
using System;
using bravavia.gen.csu.trace;
using bravavia.gen.localizationrt;
namespace bravavia.gen.abrt.functions
{
	public class Beep
	{
		public static void  Execute(System.Object rp1, IRuntimePStepContext rp2, GlobData globdata, int frequency, int duration)
		{
			globdata.GetErrorData().SetFunctionName("Beep");
			globdata.GetErrorData().SetErrorMessage(""); 
			globdata.GetErrorData().SetErrorMessageNumber(0);
			if (frequency < 37 || frequency > 32767)
			{
				globdata.GetErrorData().SetErrorMessageNumber(102); 
				globdata.GetErrorData().SetErrorMessage(MessageBundle.GetMessage("abrt", "InputOutOfRange", new string[]{"37", "32767"}, globdata.GetStateData().Culture));
			}
			else if (duration < 0)
			{
				globdata.GetErrorData().SetErrorMessageNumber(506); 
				globdata.GetErrorData().SetErrorMessage(MessageBundle.GetMessage("abrt", "InputLessThanZero", null, globdata.GetStateData().Culture));
			}
			else
			{
				// With no step context the request is dropped without any error being set.
				if (rp2 != null)
				{
					rp2.Beep(frequency, duration);
				}
			}
		}
		
		
		/// <summary>
		/// Doubles are truncated toward zero, so 440.9 becomes 440 before the range check.
		/// </summary>
		public static void  Execute(System.Object rp1, IRuntimePStepContext rp2, GlobData globdata, double frequency, double duration)
		{
			Execute(rp1, rp2, globdata, (int) frequency, (int) duration);
		}
	}
}
