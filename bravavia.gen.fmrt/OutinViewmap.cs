/*
 * View map that copies in the reverse direction, from the second view into the first. It calls
 * Viewmap.Map with its arguments swapped, then copies each group view's count and the leading rows
 * of every entity array, by reflection on property names.
 */
using System;
using System.Reflection;
using System.Xml;

using bravavia.gen.vwrt;

namespace bravavia.gen.fmrt {
	[Serializable]
	public class OutinViewmap : Viewmap {

		public OutinViewmap(XmlNode node) : base(node) {

		}//OutinViewmap()

		public override void Map(IView ia, IView oa) {
			base.Map(oa,ia);

			foreach (GroupView gv in GroupViews){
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

					// The row count comes from oa; unlike DlgflowSendViewMap, no "_AS" or group
					// flag arrays are read or set.
					for(int j = 0;j < gvCount; j++)
						o2.SetValue(o1.GetValue(j),j);	
				}
			}
		}
	}//public class OutinViewmap : Viewmap {
}
