/*
 * Upper-cases text by the current culture and turns null into an empty string.
 */
using System;
using bravavia.gen.csu.trace;

namespace bravavia.gen.exits.common 
{
	public class UpperCaseExit
	{
        public static string UpperCase(string inStr)
        {
            if (inStr == null)
            {
                return "";
            }
            return inStr.ToUpper();
        }
	}
}
