/*
 * Runs one action block's event handler through reflection. Execute and ExecuteDerived build two
 * matching arrays: one holds parameter types and the other holds argument values, taken from the
 * runtime context, global data and the views. GetHandler turns the event name into a method name.
 * Invoke gets the action block object from the Factory and calls the method that matches that name
 * and those types. Failures are not thrown to the caller: Invoke writes them into globdata's error
 * data, so callers must check that data, not the returned code. GetInstance hands out one shared
 * instance.
 */
using System;
using System.Reflection;
using System.Text;

using bravavia.gen.abrt;
using bravavia.gen.csu;
using bravavia.gen.csu.trace;
using bravavia.gen.vwrt;
using bravavia.gen.localizationrt;

namespace bravavia.gen.fmrt
{
	/// <summary>
	/// @PSTEPF-DE - This class dynamically loads and executes a destination entry type
	/// action block.
	/// </summary>
	[Serializable]
	public class ActionBlockLoader
	{
		/// <summary>
		/// Execute returns SUCCESS whether or not the handler succeeded, because failures are
		/// reported through globdata's error data and not through this code.
		/// </summary>
		public static int SUCCESS = 0;
		public static int FAILED_RESTART = 1;
		public static int FAILED_TERMINATE = 2;
		public static int FAILED_DISPLAY = 3;
		public static int FAILED_DISPLAY_CUSTOM = 4;

		/// <summary>
		/// Trace flag used for every Trace check and record in this class.
		/// </summary>
		private const int TRACE_STEPF = 256;
		/// <summary>
		/// Message numbers in the "fmrt" message bundle, chosen in Invoke by exception type: 7003
		/// for UnauthorizedAccessException, 7004 for TargetInvocationException and 7000 for any
		/// other exception.
		/// </summary>
		private const int MSG_BAD_DYNAMIC_LOAD = 7003;
		private const int MSG_FAILED_INVOKING_ACTION_BLOCK_METHOD = 7004;
		private const int MSG_SEND_RECEIVE_FAILED = 7000;
		/// <summary>
		/// Last-status value written into the error data when the handler cannot be invoked or
		/// throws.
		/// </summary>
		private const string STATUS_NOT_OK = "UE";

		public ActionBlockLoader()
		{
		}

        /// <summary>
        /// GetInstance for .Net is from an atomic point of view within reach ( this is not true thread safety ).
		/// </summary>
		public static ActionBlockLoader GetInstance() {
			// Returns the instance created by the static field initializer, so every caller shares
			// one object; the class keeps no per-call state in fields.
			return _ActionBlockLoader;
		}//GetInstance()

		public virtual int Execute(IBusinessSystemManager bsm, IRuntimePStepContext irpsc, string actionBlockName, 
			string eventHandler, GlobData globdata, IImportView importView, IExportView exportView, Assembly assembly)
		{
			if (Trace.IsTracing(TRACE_STEPF)) {
				Trace.Record(TRACE_STEPF, "Enter");
			}
			Type[] cArgs = null;
			Object[] oArgs = null;

			// The first handler parameter is looked up as System.Object but receives irpsc itself,
			// so the handler signature starts with object, then the context type, then the
			// globdata type.
			Type objectType = System.Type.GetType("System.Object");
			Type irpscType = irpsc.GetType();
			Type globdataType = globdata.GetType(); 
			
			// Each null view is left out of both arrays, giving 3, 4 or 5 arguments; with only an
			// import view the lookup types are (object, context, globdata, import view).
			if (importView == null) {
				if (exportView == null) {
					cArgs = new Type[] {objectType,irpscType,globdataType};
					oArgs = new Object[] {irpsc,irpsc,globdata};			
				}
				else {
					cArgs = new Type[] {objectType,irpscType,globdataType,exportView.GetType()};
					oArgs = new Object[] {irpsc,irpsc,globdata,exportView};				
				}
			}
			else {
				if (exportView == null) {
					cArgs = new Type[] {objectType,irpscType,globdataType,importView.GetType()};
					oArgs = new Object[] {irpsc,irpsc,globdata,importView};				
				}
				else {
					cArgs = new Type[] {objectType,irpscType,globdataType,importView.GetType(),exportView.GetType()};
					oArgs = new Object[] {irpsc,irpsc,globdata,importView,exportView};				
				}
			}

			// The event name goes through GetHandler, so an event "Ok" calls ExecuteOk; Invoke
			// absorbs any failure, so control always reaches the SUCCESS return.
			Invoke(bsm,irpsc,globdata,actionBlockName,GetHandler(eventHandler),cArgs,oArgs, assembly);
			if (Trace.IsTracing(TRACE_STEPF)) {
				Trace.Record(TRACE_STEPF, "Exit");
			}
			return SUCCESS;
		}//Execute()

