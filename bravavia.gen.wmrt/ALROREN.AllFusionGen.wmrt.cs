// File: ..\ALROREN.AllFusionGen.wmrt.cs

using System;
using System.Collections;
using System.Web.UI;
using System.Web.UI.WebControls;

using bravavia.gen.fmrt;

namespace bravavia.gen.wmrt {
/// <summary>
/// Coordinates the open windows of a running application. It holds top-level windows in a list and
/// tracks one active window. It turns raw UI events into Event objects queued on the business
/// system manager. Rendering, input mapping, command invocation, window building and closing are
/// handed to collaborators made by the IFormBuilder the IApplication supplies. All of those are
/// created lazily and marked NonSerialized, so after deserialization they are rebuilt on first use.
/// The business system manager must be set before windows are opened or events queued, because
/// those paths call it directly.
/// </summary>
[Serializable]
public class WindowManager : IDotNotationWindowManager, IOutputWindowManager, IInputWindowManger {
  
  /// <summary>
  /// The application is where the form builder comes from, so it must be set before any lazily
  /// created collaborator is first read.
  /// </summary>
  public WindowManager(IApplication application) {
    _Application = application;
  }

  /// <summary>
  /// Built on first use over the window list and not serialized, so it is recreated after
  /// deserialization.
  /// </summary>
  [NonSerialized] private WindowFinder _WindowFinder;
  WindowFinder WindowFinder {
    get {
      if (_WindowFinder == null) _WindowFinder = new WindowFinder(_WindowList);
      return _WindowFinder;
    }
  }

  /// <summary>
  /// Receives every queued Event and runs processing; SetBusinessSystemManager writes this same
  /// field.
  /// </summary>
  private IBusinessSystemManager _Bsm;
  public IBusinessSystemManager Bsm {
    get {
      return _Bsm;
    }
    set {
      _Bsm = value;
    }
  }

  /// <summary>
  /// Factory for every collaborator below; it is asked of the application only while this field is
  /// null, so all collaborators come from one builder per instance.
  /// </summary>
  [NonSerialized] private IFormBuilder _FormBuilder;
  public IFormBuilder FormBuilder {
    get {
      if (_FormBuilder == null) {
        _FormBuilder = _Application.CreateFormBuilder();
      }
      return _FormBuilder;
    }
  }

  [NonSerialized] private IInvoker _Invoker;
  private IInvoker Invoker {
    get {
      if (_Invoker == null) {
        _Invoker = FormBuilder.CreateInvoker();
      }
      return _Invoker;
    }
  }

  /// <summary>
  /// The setter lets a caller install a different adapter; reading it while unset builds one bound
  /// to this manager.
  /// </summary>
  [NonSerialized] private IInputAdapter _InputAdapter;
  public IInputAdapter InputAdapter {
    get {
      if (_InputAdapter == null) {
        _InputAdapter = FormBuilder.CreateInputAdapter(this);
      }
      return _InputAdapter;
    }
    set {
      _InputAdapter = value;
    }
  }

  /// <summary>
  /// Built with this manager so it can call back; opening, focusing, updating, exiting, messages
  /// and exceptions all go through it.
  /// </summary>
  [NonSerialized] private IOutputAdapter _OutputAdapter;
  private IOutputAdapter OutputAdapter {
    get {
      if (_OutputAdapter == null) {
        _OutputAdapter = FormBuilder.CreateOutputAdapter(this);
      }
      return _OutputAdapter;
    }
  }

  /// <summary>
  /// Visited by CloseWindow; its IsNewActiveWindow flag decides whether CloseWindow and both
  /// UpdateWindow overloads switch the active window, and destroyWindows runs on every
  /// UpdateWindow.
  /// </summary>
  [NonSerialized] private WindowCloser _WindowCloser;
  public WindowCloser WindowCloser {
    get {
      if (_WindowCloser == null) {
        _WindowCloser = FormBuilder.CreateWindowCloser(this);
      }
      return _WindowCloser;
    }
  }

