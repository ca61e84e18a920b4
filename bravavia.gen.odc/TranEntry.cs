using System;
using System.Reflection;
using bravavia.gen.odc.coopflow;
using bravavia.gen.odc.msgobj;

namespace bravavia.gen.odc {
	/// <summary>
	/// Base for a transaction entry. Subclasses supply the plug-in type and the assembly and class
	/// names from which the flow and message handlers are loaded.
	/// </summary>
	public abstract class TranEntry : ITranEntry {
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="tranData"></param>
		protected TranEntry(TranData tranData){
			// Copies every descriptive value from tranData, so tranData must not be null.
			// FlowMode, CommCfg and RuntimeObject are not taken from it and keep their field
			// defaults.
			this.ProgramID = tranData.ProgramID;
			this.ProgramIDAlt = tranData.ProgramIDAlt;
			this.TranCode = tranData.TranCode;
			this.ProcedureName = tranData.ProcedureName;
			this.ProcedureNameAlt = tranData.ProcedureNameAlt;
			this.ProcedureSourceName = tranData.ProcedureSourceName;
			this.ModelName = tranData.ModelName;
			this.ModelShortName = tranData.ModelShortName;
			this.ReturnOnExitStates = tranData.ReturnOnExitStates;
			this.ReturnOnExitCommands = tranData.ReturnOnExitCommands;
			this.NETApplicationName = tranData.NETApplicationName;
			this.NETNamespace = tranData.NETNamespace;
			this.NETAssemblyVersion = tranData.NETAssemblyVersion;
			this.JavaContext = tranData.JavaContext;
			this.JavaPackage = tranData.JavaPackage;
		}
		/// <summary>
		/// The communications plug-in name. (No default value.)
		/// </summary>
		public virtual string CommType {
			get {
				// Empty in the base. Each plug-in entry overrides it with its own type name.
				return "";
			}
		}

		/// <summary>
		/// The dynamic coop flow class default assembly defined for this transaction entry. (No default value.)
		/// </summary>
		public virtual string CoopflowAssembly{
			get {
				// Empty in the base. CoopflowInstance passes this value as the assembly name, so
				// an entry that uses the coop flow must override it.
				return "";
			}
		}

		/// <summary>
		/// The dynamic coop flow class defined for this transaction entry. (No default value.)
		/// </summary>
		public virtual string CoopflowClass{
			get {
				// Empty in the base. CoopflowInstance looks up a type by this name, so an entry
				// that uses the coop flow must override it.
				return "";
			}
		}

		/// <summary>
		/// The dynamic message object class default assembly defined for this transaction entry. (No default value.)
		/// </summary>
		public virtual string MsgobjAssembly{
			get {
				// Empty in the base. MsgobjInstance passes this value as the assembly name, so an
				// entry that uses the message object must override it.
				return "";
			}
		}

		/// <summary>
		/// The dynamic message object class default defined for this transaction entry. (No default value.)
		/// </summary>
		public virtual string MsgobjClass{
			get {
				// Empty in the base. MsgobjInstance looks up a type by this name, so an entry that
				// uses the message object must override it.
				return "";
			}
		}

		/// <summary>
		/// The base constructor leaves this null. Subclasses fill it from plug-in specific data.
		/// </summary>
		protected string CommCfgFld = null;
		/// <summary>
		/// Communications plug-in specific entires that do not have a defined class. (No default value.)
		/// </summary>
		public string CommCfg{
			get {
				return CommCfgFld;
			}
			set {
				CommCfgFld = value;
			}
		} 
		protected string ProgramIDFld = null;
		/// <summary>
		/// The identifier used by the client application to identify this server.  (No default value.)
		/// </summary>
		public virtual string ProgramID{
			get{
				return ProgramIDFld;
			}
			set{
				ProgramIDFld = value;
			}
		}

		protected string ProgramIDAltFld = null;
		/// <summary>
		/// The identifier used by the client application to identify this server.  (No default value.)
		/// </summary>
		public virtual string ProgramIDAlt
		{
			get{
				return ProgramIDAltFld;
			}
			set{
				ProgramIDAltFld = value;
			}
		}

		protected string TranCodeFld = null;
		/// <summary>
		/// The transaction code of this transaction entry.  (No default value.)
		/// </summary>
		public virtual string TranCode{
			get{
				return TranCodeFld;
			}
			set{
				TranCodeFld = value;
			}
		}

