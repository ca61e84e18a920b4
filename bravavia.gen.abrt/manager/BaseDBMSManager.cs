/*
 * Serves generated database code with connections, commands, value conversions and error
 * classification, all keyed by a logical data-source name. Connection lookups go through
 * GetConnectionInfo. It asks the transaction manager for an ADO.NET ConnectionInfo under that name
 * and, on a miss, calls the subclass's Connect once and looks again, throwing if it still finds
 * nothing usable. GetCommand and the error, null-value and IsDBMS helpers all reach the live
 * connection that way and delegate to it. The GetXxx converters take a raw column value, map
 * DBNull to a zero-like default and throw on a plain null, while LoadDataSourceInfo reads
 * datasourceinfo.xml once and caches the parsed list.
 */
namespace bravavia.gen.abrt.manager {
	using System;
	using System.Xml.Serialization;
	using bravavia.gen.csu;
	using bravavia.gen.csu.trace;

	/// <summary>
	/// BaseDBMSManager class
	/// The methods defined in this class provide all of the services
	/// required by PReps.  The PReps, when generated, are hard-coded
	/// to have to know at all times what database system they are
	/// used with.  This is a key difference between PReps and EAB
	/// functions or UI components.  The EAB function (and UI)
	/// translators have an API that allow their generated code to be
	/// unaware of the database being accessed.
	/// The action diagram for a BaseDBMSManager sub-class must generate
	/// it such that it obtains a ConnectionInfo object from the TransactionManager
	/// and Sets the property of the BaseDBMSManager that holds this ConnectionInfo
	/// object. The GetXXX methods must ensure that the ConnectionInfo object is not
	/// null and if it is null they must call the connect method and attempt to
	/// retrieve it a second time then they must check again for null, and if it is
	/// still null, they must ABEnd.
	///
	/// Methods for use by generated PReps:
	///     WasNoDataFound
	///     WasCheckConstraintViolation
	///     GetNullTimestamp
	///     GetNullDate
	///
	/// Standard Methods which must be provided to the translator:
	///     Connect
	///     WasSuccessful
	///     WasDuplicateFound
	///     WasDeadlockOrTimeout
	///     GetErrorMessage
	/// </summary>
	public abstract class BaseDBMSManager {
	    
	    /// <summary>
	    /// Must be set by the subclass before any connection lookup; GetConnectionInfo throws while
	    /// it is null, so every method here that resolves a connection fails until it is assigned.
	    /// </summary>
	    protected ITransactionManager transactionManager = null;
	    
	    /// <summary>
	    /// Holds the parsed datasourceinfo.xml after the first successful load and is reused
	    /// afterwards; it stays null after a failed load, so the file is read again on the next
	    /// call.
	    /// </summary>
	    private DataSourceInfoList dataSourceInfoList = null;

		/// <summary>
		/// Implementations must leave a ConnectionInfo with a non-null Connection enlisted under
		/// ConnectionType.TypeAdoNet and this logicalName, because GetConnectionInfo repeats
		/// Retrieve right after calling this and throws if nothing usable is there.
		/// </summary>
		abstract public void Connect(IRuntimePStepContext pstepContext,string logicalName );
		
		/// <summary>
		/// Returns the entry whose LogicalName equals logicalName exactly, case-sensitive, first
		/// match. Both a failed file load and a missing entry yield a new DataSourceInfo whose
		/// string fields are all empty rather than null.
		/// </summary>
		protected DataSourceInfo LoadDataSourceInfo(String logicalName){
		
			Object data;
			
			if(this.dataSourceInfoList == null)
			{
				data = XmlBuilder.Build(typeof(DataSourceInfoList),"datasourceinfo.xml",null);
				if(data == null)
				{
					if(Trace.IsTracing(Trace.PREP))
					{
						Trace.Record(Trace.PREP,"Apparently we failed to load the datasourceinfo.xml file, returning a default DataSourceInfo.");
					}
					return new DataSourceInfo();
				}
				this.dataSourceInfoList = (DataSourceInfoList) data;
			}
			DataSourceInfo myInfo = dataSourceInfoList[logicalName];
			if(myInfo == null)
			{
				if(Trace.IsTracing(Trace.PREP))
				{
					Trace.Record(Trace.PREP,"could not locate an entry in the DataSourceInfoList for: \""+logicalName+"\", Returning a default DataSourceInfo");
				}
				return new DataSourceInfo();
			}
			return myInfo;
		}

