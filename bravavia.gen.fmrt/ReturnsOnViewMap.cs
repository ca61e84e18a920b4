/*
 * Holds the return-direction map parsed from a DlgflowRtrnViewMap child element and applies it
 * after an optional Outin view map.
 */
using System;
using System.Xml;

using bravavia.gen.vwrt;

namespace bravavia.gen.fmrt {

	[Serializable]
	public class ReturnsOnViewMap {
		private DlgflowRtrnViewMap _DlgflowRtrnViewMap;

		public ReturnsOnViewMap(XmlNode node) {
			XmlNode childNode;

			for(int i = 0; i < node.ChildNodes.Count; i++) {
				childNode = node.ChildNodes[i];
				if(childNode.Name == "DlgflowRtrnViewMap")
					_DlgflowRtrnViewMap = new DlgflowRtrnViewMap(childNode);
			}
		}//ReturnsOnViewMap()

		public DlgflowRtrnViewMap DlgflowRtrnViewMap {
			get {
				return _DlgflowRtrnViewMap;
			}
		}
		/// <summary>
		/// The optional viewmap first copies prev_oa into ia; the return map then copies rtrn_oa
		/// into ia, so overlapping values from rtrn_oa win. _DlgflowRtrnViewMap is null when the
		/// node had no such child.
		/// </summary>
		public void Map(OutinViewmap viewmap, IExportView prev_oa, IImportView ia, IExportView rtrn_oa) {
			if (viewmap != null) {
				viewmap.Map(ia, prev_oa);
			}	
			_DlgflowRtrnViewMap.Map(ia,rtrn_oa);
		}
	}//public class ReturnsOnViewMap {
}
