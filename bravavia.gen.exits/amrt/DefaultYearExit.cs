/*
 * Expands short years with a reference year's century, and can fill a shared table that maps each
 * two-digit year to a century, using a window around a given year.
 */
using bravavia.gen.csu.dispatcher;
using bravavia.gen.csu.trace;

namespace bravavia.gen.exits.amrt
{
	public class DefaultYearExit
	{
		private static short[] ImputedCentury = new short[100];
		private static bool ImputedCenturyInitialized = false;
						
		public static int GetDefaultYear(int inYear, int currentYear) 
		{
			if (inYear/100 > 0)
			{
				return inYear;
			}
			else
			{
				// With inYear 5 and currentYear 4321, 4321/100*100 gives 4300, so the result is
				// 4305.
				return currentYear/100*100+inYear;
			}
		}

		/// <summary>
		/// The window runs from thisYear-49 to thisYear+50. The table is filled once per process,
		/// and later calls return at once even when thisYear differs.
		/// </summary>
		private void ImputeCenturies(int thisYear)
		{
			if (ImputedCenturyInitialized) 
			{
				return;
			}
			for (int x = 0; x < 100; x++) 
			{
				int imputedYear = thisYear - 49 + x;
				int thisCentury = imputedYear/100;
				int thisDecade = imputedYear - thisCentury*100;
				ImputedCentury[thisDecade] = (short) thisCentury;
			}
			ImputedCenturyInitialized = true;
		}
	}
}
