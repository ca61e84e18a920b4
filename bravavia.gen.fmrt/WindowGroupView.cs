/*
 * Describes a group view on a window, read from XML. The id and name come from attributes. Child
 * nodes supply entity views, kept in document order, and an optional selection indicator; when
 * there are several, the last one is kept.
 */
using System;
using System.Xml;
using System.Collections;

namespace bravavia.gen.fmrt
{
	[Serializable]
	public class WindowGroupView 
	{
		private int _ControlId;
		private String _GroupViewMA;
		private SelectionIndicator _SelectionIndicator;
		private ArrayList _WindowEntityViews = new ArrayList();

		public WindowGroupView(XmlNode node)
		{
			for(int i = 0; i < node.Attributes.Count; i++)
			{
				XmlAttribute a = node.Attributes[i];
				if(a.Name == "ControlId")
					_ControlId = Convert.ToInt32(a.Value);
				else if(a.Name == "GroupViewMA")
					_GroupViewMA = a.Value;
			}
			// Children with other names are skipped. SelectionIndicator stays null when the node
			// has none, so callers must check it.
			for(int i = 0; i < node.ChildNodes.Count; i++)
			{
				XmlNode n = node.ChildNodes[i];
				if(n.Name == "WindowEntityView")
				{
					WindowEntityView we = new WindowEntityView(n);
					_WindowEntityViews.Add(we);
				}
				else if(n.Name == "SelectionIndicator")
					_SelectionIndicator = new SelectionIndicator(n);
			}
		}
		
		public int ControlId
		{
			get{return _ControlId;}
		}
		
		public String GroupViewMA
		{
			get{return _GroupViewMA;}
		}

		public ArrayList WindowEntityViews
		{
			get{return _WindowEntityViews;}
		}

		public SelectionIndicator SelectionIndicator
		{
			get{return _SelectionIndicator;}
		}
	}
}
