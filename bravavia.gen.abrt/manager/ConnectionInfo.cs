namespace bravavia.gen.abrt.manager
{
	/// <summary>
	/// Long term class which holds value between connect, commit and disconnect used by per task 
	/// connection strategy and maintained by transaction manager
	/// </summary>
	public class ConnectionInfo
	{
	    /// <summary>
	    /// Link to open connection instance.
	    /// </summary>
	    /// $INFO$CSMODE=ALL
		public IAbstractDataSource Connection;
	    /// <summary>
	    /// Meta data for machine specific connection information.
	    /// </summary>
	    /// $INFO$CSMODE=ALL
		public DataSourceInfo DataSourceInfo;

		/// <summary>
		/// ConnectionInfo default constructor
		/// </summary>
		/// <param name="conn">AbstractDataSource object is wrapper around raw connection to data source</param>
		/// <param name="dsInfo">custom DataSourceInfo object </param> 
		public ConnectionInfo(IAbstractDataSource conn, DataSourceInfo dsInfo)
		{
			// The transaction manager stores this object under its logical name and later uses
			// Connection to commit or roll back and then disconnect; DataSourceInfo is kept for
			// the life of the connection.
			Connection = conn;
			DataSourceInfo = dsInfo;
		}
	}
}
