/*
 * Declares the settings a transaction entry carries: mostly string properties, some of which can
 * be set and some only read, plus a FlowMode and two get-only accessors for the coopflow and
 * message objects that act on the entry.
 */
using System;

namespace bravavia.gen.odc
{
   /// <summary>
   /// Interface to provide methods for accessing information contained
   /// in the plan files.
   /// </summary>
   public interface ITranEntry
	{
		String CommType { get; }

		String CommCfg { get; set; }
    
		String CoopflowAssembly { get; }
		String CoopflowClass { get; }

		String MsgobjAssembly { get; }
		String MsgobjClass { get; }

		String ProgramID { get; set; }

		String ProgramIDAlt { get; set; }

		String TranCode { get; set; }

		String ProcedureName { get; set; }
		String ProcedureNameAlt { get; set; }

		String ProcedureSourceName { get; set; }

		String ModelName { get; set; }
   
		String ModelShortName { get; set; }

		String[] ReturnOnExitStates { get; set; }
    
		String[] ReturnOnExitCommands { get; set; }
   
		String NETApplicationName { get; set; }
    
		String NETNamespace { get; set; }
    
		String NETAssemblyVersion { get; set; }
    
		String JavaContext { get; set; }
    
		String JavaPackage { get; set; }
    
		/// <summary>
		/// FlowMode values are Sync = 1, AsyncPoll = 2 and AsyncFF = 3, with no zero member, so a
		/// default(FlowMode) value matches none of them.
		/// </summary>
		FlowMode FlowMode { get; set; }			

		/// <summary>
		/// Get-only, as is MsgobjInstance: the implementation supplies this object, and callers
		/// cannot replace it through this interface.
		/// </summary>
		bravavia.gen.odc.coopflow.IDynamicCoopFlow CoopflowInstance { get; }

		bravavia.gen.odc.msgobj.IDynamicMessage MsgobjInstance { get; }

	}
}
