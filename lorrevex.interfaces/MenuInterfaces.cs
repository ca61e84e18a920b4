/*
 * Holds the values sent to and returned from a main menu server call, and wraps them for callers
 * that work through IImportWrapper and IExportWrapper. MainMenuImport carries the command, next
 * location, client credentials, dialect and exit state toward the server. MainMenuExport carries
 * back the command, the exit state, its type and its message. Each string setter in the two view
 * classes replaces null with "" unless TrustClients is true. The wrappers create their view on
 * first access, and each wrapper setter other than IA and OA turns trust on for the write and then
 * restores the saved flag.
 */
namespace lorrevex
{
	using System;
	using System.ComponentModel;
	using System.Text;
	using bravavia.gen.vwrt;

	/// <summary>
	/// Request-side view. It is marked Serializable so it can be persisted or copied by
	/// serialization. The Description, Category and DefaultValue attributes on each property feed a
	/// property grid, which also shows a value in bold when it differs from the DefaultValue.
	/// </summary>
	[Serializable]
	[TypeConverter(typeof(ExpandableObjectConverter))] // Delete this line if you want the properties to not appear as an expandable node
	public class MainMenuImport : ICloneable
	{
		/// <summary>
		/// Only the string setters below read this flag. It is false by default, so null inputs are
		/// stored as "". Changing it later does not alter values that are already stored.
		/// </summary>
		private bool _TrustClients = false;
		/// <summary>
		/// Repaint makes a property grid redraw all properties after this one changes.
		/// </summary>
		[RefreshProperties(RefreshProperties.Repaint)]
		[Description("This property indicates whether the Import view should trust the data passed to it via the clients.  If a client is trusted, then the data is accepted as specified.   If the client is not trusted, then the data will be validated that it is acceptable data and/or transformed to acceptable data.  Setting the TrustClients property to true may result in invalid data being sent to the server and should be used with caution.")]
		[Category("System Data")]
		[DefaultValue(false)]
		public bool TrustClients
		{
			get
			{
				return _TrustClients;
			}
			set
			{
				_TrustClients = value;
			}
		}

		// End of TrustClients

		private String _Command = "";
		[RefreshProperties(RefreshProperties.Repaint)]
		[Description("Specifies the command to be passed to the server.  Valid values are server application specific.  The field may be required or optional depending on the server implementation.")]
		[Category("System Data")]
		[DefaultValue("")]
		public String Command
		{
			get
			{
				return _Command;
			}
			set
			{
				// When trusted, the value is stored as given, so Command = null leaves null for
				// the getter to return. When untrusted, the same call stores "". Any non-null
				// string, including "", is kept unchanged in both cases.
				if (_TrustClients)
				{
					_Command = value;
				}
				else
				{
					if (value == null)
					{
						_Command = "";
					}
					else
					{
						_Command = value;
					}
				}
			}
		}

		// End of Command

		private String _NextLocation = "";
		[RefreshProperties(RefreshProperties.Repaint)]
		[Description("Specifies the next location to be passed to the server.  Valid values are server application specific.  The field may be required or optional depending on the server implementation.")]
		[Category("System Data")]
		[DefaultValue("")]
		public String NextLocation
		{
			get
			{
				return _NextLocation;
			}
			set
			{
				// This follows the same rule as Command: null becomes "" only while TrustClients
				// is false.
				if (_TrustClients)
				{
					_NextLocation = value;
				}
				else
				{
					if (value == null)
					{
						_NextLocation = "";
					}
					else
					{
						_NextLocation = value;
					}
				}
			}
		}

		// End of NextLocation

		private String _ClientId = "";
		[RefreshProperties(RefreshProperties.Repaint)]
		[Description("Specifies the client userid to be passed to the server.  The field may be required or optional depending on the security settings on the server.")]
		[Category("System Data")]
		[DefaultValue("")]
		public String ClientId
		{
			get
			{
				return _ClientId;
			}
			set
			{
				// While trusted, null is stored here as is. Reading ClientId then returns null
				// instead of "".
				if (_TrustClients)
				{
					_ClientId = value;
				}
				else
				{
					if (value == null)
					{
						_ClientId = "";
					}
					else
					{
						_ClientId = value;
					}
				}
			}
		}

