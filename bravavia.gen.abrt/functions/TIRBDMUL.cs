/*
 * Multiplies two operands drawn from decimal, double, int, short and numeric text, and returns a
 * decimal. Every overload that does not return early converts its arguments to decimal and ends in
 * the decimal/decimal overload. That overload multiplies and then rounds the product to 19
 * fractional digits. Doubles become decimals through DoubleAttr.ToString text and decimal.Parse,
 * ints and shorts through a widening cast, and strings through decimal.Parse. A null string makes
 * the call return zero at once.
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
	//REUSABLE  FUNCTION:Multiply .
	//</summary>
	public class TIRBDMUL {
		
		#region UserMethods
		public static decimal Multiply(decimal operand1, decimal operand2) {
			// decimal.Multiply throws OverflowException when the product leaves the decimal range.
			// The int and short overloads arrive here already widened to decimal, so 100000 times
			// 100000 gives 10000000000m instead of overflowing an int.
			decimal decimalNum = decimal.Multiply(operand1, operand2);
			// Keeps at most 19 digits after the point. A product of 0.0000000001m and
			// 0.0000000001m is 1E-20, so it comes back as 0. With no mode given, decimal.Round
			// sends exact halves to the even neighbour.
			decimalNum = decimal.Round(decimalNum, 19);
			return decimalNum;
		}
		
		public static decimal Multiply(decimal operand1, double operand2) {
			return Multiply(operand1,decimal.Parse(bravavia.gen.vwrt.types.DoubleAttr.ToString(operand2)));
		}
		
		public static decimal Multiply(decimal operand1, int operand2) {
			return Multiply(operand1, (decimal)operand2);
		}
		
		public static decimal Multiply(decimal operand1, short operand2) {
			return Multiply(operand1, (decimal)operand2);
		}
		
		public static decimal Multiply(decimal operand1, string operand2) {
			// A null string yields 0 without any parse. A non-null string that is not a number
			// still throws from decimal.Parse.
			if ((operand2 == null)) {
				return new decimal(0);
			} else {
				return Multiply(operand1, decimal.Parse(operand2));
			}
		}
		
		public static decimal Multiply(double operand1, decimal operand2) {
			return Multiply(decimal.Parse(bravavia.gen.vwrt.types.DoubleAttr.ToString(operand1)), operand2);
		}
		
		public static decimal Multiply(double operand1, double operand2) {
			return Multiply(decimal.Parse(bravavia.gen.vwrt.types.DoubleAttr.ToString(operand1)), decimal.Parse(bravavia.gen.vwrt.types.DoubleAttr.ToString(operand2)));
		}
		
		public static decimal Multiply(double operand1, int operand2) {
			return Multiply(decimal.Parse(bravavia.gen.vwrt.types.DoubleAttr.ToString(operand1)), operand2);
		}
		
		public static decimal Multiply(double operand1, short operand2) {
			return Multiply(decimal.Parse(bravavia.gen.vwrt.types.DoubleAttr.ToString(operand1)), operand2);
		}
		
		public static decimal Multiply(double operand1, string operand2) {
			if ((operand2 == null)) {
				return new decimal(0);
			} else {
				return Multiply(decimal.Parse(bravavia.gen.vwrt.types.DoubleAttr.ToString(operand1)), decimal.Parse(operand2));
			}
		}
		
		public static decimal Multiply(int operand1, decimal operand2) {
			return Multiply((decimal)operand1, operand2);
		}
		
		public static decimal Multiply(int operand1, double operand2) {
			// The double becomes a decimal from its DoubleAttr text, and then the int/decimal
			// overload widens the int. Multiply(3, 0.1) therefore multiplies 3m by the decimal
			// parsed from that text.
			return Multiply(operand1, decimal.Parse(bravavia.gen.vwrt.types.DoubleAttr.ToString(operand2)));
		}
		
		public static decimal Multiply(int operand1, int operand2) {
			return Multiply((decimal)operand1, (decimal)operand2);
		}
		
		public static decimal Multiply(int operand1, short operand2) {
			return Multiply((decimal)operand1, (decimal)operand2);
		}
		
		public static decimal Multiply(int operand1, string operand2) {
			if ((operand2 == null)) {
				return new decimal(0);
			} else {
				return Multiply(operand1, decimal.Parse(operand2));
			}
		}
		
		public static decimal Multiply(short operand1, decimal operand2) {
			return Multiply((decimal)operand1, operand2);
		}
		
		public static decimal Multiply(short operand1, double operand2) {
			return Multiply(operand1, decimal.Parse(bravavia.gen.vwrt.types.DoubleAttr.ToString(operand2)));
		}
		
		public static decimal Multiply(short operand1, int operand2) {
			return Multiply((decimal)operand1, (decimal)operand2);
		}
		
		public static decimal Multiply(short operand1, short operand2) {
			return Multiply((decimal)operand1, (decimal)operand2);
		}
		
		public static decimal Multiply(short operand1, string operand2) {
			if ((operand2 == null)) {
				return new decimal(0);
			} else {
				return Multiply(operand1, decimal.Parse(operand2));
			}
		}
		
		public static decimal Multiply(string operand1, decimal operand2) {
			if ((operand1 == null)) {
				return new decimal(0);
			} else {
				return Multiply(decimal.Parse(operand1), operand2);
			}
		}
		
		public static decimal Multiply(string operand1, double operand2) {
			if ((operand1 == null)) {
				return new decimal(0);
			} else {
				return Multiply(decimal.Parse(operand1),decimal.Parse(bravavia.gen.vwrt.types.DoubleAttr.ToString(operand2)));
			}
		}
		
		public static decimal Multiply(string operand1, int operand2) {
			if ((operand1 == null)) {
				return new decimal(0);
			} else {
				return Multiply(decimal.Parse(operand1), operand2);
			}
		}
		
		public static decimal Multiply(string operand1, short operand2) {
			if ((operand1 == null)) {
				return new decimal(0);
			} else {
				return Multiply(decimal.Parse(operand1), operand2);
			}
		}
		
		public static decimal Multiply(string operand1, string operand2) {
			if ((operand1 == null)) {
				// This second check runs only when the first string is non-null. If the first is
				// null, the second string is never parsed, so malformed text there raises no
				// error.
				return new decimal(0);
			} else if ((operand2 == null)) {
				return new decimal(0);
			} else {
				return Multiply(decimal.Parse(operand1), decimal.Parse(operand2));
			}
		}
		#endregion
		
	}
}
