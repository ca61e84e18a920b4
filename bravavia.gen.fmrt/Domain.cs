/*
 * Formats and validates field values for a domain whose type code, set through DomainType, selects
 * a numeric, date/time/timestamp or text path. EditForOutput turns a stored value into display
 * text, and EditForInput checks typed text, rewrites it through its ref parameter into stored form
 * and returns EDITINGOK or an error code. The edit pattern (Epattern, generated when empty) is
 * cached on first use as the epd array. parseEpattern derives the numeric sign, fill, separator
 * and digit-limit settings from that array. Date and time edits walk it with shared instance
 * cursors, reading through the Get helpers and writing through the Set helpers; the EditPattern
 * setter reads the type flags and DisplayFieldLength, so those must be assigned first.
 */
using System;
using System.Text;
using System.Globalization;
using System.Xml;
using bravavia.gen.vwrt.types;
using bravavia.gen.abrt.functions;
using bravavia.gen.exits.amrt;

namespace bravavia.gen.fmrt
{
	[Serializable]
	public class Domain
	{
		private const int FLEXEDITOFF = 0;
		private const int FLEXEDITON = 1;
		/// <summary>
		/// Success code from ValidateInput, GetDefault and EditForInput; the other codes used here
		/// are 2 when required input is empty, 5 when a value is rejected and 3 when EditForInput
		/// catches an exception.
		/// </summary>
		public const int EDITINGOK = 0;
		/// <summary>
		/// Twenty-character Substring sources: ZEEES and NINES build generated numeric patterns and
		/// ZEROES left-pads date and time values, so none of those lengths may exceed twenty or
		/// Substring throws.
		/// </summary>
		private const String ZEEES = "ZZZZZZZZZZZZZZZZZZZZ";
		private const String NINES = "99999999999999999999";
		private const char defFillChar = ' ';
		private const char defFloatChar = '-';
		private const char defThousandsChar = ',';
		private const char defDecimalChar = '.';
		private const String ZEROES = "00000000000000000000";
		private char[] input;
		private char[] TrimSpace = { ' ' };
		/// <summary>
		/// Three day-of-year characters kept by GetJulian until EditForInput hands them to
		/// CompleteJulianInput, which clears it; non-null means a julian part was typed.
		/// </summary>
		private String julianTemp;

		public Domain() { }
		// This is the constructor called when using a reference means
		// the XML was not present until runtime.
		public Domain(XmlNode node)
		{
			// Attributes are applied in document order and the setters depend on each other:
			// DomainType must come before EditPattern, and DisplayFieldLength before it for time
			// and text types, or the pattern is stored without that handling. Flags are true only
			// when the value starts with '1', an empty flag value throws, and unknown names are
			// ignored.
			XmlAttribute attr;
			for (int i = 0; i < node.Attributes.Count; i++)
			{
				attr = node.Attributes[i];
				if (attr.Name == "DisplayFieldLength")
					DisplayFieldLength = Convert.ToInt32(attr.Value);
				else if (attr.Name == "DomainType")
					DomainType = attr.Value;
				else if (attr.Name == "FldLength")
					FldLength = Convert.ToInt32(attr.Value);
				else if (attr.Name == "FldDecimal")
					FldDecimal = Convert.ToInt32(attr.Value);
				else if (attr.Name == "EditPattern")
					EditPattern = attr.Value;
				else if (attr.Name == "PermittedValue")
					PermittedValue = attr.Value;
				else if (attr.Name == "InputRequired")
					InputRequired = (attr.Value[0] == '1');
				else if (attr.Name == "UpperCased")
					UpperCased = (attr.Value[0] == '1');
				else if (attr.Name == "DefaultValue")
					DefaultValue = attr.Value;

			}
		}
		public Domain getInstance() {
			return new Domain();
		}

		/// <summary>
		/// Returns 2 when input is required and the value is null or empty, otherwise EDITINGOK;
		/// whitespace counts as content here.
		/// </summary>
		public int ValidateInput(String newValue)
		{
			int eReturn = bravavia.gen.fmrt.Domain.EDITINGOK;
			if (_InputRequired && !(newValue != null && newValue.Length > 0))
			{
				eReturn = 2;
			}
			return eReturn;
		}

		private bool _Numeric = false;
		private bool _Time = false;
		private bool _Text = false;

		/// <summary>
		/// Numeric display settings, defaults until parseEpattern replaces them from the pattern
		/// and the user exit; they are never reset, so they keep what the first parse chose.
		/// </summary>
		private char fillCharacter = ' '; //Blank for now
		private char floatCharacter = '-'; //"+" Or "-" - initially - "-";
		private char thousandsSeparator = ',';
		private char decimalSeparator = '.';
		/// <summary>
		/// Separators of the current culture, captured when the instance is created; EditForOutput
		/// maps them to the pattern's separators and EditForInput writes the culture decimal
		/// separator into stored values.
		/// </summary>
		private char cultureSpecificThousandsSeparator = CultureInfo.CurrentCulture.NumberFormat.NumberGroupSeparator[0];
		private char cultureSpecificDecimalSeparator = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator[0];
		private bool foundThousandsSeparator = false;
		private bool nonBlankFillCharacter = false;
		/// <summary>
		/// When true, EditForOutput returns an empty string for zero; it is cleared whenever the
		/// numeric pattern contains a '9'.
		/// </summary>
		private bool blankWhenZero = true;
		/// <summary>
		/// Built on first use and then reused, so changing Epattern or EditPattern afterwards does
		/// not affect numeric or date/time edits.
		/// </summary>
		private char[] epd = null;
		private int epdInteger = 0; //index into the integer portion
		private int epdDecimal = 0; //index into the decimal portion
		/// <summary>
		/// parseEpattern counts every digit, fill, currency and sign position before the decimal
		/// separator as an integer place and each digit position after it as a decimal place;
		/// EditForInput rejects input that exceeds either count.
		/// </summary>
		private int epdIntegersAllowed = 0; //minimium amount of space required by
		// edit pattern based on the integer space required.
		private int epdDecimalsAllowed = 0; //maximum number of decimals integer signs to
		// allow in the edit pattern iEpd.
		private char[] output = null;
		/// <summary>
		/// Digit buffer for date and time values: year at 0-3, month 4-5, day 6-7, then hour,
		/// minute and second pairs from _TimeOffset and fraction digits after them.
		/// </summary>
		private char[] data = null;
		/// <summary>
		/// Set when the input contained a year, month or day; the date and timestamp checks in
		/// EditForInput use them to decide what to default and what to validate.
		/// </summary>
		private bool yearInEdit = false;
		private bool monthInEdit = false;
		private bool dayInEdit = false;
		/// <summary>
		/// Set by GetCentury so the next GetYear keeps the typed century instead of deriving one;
		/// GetYear clears it.
		/// </summary>
		private bool centuryInput = false;
		/// <summary>
		/// Cursors into epd and input shared by the Get helpers; EditForInput resets them at the
		/// start of each date/time edit.
		/// </summary>
		private int iEpd = 0;
		private int iInp = 0;


		/***********************************************************
		If a timestamp or a time format, the following are:

		a - timestamp: YYYYMMDDHHMMSS
		b - time: HHMMSS

		c - The offset indicates at which level the edit
		pattern starts copying characters from the time stamp
		or time to populate the final edit.
		***********************************************************/
		private static int FlexEditing = bravavia.gen.fmrt.Domain.FLEXEDITON; //1 = full, 0  off
		/// <summary>
		/// Start of the hour digits in data: 8 for timestamps, left at 0 for time types because the
		/// DomainType setter assigns it only for timestamps.
		/// </summary>
		private int _TimeOffset;
		private int _TimeLen;

		public String Identifier
		{
			get { return _Identifier; }
			set { _Identifier = value; }
		}
		private String _Identifier;

