/*
 * Holds the Command items read from the "Command" children of an XML node, in document order, and
 * finds one by its Value.
 */
namespace bravavia.gen.fmrt {
	using System;
	using System.Collections;
	using System.Xml;

	[Serializable]
	public class WindowCommandList {
		private ArrayList _Commands = new ArrayList();

		public WindowCommandList(XmlNode node) {
			XmlNodeList xn = node.SelectNodes("Command");
			XmlNode c;
			int count = xn.Count;
			for (int j = 0; j < count; j++) {
				c = xn[j];
				_Commands.Add(new Command(c));
				
			}
		}

		public Command this[string name] {
			get {
				Command c;
				int count = _Commands.Count;
				for (int i = 0; i < count; i++) {
					c = (Command) _Commands[i];
					// The first command with a matching Value wins; a null name throws
					// NullReferenceException.
					if (name.Equals(c.Value)) {
						return c;
					}
				}
				return null;
			}
		}
	}
}
