/*
 * Answers whether the first operand is less than the second, for every pairing of decimal, double,
 * int, short and numeric text. Each overload converts its arguments toward one of four same-type
 * overloads: decimal, double, int or short pairs. Only those four call CompareExit.CompareTo, and
 * a negative result means true. A double paired with a decimal or with text is formatted with
 * DoubleAttr.ToString and read back with decimal.Parse. Text is parsed with decimal.Parse under
 * the current culture, and any exception from malformed or out-of-range text reaches the caller.
 */
#pragma warning disable 1591

namespace bravavia.gen.abrt.functions {
	using System;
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
	//REUSABLE  FUNCTION:Less Than .
	//</summary>
	public class TIRBDLT {
		
		#region UserMethods
		public static bool LessThan(decimal operand1, decimal operand2) {
			return (bravavia.gen.exits.common.CompareExit.CompareTo(operand1,operand2) < 0);
		}
		
		public static bool LessThan(decimal operand1, double operand2) {
			// The double is not cast here. It passes through its DoubleAttr text form and
			// decimal.Parse, so the decimal compared is whatever digits that text holds.
			return LessThan(operand1,decimal.Parse(bravavia.gen.vwrt.types.DoubleAttr.ToString(operand2)));
		}
		
		public static bool LessThan(decimal operand1, int operand2) {
			return LessThan(operand1,(decimal)operand2);
		}
		
		public static bool LessThan(decimal operand1, short operand2) {
			return LessThan(operand1,(decimal)operand2);
		}
		
		public static bool LessThan(decimal operand1, string operand2) {
			// A null string compares as zero, so LessThan(-1m, (string)null) asks CompareTo about
			// -1m against 0m.
			if ((operand2 == null)) {
				operand2 = "0";
			}
			return LessThan(operand1,decimal.Parse(operand2));
		}
		
		public static bool LessThan(double operand1, decimal operand2) {
			return LessThan(decimal.Parse(bravavia.gen.vwrt.types.DoubleAttr.ToString(operand1)),operand2);
		}
		
		public static bool LessThan(double operand1, double operand2) {
			// The double/int and double/short pairs also end here after a widening cast, so they
			// are compared as doubles, not decimals.
			return (bravavia.gen.exits.common.CompareExit.CompareTo(operand1,operand2) < 0);
		}
		
		public static bool LessThan(double operand1, int operand2) {
			return LessThan(operand1,(double)operand2);
		}
		
		public static bool LessThan(double operand1, short operand2) {
			return LessThan(operand1,(double)operand2);
		}
		
		public static bool LessThan(double operand1, string operand2) {
			if ((operand2 == null)) {
				operand2 = "0";
			}
			// Unlike the double/int path, double against text is compared as decimals. The double
			// goes through its DoubleAttr text and the string through decimal.Parse.
			return LessThan(decimal.Parse(bravavia.gen.vwrt.types.DoubleAttr.ToString(operand1)),decimal.Parse(operand2));
		}
		
		public static bool LessThan(int operand1, decimal operand2) {
			return LessThan((decimal)operand1,operand2);
		}
		
		public static bool LessThan(int operand1, double operand2) {
			return LessThan((double)operand1,operand2);
		}
		
		public static bool LessThan(int operand1, int operand2) {
			return (bravavia.gen.exits.common.CompareExit.CompareTo(operand1,operand2) < 0);
		}
		
		public static bool LessThan(int operand1, short operand2) {
			return LessThan(operand1,(int)operand2);
		}
		
		public static bool LessThan(int operand1, string operand2) {
			if ((operand2 == null)) {
				operand2 = "0";
			}
			// The parsed text keeps its fraction, and the int is then widened to decimal.
			// LessThan(2, "2.5") therefore compares 2m with 2.5m.
			return LessThan(operand1,decimal.Parse(operand2));
		}
		
		public static bool LessThan(short operand1, decimal operand2) {
			return LessThan((decimal)operand1,operand2);
		}
		
		public static bool LessThan(short operand1, double operand2) {
			return LessThan((double)operand1,operand2);
		}
		
		public static bool LessThan(short operand1, int operand2) {
			return LessThan((int)operand1,operand2);
		}
		
		public static bool LessThan(short operand1, short operand2) {
			return (bravavia.gen.exits.common.CompareExit.CompareTo(operand1,operand2) < 0);
		}
		
		public static bool LessThan(short operand1, string operand2) {
			if ((operand2 == null)) {
				operand2 = "0";
			}
			return LessThan(operand1,decimal.Parse(operand2));
		}
		
		public static bool LessThan(string operand1, decimal operand2) {
			if ((operand1 == null)) {
				operand1 = "0";
			}
			return LessThan(decimal.Parse(operand1),operand2);
		}
		
		public static bool LessThan(string operand1, double operand2) {
			if ((operand1 == null)) {
				operand1 = "0";
			}
			return LessThan(decimal.Parse(operand1),decimal.Parse(bravavia.gen.vwrt.types.DoubleAttr.ToString(operand2)));
		}
		
		public static bool LessThan(string operand1, int operand2) {
			if ((operand1 == null)) {
				operand1 = "0";
			}
			// For "2.5" against 3, the decimal/int overload receives 2.5m and 3 and widens 3 to
			// 3m. CompareTo(2.5m, 3m) then decides the answer by its sign.
			return LessThan(decimal.Parse(operand1),operand2);
		}
		
		public static bool LessThan(string operand1, short operand2) {
			if ((operand1 == null)) {
				operand1 = "0";
			}
			return LessThan(decimal.Parse(operand1),operand2);
		}
		
		public static bool LessThan(string operand1, string operand2) {
			if ((operand1 == null)) {
				operand1 = "0";
			}
			if ((operand2 == null)) {
				operand2 = "0";
			}
			// Both sides are null-checked separately before either is parsed. A null on one side
			// does not stop malformed text on the other side from throwing in decimal.Parse.
			return LessThan(decimal.Parse(operand1),decimal.Parse(operand2));
		}
		#endregion
		
	}
}
