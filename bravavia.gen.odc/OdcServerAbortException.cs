using System;
using System.Runtime.Serialization;

using bravavia.gen.csu.exception;
using bravavia.gen.csu.trace;

namespace bravavia.gen.odc {
	/// <summary>
	/// <code>OdcServerAbortException</code> <p>
	/// This exception is thrown from_within the ODC server from a procedure step
	/// when an execution abort occurs due to an application abort, such as issuing an
	/// Abend or IC Commit_Exit.
	/// </p>
	/// </summary>
	[Serializable()]
	public class OdcServerAbortException : OdcServerException {
		/// <summary>
		/// Exit state number reported by the aborting server procedure. It is serialized as Int32.
		/// </summary>
		private int exitState;
		/// <summary>
		/// Exit message type reported by the server. It is serialized as a char.
		/// </summary>
		private char exitMsgType;
		private OdcActionBlockInfo abInfo;
		/// <summary>
		/// Class name constant to be used with the ExceptionHandler facility.
		/// </summary>
		private static string _name = "bravavia.gen.odc.OdcServerAbortException";

		/// <summary>
		/// Returns the name of this exception, to be used with the Exception Handler.
		/// </summary>
		public static string Name {
			get {
				return _name;
			}
		}
		public int ExitState {
			get {
				return exitState;
			}
		}
		public char ExitMsgType {
			get {
				return exitMsgType;
			}
		}
		public string CurrentABId {
			get {
				return abInfo.CurrentABId;
			}
		}
		public string CurrentABName {
			get {
				return abInfo.CurrentABName;
			}
		}
		public int LastDBStatementNumber {
			get {
				return abInfo.LastDBStatementNumber;
			}
		}
		public string LastStatementNumber {
			get {
				return abInfo.LastStatementNumber;
			}
		}
		/// <summary>Create an OdcServerAbortException Exception instance. <p>
		/// By convention, messages are identified and resources are accessed logically
		/// by the corresponding generated Msg classes.
		/// </p></summary>
		public OdcServerAbortException(string exitInfoMessage, 
			int exitStateVal, char exitMsgTypeVal, 
			string currentABNameVal, string currentABIdVal, 
			int lastDBStatementNumberVal, string lastStatementNumberVal) : base(exitInfoMessage) {
			// Stores the exit values before TraceDump runs, so the trace entry shows them.
			this.exitState = exitStateVal;
			this.exitMsgType = exitMsgTypeVal;
			this.abInfo = new OdcActionBlockInfo(currentABIdVal, currentABNameVal, lastDBStatementNumberVal, lastStatementNumberVal);
			TraceDump();
		}
		/// <summary>
		/// Add dump of exception to trace at level 1
		/// </summary>
		private void TraceDump() {
			if (Trace.IsTracing(Trace.COARSE)) {
				Trace.Dump(Trace.COARSE, "OdcServerErrorException (message) created: ", 
					"OdcServerAbortException exitState:" + this.ExitState + " exitMsgType:" + this.ExitMsgType + this.abInfo.ToString() + " " + this.Message + Environment.NewLine + this.StackTrace);
			}
		}
		public override string ToString () {
			return base.GetType().Name + " exitState:" + this.ExitState + " exitMsgType:" + this.ExitMsgType + this.abInfo.ToString() + " " + Message + Environment.NewLine + StackTrace;
		}
		/// <summary>
		/// The base restores the message first. The exit values and the action block details then
		/// come from the same info.
		/// </summary>
		public OdcServerAbortException(SerializationInfo info, StreamingContext context) : base(info, context) {
			exitState = info.GetInt32 ("exitState");
			exitMsgType = info.GetChar ("exitMsgType");
			abInfo = new OdcActionBlockInfo(info, context);
		}
		/// <summary>
		/// Writes the base state, then the exit values, then the action block keys. All key names
		/// must match the deserializing constructor.
		/// </summary>
		public override void GetObjectData(SerializationInfo info, StreamingContext context) {
			base.GetObjectData( info, context );
			info.AddValue("exitState", this.exitState);
			info.AddValue("exitMsgType", this.exitMsgType);
			abInfo.GetObjectData(info, context);
		}
	}
}
