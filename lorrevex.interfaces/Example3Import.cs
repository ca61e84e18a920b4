/*
 * Holds the values sent to a server call: a command, a next location, client credentials, a
 * dialect and an exit state. It also holds a TrustClients flag that decides whether null strings
 * are kept or turned into empty ones. Unlike the export, these properties carry no ReadOnly
 * attribute, so a property grid lets them be edited. Clone, Reset and ToString reach the seven
 * fields directly. They handle all seven, though in a different order from the declarations.
 */
namespace lorrevex
{

	using System;
	using InvalidCastException = System.InvalidCastException;
	using NullReferenceException = System.NullReferenceException;
	using StringBuilder = System.Text.StringBuilder;
	using ArgumentException = System.ArgumentException;
	using DescriptionAttribute = System.ComponentModel.DescriptionAttribute;
	using CategoryAttribute = System.ComponentModel.CategoryAttribute;
	using DefaultValueAttribute = System.ComponentModel.DefaultValueAttribute;
	using RefreshPropertiesAttribute = System.ComponentModel.RefreshPropertiesAttribute;
	using RefreshProperties = System.ComponentModel.RefreshProperties;
	using TypeConverterAttribute = System.ComponentModel.TypeConverterAttribute;
	using ExpandableObjectConverter = System.ComponentModel.ExpandableObjectConverter;

	/// <summary>
	/// Serializable covers every field, the credentials included. The converter shows the object as
	/// an expandable node in a property grid.
	/// </summary>
	[Serializable]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class Example3Import : System.ICloneable
	{
		/// <summary>
		/// False by default and after Reset, so every string setter normalizes null until a caller
		/// sets this to true.
		/// </summary>
		private bool _TrustClients = false;
		private string _Command = "";
		private string _NextLocation = "";
		private string _ClientId = "";
		private string _ClientPassword = "";
		private string _Dialect = "";
		private int _ExitState = 0;


		// Constructor
		public Example3Import()
		{
		}

		[Description("This property indicates whether the Import view should trust the data passed to it via the clients.  If a client is trusted, then the data is accepted as specified.   If the client is not trusted, then the data will be validated that it is acceptable data and/or transformed to acceptable data.  Setting the TrustClients property to true may result in invalid data being sent to the server and should be used with caution."), Category("System Data"), DefaultValue(false), RefreshProperties(RefreshProperties.Repaint)]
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

		[RefreshProperties(RefreshProperties.Repaint), DefaultValue(""), Category("System Data"), Description("Specifies the command to be passed to the server.  Valid values are server application specific.  The field may be required or optional depending on the server implementation.")]
		public string Command
		{
			get
			{
				return _Command;
			}
			set
			{
				// A trusted value, null included, is stored without change.
				if (_TrustClients == true)
				{
					_Command = value;
				}
				else
				{
					// Only null is replaced. An empty or whitespace string is kept as given.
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

		[Description("Specifies the next location to be passed to the server.  Valid values are server application specific.  The field may be required or optional depending on the server implementation."), Category("System Data"), DefaultValue(""), RefreshProperties(RefreshProperties.Repaint)]
		public string NextLocation
		{
			get
			{
				return _NextLocation;
			}
			set
			{
				if (_TrustClients == true)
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

		/// <summary>
		/// Both credential setters follow the same null rule as Command.
		/// </summary>
		[Category("System Data"), DefaultValue(""), RefreshProperties(RefreshProperties.Repaint), Description("Specifies the client userid to be passed to the server.  The field may be required or optional depending on the security settings on the server.")]
		public string ClientId
		{
			get
			{
				return _ClientId;
			}
			set
			{
				if (_TrustClients == true)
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

		[Category("System Data"), DefaultValue(""), RefreshProperties(RefreshProperties.Repaint), Description("Specifies the client password to be passed to the server.  The field may be required or optional depending on the security settings on the server.")]
		public string ClientPassword
		{
			get
			{
				return _ClientPassword;
			}
			set
			{
				if (_TrustClients == true)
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

		/// <summary>
		/// Stores its value under the same rule, so Dialect too can be null only while TrustClients
		/// is true.
		/// </summary>
		[RefreshProperties(RefreshProperties.Repaint), Category("System Data"), Description("Specifies the dialect to be passed to the server.  Valid values are server application specific.  The field may be required or optional depending on the server implementation."), DefaultValue("")]
		public string Dialect
		{
			get
			{
				return _Dialect;
			}
			set
			{
				if (_TrustClients == true)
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

		/// <summary>
		/// Has no trust check, so any int, zero or negative included, is stored.
		/// </summary>
		[RefreshProperties(RefreshProperties.Repaint), DefaultValue(0), Category("System Data"), Description("Specifies the exit state to be passed to the server.  Valid values are server application specific.  The field may be required or optional depending on the server implementation.")]
		public int ExitState
		{
			get
			{
				return _ExitState;
			}
			set
			{
				// ExitState is the only property in this class that does not consult TrustClients.
				_ExitState = value;
			}
		}

		/// <summary>
		/// Copies fields without going through the setters, so a null stored while trusted stays
		/// null. Because strings are immutable, the copy and the original stay independent.
		/// </summary>
		public virtual object Clone()
		{
			Example3Import copy = new Example3Import();
			copy._TrustClients = _TrustClients;
			copy._Command = _Command;
			copy._Dialect = _Dialect;
			copy._ClientId = _ClientId;
			copy._ClientPassword = _ClientPassword;
			copy._NextLocation = _NextLocation;
			copy._ExitState = _ExitState;
			return copy;
		}

		/// <summary>
		/// Returns all seven fields to their initializer values and switches null normalization
		/// back on.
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

		public virtual void Validate()
		{

		}

		/// <summary>
		/// Lists the fields in the order TrustClients, Command, Dialect, ClientId, ClientPassword,
		/// NextLocation, ExitState, with every value quoted except ExitState. For a fresh object
		/// the last part reads NextLocation = "", ExitState = 0.
		/// </summary>
		public override string ToString()
		{
			System.Text.StringBuilder outString = new System.Text.StringBuilder();
			outString.Append("TrustClients = \"" + _TrustClients + "\"");
			outString.Append(", Command = \"" + _Command + "\"");
			outString.Append(", Dialect = \"" + _Dialect + "\"");
			outString.Append(", ClientId = \"" + _ClientId + "\"");
			outString.Append(", ClientPassword = \"" + _ClientPassword + "\"");
			outString.Append(", NextLocation = \"" + _NextLocation + "\"");
			outString.Append(", ExitState = " + _ExitState);
			return outString.ToString();
		}
	}
}
