using System;
using System.Collections;
using bravavia.gen.csu.trace;

namespace bravavia.gen.abrt.manager
{
	/// <summary>
	/// Generic transaction manager for use in .Net Runtimes, based upon standard ADO.NET 
	/// technology and "no" 2-phase commit
	/// </summary>
	public class StandardTransactionManager : BaseTransactionManager, ITransactionManager
	{
		private const int TraceMask = 256;

		/// <summary>
		///  no-op for any initialization work which needs to happen up front.  Takes any 
		///  arguments needed to create data source specific information
		/// </summary>
		public void Init(object[] parms)
		{
		}

		/// <summary>
		///  Record that we have begun a transaction
		/// </summary>
		public void Begin()
		{
			// Commit and Rollback clear this flag when the unit of work ends.
			transactionBegun = true;
		}

		/// <summary>
		/// Commit the transaction
		/// </summary>
		public void Commit()
		{
			if (Trace.IsTracing(TraceMask))
				Trace.Record(TraceMask, "Attempting to commit all connections");

			IDictionaryEnumerator connections = connectionLists.GetEnumerator();
			while (connections.MoveNext())
			{
				ConnectionType connectionType = (ConnectionType)connections.Key;
				Hashtable connList = (Hashtable)connections.Value;
				switch (connectionType)
				{
						// operate on any ADO.NET connections
					case ConnectionType.TypeAdoNet :
						// A fresh enumerator is taken for each entry because Delist removes from
						// connList, which would make a running enumerator invalid.
						while (connList.Count > 0)
						{
							IDictionaryEnumerator connList2 = connList.GetEnumerator();
							connList2.MoveNext();
							string logicalName = (string)connList2.Key;
							ConnectionInfo connInfo = (ConnectionInfo)connList2.Value;
							// commit the data on each open connection
							try
							{
								// A commit failure throws before Disconnect and Delist, so this
								// connection and all the ones not yet reached stay enlisted and
								// open.
								connInfo.Connection.Commit();	// created with default isolation level, no special processing
								if (Trace.IsTracing(TraceMask))
									Trace.Record(TraceMask, "Committed ADO.NET connection: " + logicalName);
							}
							catch (Exception e)
							{
								if (Trace.IsTracing(TraceMask))
									Trace.Dump(TraceMask, "Caught Exception trying to commit: " + logicalName, e.Message);
								throw new ABException("Caught Exception trying to commit: " + logicalName + " Exception: " + e.Message);
							}
							// close the data source connection
							try
							{
								connInfo.Connection.Disconnect();
								if (Trace.IsTracing(TraceMask))
									Trace.Record(TraceMask, "Closed ADO.NET connection: " + logicalName);
							}
							catch (Exception e)
							{
								if (Trace.IsTracing(TraceMask))
									Trace.Dump(TraceMask, "Caught Exception trying to close: " + logicalName, e.Message);
								throw new ABException("Caught Exception trying to close: " + logicalName + " Exception: " + e.Message);
							}
							// Delist must shrink connList, or this loop never ends.
							Delist(connectionType, logicalName);
						}
						break;
					// An unknown connection type fails the whole commit, even after earlier lists
					// were already committed.
					default :
						if (Trace.IsTracing(TraceMask))
							Trace.Record(TraceMask, "Do not know how to commit connections of type: " + connectionType);
						throw new ABException("Do not know how to commit connections of type: " + connectionType);
				}
			}
			transactionBegun = false;
			if (Trace.IsTracing(TraceMask))
				Trace.Record(TraceMask, "Committed all connections");
		}

		/// <summary>
		/// Rollback any work
		/// </summary>
		public void Rollback()
		{
			if (Trace.IsTracing(TraceMask))
				Trace.Record(TraceMask, "Attempting to rollback all connections");
			transactionBegun = false;
			string failure = null;

			IDictionaryEnumerator connections = connectionLists.GetEnumerator();
			while (connections.MoveNext())
			{
				ConnectionType connectionType = (ConnectionType)connections.Key;
				Hashtable connList = (Hashtable)connections.Value;
				switch (connectionType)
				{
						// operate on any ADO.NET connections
					case ConnectionType.TypeAdoNet :
						// As in Commit, a fresh enumerator is taken for each entry because Delist
						// changes the table.
						while (connList.Count > 0)
						{
							IDictionaryEnumerator connList2 = connList.GetEnumerator();
							connList2.MoveNext();
							string logicalName = (string)connList2.Key;
							ConnectionInfo connInfo = (ConnectionInfo)connList2.Value;
							// roll back the data on each open connection
							try
							{
								// A rollback or close failure is recorded and reported after every
								// connection has been handled.
								connInfo.Connection.Rollback();	// created with default isolation level, no special processing
								if (Trace.IsTracing(TraceMask))
									Trace.Record(TraceMask, "Rolledback ADO.NET connection: " + logicalName);
							}
							catch (Exception e)
							{
								if (Trace.IsTracing(TraceMask))
									Trace.Dump(TraceMask, "Caught Exception trying to rollback: " + logicalName, e.Message);
								if (failure == null)
									failure = "Caught Exception trying to rollback: " + logicalName + " Exception: " + e.Message;
							}
							// close the data source connection
							try
							{
								connInfo.Connection.Disconnect();
								if (Trace.IsTracing(TraceMask))
									Trace.Record(TraceMask, "Closed ADO.NET connection: " + logicalName);
							}
							catch (Exception e)
							{
								if (Trace.IsTracing(TraceMask))
									Trace.Dump(TraceMask, "Caught Exception trying to close: " + logicalName, e.Message);
								if (failure == null)
									failure = "Caught Exception trying to close: " + logicalName + " Exception: " + e.Message;
							}
							Delist(connectionType, logicalName);
						}
						break;
					default :
						if (Trace.IsTracing(TraceMask))
							Trace.Record(TraceMask, "Do not know how to rollback connections of type: " + connectionType);
						throw new ABException("Do not know how to rollback connections of type: " + connectionType);
				}
			}
			if (failure != null)
				throw new ABException(failure);
			if (Trace.IsTracing(TraceMask))
				Trace.Record(TraceMask, "Rolledback all connections");
		}

		/// <summary>
		///  returns true if in LUW
		/// </summary>
		/// <returns>true if transaction has begun, false otherwise</returns>
		public bool WithinTransaction()
		{
			return transactionBegun;
		}

		/// <summary>
		/// Transaction should be retry-able, return true
		/// </summary>
		/// <returns>true</returns>
		public bool TransactionCanBeRetried()
		{
			// Always true; this manager places no limit on retrying.
			return true;
		}

		/// <summary>
		/// This is not thread safe, but it allows us to manage logical unit of work
		/// boundaries in the case where multiple views are being manipulated at the
		/// same time
		/// </summary>
		private bool transactionBegun = false;
	}
}
