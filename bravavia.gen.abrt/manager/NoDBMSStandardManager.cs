namespace bravavia.gen.abrt.manager {
	using System;
	using bravavia.gen.csu;
	using bravavia.gen.csu.trace;
	
	/// <summary>
	/// This manager is for components that use no database; all the data conversion methods throw.
	/// </summary>
	public class NoDBMSStandardManager : IDBMSManager
	{

		/// <summary>
		/// This method takes one argument the transaction manager to use.
		/// this argument is guaranteed to be non-null.
		/// </summary>
		/// <param name="transactionManager">the transaction manager to use</param>
		public void Init(ITransactionManager transactionManager)
		{
		}

		public void Connect(IRuntimePStepContext pstepContext,String logicalName )
		{
			if(Trace.IsTracing(Trace.PREP))
			{
				Trace.Record(Trace.PREP,"entered");
			}
		    if(Trace.IsTracing(Trace.PREP))
	    	{
				Trace.Record(Trace.PREP,"exiting, with success");
		    }
		}
		
		public IAbstractCommand GetCommand(GlobData globdata, IRuntimePStepContext pstepContext,String logicalName, String sql)
		{
			throw new Exception("method not supported");
		}

		public Decimal GetDecimal(IRuntimePStepContext pstepContext,
										String logicalName,
										Object value)
		{
			throw new Exception("method not supported");
		}

		public Int16 GetInt16(IRuntimePStepContext pstepContext,
								 String logicalName,
								 Object value)
		{
			throw new Exception("method not supported");
		}
		
		public Int32 GetInt32(IRuntimePStepContext pstepContext,
								 String logicalName,
								 Object value)
		{
			throw new Exception("method not supported");
		}
		
		public Single GetSingle(IRuntimePStepContext pstepContext,
								  String logicalName,
								  Object value)
		{
			throw new Exception("method not supported");
		}

		public String GetString(IRuntimePStepContext pstepContext,
									String logicalName,
									Object value)
		{
			throw new Exception("method not supported");
		}

		public Double GetDouble(IRuntimePStepContext pstepContext,
									String logicalName,
									Object value)
		{
			throw new Exception("method not supported");
		}

		public DateTime GetDateTime(IRuntimePStepContext pstepContext,
										String logicalName,
										Object value)
		{
			throw new Exception("method not supported");
		}

		public bool WasSuccessful(Exception exception)
		{
			// This returns true even when an exception is passed in.
			return true;
		}

		public bool WasNoDataFound(Exception exception)
		{
			if(exception != null && exception.Message.Equals("No data found"))
				return true;
			return false;
		}

		public bool WasDuplicateFound(IRuntimePStepContext pstepContext,
										String logicalName,	Exception exception)
		{
		    // false is always currently returned, PRs cannot anticipate changes in this API
		    // and the set of DBMS's for which it will have to deal with this issue is currently infinite.
			return false;
		}

		public bool WasDeadlockOrTimeout(IRuntimePStepContext pstepContext,
											String logicalName, Exception exception)
		{
		    // false is always currently returned, PRs cannot anticipate changes in this API
		    // and the set of DBMS's for which it will have to deal with this issue is currently infinite.
			return false;
		}

		public bool WasCheckConstraintViolation(IRuntimePStepContext pstepContext,
				 							String logicalName,	Exception exception)
		{
		    // false is always currently returned, PRs cannot anticipate changes in this API
		    // and the set of DBMS's for which it will have to deal with this issue is currently infinite.
			return false;
		}

		public String GetErrorMessage(IRuntimePStepContext pstepContext,
										String logicalName,	Exception exception)
		{
		    if (exception == null) {
		       return  "null Exception";
		    } 
		    
			return exception.Message;
		}
		
		public int GetNullDate(IRuntimePStepContext pstepContext,
									String logicalName)
		{
			// gen 7.3 (no DBMS) does not support the null date
			return 10101;
		}
		
		public int GetNullTime(IRuntimePStepContext pstepContext,
									String logicalName)
		{
			// gen 7.3 (no DBMS) does not support the null date
			return 000000;
		}
		
		public String GetNullTimestamp(IRuntimePStepContext pstepContext,
										String logicalName)
		{
			// gen 7.3 (no DBMS) does not support the null timestamp
			return "00010101000000000000";
		}
		
		public bool IsDBMS(IRuntimePStepContext pstepContext,
									String logicalName,
									String dbmsName)
		{
			return false;
		}
	}
}