		/// <summary>
		/// Derived Views - This method will rarely be used, only used in case there is
		/// no direct mapping between ExportView and ImportView.
		/// NESTED windows are handled via this method.
		/// Cannot be called from STEPF,
		/// since STEPF do not have exclusive control of view backingstore and viewstatus.
		/// </summary>
		/// <param name="bsm"></param>
		/// <param name="irpsc"></param>
		/// <param name="actionBlockName"></param>
		/// <param name="eventHandler"></param>
		/// <param name="globdata"></param>
		/// <param name="backingStore"></param>
		/// <param name="viewStatus"></param>
		/// <param name="importView"></param>
		/// <param name="exportView"></param>
		/// <param name="assembly"></param>
		public void ExecuteDerived(IBusinessSystemManager bsm, IRuntimePStepContext irpsc, string actionBlockName, 
			string eventHandler, GlobData globdata, Object backingStore, string viewStatus, IImportView importView, 
			IExportView exportView, Assembly assembly) 
		{
			if ( Trace.IsTracing(TRACE_STEPF) ) Trace.Record(TRACE_STEPF, "Enter");
			
			Type objectType = System.Type.GetType("System.Object");
			Type irpscType = irpsc.GetType();
			Type globdataType = globdata.GetType();
			
			// Unlike Execute, every value here has GetType called on it, so backingStore,
			// viewStatus and both views must be non-null; the handler must take these seven
			// parameters in this order.
			Type[] cArgs = new Type[] {
										  objectType
										  ,irpscType
										  ,globdataType
										  ,backingStore.GetType()
										  ,viewStatus.GetType()
										  ,importView.GetType()
										  ,exportView.GetType()
									  };

			object[] oArgs = new Object[] {irpsc,irpsc,globdata,backingStore,viewStatus,importView,exportView};				

			Invoke(bsm,irpsc,globdata,actionBlockName,GetHandler(eventHandler),cArgs,oArgs, assembly);
			if ( Trace.IsTracing(TRACE_STEPF) ) Trace.Record(TRACE_STEPF, "Exit");
		}//ExecuteDerived()

		/// <summary>
		/// Builds a handler method name from an event name. Null or empty gives "Execute". A name
		/// without the prefix gets it added in front, so "Ok" becomes "ExecuteOk". A name that
		/// already starts with "Execute" is kept as it is. The prefix test is case-sensitive.
		/// </summary>
		private string GetHandler(string eventHandler){
			if (Trace.IsTracing(TRACE_STEPF)) {
				Trace.Record(TRACE_STEPF, "Enter");
			}
			String retval = eventHandler;
			if(eventHandler == null || eventHandler.Length == 0){
				retval = "Execute";
			}
			else if(!eventHandler.StartsWith("Execute")){
				retval = "Execute"+eventHandler;
			}
			if (Trace.IsTracing(TRACE_STEPF)) {
				Trace.Record(TRACE_STEPF, "Exit");
			}
			return retval;
		}//GetHandler

