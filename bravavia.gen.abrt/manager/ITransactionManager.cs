namespace bravavia.gen.abrt.manager
{
	public interface ITransactionManager
	{
		/// <summary>
		/// A bit odd, this method is in an interface that is likely to be implemented
		/// by one of the miscellaneous classes... The TransactionManager.Init is necessary
		/// since the manager is accessed statically (not through "Factories"), but the transaction
		/// type is not ever a static value -- it has to be dynamic because we allow the
		/// use of local (i.e. ADO.NET) transactions and distributed transactions.
		/// The user making a distributed transaction should have to do something different
		/// in his/her code than for a local transaction.
		/// </summary>
		/// <param name="parms">
		/// parms[0] is a boolean indicating whether to use distributed
		/// or not.  If true, then other parms are:
		/// parms[1] -- the fully specified path to the AGCtxServer-generated DLL (the first
		/// word of the object reference string in the logginginfo file) and
		/// parms[2] -- the fully-specified path to the AGCtxServer common directory
		/// (e.g. C:/GENTstGC61/quicksilver/AGCtxServer/common -- this is also in the logginginfo file).
		/// If false, parms[1] and parms[2] are not passed.
		/// </param>
		void Init(object[] parms);
		/// <summary>
		/// Begin, Commit and Rollback act on whatever transaction type Init selected; Init must run
		/// first because the manager is reached statically.
		/// </summary>
		void Begin();
		void Commit();
		void Rollback();
		/// <summary>
		/// Callers use this to decide whether a commit or rollback applies at all.
		/// </summary>
		bool WithinTransaction();
		/// <summary>
		/// Associates the provided object of the ConnectionType that was returned from
		/// a call to the OpenConnection method was provided with a call to GetCommand.
		/// Only called for RM transactions -- so this will probably be a no-op for TX-style
		/// transactions.
		/// </summary>
		void Enlist(ConnectionType connectionType, string logicalName, object connection);
		/// <summary>
		/// For RM style transactions, this will retrieve the connection object back from
		/// the transaction manager, which probably would like to keep track of the
		/// connections as a part of the transaction.  A no-op for TX.
		/// </summary>
		/// <returns>null if there is no such connection, or if using TX</returns>
		object Retrieve(ConnectionType connectionType, string logicalName);
		/// <summary>
		/// This distinction between the transaction type comes up because if no exception
		/// occurs during an Enterprise Services Transaction, the user may first request
		/// a retry.. During retries, if we were in an explicit transaction context, we don't
		/// want to call PRServer for the same connection again.
		/// </summary>
		bool TransactionCanBeRetried();
		/// <summary>
		/// Reports which TxType this manager handles, so data sources can connect with a matching
		/// transaction style.
		/// </summary>
		TxType SupportedTransactionType();
	}
}