		protected string ProcedureNameFld = null;
		/// <summary>
		/// The name of the procedure (or service) to be executed on the server.  (No default value.)
		/// </summary>
		public virtual string ProcedureName{
			get{
				return ProcedureNameFld;
			}
			set{
				ProcedureNameFld = value;
			}
		}

		protected string ProcedureNameAltFld = null;
		/// <summary>
		/// The alternative name of the procedure (or service) to be executed on the server.  (No default value.)
		/// </summary>
		public virtual string ProcedureNameAlt{
			get{
				return ProcedureNameAltFld;
			}
			set{
				ProcedureNameAltFld = value;
			}
		}

		protected string ProcedureSourceNameFld = null;
		/// <summary>
		/// The name of the procedure (or service) source to be compiled on the server.  Only supported by the Procedure Step Delegation communications plug-in.  (No default value.)
		/// </summary>
		public virtual string ProcedureSourceName{
			get{
				return ProcedureSourceNameFld;
			}
			set{
				ProcedureSourceNameFld = value;
			}
		}

		protected string ModelNameFld = null;
		/// <summary>
		/// The name of the model on the server to run the specified procedure against.  (No default value.)
		/// </summary>
		public virtual string ModelName{
			get{
				return ModelNameFld;
			}
			set{
				ModelNameFld = value;
			}
		}

		protected string ModelShortNameFld = null;
		/// <summary>
		/// Copied from tranData like the other names. The base class applies no rule to it.
		/// </summary>
		public virtual string ModelShortName{
			get{
				return ModelShortNameFld;
			}
			set{
				ModelShortNameFld = value;
			}
		}

		protected string[] ReturnOnExitStatesFld = null;
		/// <summary>
		/// Application states to be sent to ODC on exit
		/// </summary>
		public virtual string[] ReturnOnExitStates{
			get{
				return ReturnOnExitStatesFld;
			}
			set{
				ReturnOnExitStatesFld = value;
			}
		}

		protected string[] ReturnOnExitCommandsFld = null;
		/// <summary>
		/// Application Command to be sent to ODC on exit
		/// </summary>
		public virtual string[] ReturnOnExitCommands {
			get{
				return ReturnOnExitCommandsFld;
			}
			set{
				ReturnOnExitCommandsFld = value;
			}
		}

