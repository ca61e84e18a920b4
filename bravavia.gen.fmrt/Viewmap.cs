/*
 * Base view map read from XML. Attributes give an identifier plus source and destination view
 * names, and EntityView and GroupView children become lists kept in document order. Map copies
 * each entity view by reading the public property named by Src on one view and setting the
 * property named by Dest on the other. Subclasses choose the copy direction and add the copying of
 * group views.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Xml;
using bravavia.gen.csu.trace;

using bravavia.gen.vwrt;

namespace bravavia.gen.fmrt
{
	[Serializable]
	public class Viewmap {
		private string _Identifier;
		private string _SrcView;
		private string _DestView;

		/// <summary>
		/// The lists start empty and stay empty when the node is null, so Map then copies nothing.
		/// </summary>
		private ArrayList _EntityViews = new ArrayList();
		private ArrayList _GroupViews = new ArrayList();

		public Viewmap() {

		}//Viewmap()

		public Viewmap(XmlNode node) {
			XmlAttribute vmNode;
			XmlNode childNode;
			// A null node leaves every field at its default; DlgflowSendViewMap and its subclass
			// are built this way when no XML exists.
			if(node == null)
				return;

			for(int i = 0;i < node.Attributes.Count; i++){
				vmNode = (XmlAttribute)node.Attributes[i];
				// Unknown attributes and child elements are ignored, and a repeated attribute
				// keeps its last value.
				if		(vmNode.Name == "Identifier") _Identifier=vmNode.Value;
				else if	(vmNode.Name == "SrcView")	_SrcView=vmNode.Value;
				else if	(vmNode.Name == "DestView") _DestView=vmNode.Value;
			}

			for(int i = 0;i < node.ChildNodes.Count; i++){
				childNode = node.ChildNodes[i];
				if(childNode.Name == "EntityView")
					_EntityViews.Add(new EntityView(childNode));
				else if(childNode.Name == "GroupView")
					_GroupViews.Add(new GroupView(childNode));
			}

		}//Viewmap()

		public string Identifier {
			get {
				return _Identifier;
			}
			set {
				_Identifier = value;
			}
		}

		public string SrcView {
			get {
				return _SrcView;
			}
			set {
				_SrcView = value;
			}
		}

		public string DestView {
			get {
				return _DestView;
			}
		}

		public ArrayList EntityViews {
			get {
				return _EntityViews;
			}
		}

		public ArrayList GroupViews {
			get {
				return _GroupViews;
			}
		}
		public virtual void Map(IView source, IView destination) {
			foreach (EntityView ev in EntityViews)
			{
				object o;
				// The source getter's value goes straight to the destination setter, so both
				// properties must have compatible types; a name that matches no public instance
				// property makes InvokeMember throw.
				o = destination.GetType().InvokeMember
					(ev.Dest,BindingFlags.SetProperty|BindingFlags.Instance|BindingFlags.Public,
					null,destination,
					new object[]{source.GetType().InvokeMember(ev.Src,BindingFlags.GetProperty|BindingFlags.Instance|BindingFlags.Public,null,source,null)});
			}
		}
	}//public class Viewmap {
}