		// End of ClientId

		private String _ClientPassword = "";
		[RefreshProperties(RefreshProperties.Repaint)]
		[Description("Specifies the client password to be passed to the server.  The field may be required or optional depending on the security settings on the server.")]
		[Category("System Data")]
		[DefaultValue("")]
		public String ClientPassword
		{
			get
			{
				return _ClientPassword;
			}
			set
			{
				// The rule is the same as for the other strings: only null is rewritten, and only
				// while untrusted. No other check is made on the value.
				if (_TrustClients)
				{
					_ClientPassword = value;
				}
				else
				{
					if (value == null)
					{
						_ClientPassword = "";
					}
					else
					{
						_ClientPassword = value;
					}
				}
			}
		}

		// End of ClientPassword

		private String _Dialect = "";
		[RefreshProperties(RefreshProperties.Repaint)]
		[Description("Specifies the dialect to be passed to the server.  Valid values are server application specific.  The field may be required or optional depending on the server implementation.")]
		[Category("System Data")]
		[DefaultValue("")]
		public String Dialect
		{
			get
			{
				return _Dialect;
			}
			set
			{
				// This uses the same null-to-"" rule as the other string properties.
				if (_TrustClients)
				{
					_Dialect = value;
				}
				else
				{
					if (value == null)
					{
						_Dialect = "";
					}
					else
					{
						_Dialect = value;
					}
				}
			}
		}

		// End of Dialect

		private int _ExitState = 0;
		[RefreshProperties(RefreshProperties.Repaint)]
		[Description("Specifies the exit state to be passed to the server.  Valid values are server application specific.  The field may be required or optional depending on the server implementation.")]
		[Category("System Data")]
		[DefaultValue(0)]
		public int ExitState
		{
			get
			{
				return _ExitState;
			}
			// An int cannot be null, so TrustClients has no effect here. Any value, including a
			// negative one, is stored.
			set
			{
				_ExitState = value;
			}
		}

		// End of ExitState

		public virtual System.Object Clone()
		{
			// Fields are copied directly instead of through the setters, so a null stored under
			// trust stays null in the copy. Strings are immutable, so sharing the references still
			// leaves the clone independent of this object.
			MainMenuImport thisImport = new MainMenuImport();
			thisImport._TrustClients = _TrustClients;
			thisImport._Command = _Command;
			thisImport._Dialect = _Dialect;
			thisImport._ClientId = _ClientId;
			thisImport._ClientPassword = _ClientPassword;
			thisImport._NextLocation = _NextLocation;
			thisImport._ExitState = _ExitState;
			return thisImport;
		}

		/// <summary>
		/// This returns every field to its initial value. It also sets TrustClients back to false,
		/// so setters called after a Reset normalise null again.
		/// </summary>
		public virtual void Reset()
		{
			_TrustClients = false;
			_Command = "";
			_Dialect = "";
			_ClientId = "";
			_ClientPassword = "";
			_NextLocation = "";
			_ExitState = 0;
		}

		/// <summary>
		/// The body is empty, so calling this neither checks nor changes any field.
		/// </summary>
		public virtual void Validate()
		{
		}

