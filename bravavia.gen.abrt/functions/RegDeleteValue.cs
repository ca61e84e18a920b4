/*
 * Removes one named value from a registry key. The key is looked up first in RegCreateKey's table
 * by this thread's name and the given path, then as an alias or root name, and last by opening the
 * path writable. Failures in finding it set 600 or 602 and return an empty string.
 */
namespace bravavia.gen.abrt.functions
{

	using System;
	using System.Threading;
	using Microsoft.Win32;

	using bravavia.gen.vwrt;

	/// <summary>
	/// RegDeleteValue.cs
	/// Deletes a named value from a registry key and returns its name
	/// </summary>

	public class RegDeleteValue
	{

		public static string Execute(object rp1, IRuntimePStepContext rp2, GlobData globdata, string parentKeyStr, string valueName)
		{

			globdata.GetErrorData().SetFunctionName("RegDeleteValue");
			globdata.GetErrorData().SetErrorMessage("");
			globdata.GetErrorData().SetErrorMessageNumber(0);


			if (parentKeyStr == null || parentKeyStr.Length == 0) {
				globdata.GetErrorData().SetErrorMessageNumber(600);
				globdata.GetErrorData().SetErrorMessage(bravavia.gen.localizationrt.MessageBundle.GetMessage("abrt", "REG600: The first parameter is an invalid registry key specifier.", null, globdata.GetStateData().Culture));
				return "";
			}

			parentKeyStr = parentKeyStr.TrimEnd();

			// Only a full path such as HKEY_CURRENT_USER\Software\App matches a stored key,
			// because entries are stored under RegistryKey.Name.
			RegistryKey parentKey = (RegistryKey)RegCreateKey.hashtable[System.Threading.Thread.CurrentThread.Name+parentKeyStr];

			if (parentKey == null) {
				parentKey = RegCreateKey.KeyStringToRegistryKey(parentKeyStr);

				if (parentKey == null) {

					string path = parentKeyStr;
					if (String.Compare(parentKeyStr, 0, "\\\\", 0, 2) == 0) {
						path = parentKeyStr.Substring(2, parentKeyStr.Length - 2);
					}

					char[] charSeparator = new char[1] {'\\'};

					string[] paths = path.Split(charSeparator, 2);
					RegistryKey rootKey = null;

					if (RegCreateKey.IsStandardRootKey(paths[0])) rootKey = RegCreateKey.KeyStringToRegistryKey(paths[0]);
					else {
						globdata.GetErrorData().SetErrorMessageNumber(600);
						globdata.GetErrorData().SetErrorMessage(bravavia.gen.localizationrt.MessageBundle.GetMessage("abrt", "REG600: The first parameter is an invalid registry key specifier.", null, globdata.GetStateData().Culture));
						return "";
					}
					if (paths.Length == 2) {
							// Writable access is needed because a value will be deleted from this
							// key.
							parentKey = rootKey.OpenSubKey(paths[1], true);

							if (parentKey == null) {
								globdata.GetErrorData().SetErrorMessageNumber(602);
								globdata.GetErrorData().SetErrorMessage(bravavia.gen.localizationrt.MessageBundle.GetMessage("abrt", "REG602: The specified registry path is invalid.", null, globdata.GetStateData().Culture));
								return "";
							}
					}
					else {
						parentKey = rootKey;
					}
				}
			}

			// Exceptions from DeleteValue, such as for a value name that does not exist, are not
			// caught here and reach the caller.
			parentKey.DeleteValue(valueName);
			// The key is closed after use, unless it came from the table.
			if (parentKey != RegCreateKey.hashtable[System.Threading.Thread.CurrentThread.Name+parentKey.Name]) parentKey.Close();

			// Returns the value name as given; unlike the key string, it is not trimmed.
			return valueName;
		}
	}
}