  [NonSerialized] private WindowBuilder _WindowBuilder;
  private WindowBuilder WindowBuilder {
    get {
      if (_WindowBuilder == null) {
        _WindowBuilder = FormBuilder.CreateWindowBuilder();
      }
      return _WindowBuilder;
    }
  }

  /// <summary>
  /// Top-level windows added through AddChild; child windows hang off their parent instead. When
  /// ProcessEvent leaves it empty, the application exits. The 5 is only the starting capacity.
  /// </summary>
  private ArrayList _WindowList = new ArrayList (5);
  public ArrayList WindowList {
    get {
      return _WindowList;
    }
  }

  /// <summary>
  /// The setter clears IsActiveWindow on the previous window and sets it on the new one; assigning
  /// null just clears the old flag.
  /// </summary>
  private Window _ActiveWindow;
  public Window ActiveWindow {
    get {
      return _ActiveWindow;
    }
    set {
      if (_ActiveWindow != null)
      {
        _ActiveWindow.IsActiveWindow = false;
      }
      _ActiveWindow = value;
      if (_ActiveWindow != null)
      {
        _ActiveWindow.IsActiveWindow = true;
      }
    }
  }

  /// <summary>
  /// Write-only; replacing the application does not discard a form builder already created.
  /// </summary>
  private IApplication _Application;
  public IApplication Application {
    set {
      _Application = value;
    }
  }

  /// <summary>
  /// Maps a window id to the EventWindowId held in that window's WindowData.
  /// </summary>
  public int GetWindowDataWindowId(int windowId) { 
    Window window = WindowFinder.Find(windowId);
    return window.WindowData.EventWindowId;
  }

  /// <summary>
  /// For a modeless-single window that is already open, the existing instance is activated and
  /// focused instead of a second one being built. Otherwise the new window is built and registered.
  /// Primary windows go to the window list; others go under the current active window, which must
  /// therefore be set.
  /// </summary>
  public void OpenWindow (WindowData windowData) {
    if (windowData.IsModelessSingle)
    {
      // The Id is converted to int because WindowFinder.Find is keyed by numeric window id.
      int windowId = System.Convert.ToInt32(((ControlData)windowData).Id);
      Window window = WindowFinder.Find(windowId);
      if (window != null)
      {
        ActiveWindow = window;
        OutputAdapter.Focus(windowId);
        return;
      }
    }
    Window w = WindowBuilder.CreateWindow (windowData);
    w.ICloseWindow = this;
    w.UserExit = _Bsm.UserExit;
    if (w.IsPrimary()) {
      AddChild (w) ;
    } else {
      _ActiveWindow.AddChildWindow (w);
    }
    
    // Runs before ActiveWindow is reassigned, so the parent is the window that was active when
    // this one opened.
    w.SetParent (_ActiveWindow);
    OutputAdapter.OpenForm (w);
    w.IsOpen = true;
    WindowBuilder.CreateControls (windowData, w);
    // Becoming active last also clears the flag on the previously active window.
    ActiveWindow = w;
  }

  /// <summary>
  /// Builds a raw event of the given type for the window. It goes through AddWindowSpecificEvent,
  /// so it is queued only if the resolved event has that same type.
  /// </summary>
  public void QueueEvent(WindowData wd, string type) {
    RawEvent rawEvent = new RawEvent();
    rawEvent.EventType = type;
    rawEvent.WindowId = System.Convert.ToInt32(((ControlData)wd).Id);
    rawEvent.EventWindowId = wd.EventWindowId;
    rawEvent.ControlId = wd.EventWindowId;
    AddWindowSpecificEvent(rawEvent);
  }

  /// <summary>
  /// Copies the ids of an existing raw event into a fresh one with another type, leaving the
  /// original unchanged.
  /// </summary>
  private void QueueEvent(RawEvent rawEvent, string type)
  {
    RawEvent tmpEvent = new RawEvent();
    tmpEvent.EventType = type;
    tmpEvent.WindowId = rawEvent.WindowId;
    tmpEvent.EventWindowId = rawEvent.EventWindowId;
    tmpEvent.ControlId = rawEvent.ControlId;
    AddWindowSpecificEvent(tmpEvent);
  }