		/// <summary>
		/// Resolution order is retrieve, then on a miss Connect and retrieve once more. A
		/// ConnectionInfo found on the first try but holding a null Connection does not trigger
		/// Connect; it fails at the later check instead. Exceptions thrown by Connect reach the
		/// caller unchanged.
		/// </summary>
		protected ConnectionInfo GetConnectionInfo(IRuntimePStepContext pstepContext,String logicalName)
	    {
	        if (transactionManager == null) 
            {
	            if(Trace.IsTracing(Trace.PREP))
	            {
	                Trace.Record(Trace.PREP,"Null transaction manager encountered.");
	            }
	            throw new Exception("BaseDBMSManager.GetConnectionInfo(); Null transaction manager encountered.");
	        }

	        // The cast expects the transaction manager to hold ConnectionInfo objects under
	        // TypeAdoNet; any other stored type raises InvalidCastException here.
	        ConnectionInfo conInfo =
	            (ConnectionInfo)
	            transactionManager.Retrieve(ConnectionType.TypeAdoNet, logicalName);
	            
	        if (conInfo == null) 
            {
	            if(Trace.IsTracing(Trace.PREP))
	            {
	                Trace.Record(Trace.PREP,"Attempting to open a connection for: "+logicalName);
	            }
	            Connect(pstepContext,logicalName);
	            
	            // try one more time
	            conInfo =
	            (ConnectionInfo)
	            transactionManager.Retrieve(ConnectionType.TypeAdoNet, logicalName);
	            if (conInfo == null || conInfo.Connection == null) 
                {
	                if(Trace.IsTracing(Trace.PREP))
	                {
	                    Trace.Record(Trace.PREP,"Failed to find or connect to: "+logicalName);
	                }
	                throw new Exception("Failed to find or connect to: "+ logicalName);
	            }
	        }
	        
	        if (conInfo.Connection == null) 
            {
	            // should not happen unless the ConnectionInfo object is null
	            if(Trace.IsTracing(Trace.PREP))
	            {
	                Trace.Record(Trace.PREP,"Failed to find or connect to: "+logicalName);
	            }
	            throw new Exception("Failed to find or connect to: "+ logicalName);
	        }
	        
	        return conInfo;
	    }
	    
	    /// <summary>
	    /// Builds a command for sql on the named connection, and a null sql is passed on as an
	    /// empty string. An ABException raised while resolving the connection is rewrapped as a
	    /// plain Exception whose message embeds the original. Other exceptions from that step, and
	    /// any exception from connection.GetCommand, propagate with their own type.
	    /// </summary>
	    public IAbstractCommand GetCommand(GlobData globdata, IRuntimePStepContext pstepContext, String logicalName, String sql)
	    {
	            if(Trace.IsTracing(Trace.PREP))
	            {
	                Trace.Record(Trace.PREP,"Attempting to get IAbstractCommand for connection: "+logicalName);
	            }
	        
	            if(sql == null) sql = "";
	            IAbstractDataSource connection;
	
	            try {
	                connection = this.GetConnectionInfo(pstepContext,logicalName).Connection;
	                if (connection == null) 
                    {
	                    if(Trace.IsTracing(Trace.PREP))
	                    {
	                        Trace.Record(Trace.PREP,"Attempting to open a connection for: "+logicalName);
	                    }
	                    Connect(pstepContext,logicalName);
	                    
	                    // try one more time
	                    connection = this.GetConnectionInfo(pstepContext,logicalName).Connection;
	                    if (connection == null) 
                        {
	                        // should not happen if the Connect method is robust
	                        if(Trace.IsTracing(Trace.PREP))
	                        {
	                            Trace.Record(Trace.PREP,"Failed to find or connect to: "+logicalName);
	                        }
	                        throw new Exception("Failed to find or connect to: "+ logicalName);
	                    }
	                }
	
	            } catch(ABException e) {
	                if(Trace.IsTracing(Trace.PREP))
	                {
	                    Trace.Record(Trace.PREP," caught ABException getting connection for: "
	                                +logicalName
	                                +" Exception: "+e);
	                }
	                throw new Exception("Caught ABException getting connection for: " +logicalName
	                                + "  Exception: " + e);
	            }
	
			
	            try {
	                IAbstractCommand command = connection.GetCommand(sql);
	                if(Trace.IsTracing(Trace.PREP))
	                {
	                    Trace.Record(Trace.PREP,"Successfully created IAbstractCommand");
	                }
	                return command;
					
	            } catch(Exception e) {
	                if(Trace.IsTracing(Trace.PREP))
	                {
	                    Trace.Record(Trace.PREP,"passing on Exception: "+e);
	                }
	                throw e;
	            }
	    }
        
