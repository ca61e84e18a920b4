/*
 * An application exception that records, as "Class::Method", the first frame on the stack outside
 * GenException and its subclasses, and puts it in front of the message unless told not to. Each
 * constructor writes a trace dump, and the function name is carried through serialization.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using bravavia.gen.csu.trace;

namespace bravavia.gen.csu.exception
{
	/// <summary>
	/// Summary description for GenException.
	/// </summary>
	[Serializable()]
	public class GenException : System.ApplicationException
	{
		private string _Function;

		public virtual string Function
		{
			get {
					return _Function;
				}
			set {
					_Function = value;
				}
		}

		/// <summary>
		/// Only the two constructors that take qualifyMessage can set this to false; it is not
		/// serialized, so the standard deserializing constructor gives true.
		/// </summary>
		private bool _QualifyMessage = true;

		public override string Message
		{
			get
			{
				// With Function "Order::Save" and message "bad id", this gives "[Function:
				// Order::Save]bad id", with no space between them.
				if (_QualifyMessage)
					return "[Function: " + Function + "]" + base.Message;
				else
					return base.Message;
			}
		}

		/// <summary>
		/// Frames are scanned from this method outward, skipping any whose type is named
		/// GenException or derives from it, so the method that constructed the exception is found;
		/// if none qualifies, the result is an empty string.
		/// </summary>
		private void InitFunction()
		{
			StackTrace st = new StackTrace();
			for (int i=0; i < st.FrameCount;i++)
			{
				System.Reflection.MethodBase	mb1		= (MethodBase)st.GetFrame(i).GetMethod();

				if (mb1.DeclaringType.Name != "GenException" &&  !(mb1.DeclaringType.IsSubclassOf(typeof(GenException))))
				{
					_Function = mb1.DeclaringType.Name + "::" + mb1.Name;
					break;
				}
			}

			if (_Function == null)
				_Function = "";
		}
	
		public GenException() : base()
		{
			InitFunction();
			// Function is set first because the dump includes Message, which includes Function.
			TraceDump();
		}

		public GenException(string message) : base(message)
		{
			InitFunction();
			TraceDump();
		}

		public GenException(string message, bool qualifyMessage) : base(message)
		{
			_QualifyMessage = qualifyMessage;
			InitFunction();
			TraceDump();
		}

		private void TraceDump()
		{
			if (trace.Trace.IsTracing(trace.Trace.COARSE))
				trace.Trace.Dump(trace.Trace.COARSE, "GenException created: ", "GenException: " + this.Message + Environment.NewLine + this.StackTrace);
		}

		public override string ToString()
		{
			return this.GetType().Name + ": " + this.Message + Environment.NewLine + this.StackTrace;
		}

		public GenException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
			// Reads the value written by GetObjectData under the same key.
			_Function = info.GetString("_Function");
			TraceDump();
		}

		public GenException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context, bool qualifyMessage) : base(info, context)
		{
			_QualifyMessage = qualifyMessage;
			_Function = info.GetString("_Function");
			TraceDump();
		}

		public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			base.GetObjectData (info, context);
			info.AddValue("_Function", _Function);
		}

	}
}