		public int DisplayFieldLength
		{
			get { return _DisplayFieldLength; }
			set { _DisplayFieldLength = value; }
		}
		private int _DisplayFieldLength;

		public String DomainType
		{
			get { return _DomainType; }
			set
			{
				_DomainType = value;
				// Only the first character of the type code matters and an empty string throws;
				// the flags are only ever set to true here, never cleared.
				switch (_DomainType[0])
				{
					case 'B':
					case 'I':
					case 'L':
					case 'N':
					case 'W':
						_Numeric = true;
						break;
					case WindowPanel.FMTTMS:
						_TimeLen = 20;
						_TimeOffset = 8;
						_Time = true;
						break;
					case WindowPanel.FMTTIM:
						_TimeLen = 6;
						_Time = true;
						break;
					case WindowPanel.FMTDAT:
						_TimeLen = 8;
						_Time = true;
						break;
					case 'A':
					case 'H':
					case 'J':
					case 'O':
					case 'S':
					case 'Y':
						_Text = true;
						break;
				}
			}
		}
		private String _DomainType;

		public bool IsNumberic
		{
			get { return _Numeric; }
		}

		public bool IsTime
		{
			get { return _Time; }
		}

		public bool IsTimeStamp
		{
			get { return (_DomainType[0] == WindowPanel.FMTTMS); }
		}

		public bool IsText
		{
			get { return _Text; }
		}

		public int FldLength
		{
			get { return _FldLength; }
			set { _FldLength = value; }
		}
		private int _FldLength;

		public int FldDecimal
		{
			get { return _FldDecimal; }
			set { _FldDecimal = value; }
		}
		private int _FldDecimal;

		public String EditPattern
		{
			get { return _EditPattern; }
			set
			{
				// Numeric patterns are upper-cased and decide blankWhenZero: a pattern with a '9'
				// shows zero, one without it shows an empty string.
				if (_Numeric)
				{
					_EditPattern = value.ToUpper();
					if (value.IndexOf('9') > -1)
					{
						blankWhenZero = false;
					}
					else
					{
						blankWhenZero = true;
					}
				}
				else if (_Time)
				{
					// Date and time patterns are upper-cased, cut to DisplayFieldLength, then lose
					// a trailing incomplete part so the last run has a length the Set helpers
					// handle.
					String sv = value.ToUpper();
					char[] edits;
					if (sv.Length > _DisplayFieldLength)
					{
						edits = sv.Substring(0, _DisplayFieldLength).ToCharArray();
					}
					else
					{
						edits = sv.ToCharArray();
					}
					int removeChars = 0;
					if (edits.Length > 0)
					{
						//
						// For Time, make sure we start at the end at the
						// shift to a valid value.
						//
						switch (edits[edits.Length - 1])
						{
							// Three year letters after a non-year character lose one, leaving a
							// two-letter year; runs of one, two or four are kept. Single trailing
							// month, day, hour or second letters are likewise dropped.
							case EditOutput.EY:
								if (edits[edits.Length - 2] == EditOutput.EY
										&& edits[edits.Length - 3] == EditOutput.EY
										&& edits[edits.Length - 4] != EditOutput.EY)
									removeChars = 1;
								break;

							case EditOutput.EM:
								if (edits[edits.Length - 2] != EditOutput.EM)
									removeChars = 1;
								break;

							case EditOutput.ED:
								if (edits[edits.Length - 2] != EditOutput.ED)
									removeChars = 1;
								break;

							// A trailing julian letter that does not end a run of three drops two
							// characters, and a trailing EI not preceded by EM drops one.
							case EditOutput.EJ:
								if (edits[edits.Length - 2] != EditOutput.EJ
										|| edits[edits.Length - 3] != EditOutput.EJ)
									removeChars = 2;
								break;

							case EditOutput.EH:
								if (edits[edits.Length - 2] != EditOutput.EH)
									removeChars = 1;
								break;

							case EditOutput.EI:
								if (edits[edits.Length - 2] != EditOutput.EM)
									removeChars = 1;
								break;

							case EditOutput.ES:
								if (edits[edits.Length - 2] != EditOutput.ES)
									removeChars = 1;
								break;
						}

						_EditPattern = new String(edits, 0,
							edits.Length - removeChars);
					}
				}
				else if (_Text)
				{
					// Edit Text always forces to upper - no lower case problems
					_EditPattern = value.Replace ('x', 'X');
					// Only lower-case 'x' is mapped to 'X'; other characters keep their case, and
					// the pattern is cut to DisplayFieldLength.
					if (_EditPattern.Length > _DisplayFieldLength)
					{
						_EditPattern = _EditPattern.Substring(0, _DisplayFieldLength);
					}
				}
				else
					_EditPattern = value;
			}
		}
		private String _EditPattern;

		public String PermittedValue
		{
			get { return _PermittedValue; }
			set { _PermittedValue = value; }
		}
		private String _PermittedValue;

		public bool InputRequired
		{
			get { return _InputRequired; }
			set { _InputRequired = value; }
		}
		private bool _InputRequired;

		public bool UpperCased
		{
			get { return _UpperCased; }
			set { _UpperCased = value; }
		}
		private bool _UpperCased;

		public String DefaultValue
		{
			get { return _DefaultValue; }
			set { _DefaultValue = value; }
		}
		private String _DefaultValue;

		public String Epattern
		{
			get { return _Epattern; }
			set { _Epattern = value; }
		}
		private String _Epattern;

		/// <summary>
		/// Uses EditPattern when set; otherwise builds a pattern from the field size: a leading
		/// '-', a Z for every integer place but the last, a '9' for the last, and the user exit
		/// decimal separator followed by one '9' per decimal. FldLength 7, FldDecimal 2 and
		/// separator '.' give -ZZZZ9.99.
		/// </summary>
		private void CreateNumericEpattern(UserExit userExit)
		{
			if (_EditPattern != null && _EditPattern.Length > 0)
			{
				Epattern = _EditPattern;
			}
			else
			{
				StringBuilder buffer = new StringBuilder(64);
				buffer.Append('-');
				if (_FldLength > _FldDecimal)
				{
					buffer.Append(bravavia.gen.fmrt.Domain.ZEEES.Substring(0,
						_FldLength - _FldDecimal - 1));
					buffer.Append('9');
				}
				if (_FldDecimal > 0)
				{
					buffer.Append(userExit.DecimalSeparator +
						bravavia.gen.fmrt.Domain.NINES.Substring(0, _FldDecimal));
				}
				Epattern = buffer.ToString();
				if (Epattern.IndexOf('9') > -1)
					blankWhenZero = false;
				else
					blankWhenZero = true;
			}
		}

