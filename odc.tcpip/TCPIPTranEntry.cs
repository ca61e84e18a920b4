using System;

namespace bravavia.gen.odc
{
	/// <summary>
	/// Entry point of a server procedure reached over TCP/IP; its commargs, "host port", come from
	/// the commcfg entry for the trancode or the TranData's service data.
	/// </summary>
	public class TCPIPTranEntry : TranEntry {
		public static ITranEntry GetTranEntry (TranData tranData, string[] data) {
			return new TCPIPTranEntry (tranData, data);
		}

		protected TCPIPTranEntry (TranData tranData, string[] data) : base (tranData) {
			this.CommCfgFld = String.Join(" ", data);
		}

		public override string CommType {
			get { return "TCP"; }
		}

		public override string CoopflowAssembly {
			get { return "ALROREN.AllFusionGen.odc.tcpip, Version=7.6.0.0"; }
		}

		public override string CoopflowClass {
			get { return "bravavia.gen.odc.coopflow.tcpip.TCPIPDynamicCoopFlow"; }
		}

		public override string ToString() {
			return base.ToString() + Environment.NewLine + "CommCfg: " + CommCfg;
		}
	}
}
