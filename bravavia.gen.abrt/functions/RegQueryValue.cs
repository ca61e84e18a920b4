/*
 * Reads a named value from a registry key given as text. It first looks for a handle this thread
 * stored in RegCreateKey.hashtable, and otherwise resolves the text the same way RegOpenKey
 * resolves its parent, opening any path read-only. It returns the value as a string, or sets an
 * error number and returns the empty string when the key text is empty or cannot be resolved.
 */
using System;
using System.Threading;
using Microsoft.Win32;

using bravavia.gen.exits;
using bravavia.gen.vwrt;
using bravavia.gen.localizationrt;

namespace bravavia.gen.abrt.functions
{
	public class RegQueryValue
	{

		public static String Execute(Object rp1, IRuntimePStepContext rp2, GlobData globdata, String parentKeyStr, String valueName)
		{
			globdata.GetErrorData().SetFunctionName("RegQueryValue");
			globdata.GetErrorData().SetErrorMessage("");
			globdata.GetErrorData().SetErrorMessageNumber(0);

			if ((parentKeyStr == null) || (parentKeyStr.Length == 0))
			{
				globdata.GetErrorData().SetErrorMessageNumber(600);
				globdata.GetErrorData().SetErrorMessage(MessageBundle.GetMessage("abrt", "REG600: The first parameter is an invalid registry key specifier.", null, globdata.GetStateData().Culture));
				return "";
			}
			parentKeyStr = parentKeyStr.TrimEnd();
			// The lookup key is the thread name plus the trimmed text, so it matches an entry
			// whose key path equals this text, such as a full key name that RegOpenKey recorded.
			RegistryKey key = (RegistryKey)RegCreateKey.hashtable[Thread.CurrentThread.Name + parentKeyStr];
			if (key == null)
			{
				key = RegCreateKey.KeyStringToRegistryKey(parentKeyStr);
				if (key == null)
				{
					String s = parentKeyStr;
					if (String.Compare(parentKeyStr, 0, "\\\\", 0, 2) == 0)
					{
						s = parentKeyStr.Substring(2, parentKeyStr.Length - 2);
					}
					char[] separator = {'\\'};
					String[] Key = s.Split(separator, 2);
					RegistryKey rootKey = null;

					if (RegCreateKey.IsStandardRootKey(Key[0]))
						rootKey = RegCreateKey.KeyStringToRegistryKey(Key[0]);
					else
					{
						globdata.GetErrorData().SetErrorMessageNumber(600);
						globdata.GetErrorData().SetErrorMessage(MessageBundle.GetMessage("abrt", "REG600: The first parameter is an invalid registry key specifier.", null, globdata.GetStateData().Culture));
						return "";
					}
					// Without a path after the root, Key has one element and the root key itself
					// is read.
					if (Key.Length == 2)
					{
						key = rootKey.OpenSubKey(Key[1], false);
						if (key == null)
						{
							globdata.GetErrorData().SetErrorMessageNumber(602);
							globdata.GetErrorData().SetErrorMessage(MessageBundle.GetMessage("abrt", "REG602: The specified registry path is invalid.", null, globdata.GetStateData().Culture));
							return "";
						}
					}
					else
						key = rootKey;
				}
			}
			// A value that does not exist yields the empty string through the default argument,
			// and no error number is set.
			String lpData = (String)key.GetValue(valueName, "");

			// A key taken from the shared table is left open so that entry stays usable; any other
			// key is closed here.
			if (RegCreateKey.hashtable[Thread.CurrentThread.Name + key.Name] != key)
				key.Close();
			return lpData;
		}

	}
}
