/*
 * Supplies the separator and currency characters used for local formatting, from five public
 * static fields that callers read through matching static getters.
 */
namespace bravavia.gen.exits.scrt
{
    //============================================================================
    //  LocaleExit SRVR-EXIT
    //============================================================================
    public class LocaleExit
    {
        /// <summary>
        /// These fields are public, static and not readonly, so any code may reassign them, and
        /// each getter returns whatever value the field holds at that moment.
        /// </summary>
        public static char DEF_CURR = '$'; // default CURRENCY SIGN
        public static char DEF_THOU = ','; // default THOUSAND SEPERATER
        public static char DEF_DECI = '.'; // default DECIMAL POINT
        public static char DEF_DATE = '/'; // default DATE SEPERATER
        public static char DEF_TIME = ':'; // default TIME SEPERATER

        public static char getLocalCurrencySymbol()
        {
            return DEF_CURR;
        }

        public static char getLocalThousandsSep()
        {
            return DEF_THOU;
        }

        public static char getLocalDecimalSep()
        {
            return DEF_DECI;
        }

        public static char getLocalDateSep()
        {
            return DEF_DATE;
        }

        public static char getLocalTimeSep()
        {
            return DEF_TIME;
        }
    }
}
