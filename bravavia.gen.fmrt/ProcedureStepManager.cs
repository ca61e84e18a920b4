/*
 * Keeps the running tree of procedure steps for one business system manager and a current step.
 * Views, windows, commands and local views are read from that current step and written to it. Add
 * pushes a child under the current step and makes it current, Remove pops back to its parent, and
 * Transfer makes the current step the only one known. Each step gets an increasing internal id
 * mapped to its index path. This lets Process reselect the step that owns an event's window,
 * through Traverse, before running the event handler. Window, message-box and property requests go
 * to the Bsm.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Text;

using bravavia.gen.abrt;
using bravavia.gen.abrt.manager;
using bravavia.gen.csu;
using bravavia.gen.csu.exception;
using bravavia.gen.exits.amrt;
using bravavia.gen.localizationrt;
using bravavia.gen.vwrt;

namespace bravavia.gen.fmrt
{
	[Serializable]
	public class ProcedureStepManager : IRuntimePStepContext, IRuntimeManager
	{
		private IBusinessSystemManager _Bsm;
		/// <summary>
		/// Maps each step's internal id to its comma-separated index path, which Traverse reads
		/// back.
		/// </summary>
		private Hashtable _PstepIdToIndexor;
		private ProcedureStep _ProcedureStep;
		/// <summary>
		/// Next id to hand out; ids start at 1 and only grow.
		/// </summary>
		private int UniquePStepInternalHashCode = 1;

		public ProcedureStepManager(IBusinessSystemManager Bsm)
		{
			_Bsm = Bsm;
			_PstepIdToIndexor = new Hashtable();
		}

		public IBusinessSystemManager Bsm
		{
			get{return _Bsm;}
		}

		private Hashtable PstepIdToIndexor
		{
			get{return _PstepIdToIndexor;}
		}

		public ProcedureStep ProcedureStep
		{
			get{return _ProcedureStep;}
			set{_ProcedureStep = value;}
		}

		public WindowData PrimaryWindowData
		{
			get{return ProcedureStep.PrimaryWindowData;}
		}

		/// <summary>
		/// The source views and mapping come from the parent step, so they are null for the root
		/// step.
		/// </summary>
		public IImportView SourceImportView
		{
			get{return (ProcedureStep.Parent != null) ? ProcedureStep.Parent.ImportView : null;}
		}

		public IImportView DestImportView
		{
			get{return ProcedureStep.ImportView;}
		}

		public IExportView SourceExportView
		{
			get{return (ProcedureStep.Parent != null) ? ProcedureStep.Parent.ExportView : null;}
		}

		public IExportView DestExportView
		{
			get{return ProcedureStep.ExportView;}
		}

		public OutinViewmap SourceOutinViewmap
		{
			get{return (ProcedureStep.Parent != null) ? ProcedureStep.Parent.OutinViewmap : null;}
		}

		public void InoutViewmap()
		{
			if(ProcedureStep.InoutViewmap != null)
				ProcedureStep.InoutViewmap.Map(ProcedureStep.ImportView, ProcedureStep.ExportView);
		}

		public void OutinViewmap()
		{
			// The import view is reset before outgoing data is mapped into it, so no earlier
			// values are left behind.
			if(ProcedureStep.ImportView != null)
				((IView)ProcedureStep.ImportView).Reset();
			if(ProcedureStep.OutinViewmap != null)
				ProcedureStep.OutinViewmap.Map(ProcedureStep.ImportView, ProcedureStep.ExportView);
		}
	
		public WindowData NewWindow(int index)
		{
			return ProcedureStep.NewWindow(index, Bsm.LoadModule.PermittedValueTables);
		}
	
		public WindowData NewWindow(String key)
		{
			return ProcedureStep.NewWindow(key, Bsm.LoadModule.PermittedValueTables);
		}
	
		public void LoadCurrent(Event e)
		{
			// The current step changes only when the event's window belongs to another step; ids
			// missing from the map give a null path, and the current step is kept.
			if((e.WindowData != null) && (e.WindowData.ProcedureStepId != ProcedureStep.InternalHashCode))
			{
				ProcedureStep pStep = Traverse((string)PstepIdToIndexor[e.WindowData.ProcedureStepId]);
				if(pStep != null)
					ProcedureStep = pStep;
			}
		}
	
		public void LoadCurrent(int id)
		{
			ProcedureStep pStep = Traverse((string)PstepIdToIndexor[id]);
			if(pStep != null)
				ProcedureStep = pStep;
		}
	
		public bool IsWindowed()
		{
			return (ProcedureStep.WindowList != null && ProcedureStep.WindowList.Count != 0);
		}
	
		public bool IsWindowing()
		{
			return ProcedureStep.OpenWindows.Keys.Count > 0;
		}
	
		/// <summary>
		/// Pushes a new step: it is stored at the next free child slot of the current step, linked
		/// to that step as its parent, made current, and registered under a fresh id.
		/// </summary>
		public void Add(ProcedureStep pStep)
		{
			if(ProcedureStep != null)
			{
				ProcedureStep[ProcedureStep.Count] = pStep;
			}
			pStep.Parent = ProcedureStep;
			ProcedureStep = pStep;
			pStep.InternalHashCode = UniquePStepInternalHashCode++;
			PstepIdToIndexor.Add(pStep.InternalHashCode, pStep.Index);
		}
	
		public void Add(ProcedureStep pStep, IImportView ia, IExportView oa)
		{
			Add(pStep);
			ProcedureStep.ImportView = ia;
			ProcedureStep.ExportView = oa;
		}
	
		/// <summary>
		/// The root step is never removed; for a child, the parent becomes current before the child
		/// is cleaned up and detached.
		/// </summary>
		public void Remove()
		{
			ProcedureStep pStep = ProcedureStep;
			if(pStep.Parent != null)
			{
				ProcedureStep = pStep.Parent;
				PstepIdToIndexor.Remove(pStep.InternalHashCode);
				pStep.Remove(Bsm);
				ProcedureStep.RemoveChild(pStep);
			}
		}

		public void Transfer()
		{
			// Climbs to the root, then has the root pass control to the current step, which is cut
			// from its parent and given a null index. The id map is left holding only that step,
			// so later lookups of older ids find no path.
			ProcedureStep pStep = ProcedureStep;
			while(pStep.Parent != null)
				pStep = pStep.Parent;
			ProcedureStep.Parent = null;
			pStep.Transfer(Bsm, ProcedureStep);
			ProcedureStep.Index = null;
			PstepIdToIndexor.Clear();
			PstepIdToIndexor.Add(ProcedureStep.InternalHashCode, ProcedureStep.Index);
		}
	
		private ProcedureStep Traverse(String index)
		{
			if(index == null)
				return null;
			// Example: "0,2,1" starts at the root and goes to child 2, then its child 1; the first
			// element is skipped.
			String[] s = index.Split(new Char[] {','});
			ProcedureStep pStep = ProcedureStep;
			while(pStep.Parent != null)
				pStep = pStep.Parent;
	
			for(int i = 1; i < s.Length; i++)
				pStep = pStep[Convert.ToInt32(s[i])];
	
			return pStep;
		}
	
		/**
		 * Executes a procedure step
		 */
		public void Execute()
		{
			ProcedureStep.Execute(Bsm, this, "");
		}
	
		public void ExecuteUse(String eventHandler)
		{
			ProcedureStep.ExecuteUse(Bsm, this, eventHandler);
		}
	
		public void RemoveWindow(WindowData wd)
		{
			ProcedureStep.OpenWindows.Remove(wd.Id);
		}

		/**
		 * Main event processing mechanism.
		 */
		public void Process()
		{
			LoadCurrent(Bsm.CurrentEvent);
			// The command is the event's Ecommand when it is not empty, else the value of its
			// Command object, else the command already in the state data.
			Bsm.GlobData.GetStateData().Command = Bsm.CurrentEvent.Ecommand.Length > 0 ? Bsm.CurrentEvent.Ecommand : Bsm.CurrentEvent.Command != null ? Bsm.CurrentEvent.Command.Value : Bsm.GlobData.GetStateData().Command;

			ProcedureStep.Execute(Bsm, this, Bsm.CurrentEvent.Handler);
		}

		// Methods for IRuntimePStepContext
		public void StoreAlerts(WindowData wd)
		{
			Bsm.StoreAlerts(wd);
		}

		/// <summary>
		/// Local views are cached per step under the type name; a cached view is returned without
		/// loading anything.
		/// </summary>
		public Object GetInstance(String pstepName, String typeName)
		{
			// Check if this View has already been instantiated
			if (ProcedureStep.LocalViews[typeName] != null) 
				return ProcedureStep.LocalViews[typeName];
	
			// if instance was not already created, find the matching lm
			String lmName = Bsm.LoadModule.Name;
			// The module name comes from the cross-reference entry for this step when there is
			// one, else from the running load module.
			PstepAndLm pstepAndLm = Bsm.LoadModule.PstepLmXref[pstepName];
			if(pstepAndLm != null)
				lmName = pstepAndLm.LmName;
			Type type = null;
			// The assembly named with the INTERFACES suffix is tried first; the plain module
			// assembly is searched only when the type was not found there.
			Assembly assembly = Assembly.Load(lmName + ProcedureStep.INTERFACES);
			if(assembly != null)
				type = assembly.GetType(typeName);
			if(type == null)
			{
				assembly = Assembly.Load(lmName);
				if(assembly != null)
					type = assembly.GetType(typeName);
			}
			Object locviewObj = GetInstance(type);
			// Only ILocalView instances are cached, so other objects are built again on every
			// call.
			if(locviewObj is ILocalView)
				ProcedureStep.LocalViews.Add(typeName, locviewObj);
			return locviewObj;
		}

		public Object GetInstance(Assembly assembly, String typeName)
		{
			// Check if this View has already been instantiated
			String locViewName = ProcedureStep.Name + "_" + typeName;
			if(ProcedureStep.LocalViews[locViewName] != null)
				return ProcedureStep.LocalViews[locViewName];
	
			Object locviewObj = GetInstance(assembly.GetType(typeName));
            if(locviewObj is ILocalView) 
                    ProcedureStep.LocalViews.Add(locViewName, locviewObj); 
            return locviewObj; 

		}

		public void UseActionBlock(Assembly assembly, String typeName, String eventName, IImportView importView, IExportView exportView)
		{
			ActionBlockLoader.GetInstance().Execute(Bsm, this, typeName, eventName, Bsm.GlobData, importView, exportView, assembly);
		}
	
		public void UseDerivedActionBlock(Assembly assembly, String typeName, String eventName,
			Object backingStore, String viewStatus, IImportView importView,
			IExportView exportView)
		{
			ActionBlockLoader.GetInstance().ExecuteDerived(Bsm, this, typeName, eventName, Bsm.GlobData, backingStore, viewStatus, importView, exportView, assembly);
		}

		/**
		 * Executes the named procedure step synchronously.
		 */
		public void UsePStepSync(String pstepName, String eventName, IImportView importView, IExportView exportView)
		{
			Bsm.UsePStepSync(pstepName, eventName, importView, exportView);
		}

		public void UsePStepAsyncSend(String pstepName, String eventName, AsyncRequestInfo info, IImportView importView)
		{
			UseUnimplementedError();
		}

		public void UsePStepAsyncGet(AsyncRequestInfo info, IExportView exportView)
		{
			UseUnimplementedError();
		}

		public void UsePStepAsyncCheck(AsyncRequestInfo info)
		{
			UseUnimplementedError();
		}
		
		public void UsePStepAsyncIgnore(AsyncRequestInfo info)
		{
			UseUnimplementedError();
		}

		public void MarkCommand(String command)
		{
			Command c = ProcedureStep.WindowCommandList[command];
			// A command is marked at most once; DisableCommand keeps the same rule for the
			// disabled list.
			if(!ProcedureStep.MarkedCommands.Contains(c))
				ProcedureStep.MarkedCommands.Add(c);
		}
	
		public void UnmarkCommand(String command)
		{
			ProcedureStep.MarkedCommands.Remove(ProcedureStep.WindowCommandList[command]);
		}
	
		public void RefreshWindow()
		{
			_Bsm.RefreshWindow();
		}

		public void OpenWindow(String window)
		{
			_Bsm.OpenWindow(window);
		}
	
		public void CloseWindow(String window)
		{
			_Bsm.CloseWindow(window);
		}
	
		public void EnableCommand(String command)
		{
			ProcedureStep.DisabledCommands.Remove(ProcedureStep.WindowCommandList[command]);
		}
	
		public void DisableCommand(String command)
		{
			Command c = ProcedureStep.WindowCommandList[command];
			if(!ProcedureStep.DisabledCommands.Contains(c))
				ProcedureStep.DisabledCommands.Add(c);
		}
	
		public void SetNextLocation(String nextLocation)
		{
			_Bsm.GlobData.GetStateData().NextLocation = nextLocation;
		}
	
		/**
		 * @param int the exit state int value
		 * @return String the string value of the exit state
		 */
		public String GetExitStateName(int id)
		{
			// Example: id 42 with no name in ExitStateList gives "0000000042"; id 0 gives ten
			// zeros at once, and names of ten or more characters stay as they are.
			if(id == 0)
				return "0000000000";
			String esName = Bsm.LoadModule.ExitStateList[id];
			if(esName == null)
			{
				esName = Convert.ToString(id);
				if(esName.Length < 10)
				{
					StringBuilder sb = new StringBuilder("0000000000".Substring(0, 10 - esName.Length));
					sb.Append(esName);
					esName = sb.ToString();
				}
			}
			return esName;
		}
	
		public void Beep(int frequency, int duration)
		{
		}
	
		public String MessageBox(String message, String title, String buttonStyle,
			int defaultButton, String iconStyle, String modality, int windowHandle,
			bool beep)
		{
			return _Bsm.MessageBox.DoMessageBox(message, title, buttonStyle, defaultButton, iconStyle, modality, windowHandle, beep);
		}
	
		public void PrintWindow(int windowHandle, String printer)
		{
		}
	
		public FileInfo OpenFileDialog(String[,] filters, int defaultFilterIndex)
		{
			return null;
		}
	
		public Object GetApplicationObject()
		{
			return _Bsm.ApplicationObject;
		}
	
		/// <summary>
		/// These locale getters turn the user exit's separator and currency values into strings.
		/// </summary>
		public String GetLocalCurrencySymbol()
		{
            return Convert.ToString(Bsm.UserExit.CurrencySign);
		}

		public String GetLocalThousandthsSeparator()
	{
        return Convert.ToString(Bsm.UserExit.ThousandsSeparator);
	}

	public String GetLocalDecimalSeparator()
	{
        return Convert.ToString(Bsm.UserExit.DecimalSeparator);
	}

	public String GetLocalDateSeparator()
	{
        return Convert.ToString(Bsm.UserExit.DateSeparator);
	}

		public String GetLocalTimeSeparator()
		{
        
        return Convert.ToString(Bsm.UserExit.TimeSeparator);
	}

		public bool RetrieveDBMSDataSourceInfo(String logicalName, DataSourceInfo dsInfo, int attempts)
	{
		return true;
	}

		public bool ConnectionErrorOccurred(String logicalName, Exception e, int attempts)
	{
		return false;
	}

		/// <summary>
		/// Looks for the first event whose Type matches the trigger name, ignoring case, and queues
		/// a copy of it marked as a user-defined event. Open windows are checked first, then the
		/// rest of the step's windows.
		/// </summary>
		public void TriggerUserEvent(String triggerName)
		{
			triggerName = triggerName.Trim();
			ArrayList visitedWindows = new ArrayList();
			Array wdArray = Array.CreateInstance(typeof(WindowData), ProcedureStep.OpenWindows.Keys.Count);
			ProcedureStep.OpenWindows.Values.CopyTo(wdArray, 0);
			// Open windows are checked in the reverse of the order OpenWindows gives its values.
			Array.Reverse(wdArray);
			foreach (WindowData wd in wdArray)
			{
				// Windows are tracked by name, so a window already checked is not checked again.
				if(!visitedWindows.Contains(wd.Name))
				{
					if(CheckEventListForUDE(wd.EventList, triggerName))
						return;
					visitedWindows.Add(wd.Name);
				}
			}
			foreach (String wname in ProcedureStep.WindowList.WindowNames)
			{
				if(!visitedWindows.Contains(wname))
				{
					// Windows that are not open are built only to read their events, then freed
					// straight away, whether or not a match was found.
					WindowData wd = ProcedureStep.WindowList[wname, ProcedureStep, Bsm.LoadModule.PermittedValueTables];
					bool gotIt = CheckEventListForUDE(wd.EventList, triggerName);
					Factory.GetFactory().FreeInstance(wd);
					if(gotIt)
						return;
					visitedWindows.Add(wname);
				}
			}
		}
	
		public Object GetRequest()
		{
			return _Bsm.Request;
		}

		public Object GetResponse()
		{
			return _Bsm.Response;
		}

		public bool SetProperty(Object obj, String propertyName, GlobData globdata, Object value, Object[] indices)
		{
			// The window is refreshed first when the object's assembly full name starts with a
			// fixed prefix, compared in upper case. The call is then forwarded to the application
			// object, as in GetProperty and InvokeMethod.
			if(obj.GetType().Assembly.ToString().ToUpper().StartsWith("ALROREN.ALLFUSION"))
				RefreshWindow();
			return _Bsm.ApplicationObject.SetProperty(obj, propertyName, globdata, value, indices);
		}

		public bool GetProperty(Object obj, String propertyName, GlobData globdata,
            Object[] indices, Type retObjectType, bool isComplete, Stack stack)
		{
			if(obj.GetType().Assembly.ToString().ToUpper().StartsWith("ALROREN.ALLFUSION"))
				RefreshWindow();
			return _Bsm.ApplicationObject.GetProperty(obj, propertyName, globdata, indices, retObjectType, isComplete, stack);
		}

		public bool InvokeMethod(Object obj, String methodName, GlobData globdata, Type[] parmClasses,
			Object[] parmObjects, Type retObjectType, bool isComplete, Stack stack)
		{
			if(obj.GetType().Assembly.ToString().ToUpper().StartsWith("ALROREN.ALLFUSION"))
				RefreshWindow();
			return _Bsm.ApplicationObject.InvokeMethod(obj, methodName, globdata, parmClasses, parmObjects, retObjectType, isComplete, stack);
		}
	
		/// <summary>
		/// Uses a public method named GetInstance with no arguments as a factory when the type has
		/// one, else the parameterless constructor; a null type gives null.
		/// </summary>
		private Object GetInstance(Type t)
		{
			if(t == null)
				return null;
			Object obj = null;
			MethodInfo mi = t.GetMethod("GetInstance");
			if(mi != null)
			{
				obj = mi.Invoke(t, null);
			}
			else
			{
				obj = Activator.CreateInstance(t);
			}
			return obj;
		}
	
		/// <summary>
		/// Reports the request as an error in global data: the error flag is set, the last status
		/// is "UE", the message number is zero, and the message text comes from the runtime message
		/// bundle for the current culture.
		/// </summary>
		private void UseUnimplementedError()
		{
			Bsm.GlobData.GetErrorData().SetErrorEncountered('Y');
			Bsm.GlobData.GetErrorData().SetLastStatus("UE");
			Bsm.GlobData.GetErrorData().SetErrorMessageNumber(0);
			Bsm.GlobData.GetErrorData().SetErrorMessage(MessageBundle.GetMessage("fmrt", 7112, new Object[0], Bsm.GlobData.GetStateData().Culture));
		}
	
		private bool CheckEventListForUDE(IList eventList, String triggerName)
		{
			foreach (Event e in eventList)
			{
				if(String.Compare(triggerName, e.Type, true) == 0)
				{
					// A clone is queued, so the window's own event definition is never flagged.
					Event udeEvent = (Event)e.Clone();
					udeEvent.IsUDE = true;
					Bsm.QueueEvent(udeEvent);
					return true;
				}
			}
			return false;
		}
	}
}
