/*
 * Gives two fixed retry limits as static properties: a default of 10 and an upper bound of 99.
 */
namespace bravavia.gen.exits.scrt
{
    //============================================================================
    //  RetryLimitExit SRVR-Exit
    //============================================================================
    public class RetryLimitExit
    {
        public static int UltimateRetryLimit
        {
            get { return 99; }
        }

        public static int DefaultRetryLimit
        {
            get { return 10; }
        }
    }
}
