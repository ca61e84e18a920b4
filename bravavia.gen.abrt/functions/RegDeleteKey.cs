/*
 * Deletes a subkey below a parent given in the same forms RegCreateKey accepts, then drops the
 * table entries RegCreateKey kept for the deleted key. Failures set error 600, 602 or 601 and
 * return an empty string. Success returns the full path of the deleted key.
 */
namespace bravavia.gen.abrt.functions
{

	using System;
	using System.Threading;
	using Microsoft.Win32;

	using bravavia.gen.vwrt;

	/// <summary>
	/// RegDeleteKey.cs
	/// Deletes a registry subkey and returns its full path
	/// </summary>

	public class RegDeleteKey
	{

		public static string Execute(object rp1, IRuntimePStepContext rp2, GlobData globdata, string parentKeyStr, string subKeyStr)
		{

			globdata.GetErrorData().SetFunctionName("RegDeleteKey");
			globdata.GetErrorData().SetErrorMessage("");
			globdata.GetErrorData().SetErrorMessageNumber(0);


			if (parentKeyStr == null || parentKeyStr.Length == 0) {
				globdata.GetErrorData().SetErrorMessageNumber(600);
				globdata.GetErrorData().SetErrorMessage(bravavia.gen.localizationrt.MessageBundle.GetMessage("abrt", "REG600: The first parameter is an invalid registry key specifier.", null, globdata.GetStateData().Culture));
				return "";
			}

			if (subKeyStr == null || subKeyStr.Length == 0) {
				globdata.GetErrorData().SetErrorMessageNumber(604);
				globdata.GetErrorData().SetErrorMessage(bravavia.gen.localizationrt.MessageBundle.GetMessage("abrt", "REG604: Subkey name must not be empty.", null, globdata.GetStateData().Culture));
				return "";
			}

			parentKeyStr = parentKeyStr.TrimEnd();
			subKeyStr = subKeyStr.TrimEnd();

			// The parent is not first looked up by path in the table here; only aliases and bare
			// root names resolve directly.
			RegistryKey parentKey = RegCreateKey.KeyStringToRegistryKey(parentKeyStr);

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
					// Opened writable because deleting a subkey needs write access to its parent.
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

			try
			{
				// DeleteSubKey throws when the subkey has subkeys of its own or does not exist,
				// and every exception becomes error 601.
				parentKey.DeleteSubKey(subKeyStr);
			}
			catch (System.Exception) {
				globdata.GetErrorData().SetErrorMessageNumber(601);
				globdata.GetErrorData().SetErrorMessage(bravavia.gen.localizationrt.MessageBundle.GetMessage("abrt", "REG601: The registry operation failed.  Check key or value names.", null, globdata.GetStateData().Culture));
				return "";
			}

			// Making sure that RegCloseKeys does not try to close a key that has been deleted
			if (RegCreateKey.hashtable.Count > 0 && RegCreateKey.hashtable[System.Threading.Thread.CurrentThread.Name+parentKey.Name+"\\"+subKeyStr] != null) { 
				// The table entry is checked by this thread's name plus the parent's full name and
				// the subkey, the same form RegCreateKey stores.
				lock(RegCreateKey.hashtable) { 
					// The current pointer is cleared only when it names the deleted key, so a
					// different current key is kept.
					if ((System.Threading.Thread.CurrentThread.Name+parentKey.Name+"\\"+subKeyStr).Equals((string)RegCreateKey.hashtable[System.Threading.Thread.CurrentThread.Name+"Current"])) {
						RegCreateKey.hashtable.Remove(System.Threading.Thread.CurrentThread.Name+"Current");
					}
					RegCreateKey.hashtable.Remove(System.Threading.Thread.CurrentThread.Name+parentKey.Name+"\\"+subKeyStr);
				}
			}
			// For example, parent HKEY_CURRENT_USER\Software and subkey App return
			// HKEY_CURRENT_USER\Software\App.
			return parentKey.Name+"\\"+subKeyStr;
		}

	}
}