		/// <summary>
		/// Scans left to right up to and including the first user exit decimal separator, counting
		/// integer places and picking up the fill, float, thousands and decimal characters, then
		/// counts decimal digit places in the rest. epdInteger becomes the index before the
		/// separator, or the last index if none, and epdDecimal the next one: for -ZZZZ9.99 with
		/// '.', 5 and 6.
		/// </summary>
		public void parseEpattern(UserExit userExit)
		{
			int i = 0;
			epdIntegersAllowed = 0;
			epdDecimalsAllowed = 0;
			epd = Epattern.ToCharArray();
			Boolean foundDecimal = false;

			// Parse the edit pattern for any special user exit characters.  if we find them, then
			// the domain which contains this property is updated from user customized information.
			for (i = 0; i < epd.Length && !foundDecimal; ++i)
			{
				switch (epd[i])
				{
					case bravavia.gen.fmrt.WindowPanel.EP9:
					case bravavia.gen.fmrt.WindowPanel.EPZ:
						++epdIntegersAllowed;
						break;
					case bravavia.gen.fmrt.WindowPanel.EPSTAR:
						// The first EPSTAR becomes the fill character while the fill is blank;
						// positions without digits then show it instead of spaces.
						if (fillCharacter == ' ')
						{
							fillCharacter = epd[i];
							nonBlankFillCharacter = true;
						}

						++epdIntegersAllowed;
						break;

					// The currency sign becomes the float character only while the float character
					// still equals EPMINUS.
					case bravavia.gen.fmrt.WindowPanel.EPDOLLAR:
						if (floatCharacter == bravavia.gen.fmrt.WindowPanel.EPMINUS)
						{
							floatCharacter = userExit.CurrencySign;
						}

						++epdIntegersAllowed;
						break;

					// A sign position replaces the float character only while it still equals
					// EPMINUS, so a currency sign chosen earlier is kept.
					case bravavia.gen.fmrt.WindowPanel.EPPLUS:
					case bravavia.gen.fmrt.WindowPanel.EPMINUS:
						if (floatCharacter == bravavia.gen.fmrt.WindowPanel.EPMINUS)
						{
							floatCharacter = epd[i];
						}

						++epdIntegersAllowed;
						break;

					// Other characters matter only when they equal the user exit separators;
					// finding the decimal separator ends this scan, so a thousands separator after
					// it is not recorded.
					default:
						// If c is the user exit thousands separator, use it as the thousands separator,
						// otherwise, if c is the user exit decimal separator, use it as the decimal separator
						if (epd[i] == userExit.ThousandsSeparator)
						{
							thousandsSeparator = userExit.ThousandsSeparator;
							foundThousandsSeparator = true;
						}
						else if (epd[i] == userExit.DecimalSeparator)
						{
							decimalSeparator = userExit.DecimalSeparator;
							foundDecimal = true;
						}

						break;
				}
			}

			// After the separator only EPZ and EP9 positions count toward epdDecimalsAllowed.
			for (; i < epd.Length; ++i)
			{
				if (epd[i] == bravavia.gen.fmrt.WindowPanel.EPZ || epd[i] == bravavia.gen.fmrt.WindowPanel.EP9)
				{
					++epdDecimalsAllowed;
				}
			}

			epdInteger = epd.Length - 1;

			for (i = 0; i < epd.Length; ++i)
			{
				if (epd[i] == decimalSeparator)
				{
					epdInteger = i - 1;

					break;
				}
			}

			// Decimal is the decimal pattern char following integer

			epdDecimal = epdInteger + 1;
		}

		private bool validPermittedValue(String value)
		{
			return true;
		}

		/// <summary>
		/// Output positions mirror pattern positions; returns the index after the year run: four
		/// letters copy data[0..3], two copy data[2..3], one copies only data[3].
		/// </summary>
		protected int SetYear(int i)
		{
			if (i + 1 < epd.Length && epd[i + 1] == EditOutput.EY)
			{
				if (i + 3 < epd.Length
						&& epd[i + 2] == EditOutput.EY
						&& epd[i + 3] == EditOutput.EY)
				{
					output[i++] = data[0];
					output[i++] = data[1];
					output[i++] = data[2];
					output[i++] = data[3];
				}
				else
				{
					output[i++] = data[2];
					output[i++] = data[3];
				}
			}
			else
				output[i++] = data[3];

			return i;
		}

		/// <summary>
		/// Writes data[4], then data[5] only when the next pattern letter is also EM; the day,
		/// hour, minute and second helpers follow the same one-or-two rule, minutes also accepting
		/// EI as the second letter.
		/// </summary>
		protected int SetMonth(int i)
		{
			output[i++] = data[4];

			if (i < epd.Length && epd[i] == EditOutput.EM)
			{
				output[i++] = data[5];
			}

			return i;
		}

		protected int SetDay(int i)
		{
			output[i++] = data[6];

			if (i < epd.Length && epd[i] == EditOutput.ED)
			{
				output[i++] = data[7];
			}

			return i;
		}

		protected int SetHour(int i)
		{
			output[i++] = data[_TimeOffset];

			if (i < epd.Length && epd[i] == EditOutput.EH)
			{
				output[i++] = data[_TimeOffset + 1];
			}

			return i;
		}

		protected int SetMinute(int i)
		{
			output[i++] = data[_TimeOffset + 2];

			if (i < epd.Length && (epd[i] == EditOutput.EM || epd[i] == EditOutput.EI))
			{
				output[i++] = data[_TimeOffset + 3];
			}

			return i;
		}

		protected int SetSecond(int i)
		{
			output[i++] = data[_TimeOffset + 4];

			if (i < epd.Length && epd[i] == EditOutput.ES)
			{
				output[i++] = data[_TimeOffset + 5];
			}

			return i;
		}

		/// <summary>
		/// Copies fraction digits from data[_TimeOffset+6] for each consecutive EN position,
		/// stopping at the end of output, the pattern or the twenty-digit buffer.
		/// </summary>
		protected int SetNanoSec(int i)
		{
			int index = _TimeOffset + 6;
			while (i < output.Length && i < epd.Length && epd[i] == EditOutput.EN
					&& index < ZEROES.Length)
			{
				output[i++] = data[index++];
			}

			return i;
		}

		/// <summary>
		/// Converts the first eight data digits from DF_YYYYMMDD to DF_YYYYNNN with TIRDAT2 and
		/// writes up to three day digits, one per consecutive EJ; an unchanged or over-seven-digit
		/// result is written as zeros.
		/// </summary>
		protected int SetJulian(int i)
		{
			IntAttr julianDate = bravavia.gen.vwrt.types.IntAttr.GetInstance(new
				String (data, 0, 8));
			int originalDate = julianDate.Get();

			TIRDAT2.ConvertDateFormat(julianDate, TIRDAT2.DF_YYYYMMDD, TIRDAT2.DF_YYYYNNN);

			char[] julTemp;

			if (julianDate.Get() == originalDate || julianDate.Get() > 9999999)
			{
				output[i++] = '0';

				if (epd[i] == EditOutput.EJ)
				{
					output[i++] = '0';
				}

				if (epd[i] == EditOutput.EJ)
				{
					output[i++] = '0';
				}
			}
			else
			{
				if (julianDate.Get() > 999999)
				{
					julTemp = julianDate.ToString().ToCharArray();
				}
				else
				{
					// Shorter results are left-padded to seven digits, so 24005 becomes 0024005
					// and characters 4 to 6, here 005, are written.
					String tempString = "0000000";
					String julianText = julianDate.ToString();
					tempString = tempString.Substring(julianText.Length) + julianText;
					julTemp = tempString.ToCharArray();
				}

				output[i++] = julTemp[4];

				if (epd[i] == EditOutput.EJ)
					output[i++] = julTemp[5];

				if (epd[i] == EditOutput.EJ)
					output[i++] = julTemp[6];
			}

			julianDate.FreeInstance();

			return i;
		}

		/// <summary>
		/// Writes one digit for the century in data[0..1]: 19 and above subtract 19, lower values
		/// subtract 9, so 20 gives 1, 19 gives 0, 18 gives 9 and 00 stays 0, reversing GetCentury.
		/// </summary>
		protected int SetCentury(int i)
		{
			int century = Convert.ToInt32(new String (data, 0, 2));

			if (century != 0)
			{
				if (century >= 19)
				{
					century = century - 19;
				}
				else
				{
					century = century - 9;
				}
			}

			output[i++] = Convert.ToString(century)[0];

			return i;
		}

