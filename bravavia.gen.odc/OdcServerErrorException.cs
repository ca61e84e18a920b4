using System;
using System.Runtime.Serialization;

using bravavia.gen.csu.exception;
using bravavia.gen.csu.trace;

namespace bravavia.gen.odc {
	/// <summary>
	/// Holds the action block details shared by the server error and abort exceptions. Its values
	/// are written into the owning exception's SerializationInfo, so its key names must not clash
	/// with that exception's keys.
	/// </summary>
	public class OdcActionBlockInfo : ISerializable {
		private string currentABId;
		private string currentABName; 
		private int lastDBStatementNumber;
		private string lastStatementNumber;
		public string CurrentABId {
			get {
				return currentABId;
			}
		}
		public string CurrentABName {
			get {
				return currentABName;
			}
		}
		public int LastDBStatementNumber {
			get {
				return lastDBStatementNumber;
			}
		}
		public string LastStatementNumber {
			get {
				return lastStatementNumber;
			}
		}
		public OdcActionBlockInfo (string currentABIdVal, string currentABNameVal, int lastDBStatementNumberVal, string lastStatementNumberVal) {
			this.currentABId = currentABIdVal;
			this.currentABName = currentABNameVal;
			this.lastDBStatementNumber = lastDBStatementNumberVal;
			this.lastStatementNumber = lastStatementNumberVal;
		}
		public override string ToString() {
			return " currentABId:" + CurrentABId + " currentABName:" + CurrentABName + " lastDBStatementNumber:" + LastDBStatementNumber + " lastStatementNumber:" + LastStatementNumber;
		}	
		/// <summary>
		/// Reads back the four keys that GetObjectData writes. The key names in both methods must
		/// stay identical.
		/// </summary>
		public OdcActionBlockInfo (SerializationInfo info, StreamingContext context) {
			currentABId = info.GetString ("currentABId");
			currentABName = info.GetString ("currentABName");
			lastDBStatementNumber = info.GetInt32 ("lastDBStatementNumber");
			lastStatementNumber = info.GetString ("lastStatementNumber");
		}
		/// <summary>
		/// Called by the owning exception rather than by a formatter. It adds its keys to the same
		/// info as that exception.
		/// </summary>
		public void GetObjectData(SerializationInfo info, StreamingContext context) {
			info.AddValue("currentABId", this.currentABId);
			info.AddValue("currentABName", this.CurrentABName);
			info.AddValue("lastDBStatementNumber", this.lastDBStatementNumber);
			info.AddValue("lastStatementNumber", this.LastStatementNumber);
		}
	}
	/// <summary>
	/// <code>OdcServerErrorException</code> <p>
	/// This exception is thrown from_within the ODC server from a procedure step
	/// when an execution abort occurs due to an error message raised in the server.
	/// </p>
	/// </summary>
	[Serializable()]
	public class OdcServerErrorException : OdcServerException {
		private short errorMessageNumber;
		private OdcActionBlockInfo abInfo;
		/// <summary>
		/// Class name constant to be used with the ExceptionHandler facility.
		/// </summary>
		private static string _name = "bravavia.gen.odc.OdcServerErrorException";

		/// <summary>
		/// Returns the name of this exception, to be used with the Exception Handler.
		/// </summary>
		public static string Name {
			get {
				return _name;
			}
		}
		public short ErrorMessageNumber {
			get {
				return errorMessageNumber;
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
		/// <summary>Create an OdcServerErrorException Exception instance. <p>
		/// By convention, messages are identified and resources are accessed logically
		/// by the corresponding generated Msg classes.
		/// </p></summary>
		public OdcServerErrorException(string errorMessage, short errorMessageNumberVal, 
				string currentABNameVal, string currentABIdVal, 
				int lastDBStatementNumberVal, string lastStatementNumberVal) : base(errorMessage) {
			// Message number raised by the server. It is stored as a short, and the serialization
			// code reads it back with GetInt16.
			this.errorMessageNumber = errorMessageNumberVal;
			this.abInfo = new OdcActionBlockInfo(currentABIdVal, currentABNameVal, lastDBStatementNumberVal, lastStatementNumberVal);
			TraceDump();
		}
		/// <summary>
		/// Add dump of exception to trace at level 1
		/// </summary>
		private void TraceDump() {
			if (Trace.IsTracing(Trace.COARSE)) {
				Trace.Dump(Trace.COARSE, "OdcServerErrorException (message) created: ", 
					"OdcServerErrorException errorMessageNumber:" + this.ErrorMessageNumber + this.abInfo.ToString() + " " + this.Message + Environment.NewLine + this.StackTrace);
			}
		}
		public override string ToString () {
			return base.GetType().Name + " errorMessageNumber:" + this.ErrorMessageNumber + this.abInfo.ToString() + " " + Message + Environment.NewLine + StackTrace;
		}
		/// <summary>
		/// The base restores the message first. The message number and the action block details are
		/// then read from the same info.
		/// </summary>
		public OdcServerErrorException(SerializationInfo info, StreamingContext context) : base(info, context) {
			errorMessageNumber = info.GetInt16 ("errorMessageNumber");
			abInfo = new OdcActionBlockInfo(info, context);
		}
		/// <summary>
		/// Writes the base state first, then the own values. The keys must match those read in the
		/// deserializing constructor.
		/// </summary>
		public override void GetObjectData(SerializationInfo info, StreamingContext context) {
			base.GetObjectData( info, context );
			info.AddValue("errorMessageNumber", this.errorMessageNumber);
			abInfo.GetObjectData(info, context);
		}
	}
}
