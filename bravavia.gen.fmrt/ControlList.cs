/*
 * Builds, from an XML node, an ordered list of ControlData items, one for each "ControlData" child
 * in document order, each given the owning WindowData. Callers can then find a control by name or
 * by numeric id.
 */
namespace bravavia.gen.fmrt {
	using System;
	using System.Xml;
	using System.Collections;

	[Serializable]
	public class ControlList {
		private ArrayList _Controls = new ArrayList();

		public ControlList(XmlNode node, WindowData parent) {
			XmlNodeList xn = node.SelectNodes("ControlData");
			XmlNode c;
			int count = xn.Count;
			for (int j = 0; j < count; j++) {
				c = xn[j];
				_Controls.Add(new ControlData(c, parent));
				
			}
		}

		public ArrayList Controls {
			get {
				return _Controls;
			}
		}

		public ControlData this[string name] {
			get {
				ControlData c;
				// Scanning from the end means that when two controls share a name or id, the later
				// one in the XML wins.
				for (int i = _Controls.Count - 1; i >= 0; --i) {
					c = (ControlData) _Controls[i];
					if (c.Name.Equals(name)) {
						return c;
					}
				}
				return null;
			}
		}

		public ControlData this[int id] {
			get {
				ControlData c;
				for (int i = _Controls.Count - 1; i >= 0; --i) {
					c = (ControlData) _Controls[i];
					if (c.Id.Equals(Convert.ToString(id))) {
						return c;
					}
				}
				return null;
			}
		}
	}
}