		/// <summary>
		/// Reads four, two or one year characters according to the EY run, then advances iEpd past
		/// the run even when the input is blank and nothing was read.
		/// </summary>
		protected void GetYear()
		{
			yearInEdit = true;

			if (input[iInp] != ' ')
			{
				if (iEpd + 1 < epd.Length && epd[iEpd + 1] == EditOutput.EY)
				{
					if (iEpd + 3 < epd.Length
							&& epd[iEpd + 2] == EditOutput.EY
							&& epd[iEpd + 3] == EditOutput.EY)
					{
						data[0] = input[iInp++];
						data[1] = input[iInp++];
						data[2] = input[iInp++];
						data[3] = input[iInp++];
					}
					else
					{
						data[2] = input[iInp++];
						data[3] = input[iInp++];

						// when the century was already typed in, don't use the default
						if (!centuryInput)
						{
							// A two-letter year takes its century from the first two characters of
							// UserExit.getDefaultYear, given the typed digits and the system year.
							int yearTemp = Convert.ToInt32(new String (data, 2, 2));
							int currYear = TIRDAT2.GetSystemYear();

							char[] cs = Convert.ToString(UserExit.getDefaultYear(
								yearTemp, currYear)).ToCharArray();

							if (cs.Length >= 2)
							{
								data[0] = cs[0];
								data[1] = cs[1];
							}
						}
					}
				}
				else
				{
					data[3] = input[iInp++];
				}
			}

			if (iEpd + 1 < epd.Length && epd[iEpd + 1] == EditOutput.EY)
			{
				if (iEpd + 3 < epd.Length
						&& epd[iEpd + 2] == EditOutput.EY
						&& epd[iEpd + 3] == EditOutput.EY)
				{
					iEpd += 4;
				}
				else
				{
					iEpd += 2;
				}
			}
			else
			{
				++iEpd;
			}

			centuryInput = false;
		}

		/// <summary>
		/// A blank input position stores a space in data[4]; the later digit check in EditForInput
		/// rejects it.
		/// </summary>
		protected void GetMonth()
		{
			monthInEdit = true;
			int letters = (iEpd + 1 < epd.Length && epd[iEpd + 1] == EditOutput.EM) ? 2 : 1;

			if (input[iInp] != ' ')
			{
				data[4] = input[iInp++];
				if (letters == 2)
					data[5] = input[iInp++];
			}
			else
			{
				data[4] = ' ';
			}

			iEpd += letters;
		}

		/// <summary>
		/// Always reads two day characters and skips two pattern positions; blank input stores a
		/// space that fails the later digit check.
		/// </summary>
		protected void GetDay()
		{
			dayInEdit = true;
			if (input[iInp] != ' ')
			{
				data[6] = input[iInp++];
				data[7] = input[iInp++];
			}
			else
			{
				data[6] = ' ';
			}

			iEpd += 2;
		}

		/// <summary>
		/// The julian day supplies both month and day, so both are marked as entered.
		/// </summary>
		protected void GetJulian()
		{
			monthInEdit = true;
			dayInEdit = true;

			if (input[iInp] != ' ')
			{
				julianTemp = new string(input, iInp, 3);
				iInp = iInp + 3;
			}
			else
			{
				julianTemp = "   ";
			}

			iEpd += 3;
		}

		/// <summary>
		/// Maps one typed digit to two century digits: 0 to 6 add 19 (1 gives 20) and 7 to 9 add 9
		/// (9 gives 18). A character below '0' is stored as is and fails the later digit check.
		/// </summary>
		protected void GetCentury()
		{
			yearInEdit = true;
			centuryInput = true;
			int century = Convert.ToInt32(input[iInp]) - (int) '0';

			if (century < 0)
			{
				data[0] = input[iInp];
			}
			else
			{
				if (century < 7)
					century = century + 19;
				else
					century = century + 9;

				char[] cs = Convert.ToString(century).ToCharArray();
				data[0] = cs[0];
				data[1] = cs[1];
			}

			if (input[iInp] != ' ')
			{
				iInp++;
			}

			iEpd++;
		}

		/// <summary>
		/// Blank input leaves the '0' defaults; the pattern advances by two either way, as in
		/// GetMinute and GetSecond.
		/// </summary>
		protected void GetHour()
		{
			if (input[iInp] != ' ')
			{
				data[_TimeOffset] = input[iInp++];
				data[_TimeOffset + 1] = input[iInp++];
			}

			iEpd += 2;
		}

		protected void GetMinute()
		{
			if (input[iInp] != ' ')
			{
				data[_TimeOffset + 2] = input[iInp++];
				data[_TimeOffset + 3] = input[iInp++];
			}

			iEpd += 2;
		}

		protected void GetSecond()
		{
			if (input[iInp] != ' ')
			{
				data[_TimeOffset + 4] = input[iInp++];
				data[_TimeOffset + 5] = input[iInp++];
			}

			iEpd += 2;
		}

		protected void GetNanoSec()
		{
			int index = _TimeOffset + 6;
			while (iEpd < epd.Length && epd[iEpd] == EditOutput.EN && index < 20)
			{
				if (input[iInp] != ' ')
				{
					data[index++] = input[iInp++];
				}

				++iEpd;
			}
		}

		/// <summary>
		/// A matching input character consumes both; with flexible editing on, a space also
		/// consumes both and a digit consumes only the pattern character, so separators may be left
		/// out: with MM/DD/YYYY, input 12312024 reads 12, skips '/', reads 31, skips '/', reads
		/// 2024. Anything else returns 5.
		/// </summary>
		protected int GetDefault()
		{
			if (epd[iEpd] == input[iInp])
			{
				iEpd++;
				iInp++;
				return EDITINGOK;
			}

			if (FlexEditing == bravavia.gen.fmrt.Domain.FLEXEDITON)
			{
				if (input[iInp] == ' ')
				{
					iEpd++;
					iInp++;
					return EDITINGOK;
				}

				if (Char.IsDigit(input[iInp]))
				{
					iEpd++;
					return EDITINGOK;
				}
			}

			return 5;
		}

		/// <summary>
		/// Uses EditPattern when non-null; otherwise builds a fixed 20-letter timestamp layout, a
		/// time joined by the user exit time separator, or a date in the user exit date order. For
		/// time and date FldLength becomes the pattern length, and an unmatched date order leaves
		/// Epattern unchanged.
		/// </summary>
		private void CreateDateTimeEpattern(UserExit userExit)
		{
			if (_EditPattern != null)
			{
				Epattern = _EditPattern;
			}
			else
			{
				switch (_DomainType[0])
				{
					case WindowPanel.FMTTMS:
						Epattern = "YYYYMMDDHHMISSNNNNNN";
						break;
					case WindowPanel.FMTTIM:

						Epattern = "HH" + userExit.TimeSeparator + "MM" + userExit.TimeSeparator + "SS";
						FldLength = Epattern.Length;
						break;
					case WindowPanel.FMTDAT:

						if (userExit.DateOrder == LocaleExit.DATEORDER_MDY)
						{
							Epattern = "MM" + userExit.DateSeparator + "DD" + userExit.DateSeparator + "YYYY";
						}
						else if (userExit.DateOrder == LocaleExit.DATEORDER_DMY)
						{
							Epattern = "DD" + userExit.DateSeparator + "MM" + userExit.DateSeparator + "YYYY";
						}
						else if (userExit.DateOrder == LocaleExit.DATEORDER_YMD)
						{
							Epattern = "YYYY" + userExit.DateSeparator + "MM" + userExit.DateSeparator + "DD";
						}

						FldLength = Epattern.Length;
						break;
				}
			}
		}

		/// <summary>
		/// Requires three digits, forms year*1000+day (2024 and 045 give 2024045), converts from
		/// DF_YYYYNNN to DF_YYYYMMDD and copies month and day into data[4..7]; a non-digit or a
		/// result that is not eight characters returns 5.
		/// </summary>
		protected int CompleteJulianInput(IntAttr iJul) {
			if (!(Char.IsDigit(julianTemp[0]) && Char.IsDigit(julianTemp[1])
					&& Char.IsDigit(julianTemp[2])))
			{
				return 5;
			}

			iJul.Set(iJul.Get() * 1000 + Convert.ToInt32(julianTemp));
			TIRDAT2.ConvertDateFormat(iJul, TIRDAT2.DF_YYYYNNN, TIRDAT2.DF_YYYYMMDD);

			char[] cs = iJul.ToString().ToCharArray();

			if (cs.Length != 8)
			{
				return 5;
			}

			data[4] = cs[4];
			data[5] = cs[5];
			data[6] = cs[6];
			data[7] = cs[7];
			julianTemp = null;

			return EDITINGOK;
		}

