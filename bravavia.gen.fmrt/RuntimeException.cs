using System;

using bravavia.gen.csu;
using bravavia.gen.csu.exception;
using bravavia.gen.exits.amrt;
using bravavia.gen.vwrt;
using bravavia.gen.abrt.manager;

namespace bravavia.gen.fmrt
{
	/// <summary>
	/// Runtime error whose Message is the text passed to the constructor, not whatever the base
	/// exception stores.
	/// </summary>
	public class RuntimeException : GenException
	{
		private String _TIRMessage;

		public RuntimeException(String message)
		{
			_TIRMessage = message;
		}

		public override string Message
		{
			get { return _TIRMessage; }
		}
	}
}
