using System;
using System.Runtime.Serialization;

using bravavia.gen.csu.exception;
using bravavia.gen.csu.trace;

namespace bravavia.gen.odc {
	/// <summary>
	/// <code>OdcCommException</code> <p>
	/// This exception is thrown from_within the ODC Communications component
	/// when an execution abort occurs.
	/// </p>
	/// </summary>
	[Serializable()]
	public class OdcCommException : GenException {
		/// <summary>
		/// Class name constant to be used with the ExceptionHandler facility.
		/// </summary>
		private static String _name = "bravavia.gen.odc.OdcCommException";

		/// <summary>
		/// Returns the name of this exception, to be used with the Exception Handler.
		/// </summary>
		public static String Name {
			get {
				return _name;
			}
		}
		/// <summary>Create an OdcCommException Exception instance. <p>
		/// By convention, messages are identified and resources are accessed logically
		/// by the corresponding generated Msg classes.
		/// </p></summary>
		public OdcCommException() : base()
		{		
			// This runs while the exception is being built, before it is thrown. StackTrace is
			// therefore normally empty in this trace entry.
			TraceDump();
		}
		/// <summary>
		/// Create an OdcCommException Exception instance with the given message.
		/// </summary>
		public OdcCommException(String message) : base(message)
		{		
			// Traced while the exception is being built, so the dump holds the message but
			// normally no stack trace.
			TraceDump();
		}
		/// <summary>
		/// Add dump of exception to trace at level 1
		/// </summary>
		private void TraceDump() {
			if (Trace.IsTracing(Trace.COARSE)) {
				Trace.Dump(Trace.COARSE, "OdcCommException (message) created: ", "OdcCommException: Error: " + this.Message + Environment.NewLine + this.StackTrace);
			}
		}
		public override String ToString () {
			return base.GetType().Name + ":  Error: " + Message + Environment.NewLine + StackTrace;
		}
		/// <summary>
		/// Deserialization constructor. It is needed so the [Serializable] exception can be rebuilt
		/// from a SerializationInfo.
		/// </summary>
		public OdcCommException(SerializationInfo info, StreamingContext context) : base(info, context) {
		}
		/// <summary>
		/// Adds no fields of its own. Subclasses chain to it and then add their values.
		/// </summary>
		public override void GetObjectData(SerializationInfo info, StreamingContext context) {
		  base.GetObjectData( info, context );
		}
	}
}
