/*
 * Adapts an Example3Export to the bravavia.gen.vwrt.IExportWrapper interface. Each property reads
 * or writes the wrapped object, which is created on first use. Every setter first turns null into
 * "" itself, then raises TrustClients just for the write and restores the caller's flag
 * afterwards. As a result, values written through the wrapper never reach the export as null. The
 * OA view is not stored.
 */
namespace lorrevex
{

	using System;
	using InvalidCastException = System.InvalidCastException;
	using NullReferenceException = System.NullReferenceException;
	using StringBuilder = System.Text.StringBuilder;
	using ArgumentException = System.ArgumentException;
	using IExportWrapper = bravavia.gen.vwrt.IExportWrapper;
	using IExportView = bravavia.gen.vwrt.IExportView;

	[Serializable]
	public class Example3ExportWrapper : bravavia.gen.vwrt.IExportWrapper
	{
		/// <summary>
		/// Stays null until the Export getter creates it.
		/// </summary>
		private Example3Export _Export = null;

		public Example3ExportWrapper()
			: base()
		{
		}

		public Example3ExportWrapper(object export)
			: base()
		{
			// Any object that is not an Example3Export throws InvalidCastException here. A null
			// argument is accepted, and a fresh export is then created on first access.
			_Export = (Example3Export)export;
		}

		public Example3ExportWrapper(bravavia.gen.vwrt.IExportView oa, string command, bravavia.gen.vwrt.ExitStateType exitStateType, int exitState, string exitStateMessage)
			: base()
		{
			// OA discards its value, so only the four result values are kept.
			OA = oa;
			Command = command;
			ExitStateType = exitStateType;
			ExitState = exitState;
			ExitStateMessage = exitStateMessage;

		}

		public object Export
		{
			get
			{
				// Lazy creation means every property below works on a wrapper built with no
				// export.
				if (_Export == null)
				{
					_Export = new Example3Export();
				}
				return _Export;
			}
			set
			{
				// A null value is allowed, and the next read then creates a new, empty export.
				_Export = (Example3Export)value;
			}
		}

		public string Command
		{
			get
			{
				Example3Export export = (Example3Export)Export;
				return export.Command;
			}
			set
			{
				Example3Export export = (Example3Export)Export;
				// The caller's trust setting is saved so it can be put back after the write.
				bool hold = export.TrustClients;
				export.TrustClients = true;
				// Null is normalized here, so the trusted write below never stores null.
				if (value == null)
				{
					export.Command = "";
				}
				else
				{
					export.Command = value;
				}
				export.TrustClients = hold;
			}
		}

		public bravavia.gen.vwrt.ExitStateType ExitStateType
		{
			get
			{
				Example3Export export = (Example3Export)Export;
				// The two enums are converted by their numeric value, not by name.
				return (bravavia.gen.vwrt.ExitStateType)export.ExitStateType;
			}
			set
			{
				Example3Export export = (Example3Export)Export;
				bool hold = export.TrustClients;
				export.TrustClients = true;
				// A number outside the export's enum members is stored as it is.
				export.ExitStateType = (Example3Export.ExitStateTypeEnum)value;
				export.TrustClients = hold;
			}
		}

		public int ExitState
		{
			get
			{
				Example3Export export = (Example3Export)Export;
				return export.ExitState;
			}
			set
			{
				Example3Export export = (Example3Export)Export;
				bool hold = export.TrustClients;
				export.TrustClients = true;
				export.ExitState = value;
				export.TrustClients = hold;
			}
		}

		public string ExitStateMessage
		{
			get
			{
				Example3Export export = (Example3Export)Export;
				return export.ExitStateMessage;
			}
			set
			{
				Example3Export export = (Example3Export)Export;
				bool hold = export.TrustClients;
				export.TrustClients = true;
				if (value == null)
				{
					export.ExitStateMessage = "";
				}
				else
				{
					export.ExitStateMessage = value;
				}
				export.TrustClients = hold;
			}
		}

		/// <summary>
		/// The getter always returns null and the setter ignores its value, so the view passed to
		/// the constructor is dropped.
		/// </summary>
		public bravavia.gen.vwrt.IExportView OA
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

	}
}
