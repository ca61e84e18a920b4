/*
 * A returns-on flow, built from XML by FlowsOn.
 */
using System;
using System.Xml;

namespace bravavia.gen.fmrt
{
	[Serializable]
	public class ReturnsOn : FlowsOn
	{
		public ReturnsOn(XmlNode node)
            : base(node)
        {
        }
	}
}
