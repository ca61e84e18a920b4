/*
 * Describes one back-end data source: it connects by DBMS name and connection string, optionally
 * with a TxType, and hands out commands for SQL text.
 */
using System;

namespace bravavia.gen.abrt.manager
{
	public interface IAbstractDataSource
	{
		void Connect(string dbms, string connectionString);
		void Connect(string dbms, string connectionString, TxType txType);
		void Disconnect();
		void Commit();
		void Rollback();
		IAbstractCommand GetCommand(string sql);
		/// <summary>
		/// These three methods report whether a caught exception is that error condition.
		/// </summary>
		bool WasDuplicateFound(Exception e);
		bool WasDeadlockOrTimeout(Exception e);
		bool WasCheckConstraintViolation(Exception e);
		int GetNullDate();
		int GetNullTime();
		string GetNullTimestamp();
		bool IsDBMS(string dbmsName);
	}
}
