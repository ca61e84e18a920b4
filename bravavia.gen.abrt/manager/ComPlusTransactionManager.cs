/*
 * Runs transactions inside the COM+ context. Begin only traces, Commit votes SetComplete and
 * Rollback votes SetAbort through ContextUtil, and both then disconnect and delist every
 * connection held in the inherited per-type tables. Whether a transaction can be retried depends
 * on the component name passed to Init. ADO.NET connections are the only kind the close step
 * handles.
 */
namespace bravavia.gen.abrt.manager {
	using System;
	using System.Collections;	
	using System.EnterpriseServices;
	using bravavia.gen.csu;
	using bravavia.gen.csu.trace;

	public class ComPlusTransactionManager : BaseTransactionManager, ITransactionManager
	{
		/// <summary>
		/// False when the component name ends with "_dt" and true otherwise;
		/// TransactionCanBeRetried returns it.
		/// </summary>
		private bool initiator;
		private String componentName;
		
		/// <summary>
		/// Expects parms[0] to be the component name as a string, so "OrderSvc_dt" makes initiator
		/// false and "OrderSvc" makes it true. An empty array, a non-string first element or a null
		/// name throws here.
		/// </summary>
		public void Init(Object [] parms)
		{
			this.componentName = (System.String) parms[0];
			
			if (componentName.EndsWith("_dt"))
				this.initiator = false;
			else
				this.initiator = true;
			
		}
        /// <summary>
        /// the DotNet transaction manager only supports automatically enlisting itself in 
        /// the distributed transaction context provided by COM+
        /// </summary>
        public override TxType SupportedTransactionType()
        {
            return TxType.GlobalAuto;
        }
        
		/// <summary>
		/// Starts nothing itself; the transaction comes from the COM+ context the component runs
		/// in.
		/// </summary>
		public void Begin()
		{
			if(Trace.IsTracing(Trace.PREP))
			{
				Trace.Record(Trace.PREP,this.componentName 
										+ ": using transaction: "
										+ ContextUtil.TransactionId);
			}
		}
		
		/// <summary>
		/// Votes commit, or on failure votes abort and throws ComPlusTxMException. The finally
		/// block closes connections on both paths, and if CloseConnections throws there, its
		/// exception replaces any exception already leaving the method.
		/// </summary>
		public void Commit()
		{
		    try {
		        // Check to see if there exists a connection for this transaction manager and thread combination.
		        // If that connection exists, close it.
	    	    if(Trace.IsTracing(Trace.PREP))
	    	    {
	    	        Trace.Record(Trace.PREP,this.componentName
	    	                            +": Attempting to commit transaction: "
	    	                            +ContextUtil.TransactionId);
	    	    }
    	        ContextUtil.SetComplete();
    	        if(Trace.IsTracing(Trace.PREP))
    	        {
    	            Trace.Record(Trace.PREP,this.componentName
    	                                +": Committed transaction: "
    	                                +ContextUtil.TransactionId);
    	        }
    
		    } catch (Exception e) {
		        if(Trace.IsTracing(Trace.PREP))
		        {
        	        Trace.Dump(Trace.PREP,"Caught Exception trying to commit: ",e.Message);
        	        Trace.Record(Trace.PREP,"Assuming rollback");
		        }
		        // A failed commit votes to abort before throwing.
		        ContextUtil.SetAbort();
	            throw new ComPlusTxMException("Caught Exception trying to commit: "
	                                +" Exception: "+e.Message);
	                                
		    } finally {
    		    CloseConnections();
    		}

		}

		/// <summary>
		/// Votes abort on the current context without closing or delisting any connections, unlike
		/// Rollback.
		/// </summary>
		public static void DirectRollback()
		{
			ContextUtil.SetAbort();
		}

		public void Rollback()
		{
		    // Check to see if there exists a connection for this transaction manager and thread combination.
		    // If that connection exists, close it.
		    try {
    		    if(Trace.IsTracing(Trace.PREP))
    		    {
    		        Trace.Record(Trace.PREP,componentName
    		                            +": Attempting to rollback transaction: "
    		                            +ContextUtil.TransactionId);
    		    }
    	        ContextUtil.SetAbort();
    	        if(Trace.IsTracing(Trace.PREP))
    	        {
    	            Trace.Record(Trace.PREP,componentName
    	                                +": Rolledback transaction: "
    	                                +ContextUtil.TransactionId);
    	        }
    
		    } catch(Exception e) {
        	    if(Trace.IsTracing(Trace.PREP))
        	    {
        	        Trace.Dump(Trace.PREP,"Caught Exception trying to rollback: ",e.Message);
        	    }
	            throw new ComPlusTxMException("Caught Exception trying to rollback: "
	                                +" Exception: "+e.Message);
	                                
		    } finally {
    		    CloseConnections();
    		}
		}
		
		public bool WithinTransaction()
		{
			return ContextUtil.IsInTransaction;
		}

		public bool TransactionCanBeRetried()
		{
			return initiator;
		}

		/// <summary>
		/// Disconnects and delists every ADO.NET entry, and the first disconnect failure is thrown
		/// only after all entries are removed. Any other connection type throws at once, leaving
		/// that type's entries and any types enumerated after it untouched.
		/// </summary>
		private void CloseConnections()
		{
			ComPlusTxMException closeError = null;
			IDictionaryEnumerator connectionListEnum = connectionLists.GetEnumerator();
			while (connectionListEnum.MoveNext())
			{
				ConnectionType connectionType = (ConnectionType) connectionListEnum.Key;
				Hashtable connectionList = (Hashtable) connectionListEnum.Value;
				switch (connectionType) 
				{
					case ConnectionType.TypeAdoNet:
						// Takes the first remaining entry with a fresh enumerator each pass
						// instead of iterating once. Delist removes from this Hashtable, and an
						// enumerator over a changed Hashtable throws InvalidOperationException on
						// its next MoveNext.
						while (connectionList.Count > 0)
						{
							IDictionaryEnumerator enumerator = connectionList.GetEnumerator();
							enumerator.MoveNext();
							String key = (String) enumerator.Key;
							ConnectionInfo connectionInfo = (ConnectionInfo) enumerator.Value;
							try 
							{
								connectionInfo.Connection.Disconnect();
								if(Trace.IsTracing(Trace.PREP))
								{
									Trace.Record(Trace.PREP,"Closed ADO.NET connection: " + key);
								}
							} 
							catch (Exception e) 
							{
								if(Trace.IsTracing(Trace.PREP))
								{
									Trace.Dump(Trace.PREP,"Caught Exception trying to close: " + key,e.Message);
								}
								// If a disconnect fails, the entry is still delisted and the loop
								// goes on; the first failure is thrown once all are closed.
								if (closeError == null)
									closeError = new ComPlusTxMException("Caught Exception trying to close: "
									                    +key + " Exception: " + e.Message);
							} 
							Delist(connectionType, key);
						}
						break;

					default:
						if(Trace.IsTracing(Trace.PREP))
						{
							Trace.Record(Trace.PREP,"Do not know how to close connections of type: " + connectionType);
						}
						throw new ComPlusTxMException("Do not know how to close connections of type: " + connectionType);
				}
			}
			if (closeError != null)
				throw closeError;
		}
	}
}
