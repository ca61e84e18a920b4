/*
 * Decides how a server failure is handled and can add text to an error message.
 */
using System.Text;
using bravavia.gen.csu.dispatcher;
using bravavia.gen.csu.trace;

namespace bravavia.gen.exits.amrt
{
	public class SrvrErrorExit
	{
		public static int FAILEDDEFAULT = 0;
		public static int FAILEDRESTART = 1;
		public static int FAILEDTERMINATE = 2;
		public static int FAILEDDISPLAY = 3;
		public static int FAILEDDISPLAYCUSTOM = 4;
		
		private static int failAction = FAILEDDEFAULT;
		
		/// <summary>
		/// Returns FAILEDDISPLAY whatever the failure type, and leaves errorList untouched.
		/// </summary>
		public static int ServerError(int failureType, StringBuilder errorList)
		{
			return FAILEDDISPLAY;
		}

		/// <summary>
		/// Both overloads return false without writing to msgOut.
		/// </summary>
		public static bool Append(StringBuilder msgOut, int messageNumber, string[] parms, string dialect)
		{
			return false;
		}

		public static bool Append(StringBuilder msgOut, string message)
		{
			return false;
		}
	}
}