		/// <summary>
		/// DBNull becomes 0 and null throws. Integral and floating inputs go through
		/// Convert.ToDecimal, which throws OverflowException for a Single or Double outside
		/// decimal's range or for NaN. Any type not tested here reaches the final unboxing cast,
		/// which succeeds only for a boxed decimal and otherwise throws InvalidCastException.
		/// </summary>
		public decimal GetDecimal(IRuntimePStepContext pstepContext,
								   String logicalName,
								   Object value)
		{
			if(value == null)
			{
				throw new Exception("cannot convert null Object to Decimal");
			}
			if(value is DBNull)
			{
				return new Decimal(0);
			}
			if(value is Int16)
			{
				return Convert.ToDecimal((Int16) value);
			}
			if(value is Int32)
			{
				return Convert.ToDecimal((Int32) value);
			}
			if(value is Int64)
			{
				return Convert.ToDecimal((Int64) value);
			}
			if(value is Single)
			{
				return Convert.ToDecimal((Single) value);
			}
			if(value is Double)
			{
				return Convert.ToDecimal((Double) value);
			}
			if(value is String)
			{
				//  can be either 16.123 or 2E11
				String val = (String) value;
				// Strings with an exponent go through Double, because decimal.Parse with its
				// default styles rejects exponent notation. "2E11" becomes the double 2e11 and
				// converts to 200000000000, while "16.123" is parsed straight to decimal and keeps
				// its exact digits. Both parses use the current culture.
				if(val.IndexOfAny(new char[]{'E','e'}) < 0)
					return decimal.Parse( (String) value );
				else
					return Convert.ToDecimal(Double.Parse((String) value));
			}
            // must be a decimal
            return (decimal) value;
      	}
		
		/// <summary>
		/// Fractional inputs are handled by source type. Decimal.ToInt16 truncates toward zero, so
		/// 12.7m gives 12, while Convert.ToInt16 from Single or Double rounds to nearest with ties
		/// to even, so 12.7 gives 13 and 12.5 gives 12. Values outside -32768..32767 throw
		/// OverflowException, and a boxed Int16 is returned by the final unboxing cast.
		/// </summary>
		public Int16 GetInt16(IRuntimePStepContext pstepContext,
					   String logicalName,
					  Object value)
		{
			if(value == null)
			{
				throw new Exception("cannot convert null Object to Int16");
			}
			if(value is DBNull)
			{
				return 0;
			}
			if(value is Decimal)
			{
				return Decimal.ToInt16((Decimal) value);
			}
			if(value is Int64)
			{
				return Convert.ToInt16((Int64) value);
			}
			if(value is Int32)
			{
				return Convert.ToInt16((Int32) value);
			}
			if(value is Single)
			{
				return Convert.ToInt16((Single) value);
			}
			if(value is Double)
			{
				return Convert.ToInt16((Double) value);
			}
			if(value is String)
			{
				//  can be 12.123, 2E23, 13
				String val = (String) value;
				// A string without a decimal point is parsed as an integer directly, so "13" gives
				// 13. With a point it goes through Double.Parse and then rounds like a Double, so
				// "12.123" gives 12.
				if(val.IndexOf('.') == -1)
					return
						Convert.ToInt16((String) value );
				else
					return
						Convert.ToInt16(Double.Parse((String) value));
            }
            // must be a Int16
            return (short) value;
        }
		
