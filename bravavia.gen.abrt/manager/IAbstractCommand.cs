namespace bravavia.gen.abrt.manager
{
	/// <summary>
	/// Commands bind parameters by position, so parameters must be inserted and bound in the order
	/// the SQL expects.
	/// </summary>
	public interface IAbstractCommand
	{
		/// <summary>
		/// Position is computed based upon current state of the parameter list.
		/// </summary>
		void InsertParameter();
		/// <summary>
		/// Bind IN and NEFIN parameters.
		/// </summary>
		/// <param name="i">1-based</param>
		void BindParameter(int i, object value);
		int ExecuteNonQuery();
		IAbstractResultSet ExecuteQuery();
		void Close();
	}
}
