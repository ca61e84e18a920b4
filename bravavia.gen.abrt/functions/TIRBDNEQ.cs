/*
 * Answers whether two operands differ by inverting TIRBDEQ.Equals for the same arguments, across
 * all twenty-five pairings of decimal, double, int, short and string. No overload converts or
 * checks anything itself. How doubles and text are compared, what a null string means and which
 * exceptions can occur are all decided by the TIRBDEQ overload each call binds to.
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
	//REUSABLE  FUNCTION:Not Equals .
	//</summary>
	public class TIRBDNEQ {
		
		#region UserMethods
		public static bool NotEquals(decimal operand1, decimal operand2) {
			// The call binds at compile time to the TIRBDEQ.Equals overload that best fits this
			// pair of parameter types. Changing that class's set of overloads can change which
			// comparison is used here without any edit to this file.
			return (!(TIRBDEQ.Equals(operand1,operand2)));
		}
		
		public static bool NotEquals(decimal operand1, double operand2) {
			return (!(TIRBDEQ.Equals(operand1,operand2)));
		}
		
		public static bool NotEquals(decimal operand1, int operand2) {
			return (!(TIRBDEQ.Equals(operand1,operand2)));
		}
		
		public static bool NotEquals(decimal operand1, short operand2) {
			return (!(TIRBDEQ.Equals(operand1,operand2)));
		}
		
		public static bool NotEquals(decimal operand1, string operand2) {
			// A null string is passed on unchanged, because this overload supplies no default of
			// its own.
			return (!(TIRBDEQ.Equals(operand1,operand2)));
		}
		
		public static bool NotEquals(double operand1, decimal operand2) {
			return (!(TIRBDEQ.Equals(operand1,operand2)));
		}
		
		public static bool NotEquals(double operand1, double operand2) {
			// For two doubles, the outcome rests entirely on how TIRBDEQ judges double equality.
			return (!(TIRBDEQ.Equals(operand1,operand2)));
		}
		
		public static bool NotEquals(double operand1, int operand2) {
			return (!(TIRBDEQ.Equals(operand1,operand2)));
		}
		
		public static bool NotEquals(double operand1, short operand2) {
			return (!(TIRBDEQ.Equals(operand1,operand2)));
		}
		
		public static bool NotEquals(double operand1, string operand2) {
			return (!(TIRBDEQ.Equals(operand1,operand2)));
		}
		
		public static bool NotEquals(int operand1, decimal operand2) {
			return (!(TIRBDEQ.Equals(operand1,operand2)));
		}
		
		public static bool NotEquals(int operand1, double operand2) {
			return (!(TIRBDEQ.Equals(operand1,operand2)));
		}
		
		public static bool NotEquals(int operand1, int operand2) {
			return (!(TIRBDEQ.Equals(operand1,operand2)));
		}
		
		public static bool NotEquals(int operand1, short operand2) {
			return (!(TIRBDEQ.Equals(operand1,operand2)));
		}
		
		public static bool NotEquals(int operand1, string operand2) {
			return (!(TIRBDEQ.Equals(operand1,operand2)));
		}
		
		public static bool NotEquals(short operand1, decimal operand2) {
			return (!(TIRBDEQ.Equals(operand1,operand2)));
		}
		
		public static bool NotEquals(short operand1, double operand2) {
			return (!(TIRBDEQ.Equals(operand1,operand2)));
		}
		
		public static bool NotEquals(short operand1, int operand2) {
			return (!(TIRBDEQ.Equals(operand1,operand2)));
		}
		
		public static bool NotEquals(short operand1, short operand2) {
			return (!(TIRBDEQ.Equals(operand1,operand2)));
		}
		
		public static bool NotEquals(short operand1, string operand2) {
			return (!(TIRBDEQ.Equals(operand1,operand2)));
		}
		
		public static bool NotEquals(string operand1, decimal operand2) {
			return (!(TIRBDEQ.Equals(operand1,operand2)));
		}
		
		public static bool NotEquals(string operand1, double operand2) {
			return (!(TIRBDEQ.Equals(operand1,operand2)));
		}
		
		public static bool NotEquals(string operand1, int operand2) {
			return (!(TIRBDEQ.Equals(operand1,operand2)));
		}
		
		public static bool NotEquals(string operand1, short operand2) {
			return (!(TIRBDEQ.Equals(operand1,operand2)));
		}
		
		public static bool NotEquals(string operand1, string operand2) {
			// Both strings are handed on as text. Whether "1.0" and "1" count as equal is settled
			// inside TIRBDEQ, not here.
			return (!(TIRBDEQ.Equals(operand1,operand2)));
		}
		#endregion
		
	}
}
