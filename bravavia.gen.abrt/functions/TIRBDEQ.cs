/*
 * Tests two numbers in any mix of decimal, double, int and short values or strings for equality.
 * Each overload reduces to one of four same-type overloads, which call CompareExit.CompareTo and
 * report true when it returns zero. The common type depends on the pair. Decimal with double goes
 * through decimal via DoubleAttr text. Double with int, short or string compares as double. Int or
 * short with each other or with a string compares as decimal. Only two ints or two shorts compare
 * as their own type. A null string counts as "0".
 */
using System;
using bravavia.gen.exits.common;
using bravavia.gen.vwrt.types;
namespace bravavia.gen.abrt.functions 
{


	public class TIRBDEQ 
	{


		public static bool Equals(decimal operand1, decimal operand2)
		{
			return CompareExit.CompareTo(operand1, operand2) == 0;
		}

		public static bool Equals(decimal operand1, double operand2)
		{
			// Going through text means the double is compared using the digits DoubleAttr writes,
			// not its exact binary value.
			return Equals(operand1, decimal.Parse(DoubleAttr.ToString(operand2)));
		}

		public static bool Equals(decimal operand1, int operand2)
		{
			return Equals(operand1, (decimal)operand2);
		}
		
		public static bool Equals(decimal operand1, short operand2)
		{
			return Equals(operand1, (decimal)operand2);
		}

		public static bool Equals(decimal operand1, string operand2)
		{
			if(operand2 == null) {
				operand2 = "0";
			}
			return Equals(operand1, decimal.Parse(operand2));
		}

		public static bool Equals(double operand1, decimal operand2)
		{
			return Equals(decimal.Parse(DoubleAttr.ToString(operand1)), operand2);
		}

		public static bool Equals(double operand1, double operand2)
		{
			// Both double-typed paths end here, so int, short and string operands paired with a
			// double are compared as doubles.
			return CompareExit.CompareTo(operand1, operand2) == 0;
		}

		public static bool Equals(double operand1, int operand2)
		{
			return Equals(operand1, (double)operand2);
		}
		
		public static bool Equals(double operand1, short operand2)
		{
			return Equals(operand1, (double)operand2);
		}

		public static bool Equals(double operand1, string operand2)
		{
			if(operand2 == null) {
				operand2 = "0";
			}
			// This pair parses the string with Double.Parse, unlike the decimal.Parse used with
			// int, short and decimal partners. Non-numeric text throws FormatException in both
			// cases.
			return Equals(operand1, Double.Parse(operand2));
		}

		public static bool Equals(int operand1, decimal operand2)
		{
			return Equals((decimal)operand1, operand2);
		}

		public static bool Equals(int operand1, double operand2)
		{
			return Equals((double)operand1, operand2);
		}

		public static bool Equals(int operand1, int operand2)
		{
			return CompareExit.CompareTo(operand1, operand2) == 0;
		}
		
		public static bool Equals(int operand1, short operand2)
		{
			// An int and a short are compared as decimals, not through the int-int overload. Both
			// casts are exact.
			return Equals((decimal)operand1, (decimal)operand2);
		}

		public static bool Equals(int operand1, string operand2)
		{
			if(operand2 == null) {
				operand2 = "0";
			}
			return Equals((decimal)operand1, decimal.Parse(operand2));
		}
		
		public static bool Equals(short operand1, decimal operand2)
		{
			return Equals((decimal)operand1, operand2);
		}

		public static bool Equals(short operand1, double operand2)
		{
			return Equals((double)operand1, operand2);
		}

		public static bool Equals(short operand1, int operand2)
		{
			return Equals((decimal)operand1, (decimal)operand2);
		}
		
		public static bool Equals(short operand1, short operand2)
		{
			return CompareExit.CompareTo(operand1, operand2) == 0;
		}

		public static bool Equals(short operand1, string operand2)
		{
			if(operand2 == null) {
				operand2 = "0";
			}
			return Equals((decimal)operand1, decimal.Parse(operand2));
		}

		public static bool Equals(string operand1, decimal operand2)
		{
			if(operand1 == null) {
				operand1 = "0";
			}
			return Equals(decimal.Parse(operand1), operand2);
		}

		public static bool Equals(string operand1, double operand2)
		{
			if(operand1 == null) {
				operand1 = "0";
			}
			// The string becomes a double here, so "0.1" compared with the double 0.1 goes through
			// the double overload.
			return Equals(Double.Parse(operand1), operand2);
		}

		public static bool Equals(string operand1, int operand2)
		{
			if(operand1 == null) {
				operand1 = "0";
			}
			return Equals(decimal.Parse(operand1), (decimal)operand2);
		}
		
		public static bool Equals(string operand1, short operand2)
		{
			if(operand1 == null) {
				operand1 = "0";
			}
			return Equals(decimal.Parse(operand1), (decimal)operand2);
		}

		public static bool Equals(string operand1, string operand2)
		{
			if(operand1 == null) {
				operand1 = "0";
			}
			if(operand2 == null) {
				operand2 = "0";
			}
			// Both strings are parsed as decimal. A null on either side stands for "0", so
			// Equals(null, "0") compares 0 with 0.
			return Equals(decimal.Parse(operand1), decimal.Parse(operand2));
		}
	}
}
