/*
 * Drives event processing for one GUI business-system session, linking a window manager with the
 * procedure step manager and flow manager it creates. ProcessEvent first loads state: the
 * instigating event at the head of the queue, the current procedure step and its load module,
 * global state data and transaction managers. It then drains the event queue, handing each event
 * to the runtime manager chosen by its kind and queuing any window dependencies and flows that
 * result. Link, Transfer and Return move between procedure steps, and LoadModule is switched to
 * whichever module holds the step now current. A name table, filled each time LoadModule is set,
 * records which load module holds each procedure step.
 */
namespace bravavia.gen.amrt
{
    using System;
    using System.Collections;

    using IBusinessSystemManager = bravavia.gen.fmrt.IBusinessSystemManager;
    using IRuntimeManager = bravavia.gen.fmrt.IRuntimeManager;
    using Event = bravavia.gen.fmrt.Event;
    using Flow = bravavia.gen.fmrt.Flow;
    using IImportView = bravavia.gen.vwrt.IImportView;
    using IExportView = bravavia.gen.vwrt.IExportView;
    using IWindowManager = bravavia.gen.wmrt.IWindowManager;
    using IDotNotationWindowManager = bravavia.gen.wmrt.IDotNotationWindowManager;
    using WindowData = bravavia.gen.fmrt.WindowData;
    using ProcedureStep = bravavia.gen.fmrt.ProcedureStep;
    using ProcedureStepManager = bravavia.gen.fmrt.ProcedureStepManager;
    using DialogFlowDefinition = bravavia.gen.fmrt.DialogFlowDefinition;
    using FlowManager = bravavia.gen.fmrt.FlowManager;
    using ControlData = bravavia.gen.fmrt.ControlData;
    using LoadModule = bravavia.gen.fmrt.LoadModule;
    using PstepAndLm = bravavia.gen.fmrt.PstepAndLm;
    using TranData = bravavia.gen.odc.TranData;
    using Alert = bravavia.gen.fmrt.Alert;
    using RuntimeException = bravavia.gen.fmrt.RuntimeException;
    using GenException = bravavia.gen.csu.exception.GenException;
    using OutinViewmap = bravavia.gen.fmrt.OutinViewmap;
    using GlobData = bravavia.gen.abrt.GlobData;
    using DBMSData = bravavia.gen.abrt.DBMSData;
    using ABException = bravavia.gen.abrt.ABException;
    using Trace = bravavia.gen.csu.trace.Trace;
    using ExitErrorMessage = bravavia.gen.localizationrt.MessageBundle;
    using DefaultYearExit = bravavia.gen.exits.amrt.DefaultYearExit;
    using LocaleExit = bravavia.gen.exits.amrt.LocaleExit;
    using UserExit = bravavia.gen.exits.amrt.UserExit;
    using SrvrErrorExit = bravavia.gen.exits.amrt.SrvrErrorExit;
    using IMessageBox = bravavia.gen.fmrt.IMessageBox;
    using ICloseWindow = bravavia.gen.wmrt.ICloseWindow;
    using ResourceHandler = bravavia.gen.wmrt.ResourceHandler;
    using WindowManager = bravavia.gen.wmrt.WindowManager;
    using Factory = bravavia.gen.csu.Factory;
    using IPoolable = bravavia.gen.csu.IPoolable;
    using IApplicationObject = bravavia.gen.fmrt.IApplicationObject;

    /// <summary>
    /// Three exits are NonSerialized, and their getters create them again when null, so they come
    /// back after deserialization. UserExit is serialized and is rebuilt whenever LoadModule is
    /// set.
    /// </summary>
    [Serializable]
    public class BusinessSystemManager : IBusinessSystemManager, IRuntimeManager
    {
        private ProcedureStepManager _ProcedureStepManager = null;
        private FlowManager _FlowManager = null;
        private IWindowManager _WindowManager = null;
        private StartupInfo _StartupInfo = null;
        /// <summary>
        /// Maps each procedure step name to the name of the load module that holds it. Each
        /// registered module's own name is also a key, marking that module as already registered.
        /// </summary>
        private Hashtable _PstepToLm = null;
        [NonSerialized] private DefaultYearExit _DefaultYearExit = null;
        [NonSerialized] private LocaleExit _LocaleExit = null;
        private UserExit _UserExit = null;
        [NonSerialized] private SrvrErrorExit _SrvrErrorExit = null;
        private LoadModule _LoadModule = null;
        private GlobData _GlobData = null;
        private IList _Events = null;
        /// <summary>
        /// The event at the head of the queue when processing starts; LoadEvent sets it, and the
        /// dialog OK and CANCEL handling close its window.
        /// </summary>
        private Event _InstigatingEvent = null;
        private Event _CurrentEvent = null;
        /// <summary>
        /// May be null; the EventQueue property recreates an empty queue on demand.
        /// </summary>
        private EventQueue _EventQueues = null;
        /// <summary>
        /// True only while UsePStepSync runs; WillReturn skips the resource handler while it is
        /// set.
        /// </summary>
        private bool _IsUsePStepSync = false;
        private IApplicationObject _ApplicationObject = null;

