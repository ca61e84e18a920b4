using System;
using System.Runtime.Serialization;

using bravavia.gen.csu.exception;
using bravavia.gen.csu.trace;

namespace bravavia.gen.odc {
	/// <summary>
	/// <code>OdcServerException</code> <p>
	/// This exception is thrown from_within the ODC server from a procedure step
	/// when an execution abort occurs.
	/// </p>
	/// </summary>
	[Serializable()]
	public class OdcServerException : GenException {
		/// <summary>
		/// Class name constant to be used with the ExceptionHandler facility.
		/// </summary>
		private static String _name = "bravavia.gen.odc.OdcServerException";

		/// <summary>
		/// Returns the name of this exception, to be used with the Exception Handler.
		/// </summary>
		public static String Name {
			get {
				return _name;
			}
		}
		/// <summary>Create an OdcServerException Exception instance. <p>
		/// By convention, messages are identified and resources are accessed logically
		/// by the corresponding generated Msg classes.
		/// </p></summary>
		public OdcServerException() : base()
		{		
			// Traced at construction, before any throw, so StackTrace is normally empty here.
			TraceDump();
		}
		/// <summary>
		/// Create an OdcServerException Exception instance with the given message.
		/// </summary>
		public OdcServerException(String message) : base(message, false)
		{		
			// Passes false to GenException, the same flag the deserializing constructor passes.
			TraceDump();
		}
		/// <summary>
		/// Add dump of exception to trace at level 1
		/// </summary>
		private void TraceDump() {
			if (Trace.IsTracing(Trace.COARSE)) {
				Trace.Dump(Trace.COARSE, "OdcServerException (message) created: ", "OdcServerException: Error: " + this.Message + Environment.NewLine + this.StackTrace);
			}
		}
		public override String ToString () {
			return base.GetType().Name + ":  Error: " + Message + Environment.NewLine + StackTrace;
		}
		/// <summary>
		/// Restores the base state. Subclasses then read their own keys from the same info.
		/// </summary>
		public OdcServerException(SerializationInfo info, StreamingContext context) : base(info, context, false) {
		}
		public override void GetObjectData(SerializationInfo info, StreamingContext context) {
		  base.GetObjectData( info, context );
		}
	}
}
