/*
 * Creates or opens a registry subkey below a parent, and keeps the opened key in a static table
 * shared with the other Reg functions. The parent can be a root name, a "Parent_Key" or
 * "Current_Key" alias, or a path such as HKEY_LOCAL_MACHINE\Software. Each thread's entries are
 * prefixed with its thread name. The name plus a full key path maps to the open RegistryKey, and
 * the name plus "Current" maps to the table key of the one most recently created or reused.
 */
namespace bravavia.gen.abrt.functions
{

	using System;
	using System.Threading;
	using System.Collections;
	using Microsoft.Win32;
	using System.Security.Permissions;

	using bravavia.gen.vwrt;

	/// RegCreateKey.cs
	/// Create or open a registry key
	/// Returns the name of the subkey

	public class RegCreateKey
	{

		/// <summary>
		/// Entries are added and removed under a lock on the table itself.
		/// </summary>
		public static Hashtable hashtable = new Hashtable();

		public static string Execute(object rp1, IRuntimePStepContext rp2, GlobData globdata, string parentKeyStr, string subKeyStr, string securityAccessStr, string classNameStr, string optionsStr)
		{

			globdata.GetErrorData().SetFunctionName("RegCreateKey");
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

			// Trailing blanks are dropped so that padded names still match.
			parentKeyStr = parentKeyStr.TrimEnd();
			subKeyStr = subKeyStr.TrimEnd();
			securityAccessStr = securityAccessStr.TrimEnd();
			classNameStr = classNameStr.TrimEnd();
			optionsStr = optionsStr.TrimEnd();

			RegistryKey parentKey;

			// Don't open a parent key that has already been opened
			if (hashtable.Count > 0 && hashtable[System.Threading.Thread.CurrentThread.Name+parentKeyStr+"\\"+subKeyStr] != null) {
				// Reached when this thread already holds the subkey, which is then only made
				// current again with no registry call. The test matches only when parentKeyStr is
				// the full path the key was stored under.
				lock(hashtable) { 
					hashtable.Remove(System.Threading.Thread.CurrentThread.Name+"Current");
					hashtable.Add(System.Threading.Thread.CurrentThread.Name+"Current", System.Threading.Thread.CurrentThread.Name+parentKeyStr+"\\"+subKeyStr);
				}
				return subKeyStr;
			}

			parentKey = KeyStringToRegistryKey(parentKeyStr);

			if (parentKey == null) {

				string path = parentKeyStr;
				// A leading pair of backslashes is dropped, so \\HKEY_USERS\X and HKEY_USERS\X are
				// read the same way.
				if (String.Compare(parentKeyStr, 0, "\\\\", 0, 2) == 0) {
					path = parentKeyStr.Substring(2, parentKeyStr.Length - 2);
				}

				char[] charSeparator = new char[1] {'\\'};
				// Splits only at the first backslash, so HKEY_LOCAL_MACHINE\Software\App gives
				// HKEY_LOCAL_MACHINE and Software\App.
				string[] paths = path.Split(charSeparator, 2);
				RegistryKey rootKey = null;

				if (IsStandardRootKey(paths[0])) rootKey = KeyStringToRegistryKey(paths[0]);
				else {
					globdata.GetErrorData().SetErrorMessageNumber(600);
					globdata.GetErrorData().SetErrorMessage(bravavia.gen.localizationrt.MessageBundle.GetMessage("abrt", "REG600: The first parameter is an invalid registry key specifier.", null, globdata.GetStateData().Culture));
					return "";
				}

				if (paths.Length == 2) {

					// The parent is opened writable because a subkey will be created under it.
					parentKey = rootKey.OpenSubKey(paths[1], true);
					if (parentKey == null) {
						globdata.GetErrorData().SetErrorMessageNumber(602);
						globdata.GetErrorData().SetErrorMessage(bravavia.gen.localizationrt.MessageBundle.GetMessage("abrt", "REG602: The specified registry path is invalid.", null, globdata.GetStateData().Culture));
						return "";
					}
				}
				else parentKey = rootKey;
			}

			// CreateSubKey opens the subkey instead when it already exists.
			RegistryKey subKey = parentKey.CreateSubKey(subKeyStr);

			if (subKey == null) {
				globdata.GetErrorData().SetErrorMessageNumber(601);
				globdata.GetErrorData().SetErrorMessage(bravavia.gen.localizationrt.MessageBundle.GetMessage("abrt", "REG601: The registry operation failed.  Check key or value names.", null, globdata.GetStateData().Culture));
				subKeyStr = "";
			}
			else {
				lock(hashtable) {
					// Each Remove comes before its Add because Hashtable.Add throws on a key that
					// is already present.
					hashtable.Remove(System.Threading.Thread.CurrentThread.Name+"Current");
					hashtable.Add(System.Threading.Thread.CurrentThread.Name+"Current", System.Threading.Thread.CurrentThread.Name+subKey.Name);
					hashtable.Remove(System.Threading.Thread.CurrentThread.Name+subKey.Name);
					hashtable.Add(System.Threading.Thread.CurrentThread.Name+subKey.Name, subKey);
				}
			}


			// Close the parent key unless it is one of the default root keys
			// or it was explicitly created (already exists in the hash)
			if (!parentKey.Equals(Microsoft.Win32.Registry.ClassesRoot) &&
				!parentKey.Equals(Microsoft.Win32.Registry.CurrentUser) &&
				!parentKey.Equals(Microsoft.Win32.Registry.LocalMachine) &&
				!parentKey.Equals(Microsoft.Win32.Registry.Users) &&
				hashtable[System.Threading.Thread.CurrentThread.Name+parentKey.Name] == null) parentKey.Close();

			// On failure subKeyStr was set to empty, so an empty string signals the error.
			return subKeyStr;
		}

