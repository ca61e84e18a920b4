/*
 * Reads the TranData child elements of an XML node into TranData objects, stored in a table keyed
 * by procedure name, and returns them by that name. For each element, optional ReturnOnExitStates,
 * ReturnOnExitCommands and ServiceData children fill string arrays. Those arrays and the required
 * attributes then go to the TranData constructor.
 */
namespace bravavia.gen.fmrt {
	using System;
	using System.Collections;
	using System.Xml;
	using bravavia.gen.odc;

	[Serializable]
	public class TranDataList {
		/// <summary>
		/// Maps each ProcedureName string to its TranData. Only the constructor fills it.
		/// </summary>
		private Hashtable _TranData = new Hashtable();

		/// <summary>
		/// These arrays are reset for each TranData element, so one lacking one of the
		/// children passes null for it.
		/// </summary>
		public TranDataList(string lmName, XmlNode node) {
			string [] returnOnExitStates = null;
			string [] returnOnExitCommands = null;
			string [] serviceData = null;

			// Matches only direct children named TranData, in document order.
			XmlNodeList xn = node.SelectNodes("TranData");
			XmlNode c;
			int count = xn.Count;
			for (int j = 0; j < count; j++) {
				c = xn[j];
				returnOnExitStates = null;
				returnOnExitCommands = null;
				serviceData = null;
				// If a child element name repeats, the later one replaces the earlier array.
				for (int i = 0; i < c.ChildNodes.Count; i++) {
					XmlNode child = c.ChildNodes[i];
					if (child.Name == "ReturnOnExitStates") {
						// Exactly eight attributes are read by position; fewer throw, and extra
						// ones are ignored.
						string [] tmp = {child.Attributes[0].Value,
										child.Attributes[1].Value,
										child.Attributes[2].Value,
										child.Attributes[3].Value,
										child.Attributes[4].Value,
										child.Attributes[5].Value,
										child.Attributes[6].Value,
										child.Attributes[7].Value};
						returnOnExitStates = tmp;
					} else if (child.Name == "ReturnOnExitCommands") {
						string [] tmp = {child.Attributes[0].Value,
										 child.Attributes[1].Value,
										 child.Attributes[2].Value,
										 child.Attributes[3].Value,
										 child.Attributes[4].Value,
										 child.Attributes[5].Value,
										 child.Attributes[6].Value,
										 child.Attributes[7].Value};
						returnOnExitCommands = tmp;
					} else if (child.Name == "ServiceData") {
						// Takes the Data elements directly under ServiceData and keeps their
						// InnerText in document order. For example, two Data elements give a
						// two-entry array. An empty ServiceData gives a zero-length array rather
						// than null.
						XmlNodeList xnS = child.SelectNodes("Data");
						int countS = xnS.Count;
						serviceData = new string[countS];
						for (int k = 0; k < countS; k++) {
							serviceData[k] = xnS[k].InnerText;
						}
					}
				}

				// Keyed by ProcedureName; a duplicate throws, and every listed attribute is
				// required.
				_TranData.Add(
					c.Attributes["ProcedureName"].Value,
					new TranData(
					c.Attributes["ProgramID"].Value,
					c.Attributes["ProgramIDAlt"].Value,
					c.Attributes["TranCode"].Value,
					c.Attributes["ProcedureName"].Value,
					c.Attributes["ProcedureNameAlt"].Value,
					c.Attributes["ProcedureSourceName"].Value,
					c.Attributes["ModelName"].Value,
					c.Attributes["ModelShortName"].Value,
					returnOnExitStates, returnOnExitCommands,
					c.Attributes["NETApplicationName"].Value,
					c.Attributes["NETNamespace"].Value,
					c.Attributes["NETAssemblyVersion"].Value,
					c.Attributes["JavaContext"].Value,
					c.Attributes["JavaPackage"].Value,
					c.Attributes["TranEntryAssembly"].Value,
					c.Attributes["TranEntryClass"].Value,
					serviceData));
			}
		}

		public TranData this[string key] {
			get {
				// The Hashtable returns null for a missing key, so an unknown procedure name
				// yields null. A null key throws ArgumentNullException.
				return (TranData) _TranData[key];
			}
		}
	}
}
