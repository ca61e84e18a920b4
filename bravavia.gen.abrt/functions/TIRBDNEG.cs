/*
 * Negates a decimal, double, int, short or numeric string and returns a decimal. Each overload
 * converts its argument and ends in decimal.Negate, with doubles going through DoubleAttr.ToString
 * text and decimal.Parse.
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
	//REUSABLE  FUNCTION:Negate .
	//</summary>
	public class TIRBDNEG {
		
		#region UserMethods
		public static decimal Negate(decimal operand) {
			return decimal.Negate(operand);
		}
		
		public static decimal Negate(double operand) {
			return Negate(decimal.Parse(bravavia.gen.vwrt.types.DoubleAttr.ToString(operand)));
		}
		
		public static decimal Negate(int operand) {
			return Negate((decimal)operand);
		}
		
		public static decimal Negate(short operand) {
			return Negate((decimal)operand);
		}
		
		public static decimal Negate(string operand) {
			if ((operand == null)) {
				// A null string is read as zero, so Negate((string)null) returns a zero decimal
				// instead of throwing.
				operand = "0.0";
			}
			return Negate(decimal.Parse(operand));
		}
		#endregion
		
	}
}
