namespace bravavia.gen.fmrt
{
	using System;
	using System.Collections;
	using System.Xml;
	using bravavia.gen.vwrt;
	using bravavia.gen.exits.amrt;
	using bravavia.gen.abrt;
	using bravavia.gen.abrt.manager;
	using bravavia.gen.csu;
	using bravavia.gen.csu.trace;

	/// <summary>
	/// ProcedureStep
	/// </summary>
	/// <remarks>
	/// This class represents a Procedure Step.
	/// It is serializable so that it can be stored between sessions.
	/// </remarks>
	/// 
	[Serializable]
	public class  ProcedureStep : bravavia.gen.csu.IPoolable
	{
    private int _InternalHashCode;

    public int InternalHashCode
    {
      get { return _InternalHashCode;}
      set { _InternalHashCode = value; }
    }
		private ErrorMessage _ErrorMessage = new ErrorMessage();

		// Constructors

		// In case of reconnect, this constructor will be called if attributes are serialized and
		// this will be inited later. IN case of same connection attributes would not be serialized
		// and constructor with params will be used.
		public ProcedureStep() {}

		public ProcedureStep (XmlNode node, string lmName, string nameSpace)
		{
			_Children = new ArrayList ();
      _OpenWindows = new System.Collections.Specialized.ListDictionary(); 
      _LocalViews = new Hashtable ();
      _MarkedCommands = new ArrayList ();
      _DisabledCommands = new ArrayList();

			foreach (XmlAttribute attr in node.Attributes)
			{
				if (attr.Name == "Id")  _Id = Convert.ToInt32(attr.Value);
				else if (attr.Name == "Name")  _Name = attr.Value;
			}
			foreach (XmlNode childNode in node.ChildNodes)
			{
				if (childNode.Name == "ClearScreenTranCode") _ClearScreenTranCode = childNode.InnerText;
				else if (childNode.Name == "Type") 
				{
					_Type = Convert.ToInt32(childNode.InnerText);
					// _Type is read here and again at ActionBlockName, so a Type element must come
					// before ActionBlockName in the XML. Otherwise _Type is still 0 and the step
					// is treated as non-external.
					if (_Type == (int) STYPE_EXTERNAL) _Loader = ExternalLoader.GetInstance();
					else _Loader = ActionBlockLoader.GetInstance(); 
				}  
				else if (childNode.Name == "ActionBlockName") 
				{
					// An external step names its action block by the step's own Name and ignores
					// the element text. Any other step gets it qualified by namespace, e.g. "Ns" +
					// "." + "Ab" gives "Ns.Ab".
					if (_Type == (int) STYPE_EXTERNAL)	_ActionBlockName = _Name;
					else _ActionBlockName = nameSpace+"."+childNode.InnerText;
				}
				else if (childNode.Name == "ImportViewName") 
				{
					if (childNode.InnerText.Length > 0)	
					{
						// The view types live in a companion assembly named lmName + INTERFACES,
						// e.g. "Model" gives "Model.interfaces". An empty element leaves the view
						// null.
						Type obj = System.Reflection.Assembly.Load(lmName + INTERFACES).GetType(nameSpace+"."+childNode.InnerText);
						_ImportView = (IImportView) Activator.CreateInstance(obj);
					}
				}
				else if (childNode.Name == "ExportViewName") 
				{
					if (childNode.InnerText.Length > 0)	
					{
						Type obj = System.Reflection.Assembly.Load(lmName + INTERFACES).GetType(nameSpace+"."+childNode.InnerText);
						_ExportView = (IExportView) Activator.CreateInstance(obj);
					}
				}
				else if (childNode.Name == "DialogFlowList") _DialogFlowList = new DialogFlowList(childNode);
				else if (childNode.Name == "WindowList") _WindowList = new WindowList(childNode);
				else if (childNode.Name == "InoutViewmap") _InoutViewmap = new InoutViewmap(childNode);
				else if (childNode.Name == "OutinViewmap") _OutinViewmap = new OutinViewmap(childNode);
				else if (childNode.Name == "WindowCommandList") _WindowCommandList = new WindowCommandList(childNode);
			} // foreach
		} // constructor


