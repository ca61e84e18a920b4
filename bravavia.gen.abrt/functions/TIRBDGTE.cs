/*
 * Answers greater-than-or-equal for any mix of decimal, double, int and short values or strings.
 * It calls TIRBDLT.LessThan with the same two operands of the same static types and negates the
 * answer. Conversions, null-string defaults and parse failures are therefore whatever the chosen
 * LessThan overload does, and any exception it throws passes straight through instead of becoming
 * false. Changing how operands are converted for this test means changing TIRBDLT, not this class.
 */
namespace bravavia.gen.abrt.functions 
{
	public class TIRBDGTE 
	{


		/// <summary>
		/// When LessThan(3, 5) is true, this returns false. Whenever LessThan answers false,
		/// whether the operands are equal or operand1 is larger, this answers true.
		/// </summary>
		public static bool GreaterThanEquals(decimal operand1, decimal operand2)
		{
			return !TIRBDLT.LessThan(operand1, operand2);
		}

		public static bool GreaterThanEquals(decimal operand1, double operand2)
		{
			return !TIRBDLT.LessThan(operand1, operand2);
		}

		public static bool GreaterThanEquals(decimal operand1, int operand2)
		{
			return !TIRBDLT.LessThan(operand1, operand2);
		}
		
		public static bool GreaterThanEquals(decimal operand1, short operand2)
		{
			return !TIRBDLT.LessThan(operand1, operand2);
		}

		public static bool GreaterThanEquals(decimal operand1, string operand2)
		{
			return !TIRBDLT.LessThan(operand1, operand2);
		}

		public static bool GreaterThanEquals(double operand1, decimal operand2)
		{
			return !TIRBDLT.LessThan(operand1, operand2);
		}

		public static bool GreaterThanEquals(double operand1, double operand2)
		{
			return !TIRBDLT.LessThan(operand1, operand2);
		}

		public static bool GreaterThanEquals(double operand1, int operand2)
		{
			return !TIRBDLT.LessThan(operand1, operand2);
		}
		
		public static bool GreaterThanEquals(double operand1, short operand2)
		{
			return !TIRBDLT.LessThan(operand1, operand2);
		}

		public static bool GreaterThanEquals(double operand1, string operand2)
		{
			// How the string is parsed here depends only on TIRBDLT's double-string overload.
			// TIRBDEQ reads such a string with Double.Parse and TIRBDGT with decimal.Parse, so the
			// three tests need not agree.
			return !TIRBDLT.LessThan(operand1, operand2);
		}

		public static bool GreaterThanEquals(int operand1, decimal operand2)
		{
			return !TIRBDLT.LessThan(operand1, operand2);
		}

		public static bool GreaterThanEquals(int operand1, double operand2)
		{
			return !TIRBDLT.LessThan(operand1, operand2);
		}

		public static bool GreaterThanEquals(int operand1, int operand2)
		{
			return !TIRBDLT.LessThan(operand1, operand2);
		}
		
		public static bool GreaterThanEquals(int operand1, short operand2)
		{
			return !TIRBDLT.LessThan(operand1, operand2);
		}

		public static bool GreaterThanEquals(int operand1, string operand2)
		{
			return !TIRBDLT.LessThan(operand1, operand2);
		}
		
		public static bool GreaterThanEquals(short operand1, decimal operand2)
		{
			return !TIRBDLT.LessThan(operand1, operand2);
		}

		public static bool GreaterThanEquals(short operand1, double operand2)
		{
			return !TIRBDLT.LessThan(operand1, operand2);
		}

		public static bool GreaterThanEquals(short operand1, int operand2)
		{
			return !TIRBDLT.LessThan(operand1, operand2);
		}
		
		public static bool GreaterThanEquals(short operand1, short operand2)
		{
			return !TIRBDLT.LessThan(operand1, operand2);
		}

		public static bool GreaterThanEquals(short operand1, string operand2)
		{
			return !TIRBDLT.LessThan(operand1, operand2);
		}

		public static bool GreaterThanEquals(string operand1, decimal operand2)
		{
			return !TIRBDLT.LessThan(operand1, operand2);
		}

		public static bool GreaterThanEquals(string operand1, double operand2)
		{
			return !TIRBDLT.LessThan(operand1, operand2);
		}

		public static bool GreaterThanEquals(string operand1, int operand2)
		{
			return !TIRBDLT.LessThan(operand1, operand2);
		}
		
		public static bool GreaterThanEquals(string operand1, short operand2)
		{
			return !TIRBDLT.LessThan(operand1, operand2);
		}

		public static bool GreaterThanEquals(string operand1, string operand2)
		{
			// Nothing is checked before the call, so a null string gets whatever default TIRBDLT
			// gives it.
			return !TIRBDLT.LessThan(operand1, operand2);
		}
	}
}
