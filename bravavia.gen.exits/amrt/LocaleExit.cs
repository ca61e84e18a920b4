/*
 * Supplies the default locale punctuation and date order, plus hooks that pick the values actually
 * used. Each hook returns its argument unchanged, except the currency hook, which returns '$'
 * whatever it is given.
 */
using bravavia.gen.csu.dispatcher;
using bravavia.gen.csu.trace;

namespace bravavia.gen.exits.amrt
{
	public class LocaleExit
	{
		/// <summary>
		/// Date-order codes. DEF_ORDER selects DATEORDER_MDY.
		/// </summary>
		public static char DATEORDER_MDY = '0';
		public static char DATEORDER_DMY = '1';
		public static char DATEORDER_YMD = '2';
		public static char DEF_CURR = (char) '$';
		public static char DEF_THOU = (char) ',';
		public static char DEF_DECI = (char) '.';
		public static char DEF_DATE = (char) '-';
		public static char DEF_TIME = (char) ':';
		public static char DEF_ORDER = DATEORDER_MDY;

		public static char getLocalCurrencySymbol(char def) 
		{
			return ('$');
		}

		public static char getLocalThousandsSep(char def) 
		{
			return (def);
		}

		public static char getLocalDecimalSep(char def) 
		{
			return (def);
		}

		public static char getLocalDateSep(char def) 
		{
			return (def);
		}

		public static char getLocalTimeSep(char def) 
		{
			return (def);
		}

		public static char getLocalDateOrder(char def) 
		{
			return (def);
		}
	}
}
