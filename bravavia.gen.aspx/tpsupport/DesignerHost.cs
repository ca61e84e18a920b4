/*
 * Provides a minimal design host backed by a ServiceContainer. Its constructor registers the host
 * itself as IDesignerHost, along with a ReferenceManager and a TypeResolutionService, so designers
 * can obtain them through GetService. Every IServiceContainer and IServiceProvider call is
 * forwarded to the container. The remaining IDesignerHost members throw, except GetDesigner and
 * RootComponent, which return null. DesignerSite routes its service requests to this host.
 */
using System;


using System.ComponentModel;
using System.ComponentModel.Design;
using System.Security.Permissions;

using System.Web.UI.Design;

namespace bravavia.gen.aspx.tpsupport
{
	internal class DesignerHost : IDesignerHost, IServiceContainer, IServiceProvider{

		/// <summary>
		/// Holds every registered service. It has no parent container, so an unregistered type
		/// yields null from GetService.
		/// </summary>
		private ServiceContainer serviceContainer;

		/// <summary>
		///		Designer Host contstructor.
		///	</summary>
		///	<remarks>
		///		Creates a service container and populates it.
		///		Designers can come and grab reference services through the
		///		use of this host container.
		///	</remarks>
		public DesignerHost() {
			serviceContainer = new ServiceContainer();
			// Registering the host itself lets a designer that asks for IDesignerHost get this
			// object back. ServiceContainer throws ArgumentException if the same type is added
			// twice.
			AddService(typeof(IDesignerHost), this);
			AddService(typeof(IWebFormReferenceManager), new ReferenceManager());
			AddService(typeof(ITypeResolutionService), new TypeResolutionService());
		}

		#region IDesignerHost Members		
		public void Activate() 	{ throw new Exception("The method or operation is not implemented."); }
		/// <summary>
		/// None of the declared events is raised by code in this class.
		/// </summary>
		public event EventHandler Activated;
		public IContainer Container { get { throw new Exception("The method or operation is not implemented."); } }
		public IComponent CreateComponent(Type componentClass, string name) { throw new Exception("The method or operation is not implemented."); }
		public IComponent CreateComponent(Type componentClass) { throw new Exception("The method or operation is not implemented."); }
		public DesignerTransaction CreateTransaction(string description) { throw new Exception("The method or operation is not implemented."); }
		public DesignerTransaction CreateTransaction() { throw new Exception("The method or operation is not implemented."); }
		public event EventHandler Deactivated;
		public void DestroyComponent(IComponent component) { throw new Exception("The method or operation is not implemented."); }
		/// <summary>
		/// Returns null, so callers get no designer for any component.
		/// </summary>
		public IDesigner GetDesigner(IComponent component) { return null; }
		public Type GetType(string typeName) { throw new Exception("The method or operation is not implemented."); }
		public bool InTransaction { get { throw new Exception("The method or operation is not implemented."); } }
		public event EventHandler LoadComplete;
		public bool Loading { get { throw new Exception("The method or operation is not implemented."); } }
		public IComponent RootComponent { get { return null; } }
		public string RootComponentClassName { get { throw new Exception("The method or operation is not implemented."); } }
		public event DesignerTransactionCloseEventHandler TransactionClosed;
		public event DesignerTransactionCloseEventHandler TransactionClosing;
		public string TransactionDescription { get { throw new Exception("The method or operation is not implemented."); } }
		public event EventHandler TransactionOpened;
		public event EventHandler TransactionOpening;
		#endregion

		#region IServiceContainer Members
		/// <summary>
		/// The promote flag is passed to the container. With no parent container, promotion has
		/// nowhere further to go.
		/// </summary>
		public void AddService(Type serviceType, ServiceCreatorCallback callback, bool promote) {
			serviceContainer.AddService(serviceType, callback, promote);
		}
		public void AddService(Type serviceType, ServiceCreatorCallback callback) {
			serviceContainer.AddService(serviceType, callback);
		}

		public void AddService(Type serviceType, object serviceInstance, bool promote) {
			serviceContainer.AddService(serviceType, serviceInstance, promote); 
		}
			 
		public void AddService(Type serviceType, object serviceInstance) {
			serviceContainer.AddService(serviceType, serviceInstance); 
		}
		public void RemoveService(Type serviceType, bool promote) {
			serviceContainer.RemoveService(serviceType, promote);
		}
		public void RemoveService(Type serviceType) {
			serviceContainer.RemoveService(serviceType);
		}
		#endregion
		#region IServiceProvider
		public object GetService(Type serviceType) {
			return serviceContainer.GetService(serviceType);
		}
		#endregion
	}
}