		/// <summary>
		/// Date letters go through the Set helpers, which advance i past their run, and other
		/// pattern characters are copied as literals; EM followed by EI writes minutes.
		/// ParseTimeStamp and ParseTime use the same loop with time letters added or alone.
		/// </summary>
		private void ParseDate(char[] output)
		{
			int i = 0;
			while (i < output.Length)
			{
				if (i < epd.Length)
				{
					switch (epd[i])
					{
						case EditOutput.EC:
							i = SetCentury(i);
							break;
						case EditOutput.EY:
							i = SetYear(i);
							break;
						case EditOutput.EM:
							if (i + 1 < epd.Length)
							{
								if (epd[i + 1] == EditOutput.EI) i = SetMinute(i);
								else i = SetMonth(i);
							}

							break;
						case EditOutput.ED:
							i = SetDay(i);
							break;
						case EditOutput.EJ:
							i = SetJulian(i);
							break;
						default:
							output[i] = epd[i];
							i++;
							break;
					}
				}

			}
		}

		/*
		 * Method: parseTimeStamp
		 * Purpose: Call Parsing Engine For EditPattern and TimeStamp.
		 */
		private void ParseTimeStamp(char[] output)
		{
			int i = 0;
			while (i < output.Length)
			{
				if (i < epd.Length)
				{
					switch (epd[i])
					{
						case EditOutput.EC:
							i = SetCentury(i);
							break;

						case EditOutput.EY:
							i = SetYear(i);
							break;

						case EditOutput.EM:
							if (i + 1 < epd.Length)
							{
								if ((epd[i + 1] == EditOutput.EI))
									i = SetMinute(i);
								else
									i = SetMonth(i);
							}

							break;

						case EditOutput.ED:
							i = SetDay(i);
							break;

						case EditOutput.EJ:
							i = SetJulian(i);
							break;

						case EditOutput.EH:
							i = SetHour(i);
							break;

						case EditOutput.EN:
							i = SetNanoSec(i);
							break;

						case EditOutput.ES:
							i = SetSecond(i);
							break;

						default:
							output[i] = epd[i];
							i++;
							break;
					}
				}
			}
		}

		/*
		 * Method: parseTime
		 * Purpose: Call Parsing Engine For EditPattern and Time.
		 */
		private void ParseTime(char[] output)
		{
			int i = 0;
			while (i < output.Length)
			{
				if (i < epd.Length)
				{
					switch (epd[i])
					{
						case EditOutput.EH:
							i = SetHour(i);
							break;

						case EditOutput.EM:
							i = SetMinute(i);
							break;

						case EditOutput.ES:
							i = SetSecond(i);
							break;

						default:
							output[i] = epd[i];
							i++;
							break;
					}
				}
			}
		}

		/*
		 * Method: parseDateTimeValue
		 * Purpose: Pad data to conform to either a DATE, TIME or TIMESTAMP.
		 */
		private void ParseDateTimeValue(String value)
		{
			// Longer dates keep their last 8 characters, longer times and timestamps their first
			// ones, and shorter values are left-padded with zeros: date 1231 becomes 00001231.
			if (value.Length == _TimeLen)
			{
				data = value.ToCharArray();
			}
			else if (value.Length > _TimeLen)
			{
				// truncate on left if Date because Month and Day data are on left.
				if (_TimeLen == 8)
				{
					data = value.Substring(value.Length - _TimeLen).ToCharArray();
				}
				else
				{
					data = value.Substring(0, _TimeLen).ToCharArray();
				}
			}
			else if (value.Length < _TimeLen)
			{
				String temp = (ZEROES.Substring(0, _TimeLen - value.Length))
						+ value;
				data = temp.ToCharArray();
			}
		}

