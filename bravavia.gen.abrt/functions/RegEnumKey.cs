/*
 * Returns one subkey name of a registry key, chosen by a 1-based index. The key is located as in
 * RegDeleteValue: the table first, then an alias or root name, then a parsed path. A path is
 * opened read-only, since only names are listed.
 */
namespace bravavia.gen.abrt.functions
{

	using System;
	using System.Threading;
	using Microsoft.Win32;

	using bravavia.gen.vwrt;
	using bravavia.gen.vwrt.types;


	/// <summary>
	/// RegEnumKey.cs
	/// Returns the name of a subkey
	/// </summary>

	public class RegEnumKey
	{

		public static string Execute(object rp1, IRuntimePStepContext rp2, GlobData globdata, string parentKeyStr, int index)
		{

			globdata.GetErrorData().SetFunctionName("RegEnumKey");
			globdata.GetErrorData().SetErrorMessage("");
			globdata.GetErrorData().SetErrorMessageNumber(0);


			if (parentKeyStr == null || parentKeyStr.Length == 0) {
				globdata.GetErrorData().SetErrorMessageNumber(600);
				globdata.GetErrorData().SetErrorMessage(bravavia.gen.localizationrt.MessageBundle.GetMessage("abrt", "REG600: The first parameter is an invalid registry key specifier.", null, globdata.GetStateData().Culture));
				return "";
			}

			parentKeyStr = parentKeyStr.TrimEnd();

			// A key that RegCreateKey opened on this thread is found here by its full path and
			// stays open afterwards.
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
							// No write access is requested, because the key is only read.
							parentKey = rootKey.OpenSubKey(paths[1]);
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

			// The names are copied into an array first, so they can still be used after the key is
			// closed.
			string[] subKeys = parentKey.GetSubKeyNames();
			// The key is closed after listing, unless it came from the table.
			if (RegCreateKey.hashtable[System.Threading.Thread.CurrentThread.Name+parentKey.Name] != parentKey) parentKey.Close();
			// Index 1 gives the first name. With three subkeys, index 3 returns subKeys[2], while
			// 0, 4 or a negative index returns an empty string without setting an error.
			if (index > 0 && index <= subKeys.Length) return subKeys[index - 1];
			return "";
		}

		public static string Execute(object rp1, IRuntimePStepContext rp2, GlobData globdata, string parentKey, double index)
		{
			// The index is truncated toward zero, so 2.9 picks the second name.
			return Execute(rp1, rp2, globdata, parentKey, (int) index);
		}

	}
}
