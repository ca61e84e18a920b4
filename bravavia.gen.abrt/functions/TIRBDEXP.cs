using System;
using bravavia.gen.vwrt.types;
namespace bravavia.gen.abrt.functions 
{


	public class TIRBDEXP 
	{


		public static decimal Exp(decimal operand1, decimal operand2)
		{
			return Exp(Convert.ToDouble(operand1), Convert.ToDouble(operand2));
		}

		public static decimal Exp(decimal operand1, double operand2)
		{
			return Exp(Convert.ToDouble(operand1), operand2);
		}

		public static decimal Exp(decimal operand1, int operand2)
		{
			return Exp(Convert.ToDouble(operand1), (double)operand2);
		}
		
		public static decimal Exp(decimal operand1, short operand2)
		{
			return Exp(Convert.ToDouble(operand1), (double)operand2);
		}

		public static decimal Exp(decimal operand1, string operand2)
		{
			if(operand2 == null) {
				operand2 = "0.0";
			}
			return Exp(Convert.ToDouble(operand1), Convert.ToDouble(operand2));
		}

		public static decimal Exp(double operand1, decimal operand2)
		{
			return Exp(operand1, Convert.ToDouble(operand2));
		}

		public static decimal Exp(double operand1, double operand2)
		{
			// Math.Pow returns NaN for a negative base with a fractional exponent, such as -8 to
			// the power 1/3. Results beyond the decimal range cannot come through decimal.Parse
			// even when double holds them, for example 10 to the power 30.
			double k = Math.Pow(operand1, operand2);
			return decimal.Parse(DoubleAttr.ToString(k));
		}

		public static decimal Exp(double operand1, int operand2)
		{
			return Exp(operand1, (double)operand2);
		}
		
		public static decimal Exp(double operand1, short operand2)
		{
			return Exp(operand1, (double)operand2);
		}

		public static decimal Exp(double operand1, string operand2)
		{
			if(operand2 == null) {
				operand2 = "0.0";
			}
			return Exp(operand1, Convert.ToDouble(operand2));
		}

		public static decimal Exp(int operand1, decimal operand2)
		{
			return Exp((double)operand1, Convert.ToDouble(operand2));
		}

		public static decimal Exp(int operand1, double operand2)
		{
			return Exp((double)operand1, operand2);
		}

		public static decimal Exp(int operand1, int operand2)
		{
			return Exp((double)operand1, (double)operand2);
		}
		
		public static decimal Exp(int operand1, short operand2)
		{
			return Exp((double)operand1, (double)operand2);
		}

		public static decimal Exp(int operand1, string operand2)
		{
			if(operand2 == null) {
				operand2 = "0.0";
			}
			return Exp((double)operand1, Convert.ToDouble(operand2));
		}
		
		public static decimal Exp(short operand1, decimal operand2)
		{
			return Exp((double)operand1, Convert.ToDouble(operand2));
		}

		public static decimal Exp(short operand1, double operand2)
		{
			return Exp((double)operand1, Convert.ToDouble(operand2));
		}

		public static decimal Exp(short operand1, int operand2)
		{
			return Exp((double)operand1, (double)operand2);
		}
		
		public static decimal Exp(short operand1, short operand2)
		{
			return Exp((double)operand1, (double)operand2);
		}

		public static decimal Exp(short operand1, string operand2)
		{
			if(operand2 == null) {
				operand2 = "0.0";
			}
			return Exp((double)operand1, Convert.ToDouble(operand2));
		}

		public static decimal Exp(string operand1, decimal operand2)
		{
			if(operand1 == null) {
				// A null base becomes 0.0, so a positive exponent gives 0 and an exponent of 0
				// gives 1.
				operand1 = "0.0";
			}
			return Exp(Convert.ToDouble(operand1), Convert.ToDouble(operand2));
		}

		public static decimal Exp(string operand1, double operand2)
		{
			if(operand1 == null) {
				operand1 = "0.0";
			}
			return Exp(Convert.ToDouble(operand1), operand2);
		}

		public static decimal Exp(string operand1, int operand2)
		{
			if(operand1 == null) {
				operand1 = "0.0";
			}
			return Exp(Convert.ToDouble(operand1), (double)operand2);
		}
		
		public static decimal Exp(string operand1, short operand2)
		{
			if(operand1 == null) {
				operand1 = "0.0";
			}
			return Exp(Convert.ToDouble(operand1), (double)operand2);
		}

		public static decimal Exp(string operand1, string operand2)
		{
			if(operand1 == null) {
				operand1 = "0.0";
			}
			if(operand2 == null) {
				operand2 = "0.0";
			}
			return Exp(Convert.ToDouble(operand1), Convert.ToDouble(operand2));
		}
	}
}
