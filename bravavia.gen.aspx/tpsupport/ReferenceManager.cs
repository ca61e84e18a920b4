/*
 * Supplies tag prefixes and register directives to web control designers. Types whose full name
 * starts with "System.Web" get "asp" and all others get "tpwc": System.Web.UI.WebControls.Button
 * gives "asp". Register directives are null until RegisterDirectives is set, and GetObjectType
 * always throws.
 */
using System;
using System.Web.UI.Design;

namespace bravavia.gen.aspx.tpsupport
{
	internal class ReferenceManager:IWebFormReferenceManager
	{
		#region IWebFormReferenceManager Members

		public System.Type GetObjectType(string tagPrefix, string typeName)
		{
			throw new Exception("The method or operation is not implemented.  ReferenceManager.GetObjectType");
		}

		public string GetRegisterDirectives()
		{
			return _RegisterDirectives;
		}

		public string GetTagPrefix(System.Type objectType)
		{
			// "asp" does not fit every case, e.g. nested data grids
			return objectType.ToString().StartsWith("System.Web") ? "asp" : "tpwc";
		}

		#endregion

		public string RegisterDirectives {
			get {
				return _RegisterDirectives;
			}
			set {
				_RegisterDirectives = value;
			}
		}
		private string _RegisterDirectives = null;
	}
}
