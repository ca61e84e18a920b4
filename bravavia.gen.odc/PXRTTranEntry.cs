using System;
using System.Text;
using bravavia.gen.odc.coopflow;
using bravavia.gen.odc.msgobj;

namespace bravavia.gen.odc
{
	/// <summary>
	/// Entry for the PXRT plug-in. It fixes the coop flow assembly and class, and it keeps the
	/// empty message object names from the base.
	/// </summary>
	public class PXRTTranEntry : TranEntry {
		/// <summary>
		/// Transaction class factory.
		/// </summary>
		/// <param name="tranData"></param>
		/// <param name="data"></param>
		/// <returns></returns>
		public static ITranEntry GetTranEntry (TranData tranData, string[] data) {
			return new PXRTTranEntry (tranData, data);
		}

		public override string CommType{
			get { return "PXRT"; }
		}

		/// <summary>
		/// Joins data into CommCfg with a space after each element. For example, {"a","b"} gives "a
		/// b ", and an empty array gives "". data must not be null.
		/// </summary>
		protected PXRTTranEntry (TranData tranData, string[] data) : base (tranData) {
			StringBuilder s = new StringBuilder();
			for (int i=0; i < data.Length; i++) {
				s.Append(data[i]);
				s.Append (" ");
			}
			this.CommCfgFld = s.ToString();
		}

		/// <summary>
		/// The dynamic coop flow class default assembly defined for this transaction entry. (No default value.)
		/// </summary>
		public override string CoopflowAssembly{
			get {
				// A partial assembly name with a version. CoopflowInstance resolves it when the
				// flow is first needed.
				return "ALROREN.AllFusionGen.odc.pxrt, Version=7.6.0.0";
			}
		}

		/// <summary>
		/// The dynamic coop flow class defined for this transaction entry. (No default value.)
		/// </summary>
		public override string CoopflowClass{
			get {
				return "bravavia.gen.odc.coopflow.pxrt.PXRTDynamicCoopFlow";
			}
		}

		/// <summary>
		/// Construct a string representation of the object.
		/// </summary>
		/// <returns>A string representation of the object</returns>
		public override string ToString() {
			return base.ToString() + Environment.NewLine + "CommCfg: " + CommCfg;
		}
	}
}
