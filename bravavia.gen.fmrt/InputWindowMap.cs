/*
 * Parses a window map XML node into an identifier, a source view name, two tables of window group
 * and entity views keyed by ControlId, and the window and control ids of a position indicator.
 * HasEntityViews and HasGroupViews let callers test for a control id without first checking
 * whether a table was ever created.
 */
using System;
using System.Collections;
using System.Xml;
using bravavia.gen.csu.trace;

namespace bravavia.gen.fmrt {
	[Serializable]
	public class InputWindowMap : Viewmap {
		private int _GVWindowId;
		private int _GVControlId;
		private Hashtable _WindowEntityViews;
		private Hashtable _WindowGroupViews;

		/// <summary>
		/// Chains to the parameterless Viewmap constructor, so Viewmap's EntityView and GroupView
		/// parsing does not run and only what is read here is set; the node must be non-null.
		/// </summary>
		public InputWindowMap(XmlNode node) {
			XmlAttribute viewmapNode;
			XmlNode childNode;
			WindowGroupView wgv;
			WindowEntityView wev;

			for(int i = 0; i < node.Attributes.Count; i++) {
				viewmapNode = (XmlAttribute)node.Attributes[i];
				if		(viewmapNode.Name == "Identifier")	Identifier=viewmapNode.Value;
				else if	(viewmapNode.Name == "SrcView") SrcView=viewmapNode.Value;
			}

			for(int i = 0;i < node.ChildNodes.Count; i++){
				childNode = (XmlNode)node.ChildNodes[i];
				if(childNode.Name == "WindowGroupView"){
					// Each table is created only when the first matching child appears, so it
					// stays null for a node without such children.
					if(_WindowGroupViews == null)
						_WindowGroupViews = new Hashtable();
					wgv = new WindowGroupView(childNode);
					// Hashtable.Add throws on a duplicate key, so a ControlId may appear only once
					// among group views and once among entity views.
					_WindowGroupViews.Add(wgv.ControlId,wgv);
				}
				else if(childNode.Name == "WindowEntityView"){
					if(_WindowEntityViews == null)
						_WindowEntityViews = new Hashtable();
					wev = new WindowEntityView(childNode);
					_WindowEntityViews.Add(wev.ControlId,wev);
				}
				else if(childNode.Name == "PositionIndicator")
					for(int j = 0; j < childNode.Attributes.Count; j++){
						viewmapNode = (XmlAttribute)childNode.Attributes[j];
						// Values are parsed as 16-bit integers, so non-numeric text, or a number
						// outside -32768..32767, throws; a missing PositionIndicator leaves both
						// ids at 0.
						if		(viewmapNode.Name == "WindowId") _GVWindowId = Convert.ToInt16(viewmapNode.Value);
						else if	(viewmapNode.Name == "ControlId") _GVControlId = Convert.ToInt16(viewmapNode.Value);
					}
			}

		}//InputWindowMap()

		public int GVWindowId {
			get {
				return _GVWindowId;
			}
		}//GVWindowId

		public int GVControlId {
			get {
				return _GVControlId;
			}
		}//GVControlId

		public Hashtable WindowEntityViews {
			get {
				return _WindowEntityViews;
			}
		}//WindowEntityViews

		public Hashtable WindowGroupViews {
			get {
				return _WindowGroupViews;
			}
		}//WindowGroupViews

		//@MODULEGROUPVIEW
		//Added to encapsulate non-null references.
		public Boolean HasEntityViews(int id) {			
			// False when the table was never created, is empty, or has no entry for the id.
			return (WindowEntityViews != null && 
				WindowEntityViews.Count > 0 && 
				WindowEntityViews.ContainsKey(id));
		}//HasEntityViews();

		//@MODULEGROUPVIEW
		//Added to encapsulate non-null references.
		public Boolean HasGroupViews(int id) {			
			return (WindowGroupViews != null && 
				WindowGroupViews.Count > 0 && 
				WindowGroupViews.ContainsKey(id));
		}//HasGroupViews()
	}//public class InputWindowMap {
}