		// PROPERTIES FOR THE PROCEDURE STEP
		public ProcedureStep Parent
		{
			set { _Parent = value;}
			get	{ return _Parent;}
		}
	
		public ProcedureStep this[int index] 
		{
			set 
			{
        // The child's Index records its path from the root as comma-joined positions. A root "0"
        // with index 2 gives "0,2", and that child's child at 1 gives "0,2,1".
        value.Index = this.Index + "," + index;
				_Children.Insert(index, value);
			}
			get	
			{
				return (ProcedureStep) _Children[index];
			}
		}

		public int Count
		{
			get	{return _Children.Count;}
		}

		public void RemoveChild (ProcedureStep pStep)
		{
			_Children.Remove(pStep);
		}

		/// <summary>
		/// Every step in the subtree except pStep has its windows closed and is returned to the
		/// factory. pStep keeps its windows, but its child list is cleared because it is reached
		/// through the recursion too.
		/// </summary>
		public void Transfer (IBusinessSystemManager bsm, ProcedureStep pStep)
		{
			// If not current one clear the windows 
			if (this != pStep)
			{
				ClearWindows(bsm);
			}
			foreach (ProcedureStep childProcedureStep in _Children)
			{
				childProcedureStep.Transfer(bsm, pStep);
			}
			// Cleared only after the recursion, so the loop never sees the list change while it
			// runs.
			_Children.Clear();
			if (this != pStep)
			{
				// After transfer current one will never be used, so 
				// remove will suffice
				(Factory.GetFactory()).FreeInstance(this);
				// do not reset profile status as it is used when procedure is completed.
			}
		}

		public void Remove (IBusinessSystemManager bsm)
		{
			ClearWindows(bsm);
			foreach (ProcedureStep childProcedureStep in _Children)
			{
				childProcedureStep.Remove(bsm);
			}
			_Children.Clear();
			(Factory.GetFactory()).FreeInstance(this);
			// do not reset profile status as it is used when procedure is completed.
		}

		private void ClearWindows (IBusinessSystemManager bsm)
		{
			// Each open window is closed through the manager before the dictionary is emptied, so
			// the manager sees every close.
			IDictionaryEnumerator it = OpenWindows.GetEnumerator();
			while (it.MoveNext())
			{
			  bsm.CloseWindow((WindowData)it.Value); 
			}
			OpenWindows.Clear();
		}


		public string Index 
		{
			get 
			{
				// A step never placed under a parent is the root, with path "0".
				if (_Index == null)
				{
          _Index = "0";
				}
				return _Index;
			}
			set {_Index = value;}
		}

		public WindowData PrimaryWindowData
		{
			get 
			{
				WindowData wd = null;
				foreach (WindowData wd1 in OpenWindows.Values)
				{
					if (wd1.IsPrimary())
					{
						wd = wd1;
						break;
					}
				}
				return wd;
			}
		}

		public System.Collections.IDictionary OpenWindows
		{
			get {return _OpenWindows;}
		}

    public WindowData FirstWindow
    {
      get
      {
        // With no open windows, MoveNext returns false and reading Value throws
        // InvalidOperationException.
        IDictionaryEnumerator it = OpenWindows.GetEnumerator();
        it.MoveNext();
        return (WindowData)it.Value;
      }
    }

		public WindowData NewWindow(int index, System.Collections.IDictionary pv) 
		{
			return NewWindowNormalize(this.WindowList[index, this, pv]);
		}
		public WindowData NewWindow(string key, System.Collections.IDictionary pv) 
		{
			return NewWindowNormalize(this.WindowList[key, this, pv]);
		}

