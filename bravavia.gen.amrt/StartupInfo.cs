/*
 * Carries the startup settings given at construction as read-only values: load module, transaction
 * code, clear-screen inputs and tracing options. Nothing changes them afterwards, since every
 * property has only a getter.
 */
using System;

namespace bravavia.gen.amrt
{
	[ Serializable() ]
	public class StartupInfo
	{
		
		#region	Field "loadModule"
		private string _LoadModule = "";
		#endregion
		
		#region	LoadModule
		public string LoadModule
		{
			get
			{
				return _LoadModule;
			}
		}
		#endregion
		
		#region	Field "tranCode"
		private string _TranCode = "";
		#endregion
		
		#region	TranCode
		public string TranCode
		{
			get
			{
				return _TranCode;
			}
		}
		#endregion
		
		#region	Field "clearScreenInputs"
		private string _ClearScreenInputs = "";
		#endregion
		
		#region	ClearScreenInputs
		public string ClearScreenInputs
		{
			get
			{
				return _ClearScreenInputs;
			}
		}
		#endregion
		
		#region	HasClearScreenInputs
		public bool HasClearScreenInputs()
		{
			// The constructor turns null into an empty string, so this is true only when some
			// input text was supplied.
			return _ClearScreenInputs != null && _ClearScreenInputs.Length > 0;
		}
		#endregion
		
		#region	StartupInfo
		public StartupInfo( string loadModule, string tranCode, string clearScreenInputs,bool isTracing, string traceHost, string tracePort, string cmidebug )
		{
			_LoadModule = loadModule;
			_TranCode = tranCode;
			// Null becomes empty so callers can read ClearScreenInputs without a null check; load
			// module and transaction code are stored as given, null included.
			_ClearScreenInputs = clearScreenInputs == null ? "" : clearScreenInputs;
			_IsTracing = isTracing;
			// A null or empty trace host or port falls back to localhost and 4567, and cmidebug
			// falls back to an empty string.
			_TraceHost = traceHost != null && traceHost.Length > 0 ? traceHost : "localhost";
			_TracePort = tracePort != null && tracePort.Length > 0 ? tracePort : "4567";
			_cmidebug = cmidebug != null && cmidebug.Length > 0 ? cmidebug : "";
		}

		#endregion
		#region	Field "isTracing"
		private bool _IsTracing;
		#endregion
		#region	IsTracing
		public bool IsTracing
		{
			get 
			{
				return _IsTracing;
			}
		}

		#endregion

		#region	Field "traceHost"
		private string _TraceHost;
		#endregion
		#region	TraceHost
		public string TraceHost
		{
			get 
			{
				return _TraceHost;
			}
		}

		#endregion
		
		#region	Field "tracePort"
		private string _TracePort;
		#endregion
		#region	TracePort
		public string TracePort
		{
			get 
			{
				return _TracePort;
			}
		}

		#endregion
		#region	Field "cmidebug"
		private string _cmidebug;
		#endregion
		#region	cmidebug
		public string cmidebug
		{
			get 
			{
				return _cmidebug;
			}
		}

		#endregion
	}
}
