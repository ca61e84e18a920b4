/*
 * Window map for output windows; it parses exactly as InputWindowMap does and adds nothing to it.
 */
using System;
using System.Xml;
using bravavia.gen.csu.trace;

namespace bravavia.gen.fmrt {
	[Serializable]
	public class OutputWindowMap : InputWindowMap {
		public OutputWindowMap(XmlNode node) : base(node) {

		}//OutputWindowMap()
	}//public class OutputWindowMap : InputWindowMap {
}
