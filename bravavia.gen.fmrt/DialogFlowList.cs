/*
 * Collects one DialogFlowDefinition for each "DialogFlowDefinition" child of an XML node, kept in
 * document order.
 */
namespace bravavia.gen.fmrt {
	using System;
	using System.Xml;
	using System.Collections;

	[Serializable]
	public class DialogFlowList {
		private ArrayList _DialogFlows = new ArrayList();

		public DialogFlowList(XmlNode node) {
			// A null node yields an empty but still usable list.
			if (node == null) {
				return;
			}
			XmlNodeList xn = node.SelectNodes("DialogFlowDefinition");
			XmlNode c;
			int count = xn.Count;
			for (int i = 0; i < count; i++) {
				c = xn[i];
				_DialogFlows.Add(new DialogFlowDefinition(c));
			}
		}

		public ArrayList DialogFlows {
			get {
				return _DialogFlows;
			}
		}

	}
}
