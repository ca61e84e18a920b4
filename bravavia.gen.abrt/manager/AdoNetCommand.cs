/*
 * Wraps one ODBC command. Parameters are first added empty, then bound by position. A query's
 * reader comes back wrapped as an AdoNetResultSet.
 */
using System;
using System.Data.Odbc;

namespace bravavia.gen.abrt.manager
{
	/// <summary>
	/// A statement of an AdoNetDataSource: parameters and columns are numbered from 1.
	/// </summary>
	public class AdoNetCommand : IAbstractCommand
	{
		private OdbcCommand command;

		public AdoNetCommand(OdbcCommand command)
		{
			this.command = command;
		}

		public void InsertParameter()
		{
			command.Parameters.Add(new OdbcParameter());
		}

		public void BindParameter(int i, object value)
		{
			// A null value becomes DBNull.Value, which is how ADO.NET sends SQL NULL.
			command.Parameters[i - 1].Value = value == null ? DBNull.Value : value;
		}

		public int ExecuteNonQuery()
		{
			return command.ExecuteNonQuery();
		}

		public IAbstractResultSet ExecuteQuery()
		{
			return new AdoNetResultSet(command.ExecuteReader());
		}

		public void Close()
		{
			command.Dispose();
		}
	}
}
