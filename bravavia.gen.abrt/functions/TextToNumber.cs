/*
 * Turns display text such as "1,234-" into a double. It drops every comma and space, moves a
 * trailing sign to the front and parses the rest with Double.Parse. On empty input or text that
 * does not parse, it sets error number 700 with a localized message and returns -1. Callers must
 * therefore check the error number to tell a failure from a real -1.
 */
using System;
using System.Text;
using bravavia.gen.csu.implctintf;
using bravavia.gen.exits;
using bravavia.gen.localizationrt;
using bravavia.gen.vwrt;
using bravavia.gen.vwrt.exceptions;
using bravavia.gen.vwrt.executionstate;
using bravavia.gen.vwrt.types;
namespace bravavia.gen.abrt.functions
{
	public class TextToNumber 
	{
		public static double Execute(object rp1, IRuntimePStepContext rp2, GlobData globdata, string data)
		{
			globdata.GetErrorData().SetFunctionName("TextToNumber");
			globdata.GetErrorData().SetErrorMessage("");
			globdata.GetErrorData().SetErrorMessageNumber(0);

			// HANDLE NULL INPUT (TREAT LIKE BLANK|SPACE)
			if(data == null || data.Length == 0) 
			{ 	
				globdata.GetErrorData().SetErrorMessageNumber(700);
				globdata.GetErrorData().SetErrorMessage(MessageBundle.GetMessage("abrt", "MissingMandatoryParm", null, globdata.GetStateData().Culture));
				return -1d;
			}

			StringBuilder stripped = new StringBuilder();
	
			// Commas and spaces are dropped anywhere in the text, so "1, 234 -" becomes "1234-"
			// and then "-1234".
			for(int i = 0; i < data.Length; i++)
			{	//strip comma and blank
				char c = data[i];
				if(c != ',' && c != ' ')
				{
					stripped.Append(c);	//keep others
				}
			}
			//check for a zero length string after stripping
			if(stripped.Length == 0) 
			{ 	
					globdata.GetErrorData().SetErrorMessageNumber(700);
				globdata.GetErrorData().SetErrorMessage(MessageBundle.GetMessage("abrt", "MissingMandatoryParm", null, globdata.GetStateData().Culture));
				return -1d;
			}
			char last = stripped[stripped.Length - 1];

			if(last == '+' || last == '-') 
			{	
					//if last digit is a sign, move it to the front.
				stripped.Insert(0, last); 
				// A lone "+" or "-" turns back into itself, which Double.Parse rejects, so the
				// catch below sets error 700.
				stripped.Remove(stripped.Length - 1, 1); 	//ok on single length string!
			}

			try 
			{
				// Double.Parse reads the text with the current culture. Only FormatException is
				// caught here, so any other exception reaches the caller.
				return Double.Parse(stripped.ToString());
			}
			catch(System.FormatException e)
			{
				globdata.GetErrorData().SetErrorMessageNumber(700);
				globdata.GetErrorData().SetErrorMessage(MessageBundle.GetMessage("abrt", "NumberFormatException", new String[]{(e.Message)}, globdata.GetStateData().Culture));
			}
			return -1d;
		}
	}
}