		/// <summary>
		/// Follows the same scheme as GetInt16 with the Int32 range: decimal truncates, Double
		/// rounds to nearest even and overflow throws. A boxed Int32, or any type not tested here,
		/// reaches the final unboxing cast, which throws InvalidCastException unless the value is
		/// exactly an Int32.
		/// </summary>
		public Int32 GetInt32(IRuntimePStepContext pstepContext,
					   String logicalName,
                      Object value)
		{
			if(value == null)
			{
				throw new Exception("cannot convert null Object to Int32");
			}
			if(value is DBNull)
			{
				return 0;
			}
			if(value is Decimal)
			{
				return Decimal.ToInt32((Decimal) value);
			}
			if(value is Int16)
			{
				return Convert.ToInt32((Int16) value);
			}
			if(value is Int64)
			{
				return Convert.ToInt32((Int64) value);
			}
			if(value is Double)
			{
				return Convert.ToInt32((Double) value);
			}
			if(value is String)
			{
				//  can be 12.123, 2E23, 13
				String val = (String) value;
				// A string containing '.' goes through Double.Parse, so "7.5" becomes 7.5 and
				// rounds to 8, while "13" is parsed directly.
				if(val.IndexOf('.') == -1)
					return Convert.ToInt32((String) value);
				else
					return Convert.ToInt32(Double.Parse((String) value));
            }
            // must be a Int32
            return (int) value;
        }
		
		/// <summary>
		/// Wider numeric inputs can lose precision as float, for example Int32 16777217 becomes
		/// 16777216. A Double beyond float range yields infinity rather than throwing, and strings
		/// are parsed with the current culture.
		/// </summary>
		public Single GetSingle(IRuntimePStepContext pstepContext,
					   	 String logicalName,
						  Object value)
		{
			if(value == null)
			{
				throw new Exception("cannot convert null Object to Float");
			}
			if(value is DBNull)
			{
				return 0.0F;
			}
			if(value is Int16)
			{
				return Convert.ToSingle((Int16) value);
			}
			if(value is Int32)
			{
				return Convert.ToSingle((Int32) value);
			}
			if(value is Int64)
			{
				return Convert.ToSingle((Int64) value);
			}
			if(value is Decimal)
			{
				return Decimal.ToSingle((Decimal) value);
			}
			if(value is Double)
			{
				return Convert.ToSingle((Double) value);
			}
			if(value is String)
			{
				return Convert.ToSingle((String) value);
			}
            // must be a Single
            return (Single) value;
        }
		
		/// <summary>
		/// Only DBNull and string are handled; any other non-null value, such as a number, throws
		/// InvalidCastException at the cast instead of being formatted.
		/// </summary>
		public String GetString(IRuntimePStepContext pstepContext,
										  String logicalName,
										  Object value)
		{
			if(value == null)
			{
				throw new Exception("cannot convert null Object to String");
			}
			if(value is DBNull)
			{
				return "";
			}
            // must be a String
            return (String) value;
        }

		/// <summary>
		/// Widening a Single keeps the float's binary value, so 0.1f yields about 0.100000001490116
		/// rather than 0.1. Strings are parsed with Double.Parse in the current culture, and types
		/// not tested here fall to the unboxing cast.
		/// </summary>
		public Double GetDouble(IRuntimePStepContext pstepContext,
										  String logicalName,
										  Object value)
		{
			if(value == null)
			{
				throw new Exception("cannot convert null Object to Double");
			}
			if(value is DBNull)
			{
				return 0.0;
			}
			if(value is Decimal)
			{
				return Decimal.ToDouble((Decimal) value);
			}
			if(value is Single)
			{
				return Convert.ToDouble((Single) value);
			}
			if(value is Int16)
			{
				return Convert.ToDouble((Int16) value);
			}
			if(value is Int64)
			{
				return Convert.ToDouble((Int64) value);
			}
			if(value is Int32)
			{
				return Convert.ToDouble((Int32) value);
			}
			if(value is String)
			{
				return Double.Parse((String) value);
			}
            // must be a Double
            return (Double) value;
        }
		
		/// <summary>
		/// Null throws and DBNull maps to DateTime.MinValue. A value that is neither a TimeSpan nor
		/// a DateTime goes to Convert.ToDateTime, which parses strings with the current culture and
		/// throws InvalidCastException for types it cannot convert.
		/// </summary>
		public DateTime GetDateTime(IRuntimePStepContext pstepContext,
											String logicalName,
											object value)
		{
			if(value == null)
			{
				throw new Exception("cannot convert null Object to DateTime");
			}
			
			if(value is DBNull)
			{
				return DateTime.MinValue;
			}
			
