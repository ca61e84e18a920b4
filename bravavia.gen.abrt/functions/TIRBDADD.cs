/*
 * Adds two numbers in any mix of decimal, double, int and short values or strings, and returns a
 * decimal. Every overload converts both operands to decimal and calls the decimal-decimal
 * overload, so the sum and the rounding happen in one place. Ints and shorts are cast exactly.
 * Doubles are turned into text by DoubleAttr.ToString and read back with decimal.Parse. Strings
 * are parsed directly, and a null string counts as zero.
 */
using bravavia.gen.vwrt.types;
namespace bravavia.gen.abrt.functions 
{
	public class TIRBDADD 
	{


		/// <summary>
		/// decimal.Add throws OverflowException when the sum passes the decimal range.
		/// decimal.Round then keeps at most 19 fractional digits, rounding halves to even. For
		/// example, 1 plus 0.00000000000000000001 (a one in the 20th place) rounds back to 1.
		/// </summary>
		public static decimal Add(decimal operand1, decimal operand2)
		{
			decimal k = decimal.Add(operand1, operand2);
			return decimal.Round(k, 19);
		}

		public static decimal Add(decimal operand1, double operand2)
		{
			// The decimal gets the digits of the DoubleAttr text rather than the exact binary
			// value of the double. decimal.Parse throws on any text it does not accept as a
			// number.
			return Add(operand1, decimal.Parse(DoubleAttr.ToString(operand2)));
		}

		public static decimal Add(decimal operand1, int operand2)
		{
			return Add(operand1, (decimal)operand2);
		}
		
		public static decimal Add(decimal operand1, short operand2)
		{
			return Add(operand1, (decimal)operand2);
		}

		public static decimal Add(decimal operand1, string operand2)
		{
			// A null string counts as zero. Empty or non-numeric text still makes decimal.Parse
			// throw FormatException, and the text is read with the current culture's separators.
			if(operand2 == null) {
				operand2 = "0.0";
			}
			return Add(operand1, decimal.Parse(operand2));
		}

		public static decimal Add(double operand1, decimal operand2)
		{
			return Add(decimal.Parse(DoubleAttr.ToString(operand1)), operand2);
		}

		public static decimal Add(double operand1, double operand2)
		{
			return Add(decimal.Parse(DoubleAttr.ToString(operand1)), decimal.Parse(DoubleAttr.ToString(operand2)));
		}

		public static decimal Add(double operand1, int operand2)
		{
			return Add(decimal.Parse(DoubleAttr.ToString(operand1)), (decimal)operand2);
		}
		
		public static decimal Add(double operand1, short operand2)
		{
			return Add(decimal.Parse(DoubleAttr.ToString(operand1)), (decimal)operand2);
		}

		public static decimal Add(double operand1, string operand2)
		{
			if(operand2 == null) {
				operand2 = "0.0";
			}
			return Add(decimal.Parse(DoubleAttr.ToString(operand1)), decimal.Parse(operand2));
		}

		public static decimal Add(int operand1, decimal operand2)
		{
			return Add((decimal)operand1, operand2);
		}

		public static decimal Add(int operand1, double operand2)
		{
			return Add((decimal)operand1, decimal.Parse(DoubleAttr.ToString(operand2)));
		}

		public static decimal Add(int operand1, int operand2)
		{
			return Add((decimal)operand1, (decimal)operand2);
		}
		
		public static decimal Add(int operand1, short operand2)
		{
			return Add((decimal)operand1, (decimal)operand2);
		}

		public static decimal Add(int operand1, string operand2)
		{
			if(operand2 == null) {
				operand2 = "0.0";
			}
			return Add((decimal)operand1, decimal.Parse(operand2));
		}
		
		public static decimal Add(short operand1, decimal operand2)
		{
			return Add((decimal)operand1, operand2);
		}

		public static decimal Add(short operand1, double operand2)
		{
			return Add((decimal)operand1, decimal.Parse(DoubleAttr.ToString(operand2)));
		}

		public static decimal Add(short operand1, int operand2)
		{
			return Add((decimal)operand1, (decimal)operand2);
		}
		
		public static decimal Add(short operand1, short operand2)
		{
			return Add((decimal)operand1, (decimal)operand2);
		}

		public static decimal Add(short operand1, string operand2)
		{
			if(operand2 == null) {
				operand2 = "0.0";
			}
			return Add((decimal)operand1, decimal.Parse(operand2));
		}

		public static decimal Add(string operand1, decimal operand2)
		{
			if(operand1 == null) {
				operand1 = "0.0";
			}
			return Add(decimal.Parse(operand1), operand2);
		}

		public static decimal Add(string operand1, double operand2)
		{
			if(operand1 == null) {
				operand1 = "0.0";
			}
			return Add(decimal.Parse(operand1), decimal.Parse(DoubleAttr.ToString(operand2)));
		}

		public static decimal Add(string operand1, int operand2)
		{
			if(operand1 == null) {
				operand1 = "0.0";
			}
			return Add(decimal.Parse(operand1), (decimal)operand2);
		}
		
		public static decimal Add(string operand1, short operand2)
		{
			if(operand1 == null) {
				operand1 = "0.0";
			}
			return Add(decimal.Parse(operand1), (decimal)operand2);
		}

		public static decimal Add(string operand1, string operand2)
		{
			if(operand1 == null) {
				operand1 = "0.0";
			}
			if(operand2 == null) {
				operand2 = "0.0";
			}
			// Each operand defaults to zero on its own, so Add(null, "2.5") gives 2.5 and
			// Add(null, null) gives 0.0.
			return Add(decimal.Parse(operand1), decimal.Parse(operand2));
		}
	}
}