		private WindowData NewWindowNormalize( WindowData wd )
		{
			// Since the window data is calculated each time afresh on 
			// the basis of the Procedure Variables, 2 objects of 
			// Window Data may turn out to be equal in name but could
			// contain different procedure variable values in which case 
			// they would be considered unequal.

			// Now once procedure variables have changed, equality cannot 
			// be expected to work correctly as the equals method on the 
			// window data only compares the name of the data and if the types
			// match, it does compare the procedure variables, it does not work 
			// correctly in case procedure variables are all alphanumerics.

			// The solution is to compare the old window data with the new one 
			// only in case of the new window data is of type Modeless Single in 
			// which case we must retain reference to the old window data itself.

			if (wd == null)
      {
        return wd;
      }

      // A modeless single window already open is reused, and the freshly built duplicate is
      // returned to the factory. Callers then always get the instance stored in OpenWindows.
      if ( wd.IsModelessSingle )
      {
        WindowData oldWd = null;

        foreach (WindowData wd1 in OpenWindows.Values)
        {
          if (wd1.Equals(wd))
          {
            oldWd = wd1;
            break;
          }

        } // foreach

        if (oldWd != null)
        {
          (Factory.GetFactory()).FreeInstance(wd);
          wd = oldWd;
        }
      }

			// Windows are keyed by Id, and an Id already present is not added a second time.
			if (!OpenWindows.Contains (wd.Id))	OpenWindows.Add(wd.Id, wd);
			return wd;
		}

		public int Id
		{
			get	{return _Id;}	
		}

		public string Name
		{
			get	{return _Name;}	
		}

		public string ClearScreenTranCode
		{
			get	{return _ClearScreenTranCode;}	
		}

		private int Type
		{
			get	{return _Type;}	
		}

		public bool IsExternal
		{
			get	{return _Type == (int) STYPE_EXTERNAL;}	
		}

		public IImportView ImportView
		{
			get {return _ImportView;} 
			set 
			{
				// The first assignment keeps the view built from the XML in _XImportView without
				// freeing it, so reset can restore it. Later assignments free the view they
				// replace.
				if (!_ImportMoved)
				{
					_XImportView = _ImportView;
					_ImportMoved = true;
				}
				else if (_ImportView != null) 
				{
					_ImportView.FreeInstance();
				}
				_ImportView = value;
			}
		} // set ImportView

		public IExportView ExportView
		{
			get {return _ExportView;} 
			set 
			{
				// Same rule as ImportView: the original export view is parked once, and later
				// replacements free their predecessor.
				if (!_ExportMoved)
				{
					_XExportView = _ExportView;
					_ExportMoved = true;
				}
				else if (_ExportView != null) 
				{
					_ExportView.FreeInstance();
				}
				_ExportView = value;
			}
		} // set ExportView

		public string ActionBlockName
		{
			get	{return _ActionBlockName;}
		}

		public WindowList WindowList
		{
			get {return _WindowList;}
		}

		public InoutViewmap InoutViewmap
		{
			get {return _InoutViewmap;}
		}

		public OutinViewmap OutinViewmap
		{
			get {return _OutinViewmap;}
		}

		public DialogFlowList DialogFlowList
		{
			get 
			{
				if (_DialogFlowList == null)
				{
					// Built lazily from a null node, so callers always get a list even when the
					// XML had no DialogFlowList.
					_DialogFlowList = new DialogFlowList(null);
				}
				return _DialogFlowList;
			}
		}

		public WindowCommandList WindowCommandList
		{
			get {return _WindowCommandList;}
		}

		public DialogFlowDefinition DialogFlow
		{
			set {_DialogFlow = value;}
			get	{return _DialogFlow;}
		}

		public Hashtable LocalViews
		{
			get	{return _LocalViews;}
		}

		public IList MarkedCommands
		{
			get	{return _MarkedCommands;}
		}

		public IList DisabledCommands
		{
			get	{return _DisabledCommands;}
		}


