/*
 * Concatenates ten strings after removing trailing spaces from each; if any argument is null, it
 * sets error 700 and returns the empty string.
 */
using System;
using System.Text;

using bravavia.gen.exits;
using bravavia.gen.vwrt;
using bravavia.gen.localizationrt;

namespace bravavia.gen.abrt.functions
{
	public class StringPlusOperator
	{

		public static String Execute(Object rp1, IRuntimePStepContext rp2, GlobData globdata, String source1, String source2, String source3, String source4, String source5, String source6, String source7, String source8, String source9, String source10)
		{
			globdata.GetErrorData().SetFunctionName("StringPlusOperator");
			globdata.GetErrorData().SetErrorMessage("");
			globdata.GetErrorData().SetErrorMessageNumber(0);

			if (source1 == null || source2 == null || source3 == null || source4 == null || source5 == null || source6 == null || source7 == null || source8 == null || source9 == null || source10 == null)
			{
				globdata.GetErrorData().SetErrorMessageNumber(700);
				globdata.GetErrorData().SetErrorMessage(MessageBundle.GetMessage("abrt", "MissingMandatoryParm", null, globdata.GetStateData().Culture));
				return "";
			}
			StringBuilder sb = new StringBuilder("");
			for (int ii = 1; ii < 11; ii++)
			{
				String source = 
					ii == 1 ? source1 :
					ii == 2 ? source2 :
					ii == 3 ? source3 :
					ii == 4 ? source4 :
					ii == 5 ? source5 :
					ii == 6 ? source6 :
					ii == 7 ? source7 :
					ii == 8 ? source8 :
					ii == 9 ? source9 :
					ii == 10 ? source10 :
					source1;
				int jj;
				// jj ends on the last character that is not a space, or at -1 when the string is
				// empty or all spaces.
				for (jj = source.Length - 1 ; jj >= 0 ; jj--)
				{
					if (source[jj] != ' ')
						break;
				}
				// Only strings that have trailing spaces and at least one other character are cut:
				// "ab  " adds "ab", while "   " goes to the else branch and is added whole. Only
				// the space character counts, not tabs.
				if (jj >= 0 && jj < source.Length -1)
				{
					sb.Append(source.Substring(0, jj+1));
				}
				else
				{
					sb.Append(source);
				}
			}
			return sb.ToString();
		}
	}
}
