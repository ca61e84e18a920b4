/*
 * Reads the ViewName attribute of a selection-indicator node; it stays an empty string when the
 * attribute is absent.
 */
using System;
using System.Xml;

namespace bravavia.gen.fmrt
{
	[Serializable]
	public class SelectionIndicator
	{
		private String _ViewName;

		public SelectionIndicator(XmlNode node)
		{
			_ViewName = "";
			for(int i = 0; i < node.Attributes.Count; i++)
			{
				XmlAttribute a = node.Attributes[i];
				if(a.Name == "ViewName")
					_ViewName = a.Value;
			}
		}
		
		public String ViewName
		{
			get{return _ViewName;}
		}
	}
}
