/*
 * Holds one set of formatting settings (currency sign, separators, date order) along with a
 * message file and an eight-character dialect name, and forwards to the session, case and year
 * hooks. The full constructor starts from the LocaleExit defaults, puts the caller's separators
 * over them, then passes every setting through its LocaleExit hook, so the hooks decide the final
 * values. Identifiers and the dialect name are always exactly eight characters.
 */
using System;
using bravavia.gen.exits.common;

namespace bravavia.gen.exits.amrt
{
	[Serializable]
	public class UserExit
	{
		private char _CurrencySign;
		private char _ThousandsSeparator;
		private char _DecimalSeparator;
		private char _DateSeparator;
		private char _TimeSeparator;
		private char _DateOrder;
		private string _MessageFile;
		private string _DialectName;
		
		/// <summary>
		/// Leaves the message file and dialect name null.
		/// </summary>
		public UserExit()
		{
	        _CurrencySign       = LocaleExit.DEF_CURR;
	        _ThousandsSeparator = LocaleExit.DEF_THOU;
	        _DecimalSeparator   = LocaleExit.DEF_DECI;
	        _DateSeparator      = LocaleExit.DEF_DATE;
	        _TimeSeparator      = LocaleExit.DEF_TIME;
	        _DateOrder          = LocaleExit.DEF_ORDER;
		}
		
		/// <summary>
		/// The this() call must run first so that the currency, date, time and order hooks receive
		/// the defaults. The currency hook then sets '$' whatever the default was.
		/// </summary>
		public UserExit(char thousands, char decimall, string message, string dialect) : this()
		{
			_ThousandsSeparator = thousands;
			_DecimalSeparator = decimall;
			_MessageFile = message;
			_DialectName = padAndTrim(dialect, 8, ' ');
			_CurrencySign = LocaleExit.getLocalCurrencySymbol(_CurrencySign);
			_ThousandsSeparator = LocaleExit.getLocalThousandsSep(_ThousandsSeparator);
			_DecimalSeparator = LocaleExit.getLocalDecimalSep(_DecimalSeparator);
			_DateSeparator = LocaleExit.getLocalDateSep(_DateSeparator);
			_TimeSeparator = LocaleExit.getLocalTimeSep(_TimeSeparator);
			_DateOrder = LocaleExit.getLocalDateOrder(_DateOrder);
		}

		public char CurrencySign
		{
			get
			{
				return this._CurrencySign;
			}
		}

		public char ThousandsSeparator
		{
			get
			{
				return this._ThousandsSeparator;
			}
		}
		
		public char DecimalSeparator
		{
			get
			{
				return this._DecimalSeparator;
			}
		}

		public char DateSeparator
		{
			get
			{
				return this._DateSeparator;
			}
		}

		public char TimeSeparator
		{
			get
			{
				return this._TimeSeparator;
			}
		}

		public char DateOrder
		{
			get
			{
				return this._DateOrder;
			}
		}

		public string MessageFile 
		{
			get 
			{
				return this._MessageFile;
			}
		}

		public static string SystemId 
		{
			get 
			{ 
				return (padAndTrim(SessionIdExit.SystemId, 8, ' ')); 
			}
		}

		public static string UserId 
		{
			get 
			{ 
				return (padAndTrim(SessionIdExit.UserId, 8, ' ')); 
			}
		}
		
		public static string TerminalId 
		{
			get 
			{ 
				return (padAndTrim(SessionIdExit.TerminalId, 8, ' ')); 
			}
		}
		
		public string DialectName 
		{
			get 
			{
				return this._DialectName;
			}
		}
		
		public static string toUpper(string data)
		{
		    return UpperCaseExit.UpperCase(data);
		}

		public static int getDefaultYear(int inYear, int currentYear)
		{
			return DefaultYearExit.GetDefaultYear(inYear, currentYear);
		}

		/// <summary>
		/// Makes str exactly length characters: null becomes empty, short values are padded and
		/// long ones are cut. For length 8, "WIN32" becomes "WIN32" plus three spaces, and
		/// "ABCDEFGHIJ" becomes "ABCDEFGH".
		/// </summary>
		private static string padAndTrim(string str, int length, char padChar)
		{
			if (str == null)
			{
				str = "";
			}
			
			for (int x = str.Length; x < length; x++)
			{
				str = str + padChar;
			}
			
			return (str.Substring(0, length));
		}
	}
}