			// Only the Hours, Minutes and Seconds components are kept, so 1.02:03:04.5 becomes
			// 0001-01-01 02:03:04 and drops the day and the half second. A negative TimeSpan has
			// negative components, which makes the DateTime constructor throw
			// ArgumentOutOfRangeException.
			if(value is TimeSpan)
			{
				// DateTimes start at 1/1/1.
				return new DateTime(1,1,1,((TimeSpan) value).Hours,
				                         ((TimeSpan) value).Minutes,
				                         ((TimeSpan) value).Seconds);
			}
			
			// some Adapters will return a DT
			if(value is DateTime)
			{
				return (DateTime) value;
			}
			
			// some adapters return a Date, some a Timestamp
			return Convert.ToDateTime(value);
		}
		
		/// <summary>
		/// Success means only that no exception was passed in.
		/// </summary>
		public bool WasSuccessful(Exception exception)
		{
			return (exception == null);
		}
		
		/// <summary>
		/// Matches the exact, case-sensitive message "No data found"; neither the exception type
		/// nor any inner exception is examined.
		/// </summary>
		public bool WasNoDataFound(Exception exception)
		{
			return (exception != null &&
			   exception.Message.Equals("No data found"));
		}
		
		/// <summary>
		/// A null exception answers false without touching the connection. Otherwise the connection
		/// is resolved through GetConnectionInfo, which may call Connect or throw, and the
		/// connection's own classification decides.
		/// </summary>
		public bool WasDuplicateFound(IRuntimePStepContext pstepContext,
											String logicalName,
											Exception exception)
		{
			if (exception == null) 
            {
				return false;
			}
			return GetConnectionInfo(pstepContext, logicalName).
									Connection.WasDuplicateFound(exception);
		}
		
		/// <summary>
		/// Follows the same path as WasDuplicateFound: false on null, otherwise resolve the
		/// connection, possibly connecting, and delegate.
		/// </summary>
		public bool WasDeadlockOrTimeout(IRuntimePStepContext pstepContext,
											   String logicalName, 
											   Exception exception)
		{
			if (exception == null) 
            {
				return false;
			}
			return GetConnectionInfo(pstepContext, logicalName).
									Connection.WasDeadlockOrTimeout(exception);
		}
		
		/// <summary>
		/// Follows the same path as WasDuplicateFound, delegating the check-constraint test to the
		/// resolved connection.
		/// </summary>
		public bool WasCheckConstraintViolation(IRuntimePStepContext pstepContext,
											String logicalName,
											Exception exception)
		{
			if (exception == null) 
            {
				return false;
			}
			return GetConnectionInfo(pstepContext, logicalName).
									Connection.WasCheckConstraintViolation(exception);
		}
		
		/// <summary>
		/// Joins the messages of the exception and each inner exception, outermost first, each
		/// prefixed with " : ". An outer message A with inner B gives " : A : B". Unlike the other
		/// error helpers it never resolves a connection.
		/// </summary>
		public String GetErrorMessage(IRuntimePStepContext pstepContext,
											String logicalName, 
											Exception exception)
		{
		    if (exception == null) {
		       return  "null Exception";
		    } 
		    
			String message = "";
		    for(Exception cur = exception; cur != null; cur = cur.InnerException)
		    {
	            message = message + " : " + cur.Message;
	        }
		    return message;
		}
		
		/// <summary>
		/// The null date, null time and null timestamp values come from the resolved connection, so
		/// each call may trigger Connect or throw if no connection can be made.
		/// </summary>
		public int GetNullDate(IRuntimePStepContext pstepContext,
									String logicalName)
		{
			return GetConnectionInfo(pstepContext, logicalName).
									Connection.GetNullDate();
		}
		
		public int GetNullTime(IRuntimePStepContext pstepContext,
									String logicalName)
		{
			return GetConnectionInfo(pstepContext, logicalName).
									Connection.GetNullTime();
		}
		
		public String GetNullTimestamp(IRuntimePStepContext pstepContext,
										String logicalName)
		{
			return GetConnectionInfo(pstepContext, logicalName).
									Connection.GetNullTimestamp();
		}
		
		/// <summary>
		/// Asks the resolved connection whether it matches dbmsName; resolving it may connect
		/// first.
		/// </summary>
		public bool IsDBMS(IRuntimePStepContext pstepContext,
									String logicalName,
									String dbmsName)
		{
			return GetConnectionInfo(pstepContext, logicalName).
									Connection.IsDBMS(dbmsName);
		}
	}
}