		private void Invoke(IBusinessSystemManager bsm, IRuntimePStepContext irpsc, GlobData globdata, string abName, string handlerName, Type[] cArgs, Object[] oArgs, Assembly assembly) {
			if (Trace.IsTracing(TRACE_STEPF)) {
				Trace.Record(TRACE_STEPF, "Enter");
			}

            // The vendor passed to the Factory is the simple name of the supplied assembly; when
            // no assembly is given, the load module's name is used.
            String vendor = (assembly != null) ? assembly.GetName().Name : bsm.LoadModule.Name;

			ABBase ab = (ABBase)Factory.GetFactory().GetInstance(Builder.GetBuilder(),abName,null, vendor);
			
            // A missing action block is not counted as an error: the method returns without
            // setting any error data in globdata.
            if (ab == null) {
				if (Trace.IsTracing(TRACE_STEPF)) {
					Trace.Record(TRACE_STEPF, "No Action Block logic found for " + abName);
					Trace.Record(TRACE_STEPF, "Exit");
				}
				return;
			}

			try {
				//@PSTEPF-DT Use correct Invoke method.
				MethodInfo handler = ab.GetType().GetMethod(handlerName,cArgs);
				handler.Invoke(ab,oArgs);
			} 
			catch(Exception e) {
				string message = e.Message;
				if(Trace.IsTracing(TRACE_STEPF)){
					StringBuilder traceMsg = new StringBuilder(
						"Failed to load "+abName+"."+handlerName+"(");
					// Appends the parameter types separated by commas, with none after the last,
					// to give "Failed to load Block.Handler(T1,T2,T3): message".
					for (int i = 0;i < cArgs.Length;i++ ) {
						traceMsg.Append(cArgs[i].ToString());
						if(i < cArgs.Length-1)traceMsg.Append(",");
					}
					traceMsg.Append("): "+e.Message);
					Trace.Record(TRACE_STEPF, traceMsg.ToString());
				}
				if(e is UnauthorizedAccessException){
					message = MessageBundle.GetMessage("fmrt",MSG_BAD_DYNAMIC_LOAD,
						new object[]{abName,e.Message},
                        globdata.GetStateData().Culture);
					if(Trace.IsTracing(TRACE_STEPF))
						Trace.Record(TRACE_STEPF,"UnauthorizedAccessException on method: "+
							handlerName+" : "+e.Message);
				} else if(e is TargetInvocationException){
					// A TargetInvocationException wraps an exception thrown inside the handler
					// itself, so the innermost cause from GetBaseException goes into the message.
					message = MessageBundle.GetMessage("fmrt",MSG_FAILED_INVOKING_ACTION_BLOCK_METHOD,
						new object[]{handlerName,((TargetInvocationException)e).GetBaseException().ToString()},
                        globdata.GetStateData().Culture);
					if(Trace.IsTracing(TRACE_STEPF))
						Trace.Record(TRACE_STEPF,"InvocationTargetException on method: "+
							handlerName+" : "+((TargetInvocationException)e).GetBaseException().ToString());
				} else {
					message = MessageBundle.GetMessage("fmrt",MSG_SEND_RECEIVE_FAILED,
						new object[]{abName,e.Message},
                        globdata.GetStateData().Culture);
					if(Trace.IsTracing(TRACE_STEPF))
						Trace.Record(TRACE_STEPF,"Failed to invoke the method: "
							+handlerName+" : "+e.Message);
				}
				// Every caught failure sets the same error fields: error encountered 'Y', last
				// status "UE", the localized message and message number 0.
				globdata.GetErrorData().SetErrorEncountered('Y');
				globdata.GetErrorData().SetLastStatus(STATUS_NOT_OK);
				globdata.GetErrorData().SetErrorMessage(message);
				globdata.GetErrorData().SetErrorMessageNumber((short)0);
			}	 

			if ( Trace.IsTracing(TRACE_STEPF) ) {
				Trace.Record(TRACE_STEPF, "Exit");
			}
		}//Invoke()
		
		/// <summary>
		/// Created during type initialization, before GetInstance can be called, so GetInstance
		/// never returns null.
		/// </summary>
		private static ActionBlockLoader _ActionBlockLoader = new ActionBlockLoader();
	} //ActionBlockLoader
} //Namespace
