namespace bravavia.gen.abrt.manager
{
	/// <summary>
	/// Column indexes are 1-based, so valid columns run from 1 to Count(); check IsNull before
	/// GetValue.
	/// </summary>
	public interface IAbstractResultSet
	{
		/// <summary>
		/// Must return true before the first GetValue, and false once the rows run out.
		/// </summary>
		bool MoveNext();
		object GetValue(int i); 	// 1-based
		bool IsNull(int i);			// 1-based
		void Close();

		/// <summary>
		/// Returns the number of columns in the result set.
		/// </summary>
		/// <returns>1-based</returns> 
		int Count();
	}
}
