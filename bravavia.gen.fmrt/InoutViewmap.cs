/*
 * View map that copies from the first view to the second. Scalar entity views go through
 * Viewmap.Map. Then, for each group view, it copies the occurrence count and the leading rows of
 * each entity array, all by reflection on property names.
 */
using System;
using System.Reflection;
using System.Xml;

using bravavia.gen.vwrt;

namespace bravavia.gen.fmrt {
	[Serializable]
	public class InoutViewmap : Viewmap {

		public InoutViewmap(XmlNode node) : base(node) {

		}//InoutViewMap()

		public override void Map(IView ia, IView oa) {
			base.Map(ia,oa);

			foreach (GroupView gv in GroupViews){
				int gvCount = (int) ia.GetType().InvokeMember
					(gv.SrcGvMA,BindingFlags.GetProperty|BindingFlags.Instance|BindingFlags.Public,
					null,ia,null);
				oa.GetType().InvokeMember
					(gv.DestGvMA,BindingFlags.SetProperty|BindingFlags.Instance|BindingFlags.Public,
					null,oa,new object[]{gvCount});

				foreach (EntityView ev in gv.EntityViews){
					Array o1 = (Array)ia.GetType().InvokeMember
						(ev.Src,BindingFlags.GetProperty|BindingFlags.Instance|BindingFlags.Public,
						null,ia,null);
					Array o2 = (Array)oa.GetType().InvokeMember
						(ev.Dest,BindingFlags.GetProperty|BindingFlags.Instance|BindingFlags.Public,
						null,oa,null);

					// Only the first gvCount rows are copied. With a count of 2, rows 0 and 1 are
					// overwritten and later destination rows keep their values. Both arrays need
					// at least gvCount elements.
					for(int j = 0;j < gvCount; j++)
						o2.SetValue(o1.GetValue(j),j);	
				}
			}
		}
	}//public class InoutViewmap : Viewmap {
}