	/// <summary>
	/// Any type other than time, numeric or text returns value unchanged.
	/// </summary>
	public String EditForOutput(String value, UserExit userExit)
	{
		String output = value;

		if (_Time)
		{
			if (epd == null || epd.Length == 0)
			{
				if (Epattern == null || Epattern.Length == 0)
				{
					CreateDateTimeEpattern(userExit);
				}

				epd = Epattern.ToCharArray();
			}

			this.output = new char[(_DisplayFieldLength < epd.Length
					? _DisplayFieldLength : epd.Length)];

			ParseDateTimeValue(value);

			// An all-zero value shows as an empty string; timestamps compare against twenty zeros,
			// other types against eight.
			if (data == null || new String (data).Equals((_DomainType[0] == WindowPanel.FMTTMS ? ZEROES
					: "00000000")))
			{
				return "";
			}

			switch (_DomainType[0])
			{
				case WindowPanel.FMTTMS:
					ParseTimeStamp(this.output);
					break;
				case WindowPanel.FMTTIM:
					ParseTime(this.output);
					break;
				case WindowPanel.FMTDAT:
					ParseDate(this.output);
					break;
			}

			data = null;
			output = new String (this.output).TrimEnd(TrimSpace);
		} // End of Time Formats
		else if (_Numeric)
		{
			if (epd == null || epd.Length == 0)
			{
				if (Epattern == null || Epattern.Length == 0)
				{
					CreateNumericEpattern(userExit);
				}

				parseEpattern(userExit);
			}

			String sourceValueStr = value;

			if (!validPermittedValue(sourceValueStr)
					|| (sourceValueStr != null && (sourceValueStr.Equals("0") || sourceValueStr
							.Equals("0.0")) && _DefaultValue != null && _DefaultValue.Length > 0))
			{
				sourceValueStr = _DefaultValue;
			}

			// Only the exact strings "0", "0.0" and "0,0" count as zero here, so "0.00" is
			// formatted normally; a "0" or "0.0" was already replaced by a non-empty DefaultValue.
			if (blankWhenZero
					&& (sourceValueStr.Equals("0") || sourceValueStr.Equals("0.0") || sourceValueStr
							.Equals("0,0")))
			{
				return "";
			}

			char[] numIn;

			char[] numOut;
			bool isNeg = false;
			int k = 0;

			numIn = sourceValueStr.ToCharArray();
			numOut = new char[epd.Length];

			for (k = 0; k < epd.Length; k++)
			{
				numOut[k] = ' ';
			}
			// Strips leading '-' and '0' characters, recording the sign: "-007" becomes "7" with
			// isNeg set, and "000" becomes empty, so every place is filled from the pattern.
			for (k = 0; k < numIn.Length; k++)
			{
				if (numIn[k] == '-')
				{
					isNeg = true;
				}
				else if (numIn[k] != '0')
				{
					break;
				}
			}

			if (k > 0)
			{
				if (k < numIn.Length)
				{
					sourceValueStr = new String(numIn, k, numIn.Length - k);
					numIn = sourceValueStr.ToCharArray();
				}
				else
				{
					sourceValueStr = "";
					numIn = sourceValueStr.ToCharArray();
				}
			}

			int index = numIn.Length - 1;
			for (k = 0; k < numIn.Length; k++)
			{
				if (foundThousandsSeparator
						&& numIn[k] == cultureSpecificThousandsSeparator)
					numIn[k] = thousandsSeparator;
				// Below "if condition" will not be used in current design except for encoding
				// because , and . both cases have been resolved.
				// Condition will become applicable if you write a formatting function and not
				// use any generated generic window code. Then this "if" will be useful
				// as by then you may encode only ',' decimal character.
				else if (numIn[k] == cultureSpecificDecimalSeparator)
				{
					numIn[k] = decimalSeparator;
					index = k - 1;
					break;
				}
			}

			int nextPlace = index + 1;
			int pEpd = epdInteger;
			int idx = index;
			int nextEditPlace = pEpd;
			bool floatCharOut = false;
			bool edNeg = false;

			// Walks the integer pattern right to left, taking digits from the right of numIn. A
			// place with no digit left writes the fill if there is one; otherwise it writes
			// nothing and nextEditPlace stays, so a later sign or currency lands next to the
			// digits: a minus position, three EPZ and one EP9 with -5 display -5.
			for (; pEpd >= 0; pEpd--)
			{
				switch (epd[pEpd])
				{
					case WindowPanel.EP9:
						if (idx >= 0)
						{
							numOut[nextEditPlace--] = numIn[idx--];
						}
						else
						{
							numOut[nextEditPlace--] = '0';
						}

						break;
					case WindowPanel.EPSTAR:
					case WindowPanel.EPZ:
						if (idx >= 0)
						{
							numOut[nextEditPlace--] = numIn[idx--];
						}
						else if (nonBlankFillCharacter)
						{
							numOut[nextEditPlace--] = fillCharacter;
						}

						break;
					// With digits left a sign position takes a digit; otherwise, without a fill,
					// the first one writes '-' for negatives or '+' when the pattern character is
					// '+', and later ones write nothing.
					case WindowPanel.EPPLUS:
					case WindowPanel.EPMINUS:
						if (idx >= 0)
						{
							numOut[nextEditPlace--] = numIn[idx--];
						}
						else if (nonBlankFillCharacter)
						{
							numOut[nextEditPlace--] = fillCharacter;
						}
						else if (!floatCharOut)
						{
							if (isNeg)
							{
								numOut[nextEditPlace--] = '-';
							}
							else if (epd[pEpd] == '+')
							{
								numOut[nextEditPlace--] = '+';
							}

							floatCharOut = true;
							edNeg = true;
						}

						break;
					// A currency position works the same way but writes the float character chosen
					// by parseEpattern.
					case WindowPanel.EPDOLLAR:
						if (idx >= 0)
						{
							numOut[nextEditPlace--] = numIn[idx--];
						}
						else if (nonBlankFillCharacter)
						{
							numOut[nextEditPlace--] = fillCharacter;
						}
						else if (!floatCharOut)
						{
							floatCharOut = true;
							numOut[nextEditPlace--] = floatCharacter;
						}

						break;
					default:
						if (epd[pEpd] == thousandsSeparator)
						{
							if (idx >= 0)
							{
								numOut[nextEditPlace--] = thousandsSeparator;
							}
							else if (nonBlankFillCharacter)
							{
								numOut[nextEditPlace--] = fillCharacter;
							}
						}
						else
							numOut[nextEditPlace--] = epd[pEpd]; // Retain Pattern Char
						break;
				}
			}

			if (epdDecimal < epd.Length)
			{
				numOut[epdDecimal] = decimalSeparator;
			}

			// 'Right of decimal point

			pEpd = epdDecimal + 1;
			// Starts just past the culture decimal separator in numIn, or past the end when there
			// is none, so those places get '0'; 1234.5 under a '.' culture with two places gets 5
			// and 0.
			idx = nextPlace + 1;
			nextEditPlace = pEpd;
			floatCharOut = false;

			for (; pEpd < epd.Length; pEpd++)
			{
				switch (epd[pEpd])
				{
					case WindowPanel.EP9:
					case WindowPanel.EPZ:
						if (idx < numIn.Length)
						{
							numOut[nextEditPlace++] = numIn[idx++];
						}
						else
						{
							numOut[nextEditPlace++] = '0';
						}

						break;
					// A trailing sign writes once: '+' or '-' after EPPLUS, only '-' for negatives
					// after EPMINUS.
					case WindowPanel.EPPLUS:
						if (!(isNeg || floatCharOut))
						{
							numOut[nextEditPlace++] = '+';
						}

						if (isNeg && !floatCharOut)
						{
							numOut[nextEditPlace++] = '-';
						}

						floatCharOut = true;
						edNeg = true;
						break;
					case WindowPanel.EPMINUS:
						if (isNeg && !floatCharOut)
						{
							numOut[nextEditPlace++] = '-';
						}

						floatCharOut = true;
						edNeg = true;
						break;
					case ',':
						// Data Separator For Char #13 Edit Type Of Display
						// normally Comma OR aLT COMMA
					default:
						numOut[nextEditPlace++] = epd[pEpd];
						break;
				}
			}

			String sb = (new String (numOut)).Trim();

			if (sb.Length > epd.Length)
			{
				int cutParm = sb.Length - epd.Length;
				if (numOut[sb.Length - 1] == ' ')
				{
					cutParm--;
				}

				return sb.Substring(cutParm, (epd.Length + 1) - cutParm);
			}

			return sb;
		}
		// else, just a plain text string

		else if (_Text)
		{
			String sourceValue = value.TrimEnd(TrimSpace);

			if (!validPermittedValue(sourceValue)
					|| (sourceValue != null && sourceValue.Length == 0
							&& DefaultValue != null && DefaultValue.Length > 0))
			{
				sourceValue = DefaultValue;
			}

			int i = 0;
			int j = 0;
			char[] answer = null;
			char[] shortenedInput = null;

			// Reached only when the numeric flag is also set: the value is cut at the decimal
			// separator or handled by its E exponent, and a leading '-' becomes '0'.
			if (_Numeric)
			{
				String sourceValueStr = sourceValue;

				if ((i = sourceValueStr.IndexOf('E')) > -1)
				{
					shortenedInput = sourceValueStr.Substring(0, i).ToCharArray();
					i = Convert.ToInt32(sourceValueStr.Substring(i + 1));

					for (j = 0; j < shortenedInput.Length; j++)
					{
						if (shortenedInput[j] == decimalSeparator)
							break;
					}

					while ((j < shortenedInput.Length) && i > 0)
					{
						shortenedInput[j] = shortenedInput[j + 1];
						j++;
						i--;
					}

					shortenedInput = new String(shortenedInput, 0, j).ToCharArray();
				}
				else
				{
					int ind = sourceValueStr.IndexOf(decimalSeparator);
					if ((ind > -1))
					{
						shortenedInput = sourceValueStr.Substring(0, ind).ToCharArray();
					}
					else
					{
						shortenedInput = sourceValueStr.ToCharArray();
					}
				}

				if (shortenedInput[0] == '-')
				{
					shortenedInput[0] = '0';
				}
			}
			else
			{
				shortenedInput = (!_UpperCased
							? sourceValue.ToCharArray()
							: UserExit.toUpper(sourceValue).ToCharArray());
			}

			if (EditPattern == null || EditPattern.Length == 0)
			{
				answer = new char[(_FldLength < shortenedInput.Length
									? _FldLength : shortenedInput.Length)];

				for (i = 0; i < answer.Length; i++)
				{
					answer[i] = shortenedInput[i];
				}
			}
			else
			{
				char[] ep = EditPattern.ToCharArray();
				answer = new char[(_DisplayFieldLength < ep.Length
									? _DisplayFieldLength : ep.Length)];

				// Numeric values are filled in from the right.
				if (_Numeric)
				{
					// Numeric text fills 'X' positions from the right with the rightmost digits,
					// padding with '0'; other pattern characters are copied.
					for (i = answer.Length - 1, j = shortenedInput.Length - 1; i
							>= 0; i--)
					{
						if (ep[i] == 'X')
						{
							if (j >= 0)
							{
								answer[i] = shortenedInput[j--];
							}
							else
							{
								answer[i] = '0';
							}
						}
						else
						{
							answer[i] = ep[i];
						}
					}
				}
				else
				{
					// EPX, EPXwidth and 'M' positions take the next input character, or a space
					// once input runs out; other pattern characters are copied as literals.
					for (i = 0, j = 0; i < answer.Length; i++)
					{
						if (ep[i] == WindowPanel.EPX || ep[i] == WindowPanel.EPXwidth || ep[i] == 'M')
						{
							answer[i] = (j < shortenedInput.Length
									? shortenedInput[j++] : ' ');
						}
						else
						{
							answer[i] = ep[i];
						}
					}
				}
			}

			return (new String(answer).TrimEnd(TrimSpace));
		}

		return output; // value
	}

