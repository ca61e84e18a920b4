using System;
using System.Data.Odbc;

namespace bravavia.gen.abrt.manager
{
	/// <summary>
	/// A data source over ADO.NET's ODBC provider, named in datasourceinfo.xml for the standard
	/// DBMS manager. The connection string names the ODBC driver and database; SQL marks its
	/// parameters with "?" in the order they are bound. A LocalRM connection holds one transaction
	/// from Connect to Commit or Rollback.
	/// </summary>
	public class AdoNetDataSource : IAbstractDataSource
	{
		private OdbcConnection connection;
		private OdbcTransaction transaction;
		private string dbms;

		public void Connect(string dbms, string connectionString)
		{
			Connect(dbms, connectionString, TxType.LocalRM);
		}

		public void Connect(string dbms, string connectionString, TxType txType)
		{
			this.dbms = dbms;
			connection = new OdbcConnection(connectionString);
			connection.Open();
			if (txType == TxType.LocalRM)
				transaction = connection.BeginTransaction();
		}

		public void Disconnect()
		{
			connection.Close();
		}

		public void Commit()
		{
			if (transaction != null)
				transaction.Commit();
			transaction = null;
		}

		public void Rollback()
		{
			if (transaction != null)
				transaction.Rollback();
			transaction = null;
		}

		public IAbstractCommand GetCommand(string sql)
		{
			OdbcCommand command = connection.CreateCommand();
			command.CommandText = sql;
			command.Transaction = transaction;
			return new AdoNetCommand(command);
		}

		// SQLSTATEs: 23505 unique violation; 40001 serialization failure, 40P01 deadlock, 55P03
		// lock not available, 57014 statement cancelled by timeout, HYT00/HYT01 ODBC timeouts;
		// 23514 check violation.
		public bool WasDuplicateFound(Exception e)
		{
			return HasState(e, "23505");
		}

		public bool WasDeadlockOrTimeout(Exception e)
		{
			return HasState(e, "40001", "40P01", "55P03", "57014", "HYT00", "HYT01");
		}

		public bool WasCheckConstraintViolation(Exception e)
		{
			return HasState(e, "23514");
		}

		private static bool HasState(Exception e, params string[] states)
		{
			for (; e != null; e = e.InnerException)
			{
				OdbcException odbc = e as OdbcException;
				if (odbc != null)
					foreach (OdbcError error in odbc.Errors)
						if (Array.IndexOf(states, error.SQLState) >= 0)
							return true;
			}
			return false;
		}

		// A null date, time or timestamp is stored as the first day of year 1 at midnight.
		public int GetNullDate()
		{
			return 10101;
		}

		public int GetNullTime()
		{
			return 0;
		}

		public string GetNullTimestamp()
		{
			return "00010101000000000000";
		}

		public bool IsDBMS(string dbmsName)
		{
			return String.Compare(dbms, dbmsName, true) == 0;
		}
	}
}
