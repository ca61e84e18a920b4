/*
 * Holds one entity view bound to a window control, read from an XML node's attributes: the control
 * id, view name, type and length, and a system-attribute flag.
 */
using System;
using System.Xml;

using bravavia.gen.vwrt;

namespace bravavia.gen.fmrt
{
	[Serializable]
	public class WindowEntityView
	{
		private int _ControlId;
		private String _ViewName;
		private String _ViewType;
		private int _ViewLength;
		private bool _IsSysAttribute;

		public WindowEntityView(XmlNode node)
		{
			for(int i = 0; i < node.Attributes.Count; i++)
			{
				XmlAttribute a = node.Attributes[i];
				// Convert.ToInt32 throws on non-numeric ControlId or ViewLength text; attributes
				// that are absent leave 0.
				if(a.Name == "ControlId")
					_ControlId = Convert.ToInt32(a.Value);
				else if(a.Name == "ViewName")
					_ViewName = a.Value;
				else if(a.Name == "ViewType")
					_ViewType = a.Value;
				else if(a.Name == "ViewLength")
					_ViewLength = Convert.ToInt32(a.Value);
				else if(a.Name == "Type")
					_IsSysAttribute = a.Value.Equals("S");
			}
		}

		public int ControlId
		{
			get{return _ControlId;}
		}
		
		public String ViewName
		{
			get{return _ViewName;}
		}
		
		public String ViewType
		{
			get{return _ViewType;}
		}
		
		public int ViewLength
		{
			get{return _ViewLength;}
		}
		
		public bool IsSysAttribute
		{
			get{return _IsSysAttribute;}
		}
	}
}
