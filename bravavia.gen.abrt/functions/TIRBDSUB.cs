/*
 * Subtracts the second operand from the first across every pairing of decimal, double, int, short
 * and numeric text, and returns a decimal. Each overload converts its arguments to decimal and
 * ends in the decimal/decimal overload, which subtracts and rounds the difference to 19 fractional
 * digits. Doubles become decimals through DoubleAttr.ToString text and decimal.Parse, and ints and
 * shorts through a widening cast. A null string is read as "0.0" before parsing, so it acts as
 * zero and the call does not end early.
 */
#pragma warning disable 1591

namespace bravavia.gen.abrt.functions {
	using System.Xml.Serialization;
	using bravavia.gen.vwrt;
	using bravavia.gen.abrt;
	using bravavia.gen.csu;
	using bravavia.gen.vwrt.eb.management;
	using bravavia.gen.vwrt.exe;
	using bravavia.gen.vwrt.@event;
	using bravavia.gen.vwrt.execmod;
	using bravavia.gen.vwrt.services;
	using bravavia.gen.vwrt.types;
	using bravavia.gen.vwrt.view.runtime;
	
	//<summary>
	//REUSABLE  FUNCTION:Subtract .
	//</summary>
	public class TIRBDSUB {
		
		#region UserMethods
		public static decimal Subtract(decimal operand1, decimal operand2) {
			// decimal.Subtract throws OverflowException when the difference leaves the decimal
			// range. For example, decimal.MinValue minus decimal.MaxValue throws.
			decimal decimalNum = decimal.Subtract(operand1, operand2);
			// Keeps at most 19 fractional digits. 1m minus 0.00000000000000000001m is exactly
			// twenty nines after the point, and rounding at the 19th place turns it into 1.
			decimalNum = decimal.Round(decimalNum, 19);
			return decimalNum;
		}
		
		public static decimal Subtract(decimal operand1, double operand2) {
			return Subtract(operand1,decimal.Parse(bravavia.gen.vwrt.types.DoubleAttr.ToString(operand2)));
		}
		
		public static decimal Subtract(decimal operand1, int operand2) {
			return Subtract(operand1, (decimal)operand2);
		}
		
		public static decimal Subtract(decimal operand1, short operand2) {
			return Subtract(operand1, (decimal)operand2);
		}
		
		public static decimal Subtract(decimal operand1, string operand2) {
			if ((operand2 == null)) {
				// A null string becomes "0.0", so Subtract(5m, (string)null) returns 5. In
				// TIRBDMUL, by contrast, a null string returns zero without any arithmetic.
				operand2 = "0.0";
			}
			return Subtract(operand1, decimal.Parse(operand2));
		}
		
		public static decimal Subtract(double operand1, decimal operand2) {
			return Subtract(decimal.Parse(bravavia.gen.vwrt.types.DoubleAttr.ToString(operand1)), operand2);
		}
		
		public static decimal Subtract(double operand1, double operand2) {
			return Subtract(decimal.Parse(bravavia.gen.vwrt.types.DoubleAttr.ToString(operand1)), decimal.Parse(bravavia.gen.vwrt.types.DoubleAttr.ToString(operand2)));
		}
		
		public static decimal Subtract(double operand1, int operand2) {
			return Subtract(decimal.Parse(bravavia.gen.vwrt.types.DoubleAttr.ToString(operand1)), operand2);
		}
		
		public static decimal Subtract(double operand1, short operand2) {
			return Subtract(decimal.Parse(bravavia.gen.vwrt.types.DoubleAttr.ToString(operand1)), operand2);
		}
		
		public static decimal Subtract(double operand1, string operand2) {
			if ((operand2 == null)) {
				operand2 = "0.0";
			}
			// The double goes through its DoubleAttr text form and decimal.Parse, not a cast. The
			// decimal used is therefore whatever digits that text holds.
			return Subtract(decimal.Parse(bravavia.gen.vwrt.types.DoubleAttr.ToString(operand1)), decimal.Parse(operand2));
		}
		
		public static decimal Subtract(int operand1, decimal operand2) {
			return Subtract((decimal)operand1, operand2);
		}
		
		public static decimal Subtract(int operand1, double operand2) {
			return Subtract(operand1, decimal.Parse(bravavia.gen.vwrt.types.DoubleAttr.ToString(operand2)));
		}
		
		public static decimal Subtract(int operand1, int operand2) {
			return Subtract((decimal)operand1, (decimal)operand2);
		}
		
		public static decimal Subtract(int operand1, short operand2) {
			return Subtract((decimal)operand1, (decimal)operand2);
		}
		
		public static decimal Subtract(int operand1, string operand2) {
			if ((operand2 == null)) {
				operand2 = "0.0";
			}
			return Subtract(operand1, decimal.Parse(operand2));
		}
		
		public static decimal Subtract(short operand1, decimal operand2) {
			return Subtract((decimal)operand1, operand2);
		}
		
		public static decimal Subtract(short operand1, double operand2) {
			return Subtract(operand1, decimal.Parse(bravavia.gen.vwrt.types.DoubleAttr.ToString(operand2)));
		}
		
		public static decimal Subtract(short operand1, int operand2) {
			return Subtract((decimal)operand1, (decimal)operand2);
		}
		
		public static decimal Subtract(short operand1, short operand2) {
			return Subtract((decimal)operand1, (decimal)operand2);
		}
		
		public static decimal Subtract(short operand1, string operand2) {
			if ((operand2 == null)) {
				operand2 = "0.0";
			}
			return Subtract(operand1, decimal.Parse(operand2));
		}
		
		public static decimal Subtract(string operand1, decimal operand2) {
			if ((operand1 == null)) {
				// With a null first operand, the result is the negated second operand.
				// Subtract((string)null, 4m) computes 0.0m minus 4m and returns -4.
				operand1 = "0.0";
			}
			return Subtract(decimal.Parse(operand1), operand2);
		}
		
		public static decimal Subtract(string operand1, double operand2) {
			if ((operand1 == null)) {
				operand1 = "0.0";
			}
			return Subtract(decimal.Parse(operand1), decimal.Parse(bravavia.gen.vwrt.types.DoubleAttr.ToString(operand2)));
		}
		
		public static decimal Subtract(string operand1, int operand2) {
			if ((operand1 == null)) {
				operand1 = "0.0";
			}
			return Subtract(decimal.Parse(operand1), operand2);
		}
		
		public static decimal Subtract(string operand1, short operand2) {
			if ((operand1 == null)) {
				operand1 = "0.0";
			}
			return Subtract(decimal.Parse(operand1), operand2);
		}
		
		public static decimal Subtract(string operand1, string operand2) {
			if ((operand1 == null)) {
				operand1 = "0.0";
			}
			// Both sides are defaulted separately before either is parsed. A null on one side
			// never stops malformed text on the other side from throwing in decimal.Parse.
			if ((operand2 == null)) {
				operand2 = "0.0";
			}
			return Subtract(decimal.Parse(operand1), decimal.Parse(operand2));
		}
		#endregion
		
	}
}