		/// <summary>
		/// The output is one line of name = "value" pairs, with ExitState written unquoted. The
		/// order differs from the order of the declarations: Dialect comes right after Command.
		/// </summary>
		public override String ToString()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("TrustClients = \"" + _TrustClients + "\"");
			sb.Append("Command = \"" + _Command + "\"");
			sb.Append(", Dialect = \"" + _Dialect + "\"");
			sb.Append(", ClientId = \"" + _ClientId + "\"");
			sb.Append(", ClientPassword = \"" + _ClientPassword + "\"");
			sb.Append(", NextLocation = \"" + _NextLocation + "\"");
			sb.Append(", ExitState = " + _ExitState);
			return sb.ToString();
		}
	}

	/// <summary>
	/// Response-side view. Its data properties carry ReadOnly(true), so a property grid shows them
	/// as not editable, but code can still assign them through the setters.
	/// </summary>
	[Serializable]
	[TypeConverter(typeof(ExpandableObjectConverter))] // Delete this line if you want the properties to not appear as an expandable node
	public class MainMenuExport : ICloneable
	{
		private bool _TrustClients = false;
		[RefreshProperties(RefreshProperties.Repaint)]
		[Description("This property indicates whether the Export view should trust the data passed to it via the clients.  If a client is trusted, then the data is accepted as specified.   If the client is not trusted, then the data will be validated that it is acceptable data and/or transformed to acceptable data.  Setting the TrustClients property to true may result in invalid data being sent to the server and should be used with caution.")]
		[Category("System Data")]
		[DefaultValue(false)]
		public bool TrustClients
		{
			get
			{
				return _TrustClients;
			}
			set
			{
				_TrustClients = value;
			}
		}

		// End of TrustClients

		private String _Command = "";
		[RefreshProperties(RefreshProperties.Repaint)]
		[ReadOnly(true)]
		[Description("Contains the command returned from the server.  Valid values are server application specific.  The field may be blank if no value was returned.")]
		[Category("System Data")]
		[DefaultValue("")]
		public String Command
		{
			get
			{
				return _Command;
			}
			set
			{
				// As in the import view, null becomes "" unless TrustClients is true.
				if (_TrustClients)
				{
					_Command = value;
				}
				else
				{
					if (value == null)
					{
						_Command = "";
					}
					else
					{
						_Command = value;
					}
				}
			}
		}

		// End of Command

		private MainMenuExport.ExitStateTypeEnum _ExitStateType = MainMenuExport.ExitStateTypeEnum.Unknown;
		/// <summary>
		/// The default is Unknown (3), not the enum's zero value Informational. A field left unset
		/// therefore reads as Unknown, and the DefaultValue attribute matches that.
		/// </summary>
		[RefreshProperties(RefreshProperties.Repaint)]
		[ReadOnly(true)]
		[Description("Contains the type of the exit state returned from the server.  Valid values are Unknown, Error, Warning or Informational.  The default type is Unknown.")]
		[Category("System Data")]
		[DefaultValue(MainMenuExport.ExitStateTypeEnum.Unknown)]
		public MainMenuExport.ExitStateTypeEnum ExitStateType
		{
			get
			{
				return _ExitStateType;
			}
			set
			{
				_ExitStateType = value;
			}
		}

		// End of ExitStateType

		private int _ExitState = 0;
		[RefreshProperties(RefreshProperties.Repaint)]
		[ReadOnly(true)]
		[Description("Contains the exit state returned from the server.  Valid values are server application specific.")]
		[Category("System Data")]
		[DefaultValue(0)]
		public int ExitState
		{
			get
			{
				return _ExitState;
			}
			set
			{
				// Any int is accepted, and trust makes no difference.
				_ExitState = value;
			}
		}

		// End of ExitState

		private String _ExitStateMessage = "";
		[RefreshProperties(RefreshProperties.Repaint)]
		[ReadOnly(true)]
		[Description("Contains the exit state message returned from the server.")]
		[Category("System Data")]
		[DefaultValue("")]
		public String ExitStateMessage
		{
			get
			{
				return _ExitStateMessage;
			}
			set
			{
				// A null message is stored as "" while untrusted and as null while trusted.
				if (_TrustClients)
				{
					_ExitStateMessage = value;
				}
				else
				{
					if (value == null)
					{
						_ExitStateMessage = "";
					}
					else
					{
						_ExitStateMessage = value;
					}
				}
			}
		}

		// End of ExitStateMessage

		public enum ExitStateTypeEnum
		{
			/// <summary>
			/// The numbers are explicit because the export wrapper casts between this enum and
			/// ExitStateType. A cast between enums keeps the underlying integer, so each member
			/// maps to the ExitStateType member with the same number.
			/// </summary>
			Informational = 0, Warning = 1, Error = 2, Unknown = 3
		}

		public virtual System.Object Clone()
		{
			// Like the import Clone, this copies the raw fields and bypasses the null handling in
			// the setters.
			MainMenuExport thisExport = new MainMenuExport();
			thisExport._TrustClients = _TrustClients;
			thisExport._Command = _Command;
			thisExport._ExitStateType = _ExitStateType;
			thisExport._ExitState = _ExitState;
			thisExport._ExitStateMessage = _ExitStateMessage;
			return thisExport;
		}

		/// <summary>
		/// This restores the field initializers, including Unknown as the exit state type and an
		/// untrusted view.
		/// </summary>
		public virtual void Reset()
		{
			_TrustClients = false;
			_Command = "";
			_ExitStateType = MainMenuExport.ExitStateTypeEnum.Unknown;
			_ExitState = 0;
			_ExitStateMessage = "";
		}

		public virtual void Validate()
		{
		}

		/// <summary>
		/// ExitStateType is written by its enum name, for example "Unknown", not by its number.
		/// </summary>
		public override String ToString()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("TrustClients = \"" + _TrustClients + "\"");
			sb.Append("Command = \"" + _Command + "\"");
			sb.Append(", ExitStateType = \"" + _ExitStateType + "\"");
			sb.Append(", ExitState = " + _ExitState);
			sb.Append(", ExitStateMessage = \"" + _ExitStateMessage + "\"");
			return sb.ToString();
		}
	}

	/// <summary>
	/// Adapts MainMenuImport to IImportWrapper. It holds one import view and exposes the view's
	/// values through typed properties.
	/// </summary>
	[Serializable]
	public class MainMenuImportWrapper : IImportWrapper
	{
		private lorrevex.MainMenuImport _Import = null;

		public MainMenuImportWrapper()
		{
		}

		public MainMenuImportWrapper(object import)
		{
			// A non-null argument of another type makes the cast throw InvalidCastException. A
			// null argument leaves _Import null, and the Import getter later replaces it with a
			// new view.
			_Import = (lorrevex.MainMenuImport) import;
		}

		/// <summary>
		/// Each assignment runs through the wrapper setters below. The first one creates the view
		/// through Import, and the view keeps its default TrustClients of false.
		/// </summary>
		public MainMenuImportWrapper(IImportView ia, String command
			, String nextLocation, String clientId, String clientPassword
			, String dialect, int exitState)
		{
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
				// Lazy creation means every accessor can cast Import without a null check.
				// Assigning null through the setter simply causes a fresh, empty view on the next
				// read.
				if (_Import == null)
				{
					this._Import = new lorrevex.MainMenuImport();
				}
				return _Import;
			}
			set
			{
				this._Import = (lorrevex.MainMenuImport) value;
			}
		}

		public String Command
		{
			get
			{
				// Reading before any write creates an empty view, so this returns "".
				lorrevex.MainMenuImport thisView = (lorrevex.MainMenuImport) Import;
				return thisView.Command;
			}
			set
			{
				lorrevex.MainMenuImport thisView = (lorrevex.MainMenuImport) Import;
				// The current flag is saved and trust is forced so the view stores exactly what
				// the wrapper hands it, then the saved flag is put back. Because null has already
				// been swapped for "" here, the view ends up holding a non-null string whichever
				// way its flag was set.
				bool savedTrustClients = thisView.TrustClients;
				thisView.TrustClients = true;
				if (value == null)
				{
					thisView.Command = "";
				}
				else
				{
					thisView.Command = value;
				}
				thisView.TrustClients = savedTrustClients;
			}
		}

		public String NextLocation
		{
			get
			{
				lorrevex.MainMenuImport thisView = (lorrevex.MainMenuImport) Import;
				return thisView.NextLocation;
			}
			set
			{
				lorrevex.MainMenuImport thisView = (lorrevex.MainMenuImport) Import;
				// This uses the same save, trust and restore sequence as Command, with null
				// replaced by "" first.
				bool savedTrustClients = thisView.TrustClients;
				thisView.TrustClients = true;
				if (value == null)
				{
					thisView.NextLocation = "";
				}
				else
				{
					thisView.NextLocation = value;
				}
				thisView.TrustClients = savedTrustClients;
			}
		}

		public String ClientId
		{
			get
			{
				lorrevex.MainMenuImport thisView = (lorrevex.MainMenuImport) Import;
				return thisView.ClientId;
			}
			set
			{
				lorrevex.MainMenuImport thisView = (lorrevex.MainMenuImport) Import;
				// The sequence matches Command. After the call, the view's TrustClients is the
				// same as it was before.
				bool savedTrustClients = thisView.TrustClients;
				thisView.TrustClients = true;
				if (value == null)
				{
					thisView.ClientId = "";
				}
				else
				{
					thisView.ClientId = value;
				}
				thisView.TrustClients = savedTrustClients;
			}
		}

		public String ClientPassword
		{
			get
			{
				lorrevex.MainMenuImport thisView = (lorrevex.MainMenuImport) Import;
				return thisView.ClientPassword;
			}
			set
			{
				lorrevex.MainMenuImport thisView = (lorrevex.MainMenuImport) Import;
				// The sequence matches Command. The password is passed to the view unchanged,
				// apart from null becoming "".
				bool savedTrustClients = thisView.TrustClients;
				thisView.TrustClients = true;
				if (value == null)
				{
					thisView.ClientPassword = "";
				}
				else
				{
					thisView.ClientPassword = value;
				}
				thisView.TrustClients = savedTrustClients;
			}
		}

		public String Dialect
		{
			get
			{
				lorrevex.MainMenuImport thisView = (lorrevex.MainMenuImport) Import;
				return thisView.Dialect;
			}
			set
			{
				lorrevex.MainMenuImport thisView = (lorrevex.MainMenuImport) Import;
				// The sequence matches Command, with null replaced by "" before the write.
				bool savedTrustClients = thisView.TrustClients;
				thisView.TrustClients = true;
				if (value == null)
				{
					thisView.Dialect = "";
				}
				else
				{
					thisView.Dialect = value;
				}
				thisView.TrustClients = savedTrustClients;
			}
		}

		public int ExitState
		{
			get
			{
				lorrevex.MainMenuImport thisView = (lorrevex.MainMenuImport) Import;
				return thisView.ExitState;
			}
			set
			{
				lorrevex.MainMenuImport thisView = (lorrevex.MainMenuImport) Import;
				bool savedTrustClients = thisView.TrustClients;
				// The view's ExitState setter ignores the flag, so this toggle does not change the
				// result. It only keeps the same pattern as the other setters.
				thisView.TrustClients = true;
				thisView.ExitState = value;
				thisView.TrustClients = savedTrustClients;
			}
		}

		// IA is provided but unused because the client did not define the LOCAL VIEW IA.
		// More information may be found in the InstanceName and ViewName properties of the supplied IImportView.
		public IImportView IA
		{
			// The getter always returns null. The setter discards its argument, so the
			// constructor's IA = ia assignment has no effect.
			get
			{
				return null;
			}
			set
			{
			}
		}
	}

	/// <summary>
	/// Adapts MainMenuExport to IExportWrapper and mirrors the structure of the import wrapper.
	/// </summary>
	[Serializable]
	public class MainMenuExportWrapper : IExportWrapper
	{
		private lorrevex.MainMenuExport _Export = null;

		public MainMenuExportWrapper()
		{
		}

		public MainMenuExportWrapper(object export)
		{
			// The cast works the same way as in the import wrapper: a wrong type throws, and null
			// defers creation to the Export getter.
			_Export = (lorrevex.MainMenuExport) export;
		}

		/// <summary>
		/// ExitStateType here is the bravavia.gen.vwrt type, not the nested enum. The ExitStateType
		/// property below converts between the two.
		/// </summary>
		public MainMenuExportWrapper(IExportView oa, String command
			, ExitStateType exitStateType, int exitState, String exitStateMessage)
		{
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
				// The view is created on first access, so a fresh wrapper reads Command as "",
				// ExitStateType as Unknown and ExitState as 0.
				if (_Export == null)
				{
					this._Export = new lorrevex.MainMenuExport();
				}
				return _Export;
			}
			set
			{
				this._Export = (lorrevex.MainMenuExport) value;
			}
		}

		public String Command
		{
			get
			{
				lorrevex.MainMenuExport thisView = (lorrevex.MainMenuExport) Export;
				return thisView.Command;
			}
			set
			{
				lorrevex.MainMenuExport thisView = (lorrevex.MainMenuExport) Export;
				// This saves the flag, forces trust and restores it, after null has been replaced
				// by "" in this method.
				bool savedTrustClients = thisView.TrustClients;
				thisView.TrustClients = true;
				if (value == null)
				{
					thisView.Command = "";
				}
				else
				{
					thisView.Command = value;
				}
				thisView.TrustClients = savedTrustClients;
			}
		}

		public ExitStateType ExitStateType
		{
			get
			{
				lorrevex.MainMenuExport thisView = (lorrevex.MainMenuExport) Export;
				// The cast keeps the number: a view holding Unknown (3) becomes the ExitStateType
				// member whose value is 3.
				return (ExitStateType) thisView.ExitStateType;
			}
			set
			{
				lorrevex.MainMenuExport thisView = (lorrevex.MainMenuExport) Export;
				bool savedTrustClients = thisView.TrustClients;
				thisView.TrustClients = true;
				// For example, an incoming ExitStateType with underlying value 2 is stored as
				// ExitStateTypeEnum.Error. A number outside 0 to 3 is still stored, because enum
				// casts do not check range.
				thisView.ExitStateType = (lorrevex.MainMenuExport.ExitStateTypeEnum) value;
				thisView.TrustClients = savedTrustClients;
			}
		}

		public int ExitState
		{
			get
			{
				lorrevex.MainMenuExport thisView = (lorrevex.MainMenuExport) Export;
				return thisView.ExitState;
			}
			set
			{
				lorrevex.MainMenuExport thisView = (lorrevex.MainMenuExport) Export;
				bool savedTrustClients = thisView.TrustClients;
				thisView.TrustClients = true;
				// The view's ExitState setter ignores the flag, so any int is stored.
				thisView.ExitState = value;
				thisView.TrustClients = savedTrustClients;
			}
		}

		public String ExitStateMessage
		{
			get
			{
				lorrevex.MainMenuExport thisView = (lorrevex.MainMenuExport) Export;
				return thisView.ExitStateMessage;
			}
			set
			{
				lorrevex.MainMenuExport thisView = (lorrevex.MainMenuExport) Export;
				bool savedTrustClients = thisView.TrustClients;
				// This follows the same sequence as Command. The message reaches the view as ""
				// when null is passed.
				thisView.TrustClients = true;
				if (value == null)
				{
					thisView.ExitStateMessage = "";
				}
				else
				{
					thisView.ExitStateMessage = value;
				}
				thisView.TrustClients = savedTrustClients;
			}
		}

		// OA is provided but unused because the client did not define the LOCAL VIEW OA.
		// More information may be found in the InstanceName and ViewName properties of the supplied IExportView.
		public IExportView OA
		{
			// The getter always returns null, and the setter ignores its value, so OA = oa in the
			// constructor stores nothing.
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
