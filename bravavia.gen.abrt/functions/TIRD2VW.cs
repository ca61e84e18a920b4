/*
 * Packs a date into the integer year*10000 + month*100 + day, ignoring the time of day. It returns
 * 0 instead when that integer equals the null date the DBMS manager reports for logicalName.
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
	//REUSABLE  FUNCTION:Date To View .
	//</summary>
	public class TIRD2VW {
		
		#region UserMethods
		public static int Execute(object rp1, IRuntimePStepContext pstepContext, GlobData globdata, string logicalName, System.DateTime data) {
			int workField = (data.Year * 10000) + (data.Month * 100) + data.Day;
			// GetNullDate is compared with the packed integer, so a match happens only when it
			// returns that same year-month-day packing.
			if ((globdata.GetDBMSData().GetDBMSManager().GetNullDate(pstepContext, logicalName) == workField)) {
				return 0;
			}
			return workField;
		}
		#endregion
		
	}
}