		public void Execute (IBusinessSystemManager bsm, bravavia.gen.abrt.IRuntimePStepContext irpsc, string eventHandler)
		{
			//
			// new code to handle retaining state if a DT is received
			//
			if (Trace.IsTracing(TRACE_PSTEP)) Trace.Record(TRACE_PSTEP, "Enter (pstep:" + eventHandler + ")");

			bool retry = true;              
			int return_code = ActionBlockLoader.SUCCESS; 
			
			// The retry count starts at 0 on every Execute, so the limits apply per execution, not
			// across executions.
			bsm.GlobData.GetStateData().SetTransactionRetryCount(0);

			// The state is captured before the first attempt, so each retry restarts from the same
			// command, location, exit state and trancode.
			RetryState curr_state = new RetryState( bsm.GlobData );

			while (retry)
			{
				BeginTransaction(bsm.GlobData);
				// Only an empty handler name resets the export view; a null handler leaves it
				// untouched.
				if ((eventHandler != null && eventHandler.Length == 0)
					&& ExportView != null) 
				{
					ExportView.Reset();
				}
				return_code = _Loader.Execute (bsm, irpsc, ActionBlockName, eventHandler, bsm.GlobData, ImportView, ExportView, null);
				// The retry decision and the choice between commit and rollback read the error
				// data, so both must come before RestoreState, which resets that data.
				retry = RetryTransaction(bsm.GlobData);
				// Each pass ends its transaction, commit or rollback, before the next pass begins
				// a new one.
				EndTransaction(bsm.GlobData);
				if (retry == true)
				{
					curr_state.RestoreState( bsm.GlobData );
				}
			}

			// Runs once, after the last attempt, with that attempt's return code.
			DoErrorMessage(return_code, bsm.GlobData);
			if (Trace.IsTracing(TRACE_PSTEP)) Trace.Record(TRACE_PSTEP, "Exit (pstep:" + eventHandler + ")");
		}

		public void ExecuteUse (IBusinessSystemManager bsm, bravavia.gen.abrt.IRuntimePStepContext irpsc, string eventHandler)
		{
			int return_code = _Loader.Execute (bsm, irpsc, ActionBlockName, eventHandler, bsm.GlobData, ImportView, ExportView, null);
		}

		private void DoErrorMessage(int retCode, GlobData globdata)
		{
			if (retCode == ActionBlockLoader.FAILED_DISPLAY_CUSTOM)
			{
				// A custom display failure shows the message text held in the error data. Every
				// other code lets the error component build its message from the global data.
				_ErrorMessage.DoErrorMessage(globdata.GetErrorData().GetErrorMessage());
			}
			else
			{
				_ErrorMessage.DoErrorMessage(globdata);
			}
		}

		private void BeginTransaction(GlobData globData)
		{
			// External steps run without opening a transaction.
			if (_Type == (int) STYPE_EXTERNAL) return;

			if (Trace.IsTracing(TRACE_PSTEP)) Trace.Record(TRACE_PSTEP, "Enter");
			ITransactionManager mgr = globData.GetDBMSData().GetTransactionManager();
			if (Trace.IsTracing(TRACE_PSTEP)) Trace.Record(TRACE_PSTEP, mgr == null ? "No transaction Manager, returning" : "about to begin transaction");
			if (mgr != null) 
			{
				// A failure to begin is only traced; the action block still runs.
				try {mgr.Begin();} 
				catch (ABException ab) 
				{
					if (Trace.IsTracing(TRACE_PSTEP)) Trace.Record(TRACE_PSTEP, "caught ABException: " + ab.Message);
				}
			}
			if (Trace.IsTracing(TRACE_PSTEP)) Trace.Record(TRACE_PSTEP, "Exit");
		}


