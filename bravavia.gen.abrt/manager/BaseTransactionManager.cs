namespace bravavia.gen.abrt.manager {
	using System;
	using System.Collections;
	using bravavia.gen.csu.trace;
	
	/// <summary>
	/// Class BaseTransactionManager
	/// Provides the base implementation for a transaction manager.  It provides a set of
	/// hashtables for storing transactions for each ConnectionType.  It also provides
	/// the most fundamental API to retrieve/enlist/delist a connection to a specific
	/// database (e.g. a connection to the employee database).
	/// </summary>
	public class BaseTransactionManager {
	
		/// <summary>
		/// The outer table maps each ConnectionType to a table from logical name to connection;
		/// inner tables are created on first use.
		/// </summary>
		protected Hashtable connectionLists = new Hashtable();
		
		protected Hashtable GetConnectionList(ConnectionType connectionType)
		{
			Hashtable connectionList = (Hashtable) connectionLists[connectionType];
			if(connectionList == null)
			{
				connectionList = new Hashtable();
				connectionLists.Add(connectionType, connectionList);
			}
			return connectionList;
		}

        public virtual TxType SupportedTransactionType()
        {
            return TxType.LocalRM;
        }

		public Object Retrieve(ConnectionType connectionType, string logicalName)
		{
			// A null logical name is stored and looked up as the empty string, so the two are the
			// same key.
			if (logicalName == null)
            {
				logicalName = "";
			}
			
			return GetConnectionList(connectionType)[logicalName];
		}
		
		public void Enlist(ConnectionType connectionType, string logicalName, Object connection)
		{
		    if(Trace.IsTracing(Trace.PREP))
		    {
		        Trace.Record(Trace.PREP,"enlisting connection of type:"
		                    +connectionType + " named: "+logicalName);
		    }
			if (logicalName == null) {
				logicalName = "";
			}
			if (connection == null) 
			{
        	    if(Trace.IsTracing(Trace.PREP))
        	    {
        	      Trace.Record(Trace.PREP,"Null connection passed in");
        	    }
		        throw new ABException("Null connection passed in.");
			}

			// Hashtable.Add throws ArgumentException if the name is already enlisted for this
			// type, so a connection must be delisted before it is enlisted again.
			GetConnectionList(connectionType).Add(logicalName, connection);
		}
		
		public void Delist(ConnectionType connectionType,string logicalName)
		{
            if(Trace.IsTracing(Trace.PREP))
            {
                Trace.Record(Trace.PREP,"Attempting to delist connection of type:"
                            +connectionType + " named: "+logicalName);
            }

			if (logicalName == null) 
			{
				logicalName = "";
			}
			// Removing a name that is not present does nothing.
			GetConnectionList(connectionType).Remove(logicalName);
		}
	}
}
