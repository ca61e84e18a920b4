using System;
using System.Xml;

using bravavia.gen.vwrt;

namespace bravavia.gen.fmrt {

	/// <summary>
	/// Wraps the send map used when a dialog flows on to another procedure.
	/// </summary>
	[Serializable]
	public class FlowsOnViewMap {

		private DlgflowSendViewMap _DlgflowSendViewMap;

		public FlowsOnViewMap(System.Xml.XmlNode node) {
			XmlNode childNode;

			for(int i = 0; i < node.ChildNodes.Count; i++) {
				childNode = node.ChildNodes[i];
				if(childNode.Name == "DlgflowSendViewMap")
					_DlgflowSendViewMap = new DlgflowSendViewMap(childNode);
			}
			//@PSTEPF-DLG If DlgflowSendViewMap is missing anyway instantiate DlgflowSendViewMap 
			//to avoid runtime exceptions in STEPF.
			if ( _DlgflowSendViewMap == null ) {
				// With no send map in the XML, an empty map is used, so Map does nothing instead
				// of failing on null.
				_DlgflowSendViewMap = new DlgflowSendViewMap(null);
			}
		}//FlowsOnViewMap()

		public DlgflowSendViewMap DlgflowSendViewMap {
			set {
				_DlgflowSendViewMap = value;
			}
		}

		public void Map(IImportView ia, IExportView oa) {
			_DlgflowSendViewMap.Map(ia,oa);
		}
	}//public class FlowsOnViewMap {
}
