using System;
using System.Reflection;
using bravavia.gen.csu.trace;

namespace bravavia.gen.abrt.manager
{
	/// <summary>
	/// Implements strategy used by connection manager when connecting to, committing or disconnecting from
	///    remote transactional resources.
	/// </summary>
	public class StandardDBMSManager : BaseDBMSManager, IDBMSManager
	{
		private const int TraceMask = 256;

		/// <summary>
		/// Initialize with the transaction manager that connections are enlisted into
		/// </summary>
		/// <param name="transactionManager">transaction manager to use</param>
		public void Init(ITransactionManager transactionManager)
		{
			// A null manager is refused at once, so Connect never has to guess later whether Init
			// ran with a usable manager.
			if (transactionManager == null)
			{
				if (Trace.IsTracing(TraceMask))
					Trace.Record(TraceMask, "ITransactionManager passed in was null.");
				throw new ABException("ITransactionManager passed in was null.");
			}
			this.transactionManager = transactionManager;
		}

		/// <summary>
		/// Connect to database and enlist into transaction manager
		/// </summary>
		/// <param name="pstepContext">Context passed in from pstep</param>
		/// <param name="logicalName">logical name associated with extended datasource</param>
		public override void Connect(IRuntimePStepContext pstepContext, string logicalName)
		{
			if (Trace.IsTracing(TraceMask))
				Trace.Record(TraceMask, "entered");

			if (transactionManager == null)
			{
				if (Trace.IsTracing(TraceMask))
					Trace.Record(TraceMask, "transaction manager has not been created");
				throw new ABException("ITransactionManager does not exist.");
			}

			// A connection is opened only inside a begun transaction, because it is enlisted there
			// and only Commit or Rollback later closes it.
			if (!transactionManager.WithinTransaction())
			{
				if (Trace.IsTracing(TraceMask))
					Trace.Record(TraceMask, "transaction has not been started");
				throw new ABException("transaction has not been started.");
			}

			if (pstepContext == null)
			{
				if (Trace.IsTracing(TraceMask))
					Trace.Record(TraceMask, "pstep context has not been created");
				throw new ABException("pstep context does not exist.");
			}

			// assume blank logical name, if null passed
			if (logicalName == null)
				logicalName = "";

			// retrieve "custom" ConnectionInfo from transaction Manager, if there was an existing
			// connection, warn because this is going to reconnect
			ConnectionInfo conInfo = (ConnectionInfo)
				transactionManager.Retrieve(ConnectionType.TypeAdoNet, logicalName);
			// An existing entry for the same logical name is reused as is; nothing is reopened and
			// DataSourceInfo is not reloaded.
			if (conInfo != null)
			{
				if (Trace.IsTracing(TraceMask))
					Trace.Record(TraceMask, "connection already opened for \"" + logicalName + "\"");
			}
			else
			{
				// load in data source information from local override file
				DataSourceInfo dsInfo = LoadDataSourceInfo(logicalName);

				// iRetry counts attempts from 1 and is passed to both runtime hooks, so they can
				// limit how many times a connect is retried.
				int iRetry = 0;
				IAbstractDataSource conn = null;
				// The loop ends only when conn is set, or when a hook returns false and an
				// exception is thrown; there is no fixed retry limit here.
				while (conn == null)
				{
					iRetry++;
					// assume connect failed e.g. not retry exit
					if (!pstepContext.RetrieveDBMSDataSourceInfo(logicalName, dsInfo, iRetry))
					{
						// runtime exit received
						if (Trace.IsTracing(TraceMask))
							Trace.Record(TraceMask, "runtime cancelled connect");
						throw new ABException("ADO.NET connection cancelled by user");
					}
					else
					{
						// Each attempt reloads the assembly and type and builds a new instance, so
						// a hook that changes dsInfo between attempts takes effect.
						Assembly connAssembly = null;
						try
						{
							// load proper assembly and create connection class
							if (dsInfo.DataSourceAssemblyName == null ||
								dsInfo.DataSourceAssemblyName.Length == 0 ||
								dsInfo.DataSourceTypeName == null ||
								dsInfo.DataSourceTypeName.Length == 0)
							{
								if (Trace.IsTracing(TraceMask))
									Trace.Record(TraceMask, "Valid data source information not located.");
								throw new ABException("Valid data source information not located for \"" + logicalName + "\"");
							}

							// must have an assembly name or it's an error
							if (dsInfo.DataSourceAssemblyName == null ||
								dsInfo.DataSourceAssemblyName.Length == 0)
							{
								if (Trace.IsTracing(TraceMask))
									Trace.Record(TraceMask, "Data Source Assembly Name is missing");
								throw new ABException("Data Source Assembly Name is missing");
							}

							// load the assembly that contains the data source information
							if (Trace.IsTracing(TraceMask))
								Trace.Record(TraceMask, "attempting to load Assembly: \"" + dsInfo.DataSourceAssemblyName + "\"");

							try
							{
								// LoadWithPartialName returns null instead of throwing when the
								// assembly is not found, so a failed lookup shows up at GetType
								// below.
								connAssembly = Assembly.LoadWithPartialName(dsInfo.DataSourceAssemblyName);
							}
							catch (Exception e)
							{
								if (Trace.IsTracing(TraceMask))
									Trace.Record(TraceMask, "Failed to load the Data Source Assembly: " + e.Message);
								throw new ABException("Failed to load the Data Source Assembly: \"" + dsInfo.DataSourceAssemblyName + "\" error: " + e.ToString());
							}

							if (dsInfo.DataSourceTypeName == null ||
								dsInfo.DataSourceTypeName.Length == 0)
							{
								if (Trace.IsTracing(TraceMask))
									Trace.Record(TraceMask, "Type Name is missing for Data Source");
								throw new ABException("Type Name is missing for Data Source");
							}

							// load the data source type from the assembly
							if (Trace.IsTracing(TraceMask))
								Trace.Record(TraceMask, "attempting to load Data Source Type: \"" + dsInfo.DataSourceTypeName + "\"");

							Type connType = null;
							try
							{
								// Passing true makes GetType throw when the type is absent instead
								// of returning null.
								connType = connAssembly.GetType(dsInfo.DataSourceTypeName, true);
							}
							catch (Exception e)
							{
								if (Trace.IsTracing(TraceMask))
									Trace.Record(TraceMask, "Failed to load the Data Source Type: " + e.Message);
								throw new ABException("Failed to load the Data Source Type: \"" + dsInfo.DataSourceTypeName + "\" error: " + e.ToString());
							}

							if (Trace.IsTracing(TraceMask))
								Trace.Record(TraceMask, "attempting to get the constructor");
							ConstructorInfo cons = null;
							try
							{
								// GetConstructor returns null when there is no public
								// parameterless constructor; the Invoke below then fails and is
								// reported as an invoke failure.
								cons = connType.GetConstructor(new Type[0]);
							}
							catch (Exception e)
							{
								if (Trace.IsTracing(TraceMask))
									Trace.Record(TraceMask, "Failed to load the Data Source constructor: " + e.Message);
								throw new ABException("Failed to load the Data Source constructor error: " + e.ToString());
							}
							try
							{
								// The created type must implement IAbstractDataSource, or the cast
								// throws and is treated like any other connect failure.
								conn = (IAbstractDataSource)cons.Invoke(new object[] { });
								if (Trace.IsTracing(TraceMask))
									Trace.Record(TraceMask, "successfully executed getConnection");
							}
							catch (Exception e)
							{
								if (Trace.IsTracing(TraceMask))
									Trace.Record(TraceMask, "Failed to Invoke the Data Source constructor: " + e.Message);
								throw new ABException("Failed to invoke the Data Source constructor error: " + e.ToString());
							}

							// attempt to open the connection
							if (Trace.IsTracing(TraceMask))
							{
								Trace.Record(TraceMask, "About to open the connection, attempt #" + iRetry);
								// Only the display form of the connection string is traced.
								Trace.Dump(TraceMask, "using ConnectionString:", dsInfo.DisplayConnectionString);
							}
							try
							{
								conn.Connect(dsInfo.DBMSName, dsInfo.ConnectionString,
									transactionManager.SupportedTransactionType());
								if (Trace.IsTracing(TraceMask))
									Trace.Record(TraceMask, "successfully executed Connect");
							}
							catch (Exception e)
							{
								if (Trace.IsTracing(TraceMask))
									Trace.Record(TraceMask, "Failed to Open the Data Source connection: " + e.Message);
								throw new ABException("Failed to Open the Data Source connection error: " + e.ToString());
							}
						}
						catch (Exception e)
						{
							// allow some runtime processing
							// if true, retry after we fix some data
							if (Trace.IsTracing(TraceMask))
								Trace.Record(TraceMask, "Exception occurred: " + e.Message);
							conn = null;
							// Every failure in the attempt, including missing configuration,
							// reaches this hook; true loops for another attempt and false ends the
							// connect with an exception.
							if (!pstepContext.ConnectionErrorOccurred(logicalName, e, iRetry))
							{
								if (Trace.IsTracing(TraceMask))
									Trace.Record(TraceMask, "runtime chose not to retry");
								throw new ABException("exception occurred attempting to connect to (" +
									dsInfo.DisplayConnectionString + "): " + e.ToString());
							}
							else // loop and retry
								if (Trace.IsTracing(TraceMask))
									Trace.Record(TraceMask, "runtime chose to retry");
						}

					}
				}
				// create object to store in transaction manager
				conInfo = new ConnectionInfo(conn, dsInfo);

				// store in transaction manager
				transactionManager.Enlist(ConnectionType.TypeAdoNet, logicalName, conInfo);
			}
		}
	}
}
