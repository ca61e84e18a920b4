/*
 * Scans a string character by character and stores the digits it finds, read as one integer, into
 * outNum through SetNativeLong. Spaces are skipped wherever they appear. More than 15 digits gives
 * error 145. A misplaced or repeated sign, a second ',' or '.', or any other character gives error
 * 143. Each error stores 0 and returns at once.
 */
namespace bravavia.gen.abrt.functions
{
	using System;
	using bravavia.gen.localizationrt;
	using bravavia.gen.vwrt.types;
	/// <summary>Converts a character string into a number and returns it as a decimal number. 
	/// </summary>
	 
	public class TIRFNUM
	{
		
		public static void  Execute(System.Object rp1, IRuntimePStepContext rp2, GlobData globdata, System.String inStr, DoubleAttr outNum)
		{
			
			globdata.GetErrorData().SetFunctionName("TIRFNUM");
			
			// verify the input and the output are not null
			if (outNum == null || inStr == null)
			{
				globdata.GetErrorData().SetErrorEncountered('Y');
				globdata.GetErrorData().SetLastStatus("IE");
				globdata.GetErrorData().SetErrorMessageNumber(130);
				globdata.GetErrorData().SetErrorMessage(MessageBundle.GetMessage("abrt", "TIRM130E", null, globdata.GetStateData().Culture));
				if (outNum != null)
					outNum.Set(0d);
			}
			else
			{
				// Only digits change orgNum. hasSign and hasDecimal record that a sign or
				// separator has been seen and are used only by the placement checks below.
				long orgNum = 0;
				int numParsed = 0;
				bool hasSign = false;
				bool hasDecimal = false;
				
				for (int i = 0; i < inStr.Length; i++)
				{
					switch (inStr[i])
					{
						
						case ' ': 
							break;
						
						case '0': 
						case '1': 
						case '2': 
						case '3': 
						case '4': 
						case '5': 
						case '6': 
						case '7': 
						case '8': 
						case '9': 
							// The 15-digit cap keeps orgNum well within the range of a long, so
							// the multiplication below cannot overflow.
							if (numParsed >= 15)
							{
								globdata.GetErrorData().SetErrorEncountered('Y');
								globdata.GetErrorData().SetLastStatus("IE");
								globdata.GetErrorData().SetErrorMessageNumber(145);
								globdata.GetErrorData().SetErrorMessage(MessageBundle.GetMessage("abrt", "TIRM145E", null, globdata.GetStateData().Culture));
								outNum.Set(0d);
								return ;
							}
							numParsed++;
							// For example, "12" gives 0*10+1 = 1, then 1*10+2 = 12.
							orgNum = (orgNum * 10) + inStr[i] - '0';
							break;
						
						
						case '+': 
						case '-': 
							// A sign is valid only once, and only before any digit or separator:
							// "-5" passes, while "5-" and "--5" give 143.
							if (hasSign || numParsed > 0 || hasDecimal)
							{
								globdata.GetErrorData().SetErrorEncountered('Y');
								globdata.GetErrorData().SetLastStatus("IE");
								globdata.GetErrorData().SetErrorMessageNumber(143);
								globdata.GetErrorData().SetErrorMessage(MessageBundle.GetMessage("abrt", "TIRM143E", null, globdata.GetStateData().Culture));
								outNum.Set(0d);
								return ;
							}
							hasSign = true;
							break;
						
						
						case ',': 
							case '.': 
							if (hasDecimal)
							{
								globdata.GetErrorData().SetErrorEncountered('Y');
								globdata.GetErrorData().SetLastStatus("IE");
								globdata.GetErrorData().SetErrorMessageNumber(143);
								globdata.GetErrorData().SetErrorMessage(MessageBundle.GetMessage("abrt", "TIRM143E", null, globdata.GetStateData().Culture));
								outNum.Set(0d);
								return ;
							}
							hasDecimal = true;
							break;
						
						default: 
							globdata.GetErrorData().SetErrorEncountered('Y');
							globdata.GetErrorData().SetLastStatus("IE");
							globdata.GetErrorData().SetErrorMessageNumber(143);
							globdata.GetErrorData().SetErrorMessage(MessageBundle.GetMessage("abrt", "TIRM143E", null, globdata.GetStateData().Culture));
							outNum.Set(0d);
							return ;
					}
				}

                // An empty or all-blank input stores 0 with no error.
                outNum.SetNativeLong(orgNum);
			}
		}
	}
}
