/*
 * Tests whether operand1 is greater than operand2 for any mix of decimal, double, int and short
 * values or strings. Each overload reduces to one of four same-type overloads, which report true
 * when CompareExit.CompareTo returns a positive value. Decimal with anything but a double-double
 * pair goes through decimal, and a double is brought in via its DoubleAttr text. Double with int,
 * short or double compares as double. Int with short compares as int. A null string counts as "0".
 */
using System;
using bravavia.gen.exits.common;
using bravavia.gen.vwrt.types;
namespace bravavia.gen.abrt.functions 
{


	public class TIRBDGT 
	{


		public static bool GreaterThan(decimal operand1, decimal operand2)
		{
			return CompareExit.CompareTo(operand1, operand2) > 0;
		}

		public static bool GreaterThan(decimal operand1, double operand2)
		{
			// The double is turned into the decimal written in its DoubleAttr text, so the
			// comparison uses those digits rather than the binary value.
			return GreaterThan(operand1, decimal.Parse(DoubleAttr.ToString(operand2)));
		}

		public static bool GreaterThan(decimal operand1, int operand2)
		{
			return GreaterThan(operand1, (decimal)operand2);
		}
		
		public static bool GreaterThan(decimal operand1, short operand2)
		{
			return GreaterThan(operand1, (decimal)operand2);
		}

		public static bool GreaterThan(decimal operand1, string operand2)
		{
			if(operand2 == null) {
				operand2 = "0";
			}
			return GreaterThan(operand1, decimal.Parse(operand2));
		}

		public static bool GreaterThan(double operand1, decimal operand2)
		{
			return GreaterThan(decimal.Parse(DoubleAttr.ToString(operand1)), operand2);
		}

		public static bool GreaterThan(double operand1, double operand2)
		{
			// Every pair of a double with a double, int or short, in either order, ends here as a
			// double comparison.
			return CompareExit.CompareTo(operand1, operand2) > 0;
		}

		public static bool GreaterThan(double operand1, int operand2)
		{
			return GreaterThan(operand1, (double)operand2);
		}
		
		public static bool GreaterThan(double operand1, short operand2)
		{
			return GreaterThan(operand1, (double)operand2);
		}

		public static bool GreaterThan(double operand1, string operand2)
		{
			if(operand2 == null) {
				operand2 = "0";
			}
			// Here a double against a string goes through decimal, so the string is read by
			// decimal.Parse. The Equals counterpart reads it with Double.Parse instead.
			return GreaterThan(decimal.Parse(DoubleAttr.ToString(operand1)), decimal.Parse(operand2));
		}

		public static bool GreaterThan(int operand1, decimal operand2)
		{
			return GreaterThan((decimal)operand1, operand2);
		}

		public static bool GreaterThan(int operand1, double operand2)
		{
			return GreaterThan((double)operand1, operand2);
		}

		public static bool GreaterThan(int operand1, int operand2)
		{
			return CompareExit.CompareTo(operand1, operand2) > 0;
		}
		
		public static bool GreaterThan(int operand1, short operand2)
		{
			// Widening a short to int is exact, so int-short pairs use the int comparison, whereas
			// TIRBDEQ compares them as decimals.
			return GreaterThan(operand1, (int)operand2);
		}

		public static bool GreaterThan(int operand1, string operand2)
		{
			if(operand2 == null) {
				operand2 = "0";
			}
			return GreaterThan((decimal)operand1, decimal.Parse(operand2));
		}
		
		public static bool GreaterThan(short operand1, decimal operand2)
		{
			return GreaterThan((decimal)operand1, operand2);
		}

		public static bool GreaterThan(short operand1, double operand2)
		{
			return GreaterThan((double)operand1, operand2);
		}

		public static bool GreaterThan(short operand1, int operand2)
		{
			return GreaterThan((int)operand1, operand2);
		}
		
		public static bool GreaterThan(short operand1, short operand2)
		{
			return CompareExit.CompareTo(operand1, operand2) > 0;
		}

		public static bool GreaterThan(short operand1, string operand2)
		{
			if(operand2 == null) {
				operand2 = "0";
			}
			return GreaterThan((decimal)operand1, decimal.Parse(operand2));
		}

		public static bool GreaterThan(string operand1, decimal operand2)
		{
			if(operand1 == null) {
				operand1 = "0";
			}
			return GreaterThan(decimal.Parse(operand1), operand2);
		}

		public static bool GreaterThan(string operand1, double operand2)
		{
			if(operand1 == null) {
				operand1 = "0";
			}
			// A string against a double is compared as decimal on both sides, matching the
			// double-string overload above.
			return GreaterThan(decimal.Parse(operand1), decimal.Parse(DoubleAttr.ToString(operand2)));
		}

		public static bool GreaterThan(string operand1, int operand2)
		{
			if(operand1 == null) {
				operand1 = "0";
			}
			return GreaterThan(decimal.Parse(operand1), (decimal)operand2);
		}
		
		public static bool GreaterThan(string operand1, short operand2)
		{
			if(operand1 == null) {
				operand1 = "0";
			}
			return GreaterThan(decimal.Parse(operand1), (decimal)operand2);
		}

		public static bool GreaterThan(string operand1, string operand2)
		{
			if(operand1 == null) {
				operand1 = "0";
			}
			if(operand2 == null) {
				operand2 = "0";
			}
			// Null strings on either side become "0", so GreaterThan(null, "-1") compares 0 with
			// -1.
			return GreaterThan(decimal.Parse(operand1), decimal.Parse(operand2));
		}
	}
}