  public void QueueDependencies(Event e)
  {
    OutputAdapter.QueueDependencies(e);
  }

  public void CloseWindow (WindowData windowData) {
    //only close the window and update the parent window if 
    //the window is already opened thru the createWindow method
    if (windowData != null)
    {
      Window window = WindowFinder.Find (System.Convert.ToInt32(((ControlData)windowData).Id));
      // The closer must visit first, because IsNewActiveWindow is read right after.
      WindowCloser.VisitWindow(window);
      if (WindowCloser.IsNewActiveWindow) {

        ActiveWindow = window.Parent;
        // A closed window with no parent leaves no active window and nothing is redrawn.
        if(ActiveWindow != null) {
          UpdateWindow (ActiveWindow.WindowData);
          
          foreach (Window w in ActiveWindow.Children)
          {
            UpdateWindow(w.WindowData);
          }
        }
      }
    }
  }

  /// <summary>
  /// Pushes a pending active-window change to the output adapter and lets the closer destroy
  /// windows through it. Then it redraws the given window if it is still found; an id no longer
  /// present is skipped.
  /// </summary>
  public void UpdateWindow (WindowData windowData) {
    if (WindowCloser.IsNewActiveWindow) {
      OutputAdapter.SetActiveWindow(ActiveWindow);
    }
    WindowCloser.destroyWindows(OutputAdapter);
    Window window = this.WindowFinder.Find (System.Convert.ToInt32(((ControlData)windowData).Id));
    if (window != null) {
      OutputAdapter.UpdateWindow (window);
    }
  }

  /// <summary>
  /// Same steps as the WindowData overload, keyed directly by id.
  /// </summary>
  public void UpdateWindow (int windowId) {
    if (WindowCloser.IsNewActiveWindow) {
      OutputAdapter.SetActiveWindow(ActiveWindow);
    }
    WindowCloser.destroyWindows(OutputAdapter);
    Window window = this.WindowFinder.Find (windowId);
    if (window != null) {
      OutputAdapter.UpdateWindow (window);
    }
  }
  
  public void SetBusinessSystemManager (IBusinessSystemManager bsm) {
    _Bsm = bsm;
  }

  public object GetRequest () {
    return OutputAdapter.GetRequest();
  }

  public object GetResponse () {
    return OutputAdapter.GetResponse();
  }
 
  public string Invoke(OCXCommandBuilder commandBuilder) {
    return Invoker.Invoke(commandBuilder, OutputAdapter);
  }
  
  /// <summary>
  /// Queues the resolved event whatever its type; an unresolved raw event (null result) is dropped.
  /// </summary>
  public void AddWindowEvent(RawEvent rawEvent)
  {
    Event e = CreateWindowEvent(rawEvent);
    if (e != null) _Bsm.QueueEvent(e);
  }

  /// <summary>
  /// Unlike AddWindowEvent, queues only when the resolved event's Type equals the raw EventType
  /// string.
  /// </summary>
  public void AddWindowSpecificEvent(RawEvent rawEvent)
  {
    Event e = CreateWindowEvent(rawEvent);
    if (e != null && rawEvent.EventType.Equals(e.Type))
    {
      _Bsm.QueueEvent(e);
    }
  }

  public void SetContext(object context) {
    OutputAdapter.SetContext(context);
  }

  /// <summary>
  /// Queues the non-null events and runs one processing pass. If no top-level windows remain
  /// afterwards, it tells the output adapter to exit.
  /// </summary>
  public void ProcessEvent(IList events) {
    foreach (Event e in events) {
      if (e != null) _Bsm.QueueEvent(e);
    }
    _Bsm.ProcessEvent();

    if (_WindowList.Count == 0) 
    { 
      OutputAdapter.ExitApplication();
    }
  }

