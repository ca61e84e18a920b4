/*
 * Hands out one token per call, keeping the unconsumed rest in a static Hashtable keyed by thread
 * name, so that a later call with an empty source carries on from that rest; each call first
 * resets the shared error data.
 */
using System;
using System.Collections;
using System.Threading;
using bravavia.gen.vwrt;
namespace bravavia.gen.abrt.functions
{
	public class StringToken 
	{
		public static string Execute(object rp1, IRuntimePStepContext rp2, GlobData globdata, string source, string delimiters)
		{
			string threadName = Thread.CurrentThread.Name;
			// Unnamed threads all fall back to one key, so they share a single stored remainder.
			if (threadName == null || threadName.Equals(""))
			{
				threadName = "StringTokenProcess";
			}

			globdata.GetErrorData().SetFunctionName("StringToken");
			globdata.GetErrorData().SetErrorMessage("");
			globdata.GetErrorData().SetErrorMessageNumber(0);

			if (delimiters == null || delimiters.Equals(""))
			{
				//Cobol ignores a given leading delimiter, so don't use null or empty
				delimiters = " ";
			}

			string token = "";

			if (source == null || source.Equals(""))
			{
				source = (string) hashtable[threadName];
				if (source == null)
				{
					source = "";
				}
			}

			string remainingSource;
			// With source "ab,cd" and delimiters ",", delim is 2, the token is "ab" and "cd" is
			// stored for the next call.
			int delim = source.IndexOfAny(delimiters.ToCharArray());  // -1 if all the delimiters are not present
			if (delim == -1)
			{
				token = source;
				remainingSource = "";
			}
			else
			{
				token = source.Substring(0, delim);
				if (delim == source.Length - 1)
				{
					remainingSource = "";
				}
				else
				{
					remainingSource = source.Substring(delim + 1);
				}
			}

			// Remove comes before Add because Hashtable.Add throws on a key that already exists.
			lock (hashtable)
			{
				hashtable.Remove(threadName);
				hashtable.Add(threadName, remainingSource);
			}
			return token;
		}

		private static Hashtable hashtable = new Hashtable();
	}
}