	/// <summary>
	/// Numeric input becomes a plain signed number with the culture decimal separator, text loses
	/// pattern literals, and dates and times become fixed-length digit strings. When 5 is returned,
	/// value is left unchanged.
	/// </summary>
	public int EditForInput(ref String value, UserExit userExit)
	{
		try
		{
			if (_Numeric)
			{
				if (epd == null || epd.Length == 0)
				{
					if (Epattern == null || Epattern.Length == 0)
					{
						CreateNumericEpattern(userExit);
					}

					parseEpattern(userExit);
				}

				String strIn = value.Trim(); //trim
				input = strIn.ToCharArray(); // end trim

				// Blank input is stored as "0" and accepted without the InputRequired check.
				if (input.Length == 0)
				{
					value = "0";
					return (EDITINGOK);
				}

				// answer[0] is kept for the sign and digits start at index 1, hence one slot more
				// than the input.
				char[] answer = new char[input.Length + 1];
				{
					int i = 0;
					for (i = 0; i < input.Length + 1; i++)
					{
						answer[i] = ' ';
					}
				}

				int nextChar = 0;
				int nextPlace = 1;
				bool signFound = false;
				bool digitFound = false;
				bool decimalFound = false;
				bool nonNum = false;
				bool notNumeric = false;
				bool thousandsFound = false;
				int integerCount = 0;
				int decimalCount = 0;
				int thousandsFromDecimalCount = 0;

				for (nextChar = 0; nextChar < input.Length && nextPlace < answer.Length
						&& !notNumeric; nextChar++)
				{
					// One sign is allowed, before or after the digits; a sign after a digit sets
					// nonNum so any later digit is rejected: 12- is stored as -12 while 1-2 fails.
					// Only '-' is written.
					if (input[nextChar] == '-' || input[nextChar] == '+')
					{
						if (signFound)
						{
							notNumeric = true;
						}
						else
						{
							if (digitFound)
							{
								nonNum = true;
							}

							signFound = true;

							if (input[nextChar] == '-')
							{
								answer[0] = '-';
							}
						}
					}
					else if (input[nextChar] == fillCharacter)
					{
						if (digitFound)
						{
							notNumeric = true;
						}
					}
					else if (input[nextChar] == floatCharacter)
					{
						if (digitFound)
						{
							notNumeric = true;
						}
					}
					else if (foundThousandsSeparator
							&& input[nextChar] == thousandsSeparator)
					{
						// Needs a digit before it and no decimal separator yet, and after the
						// first one exactly three digits since the last: 1,234 passes, 12,34,567
						// fails.
						if (!digitFound || decimalFound
								|| (thousandsFound && thousandsFromDecimalCount != 3))
						{
							notNumeric = true;
						}
						else
						{
							thousandsFromDecimalCount = 0;
							thousandsFound = true;
						}
					}
					else if (input[nextChar] == decimalSeparator)
					{
						// Allowed once and, after a thousands separator, only after exactly three
						// digits; it is stored as the culture decimal separator.
						if (decimalFound || (thousandsFound && thousandsFromDecimalCount != 3))
						{
							notNumeric = true;
						}
						else
						{
							thousandsFromDecimalCount = 0;
							decimalFound = true;
							answer[nextPlace++] = cultureSpecificDecimalSeparator;
						}
					}
					else if (Char.IsDigit(input[nextChar]))
					{
						if (nonNum)
						{
							notNumeric = true;
						}
						else
						{
							if (decimalFound)
							{
								++decimalCount;
							}
							else
							{
								++integerCount;
								++thousandsFromDecimalCount;
							}

							digitFound = true;
							answer[nextPlace++] = input[nextChar];
						}
					}
					else
					{
						notNumeric = true;
					}
				}

				--nextPlace;

				// We blew the buffer area for the parsed area.

				if (integerCount > epdIntegersAllowed || (decimalCount > epdDecimalsAllowed))
				{
					// Too many integer or fraction digits for the pattern.
					notNumeric = true;
				}

				if (notNumeric)
				{
					return 5; //GENVALIDATE; //Was E
				}

				// Trailing fraction zeros are dropped, and a separator left at the end is removed
				// or becomes 0 when nothing precedes it: 5.00 becomes 5, .00 becomes 0.
				if (decimalFound)
				{
					while (nextPlace > 0 && answer[nextPlace] == '0')
					{
						answer[nextPlace--] = ' ';
					}

					if (answer[nextPlace] == cultureSpecificDecimalSeparator)
						if (nextPlace == 1)
							answer[nextPlace] = '0';
						else
							answer[nextPlace] = ' ';
				}

				// This is done so we move it to the fldValue.
				try
				{
					value = (new String(answer)).Trim(); //trim
				}
				catch (Exception e)
				{
					return 5; //GENVALIDATE;
				}

				String sValue = (new String(answer)).Trim();

				return ValidateInput(sValue);
			}
			else if (_Text)
			{
				char[] localBuffer = value.ToCharArray();
				char[] localResult = new char[_DisplayFieldLength];
				int nextPlace = 0;
				int nextChar = 0;

				if (_EditPattern != null && _EditPattern.Length > 0)
				{
					// Make sure we do not use auto-Epattern defined previously (like in Numeric)

					Epattern = _EditPattern;
				}

				// Copies up to DisplayFieldLength characters; anything beyond must be spaces or
				// the input is rejected.
				if (Epattern == null || Epattern.Length == 0)
				{ // Allow anything for this field type

					for (nextPlace = 0; (nextPlace < localResult.Length); nextPlace++)
					{
						if (nextChar < localBuffer.Length)
						{
							localResult[nextPlace] = localBuffer[nextChar++];
						}
						else
						{
							break;
						}
					}
					for (; nextChar < localBuffer.Length; )
					{
						if (localBuffer[nextChar++] != ' ')
						{
							return 5;
						} // GenValidate;
					}
				}
				else
				{

					if (localBuffer.Length <= 0 && !_InputRequired)
					{ // Has nothing to validate and it is okay to not have anything

					}
					else
					{

						char[] epMask = Epattern.ToCharArray();

						while (nextPlace < localResult.Length)
						{
							if (nextChar >= epMask.Length)
							{
								break;
							}

							if (nextChar < localBuffer.Length)
							{
								// nextChar indexes both pattern and input: EPX, EPXwidth and 'M'
								// copy the input character, and any other pattern character must
								// equal the input character, which is consumed but not stored.
								// Editing stops at the end of the pattern, the input or the
								// result.
								if (epMask[nextChar] == WindowPanel.EPX
										|| epMask[nextChar] == WindowPanel.EPXwidth
										|| epMask[nextChar] == 'M')
								{
									localResult[nextPlace++] = localBuffer[nextChar++];
								}
								else
								{
									if (epMask[nextChar] == localBuffer[nextChar])
									{
										nextChar++;
									}
									else
									{
										return 5;
									}
								}
							}
							else
							{ // No input and some Epattern left to go - quit
								break;
							}
						}
					}
				}

				// Backup to allow for FLDVALUE being larger than actual FLDWIDTH
				nextPlace--;
				// Backs over trailing spaces from the last written slot; with nothing written the
				// result is empty.
				while (nextPlace > 0 && localResult[nextPlace] == ' ')
				{
					nextPlace--;
				}

				// Rebuild after trimming any whitespace
				String ret = new String (localResult, 0, nextPlace + 1);
				value = ret;

				if (UpperCased)
					value = UserExit.toUpper(ret);

				return ValidateInput(ret);
			}
			else if (_Time)
			{ // Edit a Date/Time - edit occurs in
				// GetDay,GetHour etc...only if required.
				yearInEdit = false;
				monthInEdit = false;
				dayInEdit = false;
				centuryInput = false;
				iEpd = 0;
				iInp = 0;

				if (epd == null || epd.Length == 0)
				{
					if (Epattern == null || Epattern.Length == 0)
					{
						CreateDateTimeEpattern(userExit);
					}

					epd = Epattern.ToCharArray();
				}

				data = new char[_TimeLen];

				for (int j = 0; j < data.Length; j++)
				{
					data[j] = '0';
				}

				input = value.TrimStart(TrimSpace).ToCharArray();

				if (input == null)
				{
					value = new String(data);
					return (EDITINGOK);
				}

				// For Time, Date, Timestamp: Valid Pics are 99 ZZ[/:.]
				while (iEpd < epd.Length)
				{
					// Once input runs out the pattern is walked without reading: century, day,
					// julian and year parts return 5, a month does unless EI follows it, and time
					// parts keep their zeros.
					if (iInp >= input.Length)
					{
						// At end of input: date parts are required, the other parts keep their default
						switch (epd[iEpd])
						{
							case EditOutput.EC:
							case EditOutput.ED:
							case EditOutput.EJ:
							case EditOutput.EY:
								return 5;
							case EditOutput.EM:
								if (epd[iEpd + 1] != EditOutput.EI)
								{
									return 5;
								}

								break;
						}

						iEpd++;
					}
					else
					{
						switch (epd[iEpd])
						{
							case EditOutput.EY:
								GetYear();
								break;
							case EditOutput.EM:
								if (iEpd + 1 < epd.Length)
								{
									if ((_DomainType[0] == WindowPanel.FMTTIM && epd[iEpd + 1] == EditOutput.EM)
											|| epd[iEpd + 1] == EditOutput.EI)
									{
										GetMinute();
									}
									else
									{
										GetMonth();
									}
								}

								break;
							case EditOutput.ED:
								GetDay();
								break;
							case EditOutput.EH:
								GetHour();
								break;
							case EditOutput.EN:
								GetNanoSec();
								break;
							case EditOutput.ES:
								GetSecond();
								break;
							case EditOutput.EJ:
								GetJulian();
								break;
							case EditOutput.EC:
								GetCentury();
								break;
							default:
								// for other separators like '/'

								if (GetDefault() != EDITINGOK)
								{
									return 5;
								}

								break;
						}
					}
				}

				// Make sure no extra input at front
				while (iInp < input.Length)
				{
					if (input[iInp] == ' ')
					{
						iInp++;
					}
					else
					{
						return 5;
					}
				}

				bool nonZero = false;

				// Every buffer character must be a digit; nonZero records whether anything but
				// zeros was entered.
				for (int j = 0; j < data.Length; j++)
				{
					if (!Char.IsDigit(data[j]))
					// value is not digit (e.g alphabet)
					{

						return 5; // (VALIDERR);
					}

					if (data[j] != '0')
					{
						nonZero = true;
					}
				}

				// Time validation is now done if this is a time editType

				bool iRtn = true;

				if (_DomainType[0] == WindowPanel.FMTTMS)
				{ // Do Timestamp Validation
					if (julianTemp != null)
					{
						IntAttr iJul = bravavia.gen.vwrt.types.IntAttr
								.GetInstance();

						// With century digits still '0', the year for the julian conversion comes
						// from UserExit.getDefaultYear with the two year digits and the system
						// year; otherwise the four year digits are used.
						if (data[0] == '0' && data[1] == '0')
						{
							int currYear = TIRDAT2.GetSystemYear();

							if (data[0] == '2' && data[1] == '3')
							{
								int temp = currYear - (currYear / 100) * 100;

								iJul
										.Set(UserExit.getDefaultYear(temp,
											currYear));
							}
							else
							{
								int temp = Convert.ToInt32(new String (data, 2, 2));

								iJul.Set(UserExit.getDefaultYear(temp, currYear));
							}
						}
						else
						{
							iJul.SetString(new String (data, 0, 4));
						}

						int iRtnJulian = CompleteJulianInput(iJul);
						iJul.FreeInstance();

						if (iRtnJulian != EDITINGOK)
						{
							return iRtnJulian;
						}
					}

					String tsValue = new String(data);

					// An all-zero timestamp is accepted unvalidated; if a date part was typed the
					// whole value goes to ValidateTimestamp, otherwise only the six time digits
					// from offset 8 go to ValidateTime.
					if (nonZero)
					{
						if (yearInEdit || monthInEdit || dayInEdit)
						{
							StringAttr modTS = bravavia.gen.vwrt.types.StringAttr.GetInstance(tsValue);
							iRtn = TIRDAT2.ValidateTimestamp(modTS, null);
							modTS.FreeInstance();
						}
						else
						{
							IntAttr modTime = IntAttr.GetInstance(tsValue.Substring(8, 6));
							iRtn = TIRDAT2.ValidateTime(modTime,
								TIRDAT2.TF_HHMMSS, null);
							modTime.FreeInstance();
						}
					}

				}
					//
					// if date, use julian when needed
				else if (_DomainType[0] == WindowPanel.FMTDAT)
				{ // Do DATE Validation
					// Today's date from TIRDAT2.GetSystemDate supplies the year when the pattern
					// had none and the month when it had none; a typed year 0000 or a typed month
					// or day 00 returns 5. A julian day uses the year now in data[0..3].
					if (nonZero || julianTemp != null)
					{
						IntAttr iJul = bravavia.gen.vwrt.types.IntAttr.GetInstance();

						TIRDAT2.GetSystemDate(iJul, TIRDAT2.DF_YYYYMMDD);

						char[] cs = iJul.ToString().ToCharArray();

						if (yearInEdit)
						{
							if (data[0] == '0' && data[1] == '0' && data[2] == '0'
									&& data[3] == '0')
							{ // Force Validation to detect 0000 as invalid
								return 5; // VALIDERR; No year specified
							}
						}
						else
						{
							data[0] = cs[0];
							data[1] = cs[1];
							data[2] = cs[2];
							data[3] = cs[3];
						}

						if (julianTemp != null)
						{ // If temp has values try Julian
							iJul = IntAttr.GetInstance(new String (data, 0, 4));

							int iRtnJulian = CompleteJulianInput(iJul);
							iJul.FreeInstance();

							if (iRtnJulian != EDITINGOK)
							{
								return iRtnJulian;
							}

							monthInEdit = true;
							dayInEdit = true;
						}

						if (monthInEdit)
						{
							if (data[4] == '0' && data[5] == '0')
							{
								return 5; //GENVALIDATE; //Was E
							}
						}
						else
						{
							data[4] = cs[4];
							data[5] = cs[5];
						}

						if (dayInEdit)
						{
							if (data[6] == '0' && data[7] == '0')
							{
								return 5; //GENVALIDATE; //Was E
							}
						}
					}

					// The full eight digits are always checked with ValidateDate.
					String dateValue = new String(data);

					IntAttr modTime = IntAttr.GetInstance(dateValue);
					iRtn = TIRDAT2.ValidateDate(modTime, TIRDAT2.DF_YYYYMMDD, null);
					modTime.FreeInstance();
				}
				else
				{ // Do TIME Validation
					String timeValue = new String(data);
					IntAttr modTime = IntAttr.GetInstance(timeValue);

					iRtn = TIRDAT2.ValidateTime(modTime, TIRDAT2.TF_HHMMSS, null);
					modTime.FreeInstance();
				}

				if (!iRtn)
				{
					return 5; // (VALIDERR);
				}

				try
				{
					value = new String(data);
				}
				catch (Exception e)
				{
					return 5; //GENVALIDATE; //Was E
				}
			}
		}
		catch (Exception e)
		{
			// Any exception, such as input shorter than a part the pattern expects or a
			// non-numeric string given to Convert.ToInt32, returns 3.
			return 3;
		}

		return EDITINGOK;
	}
}
}
