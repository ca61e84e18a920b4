/*
 * Opens a writable registry subkey under a parent key and records it in the per-thread table
 * RegCreateKey.hashtable, where later registry functions look it up. Each table key is the thread
 * name followed by a key path; with a null name, the prefix is empty. The entry named by the
 * thread name plus "Current" points at the last opened key, and the entry named by the opened
 * key's full name holds its handle. The parent comes from RegCreateKey.KeyStringToRegistryKey or,
 * failing that, is parsed as a root name plus an optional path. Success returns the trimmed subkey
 * name, and each failure sets an error number and returns the empty string.
 */
using System;
using System.Threading;
using Microsoft.Win32;
using System.Security.Permissions;

using bravavia.gen.exits;
using bravavia.gen.vwrt;
using bravavia.gen.localizationrt;

namespace bravavia.gen.abrt.functions
{
	public class RegOpenKey
	{

		public static String Execute(Object rp1, IRuntimePStepContext rp2, GlobData globdata, String parentKeyStr, String subKeyStr, String securityAccessStr)
		{
			globdata.GetErrorData().SetFunctionName("RegOpenKey");
			globdata.GetErrorData().SetErrorMessage("");
			globdata.GetErrorData().SetErrorMessageNumber(0);

			if((parentKeyStr == null) || (parentKeyStr.Length == 0))
			{
				globdata.GetErrorData().SetErrorMessageNumber(600);
				globdata.GetErrorData().SetErrorMessage(MessageBundle.GetMessage("abrt", "REG600: The first parameter is an invalid registry key specifier.", null, globdata.GetStateData().Culture));
				return "";
			}
			else if((subKeyStr == null) || (subKeyStr.Length == 0))
			{
				globdata.GetErrorData().SetErrorMessageNumber(604);
				globdata.GetErrorData().SetErrorMessage(MessageBundle.GetMessage("abrt", "REG604: Subkey name must not be empty.", null, globdata.GetStateData().Culture));
				return "";
			}
			parentKeyStr = parentKeyStr.TrimEnd();
			subKeyStr = subKeyStr.TrimEnd();
			securityAccessStr = securityAccessStr.TrimEnd();
			// A key already opened on this thread under exactly this parent text is reused. Only
			// the Current entry is moved to it, and the registry is not touched.
			if (RegCreateKey.hashtable[Thread.CurrentThread.Name + parentKeyStr + "\\" + subKeyStr] != null)
			{
				lock (RegCreateKey.hashtable)
				{
					// Hashtable.Add throws when the key already exists, so each entry is removed
					// before it is added again.
					RegCreateKey.hashtable.Remove(Thread.CurrentThread.Name + "Current");
					RegCreateKey.hashtable.Add(Thread.CurrentThread.Name + "Current", Thread.CurrentThread.Name + parentKeyStr + "\\" + subKeyStr);
				}
				return subKeyStr;
			}

			RegistryKey parentKey = RegCreateKey.KeyStringToRegistryKey(parentKeyStr);
			if (parentKey == null)
			{
				String s = parentKeyStr;
				// Two leading backslashes are dropped, and the rest is split at the first
				// backslash only, so ROOT\A\B gives the root ROOT and the path A\B.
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
				if (Key.Length == 2)
				{
					// The one-argument OpenSubKey opens the parent read-only; a null result means
					// the path could not be opened.
					parentKey = rootKey.OpenSubKey(Key[1]);
					if (parentKey == null)
					{
						globdata.GetErrorData().SetErrorMessageNumber(602);
						globdata.GetErrorData().SetErrorMessage(MessageBundle.GetMessage("abrt", "REG602: The specified registry path is invalid.", null, globdata.GetStateData().Culture));
						return "";
					}
				}
				else
					parentKey = rootKey;
			}
			RegistryPermissionAccess secAccess = RegCreateKey.DetermineSecurity(securityAccessStr);
			RegistryPermission perm = new RegistryPermission(secAccess, parentKey.Name);
			// The subkey is opened for writing; null means it does not exist or cannot be opened
			// that way, which gives error 601.
			RegistryKey openKey = parentKey.OpenSubKey(subKeyStr, true);
			if (openKey == null)
			{
				globdata.GetErrorData().SetErrorMessageNumber(601);
				globdata.GetErrorData().SetErrorMessage(MessageBundle.GetMessage("abrt", "REG601: The registry operation failed.  Check key or value names.", null, globdata.GetStateData().Culture));
				subKeyStr = "";
			}
			else
			{
				lock (RegCreateKey.hashtable)
				{
					RegCreateKey.hashtable.Remove(Thread.CurrentThread.Name + "Current");
					RegCreateKey.hashtable.Add(Thread.CurrentThread.Name + "Current", Thread.CurrentThread.Name + openKey.Name);
					RegCreateKey.hashtable.Remove(Thread.CurrentThread.Name + openKey.Name);
					RegCreateKey.hashtable.Add(Thread.CurrentThread.Name + openKey.Name, openKey);
				}
			}
			// Root keys and handles held in the table stay open. Any other parent is closed once
			// the subkey has been opened.
			if(!parentKey.Equals(Registry.ClassesRoot) && !parentKey.Equals(Registry.CurrentUser) && !parentKey.Equals(Registry.LocalMachine) && !parentKey.Equals(Registry.Users)
				&& RegCreateKey.hashtable[Thread.CurrentThread.Name + parentKey.Name] == null)
				parentKey.Close();
			return subKeyStr;
		}

	}
}
