/*
 * Divides operand1 by operand2 for any mix of decimal, double, int and short values or strings,
 * and returns a decimal. Every overload converts both operands to decimal and calls the
 * decimal-decimal overload, which holds the division and the rounding. Ints and shorts are cast.
 * Doubles go through DoubleAttr.ToString and decimal.Parse. Strings are parsed with decimal.Parse
 * after a null string is replaced by zero.
 */
using bravavia.gen.vwrt.types;
namespace bravavia.gen.abrt.functions 
{
	public class TIRBDDIV 
	{


		/// <summary>
		/// decimal.Divide throws DivideByZeroException for a zero divisor and OverflowException
		/// past the decimal range. The quotient is then rounded to 19 fractional digits, halves to
		/// even. For example, 1 / 3 comes back from decimal.Divide as
		/// 0.3333333333333333333333333333 and is returned as 0.3333333333333333333.
		/// </summary>
		public static decimal Divide(decimal operand1, decimal operand2)
		{
			decimal k = decimal.Divide(operand1, operand2);
			return decimal.Round(k, 19);
		}

		public static decimal Divide(decimal operand1, double operand2)
		{
			// The double divisor becomes the decimal written in its DoubleAttr text, so a double 0
			// ends in DivideByZeroException just like a decimal 0.
			return Divide(operand1, decimal.Parse(DoubleAttr.ToString(operand2)));
		}

		public static decimal Divide(decimal operand1, int operand2)
		{
			return Divide(operand1, (decimal)operand2);
		}
		
		public static decimal Divide(decimal operand1, short operand2)
		{
			return Divide(operand1, (decimal)operand2);
		}

		public static decimal Divide(decimal operand1, string operand2)
		{
			// A null divisor string becomes zero, so this call then throws DivideByZeroException
			// from the decimal-decimal overload.
			if(operand2 == null) {
				operand2 = "0.0";
			}
			return Divide(operand1, decimal.Parse(operand2));
		}

		public static decimal Divide(double operand1, decimal operand2)
		{
			return Divide(decimal.Parse(DoubleAttr.ToString(operand1)), operand2);
		}

		public static decimal Divide(double operand1, double operand2)
		{
			return Divide(decimal.Parse(DoubleAttr.ToString(operand1)), decimal.Parse(DoubleAttr.ToString(operand2)));
		}

		public static decimal Divide(double operand1, int operand2)
		{
			return Divide(decimal.Parse(DoubleAttr.ToString(operand1)), (decimal)operand2);
		}
		
		public static decimal Divide(double operand1, short operand2)
		{
			return Divide(decimal.Parse(DoubleAttr.ToString(operand1)), (decimal)operand2);
		}

		public static decimal Divide(double operand1, string operand2)
		{
			if(operand2 == null) {
				operand2 = "0.0";
			}
			return Divide(decimal.Parse(DoubleAttr.ToString(operand1)), decimal.Parse(operand2));
		}

		public static decimal Divide(int operand1, decimal operand2)
		{
			return Divide((decimal)operand1, operand2);
		}

		public static decimal Divide(int operand1, double operand2)
		{
			return Divide((decimal)operand1, decimal.Parse(DoubleAttr.ToString(operand2)));
		}

		public static decimal Divide(int operand1, int operand2)
		{
			return Divide((decimal)operand1, (decimal)operand2);
		}
		
		public static decimal Divide(int operand1, short operand2)
		{
			return Divide((decimal)operand1, (decimal)operand2);
		}

		public static decimal Divide(int operand1, string operand2)
		{
			if(operand2 == null) {
				operand2 = "0.0";
			}
			return Divide((decimal)operand1, decimal.Parse(operand2));
		}
		
		public static decimal Divide(short operand1, decimal operand2)
		{
			return Divide((decimal)operand1, operand2);
		}

		public static decimal Divide(short operand1, double operand2)
		{
			return Divide((decimal)operand1, decimal.Parse(DoubleAttr.ToString(operand2)));
		}

		public static decimal Divide(short operand1, int operand2)
		{
			return Divide((decimal)operand1, (decimal)operand2);
		}
		
		public static decimal Divide(short operand1, short operand2)
		{
			return Divide((decimal)operand1, (decimal)operand2);
		}

		public static decimal Divide(short operand1, string operand2)
		{
			if(operand2 == null) {
				operand2 = "0.0";
			}
			return Divide((decimal)operand1, decimal.Parse(operand2));
		}

		public static decimal Divide(string operand1, decimal operand2)
		{
			// A null dividend string counts as zero, which gives a zero quotient for any non-zero
			// divisor.
			if(operand1 == null) {
				operand1 = "0.0";
			}
			return Divide(decimal.Parse(operand1), operand2);
		}

		public static decimal Divide(string operand1, double operand2)
		{
			if(operand1 == null) {
				operand1 = "0.0";
			}
			return Divide(decimal.Parse(operand1), decimal.Parse(DoubleAttr.ToString(operand2)));
		}

		public static decimal Divide(string operand1, int operand2)
		{
			if(operand1 == null) {
				operand1 = "0.0";
			}
			return Divide(decimal.Parse(operand1), (decimal)operand2);
		}
		
		public static decimal Divide(string operand1, short operand2)
		{
			if(operand1 == null) {
				operand1 = "0.0";
			}
			return Divide(decimal.Parse(operand1), (decimal)operand2);
		}

		public static decimal Divide(string operand1, string operand2)
		{
			if(operand1 == null) {
				operand1 = "0.0";
			}
			if(operand2 == null) {
				operand2 = "0.0";
			}
			// If both strings are null, both become "0.0", and the zero divisor throws
			// DivideByZeroException.
			return Divide(decimal.Parse(operand1), decimal.Parse(operand2));
		}
	}
}
