using System;

namespace bravavia.gen.abrt.manager
{
	/// <summary>
	/// Exceptions can be thrown by this interface to data source objects.  If a
	/// user received a DBMSException in such circumstances, they could not match the
	/// exception with the runtime name (logical result set name), which the execption
	/// class purports to return from GetPStepName().  So, any modules using this interface
	/// should have their own internal undelying exception (TargetInvocationException,
	/// most likely) and catch that internal to their framework and return some other
	/// exception to their clients -- the information in the underlying exception should
	/// then be accessible through that returned exception.
	/// </summary>
	public interface IDBMSManager
	{
		/// <summary>
		/// Instructs the manager to get ready to give out connections to the
		/// data sources and the transaction (e.g. take information out of the
		/// config file settings).
		/// </summary>
		void Init(ITransactionManager transactionManager);
		/// <summary>
		/// Gets a command object for the provided data source.
		/// Note implicit state: the first time a caller requests a command for
		/// a particular data source (logical name) http connection will be
		/// filled with a connection, which will be tied to an open quicksilver
		/// context if appropriate (or otherwise deal with transactionality).
		/// </summary>
		/// <param name="globdata">Object to access all filler table rows</param>
		/// <param name="logicalName">logical name of the data source</param>
		/// <returns>a command object (connected to the requested data source)</returns>
		IAbstractCommand GetCommand(GlobData globdata, IRuntimePStepContext pstepContext, string logicalName, string sql);

		/// <summary>
		/// Converts the run-time object value to some appropriate C# data type
		/// representation.  The DBMS Manager needs to delegate this to the appropriate
		/// back-end object.
		/// This might be implemented as a translator object.
		/// </summary>
		/// <param name="logicalName">of the result set</param>
		/// <returns>value converted to C# data type</returns>
		decimal GetDecimal(IRuntimePStepContext pstepContext, string logicalName, object value);
		/// <summary>
		/// Each converter takes the logical name so the conversion can be delegated to the back end
		/// behind that data source, as GetDecimal does.
		/// </summary>
		short GetInt16(IRuntimePStepContext pstepContext, string logicalName, object value);
		int GetInt32(IRuntimePStepContext pstepContext, string logicalName, object value);
		double GetDouble(IRuntimePStepContext pstepContext, string logicalName, object value);
		float GetSingle(IRuntimePStepContext pstepContext, string logicalName, object value);
		string GetString(IRuntimePStepContext pstepContext, string logicalName, object value);
		DateTime GetDateTime(IRuntimePStepContext pstepContext, string logicalName, object value);

		/// <summary>
		/// These two checks take no logical name, so they must hold for every back end alike.
		/// </summary>
		bool WasSuccessful(System.Exception exception);
		bool WasNoDataFound(System.Exception exception);

		/// <summary>
		/// Delegates to the back-end data source to determine whether the provided
		/// exception pertains to a duplicate found error for the provided logical
		/// data source name.
		/// </summary>
		/// <param name="logicalName">of the data source</param>
		/// <param name="exception">a quicksilver runtime exception</param>
		/// <returns>true iff the exception is a duplicate found condition
		/// from the data source</returns>
		bool WasDuplicateFound(IRuntimePStepContext pstepContext, string logicalName, System.Exception exception);
		/// <summary>
		/// Like WasDuplicateFound, this asks the back end behind logicalName to classify the
		/// exception, returning true only for its own deadlock or timeout condition.
		/// </summary>
		bool WasDeadlockOrTimeout(IRuntimePStepContext pstepContext, string logicalName, System.Exception exception);
		bool WasCheckConstraintViolation(IRuntimePStepContext pstepContext, string logicalName, System.Exception exception);


		/// <summary>
		/// Gets the portion of the exception caused by the back-end DBMS.  This may
		/// require reverse-mapping the logical name to the back-end data source name
		/// through error parsing.
		/// </summary>
		/// <param name="logicalName">of the data source</param>
		/// <param name="exception">a quicksilver runtime exception</param>
		/// <returns>string describing the problem</returns>
		string GetErrorMessage(IRuntimePStepContext pstepContext, string logicalName, System.Exception exception);

		/// <summary>
		/// Null dates, times and timestamps are back-end values rather than C# null; compare
		/// fetched values against these for the same logical name before treating them as real.
		/// </summary>
		int GetNullDate(IRuntimePStepContext pstepContext, string logicalName);
		int GetNullTime(IRuntimePStepContext pstepContext, string logicalName);
		string GetNullTimestamp(IRuntimePStepContext pstepContext, string logicalName);

		/// <summary>
		/// Lets generated code branch on the back end actually behind a logical name, since the
		/// name alone does not fix the DBMS.
		/// </summary>
		bool IsDBMS(IRuntimePStepContext pstepContext, string logicalName, string dbmsName);
	}
}
