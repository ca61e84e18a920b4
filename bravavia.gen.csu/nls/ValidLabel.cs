namespace bravavia.gen.csu.nls
{
	/// <summary>
	/// NLS Version of ValidLabel
	/// </summary>
	public class ValidLabel
	{
		/// <summary>
		/// Returns the name unchanged.
		/// </summary>
		public static string getValidLabel(string name)
		{
		    return name;
		}
	}
} // namespace
