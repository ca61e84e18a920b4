/*
 * Maps exit-state ids to names, read from the "ExitState" children of an XML node; the indexer
 * returns null for an unknown id.
 */
namespace bravavia.gen.fmrt {
	using System;
	using System.Collections;
	using System.Xml;

	[Serializable]
	public class ExitStateList {
		private Hashtable _ExitStates = new Hashtable();

		public ExitStateList(XmlNode node) {

			for (int i = 0; i < node.ChildNodes.Count; i++) {
				XmlNode child = node.ChildNodes[i];
				if (child.Name == "ExitState") {
					// A missing Id attribute leaves the key at 0 and a missing Name stores null; a
					// repeated id makes Hashtable.Add throw.
					int id = 0;
					string name = null;
					for (int ch = 0; ch < child.Attributes.Count; ch++) {
						XmlAttribute a = child.Attributes[ch];
						if (a.Name == "Id") {
							id = Convert.ToInt32(a.Value);
						} else if (a.Name == "Name") {
							name = a.Value;
						}
					}
					_ExitStates.Add(id, name);
				}
			}
		}

		public string this[int index] {
			get {
				return (string) _ExitStates[index];
			}
		}

	}
}