		private bool RetryTransaction(GlobData globData)
		{
			if (Trace.IsTracing(TRACE_PSTEP)) Trace.Record(TRACE_PSTEP, "Enter");

			ITransactionManager mgr = globData.GetDBMSData().GetTransactionManager();
			if (mgr == null)
			{
				if (Trace.IsTracing(TRACE_PSTEP))
				{
					Trace.Record( TRACE_PSTEP, "No transaction Manager");
				}
				return false;
			}

			if (!mgr.TransactionCanBeRetried())
			{
				if (Trace.IsTracing(TRACE_PSTEP))
				{
					Trace.Record( TRACE_PSTEP, "Transaction cannot be retried");
				}
				return false;
			}

			ErrorData err = globData.GetErrorData();

			if (Trace.IsTracing(TRACE_PSTEP))
			{
				Trace.Record( TRACE_PSTEP,
					"ErrorData Status:'" + err.GetStatus() + "' LastStatus:'" + err.GetLastStatus() + "'");
			}

			// A retry happens only for deadlock "DT" in the last status or "RT" in the current
			// status. Any other status ends the loop.
			if (err.GetLastStatus() == "DT" || err.GetStatus() == "RT")
			{		
				StateData stateData = globData.GetStateData();
				int retry_count = stateData.GetTransactionRetryCount() + 1;
	
				// The count is stored before the limit checks, so it still holds the final value
				// after the retries run out.
				stateData.SetTransactionRetryCount( retry_count );
	
				// With a limit of 3, counts 1 to 3 retry and count 4 stops, giving 4 attempts in
				// all. The state-data limit and the ultimate limit both apply, and the lower one
				// wins.
				if (retry_count > stateData.GetTransactionRetryLimit())
				{
					if (Trace.IsTracing(TRACE_PSTEP))
					{
						Trace.Record( TRACE_PSTEP,
							"Retry count (" + retry_count + ") exceeds retry limit (" + stateData.GetTransactionRetryLimit() + ")");
					}
					return false;
				}

				if (retry_count > RetryLimitExit.UltimateRetryLimit)
				{
					if (Trace.IsTracing(TRACE_PSTEP))
					{
						Trace.Record( TRACE_PSTEP,
							"Retry count (" + retry_count + ") exceeds ultimate retry limit (" + RetryLimitExit.UltimateRetryLimit + ")");
					}
					return false;
				}

				if (Trace.IsTracing(TRACE_PSTEP))
				{
					Trace.Record( TRACE_PSTEP,
						"Retrying Transaction "+retry_count+" time.");
				}

				return true;
			}
			else
			{
				if (Trace.IsTracing(TRACE_PSTEP))
				{
					Trace.Record( TRACE_PSTEP, "Exit");
				}
				return false;
			}
		}

		class RetryState
		{
			private string Command;
			private string NextLocation;
			private string TranCode;
			private int ExitState;
			private string CurrentABName;

			public RetryState( GlobData gd )
			{
				Command			= gd.GetStateData().Command;
				NextLocation	= gd.GetStateData().NextLocation;
				TranCode		= gd.GetStateData().Trancode;
				ExitState		= gd.GetStateData().ExitState;
				CurrentABName	= gd.GetStateData().CurrentABName;	
			}

			public void RestoreState( GlobData gd )
			{
				gd.GetStateData().Command			= Command;
				gd.GetStateData().NextLocation		= NextLocation;
				gd.GetStateData().ExitState			= ExitState;
				gd.GetStateData().Trancode			= TranCode;
				// The statement marker is reset so that the retried run does not report the failed
				// run's position.
				gd.GetStateData().SetLastStatementNumber( "-000000000" );
				gd.GetStateData().SetCurrentABName( CurrentABName );
				gd.GetErrorData().Reset();	// DT may have our setup this way, but clear it anyway
			}

		}

