/*
 * Auto-flow version of ReturnsOn, built from XML by FlowsOnAutoFlow.
 */
using System;
using System.Xml;

namespace bravavia.gen.fmrt
{
	[Serializable]
	public class ReturnsOnAutoFlow : FlowsOnAutoFlow
	{
		public ReturnsOnAutoFlow(XmlNode node)
            : base(node)
        {
        }
	}
}
