/*
 * Holds the values a server call returns (a command, an exit state with its type, and a message)
 * plus a TrustClients flag that decides how the string setters treat null. While TrustClients is
 * false, which is the default and what Reset restores, a null Command or ExitStateMessage is
 * stored as an empty string. While it is true, null is kept. Clone, Reset and ToString work on the
 * fields directly, not through the setters.
 */
namespace lorrevex
{

	using System;
	using InvalidCastException = System.InvalidCastException;
	using NullReferenceException = System.NullReferenceException;
	using StringBuilder = System.Text.StringBuilder;
	using ArgumentException = System.ArgumentException;
	using ReadOnlyAttribute = System.ComponentModel.ReadOnlyAttribute;
	using DescriptionAttribute = System.ComponentModel.DescriptionAttribute;
	using CategoryAttribute = System.ComponentModel.CategoryAttribute;
	using DefaultValueAttribute = System.ComponentModel.DefaultValueAttribute;
	using RefreshPropertiesAttribute = System.ComponentModel.RefreshPropertiesAttribute;
	using RefreshProperties = System.ComponentModel.RefreshProperties;
	using TypeConverterAttribute = System.ComponentModel.TypeConverterAttribute;
	using ExpandableObjectConverter = System.ComponentModel.ExpandableObjectConverter;

	/// <summary>
	/// Serializable covers every field, the trust flag included. The expandable converter lets a
	/// property grid show this object as a nested entry whose properties can be opened.
	/// </summary>
	[Serializable]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class Example3Export : System.ICloneable
	{
		/// <summary>
		/// The wrapper converts between this enum and bravavia.gen.vwrt.ExitStateType by numeric
		/// cast, so the numbers 0 to 3 are what carry across. A C# enum cast also lets a number
		/// outside that range through unchanged.
		/// </summary>
		public enum ExitStateTypeEnum
		{
			Informational = 0,
			Warning = 1,
			Error = 2,
			Unknown = 3
		}

		/// <summary>
		/// False by default, so a new or reset object turns null strings into empty ones.
		/// </summary>
		private bool _TrustClients = false;
		private string _Command = "";
		private ExitStateTypeEnum _ExitStateType = ExitStateTypeEnum.Unknown;
		private int _ExitState = 0;
		private string _ExitStateMessage = "";


		// Constructor
		public Example3Export()
		{
		}

		[Description("This property indicates whether the Export view should trust the data passed to it via the clients.  If a client is trusted, then the data is accepted as specified.   If the client is not trusted, then the data will be validated that it is acceptable data and/or transformed to acceptable data.  Setting the TrustClients property to true may result in invalid data being sent to the server and should be used with caution."), Category("System Data"), DefaultValue(false), RefreshProperties(RefreshProperties.Repaint)]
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

		[ReadOnly(true), Description("Contains the command returned from the server.  Valid values are server application specific.  The field may be blank if no value was returned."), DefaultValue(""), RefreshProperties(RefreshProperties.Repaint), Category("System Data")]
		public string Command
		{
			get
			{
				return _Command;
			}
			set
			{
				// A trusted value is stored unchecked, so Command can hold null after this branch.
				if (_TrustClients == true)
				{
					_Command = value;
				}
				else
				{
					// An untrusted null becomes an empty string. Any other string, empty or not,
					// is kept as it is.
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

		[Category("System Data"), ReadOnly(true), Description("Contains the type of the exit state returned from the server.  Valid values are Unknown, Error, Warning or Informational.  The default type is Unknown."), DefaultValue(ExitStateTypeEnum.Unknown), RefreshProperties(RefreshProperties.Repaint)]
		public ExitStateTypeEnum ExitStateType
		{
			get
			{
				return _ExitStateType;
			}
			// There is no trust check here, so any enum value is stored, including a number
			// outside the declared members.
			set
			{
				_ExitStateType = value;
			}
		}

		[ReadOnly(true), Category("System Data"), Description("Contains the exit state returned from the server.  Valid values are server application specific."), DefaultValue(0), RefreshProperties(RefreshProperties.Repaint)]
		public int ExitState
		{
			get
			{
				return _ExitState;
			}
			set
			{
				_ExitState = value;
			}
		}

		[DefaultValue(""), ReadOnly(true), Description("Contains the exit state message returned from the server."), Category("System Data"), RefreshProperties(RefreshProperties.Repaint)]
		public string ExitStateMessage
		{
			get
			{
				return _ExitStateMessage;
			}
			set
			{
				// Follows the same null rule as Command: null is kept when trusted and turned into
				// "" otherwise.
				if (_TrustClients == true)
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

		/// <summary>
		/// Copies each field directly, so a null string held under TrustClients true stays null in
		/// the copy. Strings are immutable, so sharing them keeps the two objects independent.
		/// </summary>
		public virtual object Clone()
		{
			Example3Export copy = new Example3Export();
			copy._TrustClients = _TrustClients;
			copy._Command = _Command;
			copy._ExitStateType = _ExitStateType;
			copy._ExitState = _ExitState;
			copy._ExitStateMessage = _ExitStateMessage;
			return copy;
		}

		/// <summary>
		/// Restores every field to its initializer value, TrustClients included.
		/// </summary>
		public virtual void Reset()
		{
			_TrustClients = false;
			_Command = "";
			_ExitStateType = ExitStateTypeEnum.Unknown;
			_ExitState = 0;
			_ExitStateMessage = "";
		}

		public virtual void Validate()
		{

		}

		/// <summary>
		/// For a fresh object this gives: TrustClients = "False", Command = "", ExitStateType =
		/// "Unknown", ExitState = 0, ExitStateMessage = "". ExitState alone is unquoted, and a null
		/// string shows as nothing between its quotes.
		/// </summary>
		public override string ToString()
		{
			System.Text.StringBuilder outString = new System.Text.StringBuilder();
			outString.Append("TrustClients = \"" + _TrustClients + "\"");
			outString.Append(", Command = \"" + _Command + "\"");
			outString.Append(", ExitStateType = \"" + _ExitStateType + "\"");
			outString.Append(", ExitState = " + _ExitState);
			outString.Append(", ExitStateMessage = \"" + _ExitStateMessage + "\"");
			return outString.ToString();
		}

	}
}
