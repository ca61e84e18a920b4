/*
 * View map that copies data from the second view into the first. Map first calls Viewmap.Map with
 * its arguments swapped. It then copies each group view's count, and the rows of every entity
 * array, by reflecting on the property names from the XML.
 */
using System;
using System.Xml;
using System.Reflection;

using bravavia.gen.vwrt;

namespace bravavia.gen.fmrt {

	[Serializable]
	public class DlgflowSendViewMap : Viewmap {

		public DlgflowSendViewMap(XmlNode node): base(node) {

		}//DlgflowSendViewMap()

		public override void Map(IView ia, IView oa) {
			base.Map(oa,ia);

			foreach (GroupView gv in GroupViews){
				// The occurrence count read from oa's SrcGvMA property is written to ia's DestGvMA
				// property; the getter must return an int, or the cast throws.
				int gvCount = (int) oa.GetType().InvokeMember
					(gv.SrcGvMA,BindingFlags.GetProperty|BindingFlags.Instance|BindingFlags.Public,
					null,oa,null);
				ia.GetType().InvokeMember
					(gv.DestGvMA,BindingFlags.SetProperty|BindingFlags.Instance|BindingFlags.Public,
					null,ia,new object[]{gvCount});

				foreach (EntityView ev in gv.EntityViews){
					Array o1 = (Array)oa.GetType().InvokeMember
						(ev.Src,BindingFlags.GetProperty|BindingFlags.Instance|BindingFlags.Public,
						null,oa,null);
					Array o2 = (Array)ia.GetType().InvokeMember
						(ev.Dest,BindingFlags.GetProperty|BindingFlags.Instance|BindingFlags.Public,
						null,ia,null);

					// Per-row flag arrays come from a property named after the destination entity
					// with "_AS" added, plus the group's DestGvAC property.
					char[] AS = (char[])ia.GetType().InvokeMember
						(ev.Dest+"_AS",BindingFlags.GetProperty|BindingFlags.Instance|BindingFlags.Public
						,null,ia,null);
					char[] gvAC = (char[])ia.GetType().InvokeMember
						(gv.DestGvAC,BindingFlags.GetProperty|BindingFlags.Instance|BindingFlags.Public
						,null,ia,null);

					// Copies the full Cardinality and not the copied count, and sets the group
					// flag to 'Y' for each row whose "_AS" entry is 'Y'. With Cardinality 3 and AS
					// {'N','Y','N'}, only gvAC[1] becomes 'Y'. All arrays need at least
					// Cardinality elements.
					for(int j = 0;j < gv.Cardinality; j++){
						o2.SetValue(o1.GetValue(j),j);	
						if(AS[j] == 'Y'){
							gvAC[j] = 'Y';	
						}
					}
				}
			}
		}
	}//public class DlgflowSendViewMap : Viewmap {
}
