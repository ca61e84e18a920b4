/*
 * Extends the send-direction view map with two values read from the same XML node: the SrcView
 * attribute, exposed as PrevOA, and the inner text of an OutinViewmapFunction child element.
 * Mapping behaviour is inherited unchanged.
 */
using System;
using System.Xml;

using bravavia.gen.vwrt;

namespace bravavia.gen.fmrt {
	[Serializable]
	public class DlgflowRtrnViewMap : DlgflowSendViewMap {
		private string _PrevOA;
		private string _OutinViewmapFunction;

		public DlgflowRtrnViewMap(XmlNode node): base(node) {
			XmlAttribute	viewmapNode;
			XmlNode			childNode;

			// A null node leaves both values null; the base constructors also return early on
			// null, so the object is still usable.
			if(node == null)
				return;

			for(int i = 0; i < node.Attributes.Count; i++) {
				viewmapNode = (XmlAttribute)node.Attributes[i];
				if(viewmapNode.Name == "SrcView")
					_PrevOA = viewmapNode.Value;
			}

			for(int i = 0; i < node.ChildNodes.Count; i++) {
				childNode = (XmlNode)node.ChildNodes[i];
				if (childNode.Name == "OutinViewmapFunction")
					_OutinViewmapFunction = childNode.InnerText;
			}
		}//DlgflowRtrnViewMap()

		public string PrevOA {
			get {
				return _PrevOA;
			}
		}

		public string OutinViewmapFunction {
			get {
				return _OutinViewmapFunction;
			}
		}
	}//public class DlgflowRtrnViewMap : DlgflowSendViewMap {
}