		/// When string represents a handle we have already found then
		/// just return the already opened registry key.

		public static RegistryKey KeyStringToRegistryKey(string keyString)
		{
			// "Parent_Key" cuts the last path segment from the current entry's value and returns
			// whatever the table holds under the result. For thread T,
			// THKEY_CURRENT_USER\Software\App becomes THKEY_CURRENT_USER\Software. The result is
			// null when that parent was never stored.
			if (keyString.CompareTo("Parent_Key") == 0) {
				string key = (string)hashtable[System.Threading.Thread.CurrentThread.Name+"Current"];
				string parent = key.Substring(0, key.LastIndexOf('\\'));
				return (RegistryKey)hashtable[parent];
			}
			// "Current_Key" returns the key that RegCreateKey last made current on this thread.
			if (keyString.CompareTo("Current_Key") == 0) {
				string key = (string)hashtable[System.Threading.Thread.CurrentThread.Name+"Current"];
				return (RegistryKey)hashtable[key];
			}
			if (keyString.CompareTo("HKEY_CLASSES_ROOT") == 0) return Microsoft.Win32.Registry.ClassesRoot;
			if (keyString.CompareTo("HKEY_CURRENT_USER") == 0) return Microsoft.Win32.Registry.CurrentUser;
			if (keyString.CompareTo("HKEY_CURRENT_CONFIG") == 0) return Microsoft.Win32.Registry.CurrentConfig;
			if (keyString.CompareTo("HKEY_DYN_DATA") == 0) return Microsoft.Win32.Registry.DynData;
			if (keyString.CompareTo("HKEY_LOCAL_MACHINE") == 0) return Microsoft.Win32.Registry.LocalMachine;
			if (keyString.CompareTo("HKEY_PERFORMANCE_DATA") == 0) return Microsoft.Win32.Registry.PerformanceData;
			if (keyString.CompareTo("HKEY_USERS") == 0) return Microsoft.Win32.Registry.Users;
			// Null means the string is neither an alias nor a bare root name; callers then parse
			// it as a path.
			return null;
		}

		/// <summary>
		/// Matches exact, case-sensitive root names only, so aliases and paths give false.
		/// </summary>
		public static bool IsStandardRootKey(string path)
		{
			if (path.CompareTo("HKEY_CLASSES_ROOT") == 0  ||
				path.CompareTo("HKEY_CURRENT_USER") == 0  ||
				path.CompareTo("HKEY_CURRENT_CONFIG") == 0||
				path.CompareTo("HKEY_DYN_DATA") == 0      ||
				path.CompareTo("HKEY_LOCAL_MACHINE") == 0 ||
				path.CompareTo("HKEY_PERFORMANCE_DATA") == 0||
				path.CompareTo("HKEY_USERS") == 0) return true;
			else return false;
		}

		/// <summary>
		/// Maps an access name to a RegistryPermissionAccess value. Any other name, including an
		/// empty one, gives AllAccess.
		/// </summary>
		public static RegistryPermissionAccess DetermineSecurity(string securityAccessStr)
		{
			switch (securityAccessStr) {
				case "All_Access" :
					return RegistryPermissionAccess.AllAccess;
				case "Create" :
					return RegistryPermissionAccess.Create;
				case "Read" :
					return RegistryPermissionAccess.Read;
				case "Write" :
					return RegistryPermissionAccess.Write;
				case "None" :
					return RegistryPermissionAccess.NoAccess;
			}
			return RegistryPermissionAccess.AllAccess;
		}

	}
}