  /// <summary>
  /// Clones the resolved event, then has the input adapter map the active window, which
  /// CreateWindowEvent may just have changed. Any exception, including a raw event that resolves to
  /// null, is written to the console and yields null.
  /// </summary>
  public Event ProcessRawEvent(RawEvent rawEvent)
  {
    try
    {
      Event eventToProcess = CreateWindowEvent(rawEvent);
      Event genEvent = eventToProcess.Clone();
      if (_ActiveWindow != null) InputAdapter.MapViewableToImportView(_ActiveWindow);
      return genEvent;
    }
    catch(System.Exception e)
    {
      System.Console.WriteLine(e.Message);
      return null;
    }
  }

  public void AddChild (Window primaryWindow) {
    _WindowList.Add(primaryWindow);
  }

  /// <summary>
  /// ArrayList.Remove drops only the first matching entry and does nothing if the window is absent.
  /// </summary>
  public void RemoveChild (Window primaryWindow) {
    _WindowList.Remove (primaryWindow);
  }

  /// <summary>
  /// Branches on the EventType string. "Start" yields a bare Event. "SystemClose" clears the active
  /// window and yields a cancel-command event for the closing window. Any other type activates the
  /// target window and asks it for the matching event, giving null when the window is not found.
  /// </summary>
  public Event CreateWindowEvent(RawEvent rawEvent) {
    Event e = null;
    if (rawEvent.EventType == "Start")
    {
      e = new Event();
    }
    else if (rawEvent.EventType == "SystemClose")
    {
      ActiveWindow = null;
      e = new Event();
      e.Id = rawEvent.WindowId;
      e.Command = new Command();
      e.Command.Type = Command.CM_CANCEL;
      Window w = WindowFinder.Find (rawEvent.WindowId);
      e.WindowData = w.WindowData; //find window id and set window data
    }
    else
    {
      Window w = WindowFinder.Find (rawEvent.WindowId);
      if (w != null)
      {
        // Any event on a window makes that window active as a side effect.
        ActiveWindow = w;
        e = _ActiveWindow.FindEvent(rawEvent);
        e.WindowData = w.WindowData;
      }
    }
    return e;
  }

  public Window GetWindow(String windowName) {
    return WindowFinder.Find(windowName);
  }

  public void InitData(WindowData windowData){
  }

  public void DisplayException(System.Exception exception) {
    OutputAdapter.DisplayException(exception);
  }

  /// <summary>
  /// Builds controls on demand for the window and its direct children whose ChildControls is null;
  /// deeper descendants are not visited. Returns null for an unknown id.
  /// </summary>
  public Window GetWindow(int windowId) {
    Window window = this.WindowFinder.Find(windowId);
    if (window != null) {

      if(window.ChildControls == null) {
        WindowBuilder.CreateControls(window.WindowData,window);
      }
      
      foreach (Window childWindow in window.Children) {
        if(childWindow.ChildControls == null) {
          WindowBuilder.CreateControls(childWindow.WindowData,childWindow);
        }
      }
    }

    return window;
  }

  public void RefreshWindow(int windowId) {
    Window window = this.WindowFinder.Find(windowId);
    // Goes through UpdateWindow(int), so the active-window and destroy steps run as well.
    UpdateWindow(windowId);
  }

  public void RemoveWindow(WindowData wd)
  {
    _Bsm.RemoveWindow(wd);
  }

  public ResourceHandler ResourceHandler
  {
    get { return OutputAdapter.ResourceHandler; }
  }

  /// <summary>
  /// Each read attaches this manager to the adapter's message box before returning it.
  /// </summary>
  public IMessageBox MessageBox {
    get {
      IWindowMessageBox wMsgBox = OutputAdapter.MessageBox; 
      wMsgBox.WindowManager = this;
      return wMsgBox;
    }
  }

  public String GetCulture(ExtensionTable extensionTable){
    return InputAdapter.GetCulture(extensionTable);
  }

  public void Alert(Alert alert){
    OutputAdapter.Alert(alert);
  }
} //windowmanager ends here

} //namespace ends here
