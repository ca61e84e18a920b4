/*
 * Lower-cases text with the current culture's rules and turns null into an empty string.
 */
using System;
using bravavia.gen.csu.trace;

namespace bravavia.gen.exits.common 
{
	public class LowerCaseExit
	{
        public static string LowerCase(string inStr)
        {
            if (inStr == null)
            {
                return "";
            }

            return inStr.ToLower(System.Globalization.CultureInfo.CurrentCulture);
        }
	}
}
