/*
 * Writes a string value to a registry key given as text and returns the written data. The key is
 * first looked up among this thread's handles in RegCreateKey.hashtable. Otherwise it is resolved
 * like the parent in RegOpenKey, except that any path is opened writable so SetValue can succeed.
 * Empty or unresolvable key text sets an error number and returns the empty string.
 */
using System;
using System.Threading;
using Microsoft.Win32;
using bravavia.gen.exits;
using bravavia.gen.vwrt;
using bravavia.gen.localizationrt;

namespace bravavia.gen.abrt.functions
{
	public class RegSetValue
	{

		public static String Execute(Object rp1, IRuntimePStepContext rp2, GlobData globdata, String parentKeyStr, String valueName, String data)
		{
			globdata.GetErrorData().SetFunctionName("RegSetValue");
			globdata.GetErrorData().SetErrorMessage("");
			globdata.GetErrorData().SetErrorMessageNumber(0);

			if ((parentKeyStr == null) || (parentKeyStr.Length == 0))
			{
				globdata.GetErrorData().SetErrorMessageNumber(600);
				globdata.GetErrorData().SetErrorMessage(MessageBundle.GetMessage("abrt", "REG600: The first parameter is an invalid registry key specifier.", null, globdata.GetStateData().Culture));
				return "";
			}
			parentKeyStr = parentKeyStr.TrimEnd();
			// The lookup key is the thread name followed by the trimmed key text.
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
					// receives the value.
					if (Key.Length == 2)
					{
						key = rootKey.OpenSubKey(Key[1], true);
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
			// Because data is a String, SetValue stores it as a string value and replaces any
			// earlier value of that name.
			key.SetValue(valueName, data);
			// A handle taken from the shared table stays open for later functions.
			if (RegCreateKey.hashtable[Thread.CurrentThread.Name + key.Name] != key)
				key.Close();
			return data;
		}
	}
}
