/*
 * Answers whether the first operand is less than or equal to the second by inverting
 * TIRBDGT.GreaterThan for the same pair of arguments. Each of the twenty-five overloads passes its
 * arguments through unchanged. The conversion of doubles and text, the treatment of null strings
 * and any parsing exception all come from the matching TIRBDGT overload. The result is true
 * exactly when that call returns false.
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
	//REUSABLE  FUNCTION:Less Than Equals .
	//</summary>
	public class TIRBDLTE {
		
		#region UserMethods
		public static bool LessThanEquals(decimal operand1, decimal operand2) {
			// One greater-than call does all the work: if GreaterThan(2m, 2m) is false, this
			// returns true for the equal pair.
			return (!(TIRBDGT.GreaterThan(operand1,operand2)));
		}
		
		public static bool LessThanEquals(decimal operand1, double operand2) {
			return (!(TIRBDGT.GreaterThan(operand1,operand2)));
		}
		
		public static bool LessThanEquals(decimal operand1, int operand2) {
			return (!(TIRBDGT.GreaterThan(operand1,operand2)));
		}
		
		public static bool LessThanEquals(decimal operand1, short operand2) {
			return (!(TIRBDGT.GreaterThan(operand1,operand2)));
		}
		
		public static bool LessThanEquals(decimal operand1, string operand2) {
			// There is no null check here. A null string goes straight to TIRBDGT.GreaterThan, and
			// that overload's handling of null decides the answer.
			return (!(TIRBDGT.GreaterThan(operand1,operand2)));
		}
		
		public static bool LessThanEquals(double operand1, decimal operand2) {
			return (!(TIRBDGT.GreaterThan(operand1,operand2)));
		}
		
		public static bool LessThanEquals(double operand1, double operand2) {
			// For doubles, any pair that TIRBDGT's double comparison does not call greater, for
			// whatever reason, is reported here as less or equal.
			return (!(TIRBDGT.GreaterThan(operand1,operand2)));
		}
		
		public static bool LessThanEquals(double operand1, int operand2) {
			return (!(TIRBDGT.GreaterThan(operand1,operand2)));
		}
		
		public static bool LessThanEquals(double operand1, short operand2) {
			return (!(TIRBDGT.GreaterThan(operand1,operand2)));
		}
		
		public static bool LessThanEquals(double operand1, string operand2) {
			return (!(TIRBDGT.GreaterThan(operand1,operand2)));
		}
		
		public static bool LessThanEquals(int operand1, decimal operand2) {
			return (!(TIRBDGT.GreaterThan(operand1,operand2)));
		}
		
		public static bool LessThanEquals(int operand1, double operand2) {
			return (!(TIRBDGT.GreaterThan(operand1,operand2)));
		}
		
		public static bool LessThanEquals(int operand1, int operand2) {
			// Int pairs stay ints here, and any widening is left to TIRBDGT.
			return (!(TIRBDGT.GreaterThan(operand1,operand2)));
		}
		
		public static bool LessThanEquals(int operand1, short operand2) {
			return (!(TIRBDGT.GreaterThan(operand1,operand2)));
		}
		
		public static bool LessThanEquals(int operand1, string operand2) {
			return (!(TIRBDGT.GreaterThan(operand1,operand2)));
		}
		
		public static bool LessThanEquals(short operand1, decimal operand2) {
			return (!(TIRBDGT.GreaterThan(operand1,operand2)));
		}
		
		public static bool LessThanEquals(short operand1, double operand2) {
			return (!(TIRBDGT.GreaterThan(operand1,operand2)));
		}
		
		public static bool LessThanEquals(short operand1, int operand2) {
			return (!(TIRBDGT.GreaterThan(operand1,operand2)));
		}
		
		public static bool LessThanEquals(short operand1, short operand2) {
			return (!(TIRBDGT.GreaterThan(operand1,operand2)));
		}
		
		public static bool LessThanEquals(short operand1, string operand2) {
			return (!(TIRBDGT.GreaterThan(operand1,operand2)));
		}
		
		public static bool LessThanEquals(string operand1, decimal operand2) {
			return (!(TIRBDGT.GreaterThan(operand1,operand2)));
		}
		
		public static bool LessThanEquals(string operand1, double operand2) {
			return (!(TIRBDGT.GreaterThan(operand1,operand2)));
		}
		
		public static bool LessThanEquals(string operand1, int operand2) {
			return (!(TIRBDGT.GreaterThan(operand1,operand2)));
		}
		
		public static bool LessThanEquals(string operand1, short operand2) {
			return (!(TIRBDGT.GreaterThan(operand1,operand2)));
		}
		
		public static bool LessThanEquals(string operand1, string operand2) {
			// Both strings are handed on unparsed. Any exception raised while TIRBDGT.GreaterThan
			// reads them passes through this call uncaught.
			return (!(TIRBDGT.GreaterThan(operand1,operand2)));
		}
		#endregion
		
	}
}
