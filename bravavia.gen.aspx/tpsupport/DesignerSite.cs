/*
 * Provides a component site that can only answer service requests, forwarding each one to its
 * DesignerHost. DesignMode is always false, and every other member throws.
 */
using System;
using System.ComponentModel;

namespace bravavia.gen.aspx.tpsupport
{
	internal class DesignerSite : ISite 
	{
		
		private DesignerHost host;

		public DesignerSite(DesignerHost h) {
			host = h;
		}
		#region ISite Implementation
		public IComponent Component { 
			get { 
				throw new Exception("The method or operation is not implemented.  ISite.Component"); 
			} 
		}
                        
		public IContainer Container { 
			get {
				throw new Exception("The method or operation is not implemented. ISite.Container"); 
			} 
		}
                        
		/// <summary>
		/// Reports false, so components sited here act as though they are running rather than being
		/// designed.
		/// </summary>
		public bool DesignMode { 
			get { 
				return false;
			} 
		}
                        
		public string Name {
			get {
				throw new Exception("The method or operation is not implemented. ISite.Name (Getter)");
			}
		 
			set {
				throw new Exception("The method or operation is not implemented.  ISite.Name (Setter) ");
			}
		}
		#endregion

		#region IServiceProvider Implementation
		/// <summary>
		/// Returns whatever the host's container holds for the type, or null if it holds nothing.
		/// </summary>
		public object GetService(Type serviceType) {
			return host.GetService(serviceType);
		}
		#endregion

	}
}
