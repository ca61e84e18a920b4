/*
 * Forgets and disposes the key that RegCreateKey last recorded as current for this thread. Other
 * keys stored for the thread stay in the table.
 */
namespace bravavia.gen.abrt.functions
{
	using bravavia.gen.vwrt;

	/// RegCloseKeys.cs
	/// Releases the current registry key held by RegCreateKey for this thread

	public class RegCloseKeys
	{

		public static void Execute(object rp1, IRuntimePStepContext rp2, GlobData globdata)
		{
			globdata.GetErrorData().SetFunctionName("RegCloseKeys");
			globdata.GetErrorData().SetErrorMessage("");
			globdata.GetErrorData().SetErrorMessageNumber(0);

			string current;
			lock(RegCreateKey.hashtable) {
				// The entry under the thread name plus "Current" holds the table key of the open
				// RegistryKey, not the key itself.
				current = (string)RegCreateKey.hashtable[System.Threading.Thread.CurrentThread.Name+"Current"];
				RegCreateKey.hashtable.Remove(System.Threading.Thread.CurrentThread.Name+"Current");
				if (current != null) {
					System.IDisposable key = RegCreateKey.hashtable[current] as System.IDisposable;
					RegCreateKey.hashtable.Remove(current);
					if (key != null)
						key.Dispose();
				}
			}
		}

	}
}
