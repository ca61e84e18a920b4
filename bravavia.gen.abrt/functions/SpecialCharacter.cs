/*
 * Turns a number from 0 to 255 into a one-character string; input out of range sets error 506 and
 * returns the empty string.
 */
using System;
using System.Text;

using bravavia.gen.exits;
using bravavia.gen.vwrt;
using bravavia.gen.localizationrt;

namespace bravavia.gen.abrt.functions
{
	public class SpecialCharacter
	{

		public static String Execute(Object rp1, IRuntimePStepContext rp2, GlobData globdata, int number)
		{
			globdata.GetErrorData().SetFunctionName("SpecialCharacter");
			globdata.GetErrorData().SetErrorMessage("");
			globdata.GetErrorData().SetErrorMessageNumber(0);

			if (number < 0 || number > 255)
			{
				globdata.GetErrorData().SetErrorMessageNumber(506);
				globdata.GetErrorData().SetErrorMessage(MessageBundle.GetMessage("abrt", "InputOutOfRange", new String[] { "0", "255" }, globdata.GetStateData().Culture));
				return "";
			}
			// The number already fits in a byte, and on little-endian machines the first byte of
			// its BitConverter form holds the low eight bits.
			byte[] encodedBytes = new Byte[] { BitConverter.GetBytes(number)[0] };
		    // Latin-1 gives each code from 0 to 255 the character of the same number.
		    String result = Encoding.GetEncoding("iso-8859-1").GetString(encodedBytes);
			return result;
		}

		public static String Execute(Object rp1, IRuntimePStepContext rp2, GlobData globdata, double number)
		{
			// The cast truncates, so 65.7 is handled as 65.
			return Execute(rp1, rp2, globdata, (int)number);
		}
	}
}
