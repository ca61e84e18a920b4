/*
 * Adapts an Example3Import to the bravavia.gen.vwrt.IImportWrapper interface. Each property reads
 * or writes a wrapped import that is created on first use. Each setter turns null into "" itself,
 * then sets TrustClients to true for the single write and restores the saved flag afterwards.
 * Strings written through the wrapper are therefore never null. The IA view accepted by the full
 * constructor is not kept.
 */
namespace lorrevex
{

	using System;
	using InvalidCastException = System.InvalidCastException;
	using NullReferenceException = System.NullReferenceException;
	using StringBuilder = System.Text.StringBuilder;
	using ArgumentException = System.ArgumentException;
	using IImportWrapper = bravavia.gen.vwrt.IImportWrapper;
	using IImportView = bravavia.gen.vwrt.IImportView;

	[Serializable]
	public class Example3ImportWrapper : bravavia.gen.vwrt.IImportWrapper
	{
		/// <summary>
		/// Stays null until the Import getter creates it.
		/// </summary>
		private Example3Import _Import = null;

		public Example3ImportWrapper()
			: base()
		{
		}

		public Example3ImportWrapper(object import)
			: base()
		{
			// A non-null object of another type throws InvalidCastException. A null argument
			// leaves the field unset until first access.
			_Import = (Example3Import)import;
		}

		public Example3ImportWrapper(bravavia.gen.vwrt.IImportView ia, string command, string nextLocation, string clientId, string clientPassword, string dialect, int exitState)
			: base()
		{
			// IA ignores its value. The remaining six arguments go through the setters below, so
			// null strings become "".
			IA = ia;
			Command = command;
			NextLocation = nextLocation;
			ClientId = clientId;
			ClientPassword = clientPassword;
			Dialect = dialect;
			ExitState = exitState;

		}

		public object Import
		{
			get
			{
				// Creating the import on first read lets every property work on a wrapper built
				// without one.
				if (_Import == null)
				{
					_Import = new Example3Import();
				}
				return _Import;
			}
			set
			{
				// Null is accepted, and the next read then creates a new, empty import.
				_Import = (Example3Import)value;
			}
		}

		public string Command
		{
			get
			{
				Example3Import import = (Example3Import)Import;
				return import.Command;
			}
			set
			{
				Example3Import import = (Example3Import)Import;
				// Saving the caller's flag lets it be put back after the temporary trusted write.
				bool hold = import.TrustClients;
				import.TrustClients = true;
				// Null is handled here, before the import's own check, because that check is
				// skipped while trusted.
				if (value == null)
				{
					import.Command = "";
				}
				else
				{
					import.Command = value;
				}
				import.TrustClients = hold;
			}
		}

		public string NextLocation
		{
			get
			{
				Example3Import import = (Example3Import)Import;
				return import.NextLocation;
			}
			set
			{
				Example3Import import = (Example3Import)Import;
				bool hold = import.TrustClients;
				import.TrustClients = true;
				if (value == null)
				{
					import.NextLocation = "";
				}
				else
				{
					import.NextLocation = value;
				}
				import.TrustClients = hold;
			}
		}

		public string ClientId
		{
			get
			{
				Example3Import import = (Example3Import)Import;
				return import.ClientId;
			}
			set
			{
				Example3Import import = (Example3Import)Import;
				bool hold = import.TrustClients;
				import.TrustClients = true;
				if (value == null)
				{
					import.ClientId = "";
				}
				else
				{
					import.ClientId = value;
				}
				import.TrustClients = hold;
			}
		}

		public string ClientPassword
		{
			get
			{
				Example3Import import = (Example3Import)Import;
				return import.ClientPassword;
			}
			set
			{
				Example3Import import = (Example3Import)Import;
				bool hold = import.TrustClients;
				import.TrustClients = true;
				// The same pattern applies to the credentials: null is stored as "".
				if (value == null)
				{
					import.ClientPassword = "";
				}
				else
				{
					import.ClientPassword = value;
				}
				import.TrustClients = hold;
			}
		}

		public string Dialect
		{
			get
			{
				Example3Import import = (Example3Import)Import;
				return import.Dialect;
			}
			set
			{
				Example3Import import = (Example3Import)Import;
				bool hold = import.TrustClients;
				import.TrustClients = true;
				if (value == null)
				{
					import.Dialect = "";
				}
				else
				{
					import.Dialect = value;
				}
				import.TrustClients = hold;
			}
		}

		public int ExitState
		{
			get
			{
				Example3Import import = (Example3Import)Import;
				return import.ExitState;
			}
			set
			{
				Example3Import import = (Example3Import)Import;
				// ExitState has no trust check in the import, so raising the flag here leaves the
				// stored value the same.
				bool hold = import.TrustClients;
				import.TrustClients = true;
				import.ExitState = value;
				import.TrustClients = hold;
			}
		}

		/// <summary>
		/// The getter always returns null and the setter discards its value.
		/// </summary>
		public bravavia.gen.vwrt.IImportView IA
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
