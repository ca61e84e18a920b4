/*
 * Fixed retry limits: 10 by default and 99 as the ceiling.
 */
using bravavia.gen.csu.dispatcher;
using bravavia.gen.csu.trace;

namespace bravavia.gen.exits.amrt
{
	public class RetryLimitExit
	{
		public static int UltimateRetryLimit 
		{
			get
			{			
				return 99;
			}
		}

		public static int DefaultRetryLimit 
		{
			get
			{
				return 10;
			}
		}
	}
}