		private void EndTransaction(GlobData globData)
		{
			if (Trace.IsTracing(TRACE_PSTEP)) Trace.Record(TRACE_PSTEP, "Enter");
	
			ITransactionManager mgr = globData.GetDBMSData().GetTransactionManager();
			if (mgr == null)
			{
				if (Trace.IsTracing(TRACE_PSTEP))
				{
					Trace.Record( TRACE_PSTEP, "No transaction Manager, returning");
				}
			}
			else 
			{
				// Rollback is chosen whenever the error data asks for it. Every other outcome
				// commits.
				if (globData.GetErrorData().isRollbackNeeded())
				{
					if (Trace.IsTracing(TRACE_PSTEP))
					{
						Trace.Record(TRACE_PSTEP, "Attempting rollback");
					}
					try
					{
						mgr.Rollback();
					} 
					catch (ABException ab)
					{
						if (Trace.IsTracing(TRACE_PSTEP))
						{
							Trace.Record(TRACE_PSTEP, "caught ABException: " + ab.Message);
						}
						// A failed rollback returns at once, skipping the exit trace; a failed
						// commit is recorded in the error data and reported by DoErrorMessage.
						return;
					}
				}
				else 
				{
					if (Trace.IsTracing(TRACE_PSTEP))
					{
						Trace.Record(TRACE_PSTEP, "Attempting commit");
					}
	
					try 
					{
						mgr.Commit();
					} 
					catch (ABException ab) 
					{
						if (Trace.IsTracing(TRACE_PSTEP))
						{
							Trace.Record(TRACE_PSTEP, "caught ABException: " + ab.Message);
						}
						globData.GetErrorData().SetStatus(ErrorData.StatusFatalError);
						globData.GetErrorData().SetLastStatus(ErrorData.LastStatusUnexpectedExceptionError);
						globData.GetErrorData().SetErrorEncountered(ErrorData.ErrorEncounteredErrorFound);
						globData.GetErrorData().SetErrorMessage(ab);
					}
				}
				if (Trace.IsTracing(TRACE_PSTEP)) Trace.Record(TRACE_PSTEP, "Exit");
			}
	
		}


		// IPoolable METHODS
		public void reset ()
		{
			// Any replaced view is freed and the original from the XML is restored before it is
			// reset. A pooled step then starts with the views it was built with.
			if (_ImportMoved)
			{
				if (_ImportView != null) _ImportView.FreeInstance();
				_ImportView = _XImportView;
				_ImportMoved = false;
			}
			if (_ImportView != null)
			{
				_ImportView.Reset ();
			}
			if (_ExportMoved)
			{
				if (_ExportView != null) _ExportView.FreeInstance();
				_ExportView = _XExportView;
				_ExportMoved = false;
			}
			if (_ExportView != null)
			{
				_ExportView.Reset ();
			}
			// Local views are freed before the table is cleared, so none stays referenced from
			// here.
			foreach (ILocalView lv in _LocalViews.Values)
			{
				lv.FreeInstance();
			}
			_LocalViews.Clear ();
			_DisabledCommands.Clear ();
			_MarkedCommands.Clear ();
			_OpenWindows.Clear ();
			_Children.Clear ();
			_DialogFlow = null;
			// Parent and dialog flow are dropped, but Index, Name and the XML-derived lists stay
			// with the pooled instance.
			_Parent = null;
		}

		public string PoolName
		{
			set {_PoolName = value;}
			get {return _PoolName;}
		}

		// Fields

		private ProcedureStep _Parent;
		private IList _Children;
    public static String INTERFACES = ".interfaces";

		private string _Index;
		private System.Collections.IDictionary _OpenWindows;

		// from XML 
		private int _Id;
		private string _Name;
		private string _ClearScreenTranCode;
		private int _Type;
		private IImportView _XImportView;
		private bool _ImportMoved;
		private IImportView _ImportView; 
		private IExportView _XExportView;
		private bool _ExportMoved;
		private IExportView _ExportView; 
		private string _ActionBlockName; // to be calculated in constructor from Name and DialogFlow Nameuse
		private WindowList _WindowList;
		private InoutViewmap _InoutViewmap;
		private OutinViewmap _OutinViewmap;
		private DialogFlowList _DialogFlowList;
		private WindowCommandList _WindowCommandList;
		private DialogFlowDefinition _DialogFlow;
		private Hashtable _LocalViews; // {View_Name, View}
		private IList _MarkedCommands;
		private IList _DisabledCommands;
    private const byte STYPE_EXTERNAL = 1;
    private const int TRACE_PSTEP = 256;
		private ActionBlockLoader _Loader;
		private string _PoolName;
	} // class ProcedureStep
} // namespace 