        /// <summary>
        /// Order matters: the window manager gets its back-reference first, and _PstepToLm must
        /// exist before LoadModule is assigned, because that setter fills it. The setter also
        /// builds UserExit from the module's extension table.
        /// </summary>
        public BusinessSystemManager(IWindowManager wm, StartupInfo startupInfo)
        {
            this._WindowManager = wm;
            this._WindowManager.SetBusinessSystemManager(this);
            this._FlowManager = new FlowManager(this);
            this._ProcedureStepManager = new ProcedureStepManager(this);
            this._StartupInfo = startupInfo;
            this._GlobData = new GlobData();
            this._Events = new ArrayList();
            this._PstepToLm = new Hashtable();
            this._EventQueues = new EventQueue(0);
            this.LoadModule = LoadModule.GetInstance(this.StartupInfo.LoadModule);
            // Looks up the step for the startup transaction code; if none matches, the first step
            // in the module's list is used.
            ProcedureStep temp_pstep = this._LoadModule.PstepList[this.StartupInfo.TranCode, true, this.LoadModule.ExtensionTable.NameSpace];
            if (temp_pstep == null)
                temp_pstep = this._LoadModule.PstepList[0, this.LoadModule.ExtensionTable.NameSpace];
            this._ProcedureStepManager.Add(temp_pstep);
        }
        public IApplicationObject ApplicationObject 
        {
            get 
            {
                // Created on first use; if the window manager is not an IDotNotationWindowManager,
                // the constructor receives null.
                if (_ApplicationObject == null)
                    _ApplicationObject = new ApplicationObject(_WindowManager as IDotNotationWindowManager);
                return _ApplicationObject;
            }
        }
        private ProcedureStepManager ProcedureStepManager
        {
            get
            {
                return this._ProcedureStepManager;
            }
        }
        private FlowManager FlowManager
        {
            get
            {
                return this._FlowManager;
            }
        }
        private IWindowManager WindowManager
        {
            get
            {
                return this._WindowManager;
            }
        }
        public IMessageBox MessageBox
        {
            get
            {
                return this.WindowManager.MessageBox;
            }
        }
        private StartupInfo StartupInfo
        {
            get
            {
                return this._StartupInfo;
            }
        }
        private Hashtable PstepToLm
        {
            get
            {
                return this._PstepToLm;
            }
        }
        private WindowData PrimaryWindowData
        {
            get
            {
                // Falls back to the instigating event's window data when the procedure step
                // manager has no primary window.
                return (this.ProcedureStepManager.PrimaryWindowData != null)
                    ? this.ProcedureStepManager.PrimaryWindowData : this.InstigatingEvent.WindowData;
            }
        }
        private bravavia.gen.wmrt.ResourceHandler ResourceHandler
        {
            get
            {
                return this.WindowManager.ResourceHandler;
            }
        }
        public DefaultYearExit DefaultYearExit
        {
            get
            {
                if (this._DefaultYearExit == null)
                    this._DefaultYearExit = new DefaultYearExit();

                return this._DefaultYearExit;
            }

        }
        public LocaleExit LocaleExit
        {
            get
            {
                if (this._LocaleExit == null)
                    this._LocaleExit = new LocaleExit();

                return this._LocaleExit;
            }
        }
        public UserExit UserExit
        {
            get
            {
                return this._UserExit;
            }
        }
        public SrvrErrorExit SrvrErrorExit
        {
            get
            {
                if (this._SrvrErrorExit == null)
                    this._SrvrErrorExit = new SrvrErrorExit();

                return this._SrvrErrorExit;
            }
        }
        public LoadModule LoadModule
        {
            get
            {
                return this._LoadModule;
            }
            set
            {
                // The previous module goes back to the factory before it is replaced.
                if (this._LoadModule != null)
                    Factory.GetFactory().FreeInstance(this._LoadModule);

                this._LoadModule = value;
                // UserExit is rebuilt from the new module's separators, message file and dialect
                // on every assignment.
                this._UserExit = new UserExit(this.LoadModule.ExtensionTable.ThousandsSeperator,
                   this.LoadModule.ExtensionTable.DecimalSeperator, this.LoadModule.ExtensionTable.MessageFile,
                   this.LoadModule.ExtensionTable.Dialect);

                // The module name acts as a guard so a module's step names are added only once,
                // because Hashtable.Add throws ArgumentException on an existing key. For a module
                // "LM1" with steps "A" and "B", the first set adds A and B mapped to LM1, then LM1
                // mapped to the marker; a later set finds LM1 and skips. Step names must therefore
                // be unique across load modules.
                if (PstepToLm[this._LoadModule.Name] == null)
                {
                    foreach (string pstep in this._LoadModule.PstepList.PstepNames)
                    {
                        PstepToLm.Add(pstep, this._LoadModule.Name);
                    }
                    if (PstepToLm[this._LoadModule.Name] == null)
                        PstepToLm.Add(this._LoadModule.Name, "Neo");
                }
            }
        }
        public GlobData GlobData
        {
            get
            {
                return this._GlobData;
            }
        }
        public IList Events
        {
            get
            {
                return this._Events;
            }
        }
        public Event InstigatingEvent
        {
            get
            {
                return this._InstigatingEvent;
            }
            set
            {
                this._InstigatingEvent = value;
            }
        }
        public Event CurrentEvent
        {
            get
            {
                return this._CurrentEvent;
            }
            set
            {
                this._CurrentEvent = value;
            }
        }
        public ArrayList FlowsOn
        {
            get
            {
                return this.ProcedureStepManager.ProcedureStep.DialogFlowList.DialogFlows;
            }
        }
        public DialogFlowDefinition ReturnsOn
        {
            get
            {
                return this.ProcedureStepManager.ProcedureStep.DialogFlow;
            }
        }
        /// <summary>
        /// Requires CurrentEvent to be non-null. Window events are handled here, Flow events by the
        /// flow manager, and all others by the procedure step manager.
        /// </summary>
        public IRuntimeManager RuntimeManager
        {
            get
            {
                if (this.CurrentEvent.IsWindowEvent())
                    return this;
                else if (this.CurrentEvent is Flow) {
                  return _FlowManager;   
                } else {
                 return _ProcedureStepManager;   
                }
            }
        }
        public IImportView SourceImportView
        {
            get
            {
                return this.ProcedureStepManager.SourceImportView;
            }
        }
        public IImportView DestImportView
        {
            get
            {
                return this.ProcedureStepManager.DestImportView;
            }
        }
        public IExportView SourceExportView
        {
            get
            {
                return this.ProcedureStepManager.SourceExportView;
            }
        }
        public IExportView DestExportView
        {
            get
            {
                return this.ProcedureStepManager.DestExportView;
            }
        }
        public OutinViewmap SourceOutinViewmap
        {
            get
            {
                return this.ProcedureStepManager.SourceOutinViewmap;
            }
        }
        /// <summary>
        /// Maps the current step's exports back into its import view and updates its window, then
        /// pushes the destination step and maps the flow data. The dialog flow is then stored on
        /// the step ProcedureStepManager reports, which is what ReturnsOn later reads.
        /// </summary>
        public void Link(Flow flow)
        {
            ProcedureStepManager.OutinViewmap();
            if (ProcedureStepManager.IsWindowed())
            {
                WindowManager.UpdateWindow(PrimaryWindowData);
            }
            Add(flow.DialogFlow);
            flow.Map();
            ProcedureStepManager.ProcedureStep.DialogFlow = flow.DialogFlow;
            StartWindowing();
        }
        /// <summary>
        /// Unlike Link, this does no export-to-import mapping or window update before pushing the
        /// destination; the resource handler carries out the transfer before windows are opened.
        /// </summary>
        public void Transfer(Flow flow)
        {
            Add(flow.DialogFlow);
            flow.Map();
            ResourceHandler.Transfer(this, ProcedureStepManager);
            StartWindowing();
        }
        /// <summary>
        /// After the resource handler removes the step, the load module is switched to the one
        /// holding the step now current.
        /// </summary>
        public void Return(Flow flow)
        {
            flow.Map();
            ResourceHandler.Remove(this, (WindowManager)WindowManager, ProcedureStepManager);
            LoadCurrentLM();
        }
        public Boolean IsWindowed()
        {
            return ProcedureStepManager.IsWindowed();
        }
        /// <summary>
        /// Returns true when at least one open window of the current step is not closing. With 3
        /// open and 2 closing it returns true; with 2 open and 2 closing, or none open, it returns
        /// false. Window ids are string keys converted with Convert.ToInt32.
        /// </summary>
        public Boolean IsWindowing()
        {
            int cnt = 0;
            foreach (string windowId in ProcedureStepManager.ProcedureStep.OpenWindows.Keys)
            {
                if (((WindowManager)WindowManager).WindowCloser.IsClosing( Convert.ToInt32(windowId) ) )
                {
                    cnt++;
                }
            }
            if (cnt < ProcedureStepManager.ProcedureStep.OpenWindows.Keys.Count)
            {
                return true;
            }
            return false;
        }
        public void Execute()
        {
            ProcedureStepManager.Execute();
        }
        public void InoutViewmap()
        {
            ProcedureStepManager.InoutViewmap();
        }
        public void RefreshImportView()
        {
            ProcedureStepManager.OutinViewmap();
        }
        /// <summary>
        /// Skipped during UsePStepSync, where returning from the used step is handled inside that
        /// method.
        /// </summary>
        public void WillReturn()
        {
            if (!this._IsUsePStepSync)
                ResourceHandler.WillReturn(this, (WindowManager)WindowManager, ProcedureStepManager);
        }
        public void WillTransfer()
        {
            ResourceHandler.WillTransfer(this, (WindowManager)WindowManager, ProcedureStepManager);
        }
        /// <summary>
        /// LoadCurrent(int) compares against this value to decide whether the current step must
        /// change.
        /// </summary>
        public int Current
        {
            get
            {
                return ProcedureStepManager.ProcedureStep.InternalHashCode;
            }
        }
        /// <summary>
        /// Setup must run first, because the loop and CompleteProcessing rely on InstigatingEvent,
        /// the current step and global data. EventQueue.Next advances from the given event, and the
        /// loop ends when it returns null.
        /// </summary>
        public void ProcessEvent()
        {
            SetupForProcessing();
            CurrentEvent = EventQueue.Next(CurrentEvent);
            while (CurrentEvent != null)
            {
                // Exit messages left by the previous pass are raised before each event is handled.
                RuntimeManager.StoreAlerts(PrimaryWindowData);

                // Automatic flows only map the import view; other events are processed, then the
                // dependencies and flows they trigger are queued and the import view is refreshed.
                if (FlowManager.IsAutoFlow())
                {
                    InoutViewmap();
                }
                else
                {
                    RuntimeManager.Process();
                    WindowManager.QueueDependencies(CurrentEvent);
                    FlowManager.QueueFlow();
                    RefreshImportView();
                }
                CurrentEvent = EventQueue.Next(CurrentEvent);
            }
            CompleteProcessing();
        }
        private EventQueue EventQueue
        {
            get
            {
                if (_EventQueues == null)
                    _EventQueues = new EventQueue(0);
                return _EventQueues;
            }
            set
            {
                this._EventQueues = value;
            }
        }
        public void QueueEvent(Event evt)
        {
            EventQueue.Queue(evt);
        }
        private void Add(DialogFlowDefinition dialogFlow)
        {
            ProcedureStepManager.Add(LocateProcedureStep(dialogFlow.Destination));
        }
        /// <summary>
        /// Searches three places in turn: the current load module by name, then the external server
        /// flow's TranData in the same module, and finally the cross-reference to another module.
        /// That last case switches LoadModule, which frees the old module and registers the new
        /// one. GenException is thrown when all three fail.
        /// </summary>
        private ProcedureStep LocateProcedureStep(String name)
        {
            ProcedureStep pstep = LoadModule.PstepList[name, LoadModule.ExtensionTable.NameSpace];
            if (pstep == null)
            {
                TranData tranData = LoadModule.ExternalServerFlow(name);
                if (tranData != null)
                {
                    pstep = LoadModule.PstepList[tranData, LoadModule.ExtensionTable.NameSpace];
                }
                else
                {
                    PstepAndLm pstepAndLm = LoadModule.PstepLmXref[name];
                    LoadModule = LoadModule.GetInstance(pstepAndLm.LmName);
                    pstep = LoadModule.PstepList[pstepAndLm.PstepName, LoadModule.ExtensionTable.NameSpace];
                }
            }

            if (pstep == null)
            {
                throw new GenException("Cannot Locate ProcedureStep: " + name);
            }
            return pstep;
        }
        /// <summary>
        /// Import mapping happens first for a non-startup mapping event that started the request,
        /// or for CANCEL. After that, at most one action runs, in this priority: OK, CANCEL,
        /// opening a dialog window, then executing the step. For example, a startup event without
        /// clear-screen inputs only opens windows, since IsExecuteFirst is false.
        /// </summary>
        public void Process()
        {
            if ((!CurrentEvent.IsStartupEvent()
                 && CurrentEvent == InstigatingEvent && CurrentEvent.IsMapping())
                 || IsCM_CANCEL())
            {
                InoutViewmap();
            }

            if (CurrentEvent.IsStartupEvent())
            {
                StartWindowing();
            }

            if (IsCM_OK())
            {
                DoCM_OK();
            }
            else if (IsCM_CANCEL())
            {
                DoCM_CANCEL();
            }
            else if (IsInitiatesTheDialogBox())
            {
                OpenWindow(CurrentEvent.Command.DialogWindow);
            }
            else if (IsExecuteFirst())
            {
                ProcedureStepManager.Process();
            }
        }
        /// <summary>
        /// Does nothing for unwindowed steps. When no open window is still active, it opens new
        /// window 0; otherwise it opens the step's first window again.
        /// </summary>
        private void StartWindowing()
        {
            if (ProcedureStepManager.IsWindowed())
            {
                if (!IsWindowing())
                {
                    WindowManager.OpenWindow(ProcedureStepManager.NewWindow(0));
                }
                else
                {
                    WindowManager.OpenWindow(ProcedureStepManager.ProcedureStep.FirstWindow);
                }
            }
        }
        /// <summary>
        /// The exit message is cleared after being read, so each message is alerted once. A null
        /// window data still clears and alerts. An empty message leaves the window's message as
        /// an earlier event of the request stored it.
        /// </summary>
        public void StoreAlerts(WindowData wd)
        {
            // Clearing the stored message means a later call in the same request finds it empty
            // and raises no second alert.
            string exitInfoMsg = GlobData.GetStateData().GetExitInfoMsg();
            if (wd != null && exitInfoMsg.Length > 0)
                wd.ExitInfoMsg = exitInfoMsg;
            GlobData.GetStateData().SetExitInfoMsg("");
            if (exitInfoMsg != null && exitInfoMsg.Length > 0)
            {
                // The type code is compared with the characters 'E', 'W' and 'I', each selecting a
                // localized message id. Any other type yields 0, so the text is stored and cleared
                // but no alert is raised.
                int errorMsgType = GlobData.GetStateData().GetExitMsgType();
                int i18nErrMsg = errorMsgType == 'E' ? 4102
                     : errorMsgType == 'W' ? 4101
                     : errorMsgType == 'I' ? 4108
                     : 0;
                if (i18nErrMsg != 0)
                    WindowManager.Alert(new Alert("",
                          exitInfoMsg,
                          ExitErrorMessage.GetMessage(
                                "fmrt",
                                i18nErrMsg,
                                null,
                          GlobData.GetStateData().Culture),
                          GlobData.GetStateData().GetExitMsgType()));
            }
        }
        /// <summary>
        /// Closes the dialog window that raised the event without running the procedure step.
        /// </summary>
        private void DoCM_CANCEL()
        {
            ((ICloseWindow)WindowManager).CloseWindow(InstigatingEvent.WindowData);
        }
        /// <summary>
        /// The procedure step runs before the dialog window closes, so it still works with that
        /// window's data.
        /// </summary>
        private void DoCM_OK()
        {
            ProcedureStepManager.Process();
            ((ICloseWindow)WindowManager).CloseWindow(InstigatingEvent.WindowData);
        }
        /// <summary>
        /// Order matters: LoadEvent sets InstigatingEvent, which LoadCurrent uses to pick the step
        /// and load module. LoadGlobData then reads UserExit and the extension table of that
        /// module.
        /// </summary>
        private void SetupForProcessing()
        {
            LoadEvent();
            LoadCurrent();
            LoadGlobData();
            LoadTransactionManager();
        }
        /// <summary>
        /// Trace data is reset and any remaining exit message is raised before the primary window
        /// is updated.
        /// </summary>
        private void CompleteProcessing()
        {
            GlobData.GetTraceData().Reset();
            StoreAlerts(PrimaryWindowData);
            if (ProcedureStepManager.IsWindowed())
            {
                WindowManager.UpdateWindow(PrimaryWindowData);
            }
        }
        /// <summary>
        /// Peeks at the head of the queue without removing it. If the queue is empty,
        /// InstigatingEvent keeps its previous value.
        /// </summary>
        private void LoadEvent()
        {
            Event instigatingEvent = null;
            if (this.EventQueue != null && this.EventQueue.Count > 0)
                instigatingEvent = this.EventQueue[0];
            if (instigatingEvent != null)
            {
                if (instigatingEvent.IsStartupEvent())
                {
                    // A startup event takes its command from the startup clear-screen inputs.
                    instigatingEvent.Ecommand = StartupInfo.ClearScreenInputs;
                }
                InstigatingEvent = instigatingEvent;
            }
        }
        private void LoadGlobData()
        {
            GlobData.GetStateData().UserId = UserExit.UserId;
            GlobData.GetStateData().TerminalId = UserExit.TerminalId;
            GlobData.GetStateData().Dialect = LoadModule.ExtensionTable.Dialect;
            GlobData.GetStateData().Culture = WindowManager.GetCulture(LoadModule.ExtensionTable);
            GlobData.GetStateData().RuntimeType = "GUI";
            GlobData.GetStateData().SetTranCode(StartupInfo.TranCode);
            // The command comes from the non-empty Ecommand first, then from Command.Value, and
            // otherwise stays as it was. For example, an empty Ecommand with a null Command keeps
            // the previous command.
            GlobData.GetStateData().Command = InstigatingEvent.Ecommand.Length > 0 ? InstigatingEvent.Ecommand : InstigatingEvent.Command != null ? InstigatingEvent.Command.Value : GlobData.GetStateData().Command;
            GlobData.GetTraceData().Reset();
            GlobData.GetTraceData().SetIsTracing(StartupInfo.IsTracing);
            GlobData.GetTraceData().SetTraceHost(StartupInfo.TraceHost);
            GlobData.GetTraceData().SetTracePort(StartupInfo.TracePort);
            GlobData.GetErrorData().Reset();
        }
        /// <summary>
        /// Runs only when either manager is missing, and then sets both. Each ABException is traced
        /// when path tracing is on, then wrapped in a RuntimeException.
        /// </summary>
        private void LoadTransactionManager()
        {
            if (GlobData.GetDBMSData().GetTransactionManager() == null || GlobData.GetDBMSData().GetDBMSManager() == null)
            {
                try
                {
                    GlobData.GetDBMSData().SetTransactionManager(DBMSData.TxmgrTypeStandard, new object[1]);
                }
                catch (ABException abex)
                {
                    if (Trace.IsTracing(Trace.MaskPstepflow))
                        Trace.Dump(Trace.MaskPstepflow, "ABException setting transaction manager", abex);

                    throw new RuntimeException("ABException setting transaction manager: " + abex.ToString());
                }
                try
                {
                    GlobData.GetDBMSData().SetDBMSManager(DBMSData.DbmgrTypeStandard);
                }
                catch (ABException abex)
                {
                    if (Trace.IsTracing(Trace.MaskPstepflow))
                        Trace.Dump(Trace.MaskPstepflow, "ABException setting database manager", abex);
                    throw new RuntimeException("ABException setting database manager: " + abex.ToString());
                }
            }
        }
        /// <summary>
        /// Does nothing when the id already matches the current step's internal hash code.
        /// </summary>
        public void LoadCurrent(int id)
        {
            if (id != ProcedureStepManager.ProcedureStep.InternalHashCode)
            {
                ProcedureStepManager.LoadCurrent(id);
                LoadCurrentLM();
            }
        }
        private void LoadCurrent()
        {
            ProcedureStepManager.LoadCurrent(InstigatingEvent);
            this.LoadCurrentLM();
        }
        /// <summary>
        /// Looks up the current step's module in PstepToLm and switches only when the name differs,
        /// so an unchanged module is not freed and reloaded.
        /// </summary>
        private void LoadCurrentLM()
        {
            String lm = (String)PstepToLm[ProcedureStepManager.ProcedureStep.Name];
            if (!LoadModule.Name.Equals(lm))
                LoadModule = LoadModule.GetInstance(lm);
        }
        public bool IsExecuteFirst()
        {
            return !CurrentEvent.IsStartupEvent() || StartupInfo.HasClearScreenInputs();
        }
        public bool IsCM_OK()
        {
            return CurrentEvent.Command != null && CurrentEvent.Command.IsCM_OK;
        }
        public bool IsCM_CANCEL()
        {
            return CurrentEvent.Command != null && CurrentEvent.Command.IsCM_CANCEL;
        }
        public bool IsInitiatesTheDialogBox()
        {
            return CurrentEvent.Command != null && CurrentEvent.Command.DialogWindow != null
            && CurrentEvent.Command.DialogWindow.Length > 0;
        }
        /// <summary>
        /// Runs another procedure step as a nested call: it pushes the step with the given views,
        /// executes the named event, then drains the queue. Unlike ProcessEvent, automatic flows do
        /// nothing here, and there is no dependency queuing, import refresh or alert storing.
        /// Afterwards the pushed step is removed unless the active window belongs to it. The load
        /// module and the caller's CurrentEvent are then restored.
        /// </summary>
        public void UsePStepSync(String pstepName, String eventName, IImportView ia, IExportView oa)
        {
            _IsUsePStepSync = true;
            Event temp = CurrentEvent;
            ProcedureStepManager.Add(LocateProcedureStep(pstepName), ia, oa);
            ProcedureStepManager.ExecuteUse(eventName);
            FlowManager.QueueFlow();
            CurrentEvent = EventQueue.Next(CurrentEvent);
            while (CurrentEvent != null)
            {
                if (FlowManager.IsAutoFlow())
                {
                }
                else
                {
                    RuntimeManager.Process();
                    FlowManager.QueueFlow();
                }
                CurrentEvent = EventQueue.Next(CurrentEvent);
            }
            // The active window's PstepId is converted with Convert.ToInt32 and compared with the
            // Id of the step now current.
            int id = Convert.ToInt32( ((WindowManager)this.WindowManager).ActiveWindow.WindowData.PstepId );
            if (id != ProcedureStepManager.ProcedureStep.Id)
                ProcedureStepManager.Remove();
            LoadCurrentLM();
            CurrentEvent = temp;
            _IsUsePStepSync = false;
        }
        public void RefreshWindow()
        {
            WindowManager.UpdateWindow(PrimaryWindowData);
        }
        public void OpenWindow(String window)
        {
            WindowManager.OpenWindow(ProcedureStepManager.NewWindow(window));
        }
        /// <summary>
        /// Closes every open window of the current step whose name matches, which may be none or
        /// several. Matches are collected first, so the open-window dictionary is not being
        /// enumerated while CloseWindow runs.
        /// </summary>
        public void CloseWindow(String window)
        {
            ArrayList windowsToClose = new ArrayList();
            IDictionaryEnumerator de = ProcedureStepManager.ProcedureStep.OpenWindows.GetEnumerator();
            while (de.MoveNext())
            {
                if (window.Equals(  ((ControlData)((WindowData)de.Value)).Name ))
                    windowsToClose.Add(de.Value);
            }
            foreach (WindowData wd in windowsToClose)
            {
                ((ICloseWindow)WindowManager).CloseWindow(wd);
            }
        }
        public void CloseWindow(WindowData wd)
        {
            ((ICloseWindow)WindowManager).CloseWindow(wd);
        }
        public void RemoveWindow(WindowData wd)
        {
            ProcedureStepManager.RemoveWindow(wd);
        }
        /// <summary>
        /// Both Request and Response pass straight through to the window manager's resource
        /// handler.
        /// </summary>
        public Object Request
        {
            get
            {
                return ResourceHandler.Request;
            }
        }
        public Object Response
        {
            get
            {
                return ResourceHandler.Response;
            }
        }
    }
}