		protected string NETApplicationNameFld = null;
		/// <summary>
		/// The .NET application name to map in the message object (typically not set).
		/// </summary>
		public virtual string NETApplicationName{
			get{
				return NETApplicationNameFld;
			}
			set{
				NETApplicationNameFld = value;
			}
		}
		/// <summary>
		/// The .NET namespace to map in the message object.  (No default value.)
		/// </summary>
		protected string NETNamespaceFld = null;
		public virtual string NETNamespace{
			get{
				return NETNamespaceFld;
			}
			set{
				NETNamespaceFld = value;
			}
		}
		/// <summary>
		/// The .NET assembly version to map in the message object.  (No default value.)
		/// </summary>
		protected string NETAssemblyVersionFld = null;
		public virtual string NETAssemblyVersion{
			get{
				return NETAssemblyVersionFld;
			}
			set{
				NETAssemblyVersionFld = value;
			}
		}
		/// <summary>
		/// The IDE_Java context to map in the message object (typically not set).  (No default value.)
		/// </summary>
		protected string JavaContextFld = null;
		public virtual string JavaContext{
			get{
				return JavaContextFld;
			}
			set{
				JavaContextFld = value;
			}
		}
		/// <summary>
		/// The IDE_Java package to map in the message object.  (No default value.)
		/// </summary>
		protected string JavaPackageFld = null;
		public virtual string JavaPackage{
			get{
				return JavaPackageFld;
			}
			set{
				JavaPackageFld = value;
			}
		}
		/// <summary>
		/// Synchronous unless a caller changes it, because the constructor does not set a flow
		/// mode.
		/// </summary>
		protected FlowMode FlowModeFld= FlowMode.Sync;
		// default is synchronous
		public virtual FlowMode FlowMode{
			get{
				return FlowModeFld;
			}
			set{
				FlowModeFld = value;
			}
		}
		/// <summary>
		/// Construct dynamic coop flow object from CoopflowAssembly and CoopflowClass keys.  Only ONE instance.
		/// </summary>
		protected IDynamicCoopFlow CoopflowInstanceFld = null;
		public virtual IDynamicCoopFlow CoopflowInstance {
			get {
				// Built on first read and cached in the field. Later reads return that same
				// object.
				if (CoopflowInstanceFld == null) {
					Assembly c = Assembly.LoadWithPartialName(CoopflowAssembly);
					// Passing true makes GetType throw when the class is not in the assembly,
					// instead of returning null.
					Type t = c.GetType(CoopflowClass, true);
					// The type needs a public parameterless constructor. It must also implement
					// IDynamicCoopFlow, or the cast throws InvalidCastException.
					CoopflowInstanceFld = (IDynamicCoopFlow)Activator.CreateInstance(t);
				}
				return CoopflowInstanceFld;
			}
		}
		/// <summary>
		///  Construct dynamic message object from MsgobjAssembly and MsgobjClass keys.  Only ONE instance.
		/// </summary>
		protected IDynamicMessage MsgobjInstanceFld = null;
		public IDynamicMessage MsgobjInstance {
			get {
				// Built on first read and cached in the field. Later reads return that same
				// object.
				if (MsgobjInstanceFld == null) {
					Assembly c = Assembly.LoadWithPartialName(MsgobjAssembly);
					// Passing true makes GetType throw when the class is not in the assembly,
					// instead of returning null.
					Type t = c.GetType (MsgobjClass, true);
					// The type needs a public parameterless constructor. It must also implement
					// IDynamicMessage, or the cast throws InvalidCastException.
					MsgobjInstanceFld = (IDynamicMessage)Activator.CreateInstance(t);
				}
				return MsgobjInstanceFld;
			}
		}
		/// <summary>
		/// Assigned by the communications plug-in. Nothing in this class reads it.
		/// </summary>
		protected object RuntimeObjectFld = null;
		/// <summary>
		/// RuntimeObject assigned to tranentry by Communications plug-in
		/// </summary>
		public object RuntimeObject{
			get{
				return RuntimeObjectFld;
			}
			set{
				RuntimeObjectFld = value;
			}
		}	

		/// <summary>
		/// Construct a string representation of the object.
		/// </summary>
		/// <returns>A string representation of the object</returns>
		public override string ToString() {
			// Writes one "Name: value" line per setting. Subclasses append their own lines, for
			// example CommCfg.
			string s = "TranEntry:" + Environment.NewLine
				+ "ProgramID: " + this.ProgramID + Environment.NewLine
				+ "ProgramIDAlt: " + this.ProgramIDAlt + Environment.NewLine
				+ "TranCode: " + this.TranCode + Environment.NewLine
				+ "ProcedureName: " + this.ProcedureName + Environment.NewLine
				+ "ProcedureNameAlt: " + this.ProcedureNameAlt + Environment.NewLine
				+ "ProcedureSourceName: " + this.ProcedureSourceName + Environment.NewLine
				+ "ModelName: " + this.ModelName + Environment.NewLine
				+ "ModelShortName: " + this.ModelShortName + Environment.NewLine
				+ "ReturnOnExitStates: " + (this.ReturnOnExitStates == null ? "" : string.Join(", ", this.ReturnOnExitStates)) + Environment.NewLine
				+ "ReturnOnExitCommands: " + (this.ReturnOnExitCommands == null ? "" : string.Join(", ", this.ReturnOnExitCommands)) + Environment.NewLine
				+ "NETApplicationName: " + this.NETApplicationName + Environment.NewLine
				+ "NETNamespace: " + this.NETNamespace + Environment.NewLine
				+ "NETAssemblyVersion: " + this.NETAssemblyVersion + Environment.NewLine
				+ "JavaContext: " + this.JavaContext + Environment.NewLine
				+ "JavaPackage: " + this.JavaPackage + Environment.NewLine
				+ "MsgobjAssembly: " + this.MsgobjAssembly + Environment.NewLine
				+ "MsgobjClass: " + this.MsgobjClass + Environment.NewLine
				+ "CoopflowAssembly: " + this.CoopflowAssembly + Environment.NewLine
				+ "CoopflowClass: " + this.CoopflowClass + Environment.NewLine
				+ "CommType: " + this.CommType;
			return s;
		}
	}
}
