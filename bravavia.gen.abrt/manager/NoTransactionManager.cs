namespace bravavia.gen.abrt.manager {
	using System;
	using bravavia.gen.csu;
	
	/// <summary>
	/// This class provides an dummy implementation of ITransactionManager.  Its methods
	/// do nothing.  This TransactionManager can be specified via the NO_TRANSACTIONS
	/// attribute in the CSUBuilder file by specifying TransactionType=service.
	/// The attribute must also indicate the proper connection type based on the select command
	/// access module (SCAM) that will be used.
	/// Additionally the action diagram must specify a Services window invoking the function
	/// ABortTran with a shared namespace parameter.
	/// </summary>
	public class NoTransactionManager : BaseTransactionManager, ITransactionManager
	{
		/// <summary>
		/// This is set by Begin and cleared by Commit and Rollback.
		/// </summary>
		private bool transactionBegun = false;
		
		public void Init(Object [] parms)
		{

		}

		public void Begin()
		{
			transactionBegun = true;
		}

		public void Commit()
		{
			transactionBegun = false;
		}

		public void Rollback()
		{
			transactionBegun = false;
		}
		
		public bool WithinTransaction()
		{
			return transactionBegun;
		}

		public bool SupportsSetAutoCommit()
		{
			return true;
		}

		public bool TransactionCanBeRetried()
		{
		    return true;
		}
	}
}
