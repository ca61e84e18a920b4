// File: ..\ALROREN.AllFusionGen.wmrt.misc.cs

using System;
using System.Collections;
using System.Drawing;
using System.Reflection;
using System.Web.UI;
using System.Web.UI.WebControls;

using bravavia.gen.fmrt;

namespace bravavia.gen.wmrt {

	/// <summary>
	/// Message box with a back-reference to a window manager; WindowManager.MessageBox sets that
	/// reference on every read.
	/// </summary>
	public interface IWindowMessageBox : IMessageBox {
	  IWindowManager WindowManager {get; set;}
	}
	
	/// <summary>
	/// WindowManager calls CreateFormBuilder only while its cached builder is null, that is on
	/// first use or after deserialization.
	/// </summary>
	public interface IApplication {
	  IFormBuilder CreateFormBuilder ();
	} //IApplication ends here

	/// <summary>
	/// Adds read access to the active window on top of the callback contract below.
	/// </summary>
	public interface IOutputWindowManager : IInputWindowManger {
		Window ActiveWindow { get; }
	}

	/// <summary>
	/// Callbacks the adapters can make into the manager: feeding raw events in, queuing and
	/// processing events, refreshing or finding windows, and reporting exceptions. WindowManager
	/// implements each of these members.
	/// </summary>
	public interface IInputWindowManger {
	  void AddWindowEvent (RawEvent rawEvent);
	  void QueueEvent(WindowData wd, string type);
	  void SetContext(object context);
	  void ProcessEvent(IList genEvents);
	  /// <summary>
	  /// In WindowManager this returns null instead of throwing when the raw event cannot be
	  /// resolved or processing fails.
	  /// </summary>
	  Event ProcessRawEvent(RawEvent rawEvent);
	  void DisplayException(System.Exception exception);
	  /// <summary>
	  /// Takes a top-level window out of the manager's list; once the list is empty, the next
	  /// ProcessEvent exits the application.
	  /// </summary>
	  void RemoveChild (Window primaryWindow);
	  int GetWindowDataWindowId(int windowId);
	  Window GetWindow(int windowId);
	  void RefreshWindow(int windowId);
	  void RemoveWindow(WindowData wd);
	  
	  /// <summary>
	  /// Settable so a caller can install its own adapter; WindowManager otherwise builds one
	  /// lazily from the form builder.
	  /// </summary>
	  IInputAdapter InputAdapter { get; set; }
	} //IInputWindowManager ends here

	/// <summary>
	/// WindowManager.Invoke passes its own output adapter along with the command builder and
	/// returns the resulting string unchanged.
	/// </summary>
	public interface IInvoker
	{
	  String Invoke(OCXCommandBuilder commandBuilder, IOutputAdapter outputAdapter);
	  void DoCommand(CommandParm cmd);
	} //IInvoker ends here

	public interface IListboxControl 
	{
	  String GetClickedRow();
	  String GetVHScrollPositions();
	} //IListboxControl ends here

	/// <summary>
	/// Base of IOutputAdapter; WindowManager hands its output adapter to
	/// WindowCloser.destroyWindows on every UpdateWindow.
	/// </summary>
	public interface IDestroyWindow
	{
	  bool ActiveRefresh {get; set;}
	  void DestroyWindow(Window closingWindow);
	} //IDestroyWindow ends here
	
	/// <summary>
	/// Rendering side of the manager. The manager calls it to open, focus and update windows and to
	/// show exceptions, alerts and message boxes. Its request and response objects are exposed
	/// unchanged through WindowManager.GetRequest and GetResponse.
	/// </summary>
	public interface IOutputAdapter : IDestroyWindow
	{
	  //these are inbound from the wm
	  void OpenForm(Window window);
	  /// <summary>
	  /// Called after the window closer has run, and only for a window WindowFinder still finds.
	  /// </summary>
	  void UpdateWindow (Window primaryWindow);
	  void Update(Window window);
	  void Refresh(Window window);
	  void Update(Control control);
	  void SetContext(object context);
	  void ExecuteClientCommand(string ocxCommand);

	  //These are inbound from the invoker
	  object DoCommand(CommandParm cmd);
	  object GetRequest();
	  object GetResponse();
	  /// <summary>
	  /// Called by WindowManager.ProcessEvent once the top-level window list is empty after a
	  /// processing pass.
	  /// </summary>
	  void ExitApplication();
	  /// <summary>
	  /// Called only while the window closer reports a new active window, and before any windows
	  /// are destroyed.
	  /// </summary>
	  void SetActiveWindow(Window activeWindow);
	  void DisplayException(System.Exception exception);
	  ResourceHandler ResourceHandler {get;}
	  IWindowMessageBox MessageBox {get;}
	  /// <summary>
	  /// Used when a modeless-single window is opened again; the id is the same int key
	  /// WindowFinder uses.
	  /// </summary>
	  void Focus(int windowId);
	  /// <summary>
	  /// WindowManager.QueueDependencies forwards the event here unchanged.
	  /// </summary>
	  void QueueDependencies(Event e);
	  void Alert(Alert alert);
	} //IOutputAdapter ends here

	/// <summary>
	/// Presentation-side counterpart of an IControl. The two point at each other through Ctrl and
	/// IControl.FormControl. Form controls nest through ParentControl and AddChild, and the output
	/// adapter is passed in when one updates.
	/// </summary>
	public interface IFormControl {
	  IControl Ctrl {get; set;}
	  IFormControl ParentControl {get; set;}
	  
	  void AddChild(IFormControl childFormControl);
	  void Initialize();
	  void Update(IOutputAdapter oa);
	  
	  object GetClientValue(string value);
	  object GetValueForClient();
	  
	  Color ForeColor { get; set;}
	  Color BackColor { get; set;}
	  FontInfo Font {get;}
	  CssStyleCollection Style {get;}
	  IList ChildControls { get; }
	  bool Enabled {get; set;}
	}
	
	/// <summary>
	/// Factory for the manager's collaborators. The input adapter, output adapter and window closer
	/// receive the WindowManager itself so they can call back. The invoker and window builder are
	/// created without it.
	/// </summary>
	public interface IFormBuilder{
	  IInputAdapter CreateInputAdapter (WindowManager wm);
	  IInvoker CreateInvoker ();
	  IOutputAdapter CreateOutputAdapter (WindowManager wm);
	  WindowBuilder CreateWindowBuilder ();
	  WindowCloser CreateWindowCloser (WindowManager wm);
	} //IFormBuilder ends here
	
	/// <summary>
	/// Input side. WindowManager calls MapViewableToImportView on the active window for each raw
	/// event resolved in ProcessRawEvent. It forwards culture lookups to GetCulture.
	/// </summary>
	public interface IInputAdapter {
	  void ProcessRequest(object context);
	  void MapViewableToImportView(Window activeWindow);
	  void SetValue(Window activeWindow);
	  void SetValue(Control control);
	  Window GetWindow(int windowId);
	  void RefreshWindow(int windowId);
	  string GetCulture(ExtensionTable extensionTable);
	} //IInputAdapter ends here

	/// <summary>
	/// Visitor over IViewable elements.
	/// </summary>
	public interface IViewableVisitor {
	  void VisitViewable(IViewable viewable);
	} //IViewableVisitor ends here

	
	/// <summary>
	/// Accept takes the concrete FormUpdater and RequestVisitor types rather than a visitor
	/// interface, so a new kind of visitor needs its own Accept overload here.
	/// </summary>
	public interface IViewable {
	  int Id {get;}
	  void Accept(FormUpdater updater);
	  void Accept(RequestVisitor rv);
	} //IViewable ends here

	/// <summary>
	/// A second, independent visitor pair over Viewable; it shares no members with IViewable or
	/// IViewableVisitor, so a type can implement either pair or both.
	/// </summary>
	public interface ViewableVisitor {
	  void VisitViewable(Viewable viewable);
	} //ViewableVisitor ends here
	
	public interface Viewable {
	  void Accept(ViewableVisitor viewable);
	} //Viewable ends here
	
	/// <summary>
	/// Model-side control. It exposes its ControlData, its owning window and id, geometry, styling,
	/// list and selection settings, and System.Reflection FieldInfo handles. It also links to its
	/// form control and its dot-notation wrapper.
	/// </summary>
	public interface IControl{
	  IFormControl FormControl { get; set; }
	  Window ParentWindow {get;}
	  ControlData CtrlData {get;}
	  string ValidParentWindowName {get;}
	  int ParentWindowId {get;}
	  string Name { get; set; }
	  string ValidName { get; set; }
	  int Id {get;}
	  /// <summary>
	  /// FieldInfo values are reflection handles; reading or writing through them needs the object
	  /// that owns the field.
	  /// </summary>
	  FieldInfo IV_FieldInfo {get;}
	  FieldInfo EV_FieldInfo {get;}
	  FieldInfo EV_Attr_FieldInfo {get;}
	  object Value { get; set;}
	  bool Selected{get;}

	  string ControlType { get; set;}
	  int Left{ get; set;}
	  int Top{ get; set;}
	  int Width{ get; set;}
	  int Height{ get; set;}
	  bool Visible{ get; set;}
	  bool Enabled{ get; set;}
	  bool Focus{ get; set;}
	  string Caption{ get; set;}
	  Prompt Prompt {get;}
	  int TabIndex{get;}
	  bool RightToLeft{ get;}
	  Attributes Attributes{ get;}
	  
	  /// <summary>
	  /// Colors and font are exposed as strings here, while IFormControl uses System.Drawing.Color
	  /// and FontInfo for the same kind of styling.
	  /// </summary>
	  string ForegroundColor{get;  set;}
	  string BackgroundColor{get;  set;}
	  string Font{get;  set;}
	  int FontSize{get;  set;}
	  string FontStyle{get;  set;}
	  bool Italic{get;}
	  bool Underline{get;}
	  bool Bold{get;}
	  bool Strikeout{get;}
	  char SelectionType{get;}
	  bool IsMultiSelection{get;}
	  bool IsExtendedSelection{get;}
	  bool IsSingleSelection{get;}
	  bool AdjustPosition{get;}
	  string ListType{get;}
	  int ListSize{get;}
	  bool HorizontalScroll{get;}
	  bool VerticalScroll{get;}

	  IList ControlViews {get;}
	  IDotNotationControl DotNotationControl { get; set;}
	  object ContainedControl { get; set;}
	  
	  object GetViewObject(object val);
	} //IControl ends here

	/// <summary>
	/// OpenWindow sets each new window's ICloseWindow to the WindowManager, so a window can close
	/// itself through the manager's CloseWindow.
	/// </summary>
	public interface ICloseWindow
	{
	  void CloseWindow (WindowData windowData);
	} //ICloseWindow ends here

	/// <summary>
	/// Outward contract of the manager: open, update and close windows, reach the request,
	/// response, resources and message box, invoke client commands, queue events and raise alerts.
	/// </summary>
	public interface IWindowManager : ICloseWindow
	{
	  void OpenWindow (WindowData windowData);
	  void UpdateWindow (WindowData windowData);
	  void SetBusinessSystemManager (IBusinessSystemManager bsm);
	  object GetRequest ();
	  object GetResponse ();
	  String Invoke(OCXCommandBuilder commandBuilder);
	  void QueueEvent(WindowData wd, string type);
	  void AddWindowSpecificEvent (RawEvent rawEvent);
	  Window GetWindow(String windowName);
	  ResourceHandler ResourceHandler { get; }
	  IMessageBox MessageBox { get; }
	  String GetCulture(ExtensionTable extensionTable);
	  void QueueDependencies(Event e);
	  void Alert(Alert alert);
	} //IWindowManager ends here

	/// <summary>
	/// Application object that addresses windows and controls by name string. It is bound to a
	/// window manager through SetWindowManager and reads it back through GetWindowManager. Most
	/// property-style members are split into Get and Set methods taking the control name.
	/// </summary>
	public interface IDotNotationApplication {
	  void SetWindowManager(IDotNotationWindowManager windowManager);
	  IDotNotationWindowManager GetWindowManager();
	  Object Parent { get; }
	  String ObjectType { get; }
	  String Name { get; }
	  String FullName { get; }
	  Object Application { get; }
	  Object Window (String name);
	  Object Windows ();
	  Object CurrentWindow ();
	  Object GetObject (String filename, String classname);
	  Object CreateObject (String classname);
	  Object CreateNetObject (String codebase, String fullname,
	                           String type, Object arraylist);
	  void RunClientOperation (Object unknown);
	  void Quit ();
	  int BackgroundColor (String controlName, int newColor);
	  int ForegroundColor (String controlName, int newColor);
	  int PromptBackgroundColor (String controlName, int newColor);
	  int PromptForegroundColor (String controlName, int newColor);
	  int GetLeft (String controlName);
	  void SetLeft (String controlName, int newLeft);
	  int GetTop(String controlName);
	  void SetTop (String controlName, int newTop);
	  int GetWidth (String controlName);
	  void SetWidth (String controlName, int newWidth);
	  int GetHeight (String controlName);
	  void SetHeight (String controlName, int newHeight);
	  int GetPromptLeft (String controlName);
	  void SetPromptLeft (String controlName, int newLeft);
	  int GetPromptTop (String controlName);
	  void SetPromptTop (String controlName, int newTop);
	  int GetPromptWidth (String controlName);
	  void SetPromptWidth (String controlName, int newWidth);
	  int GetPromptHeight (String controlName);
	  void SetPromptHeight (String controlName, int newHeight);
	  String GetVisible (String controlName);
	  void SetVisible (String controlName, String newVisible);
	  String GetCaption (String controlName);
	  void SetCaption (String controlName, String newCaption);
	  int GetHandle (String controlName);
	  void SetFont (String controlName, String fontName, String fontStyle,
	                 int fontSize);
	  void SetFontDynamically (String controlName);
	  void UpdateExcelCell(String workbookName, String sheetName, int row, int column, Object value);
	  Object ValueFromExcelCell(String workbookName, String sheetName, int row, int column);
	  Object OpenExcelDocument(String workbookName, String sheetName);
	  Object OpenWordDocument(String documentName);
	  void ClearDisplayProperties (String controlName);
	  void SaveDisplayProperties (String controlName, String saveAll);
	  void RestoreDisplayProperties (String controlName);
	} //IDotNotationApplication ends here

	/// <summary>
	/// Wrapper over one Window, set through SetWindow. For most control kinds it offers a lookup
	/// taking a name and a plural form taking no arguments; ToolBar and StatusBar have only the
	/// no-argument form.
	/// </summary>
	public interface IDotNotationWindow {
	  void SetWindow(Window window);
	  IDotNotationControl FindControl(String name, String type);
	Object Application {get; set;}
	String Name {get; set;}
	Object Parent {get; set;}
	String ObjectType {get; set;}
	int Handle {get; set;}
	String BitmapBackground {get; set;}
	int Left {get; set;}
	int Top {get; set;}
	int Width {get; set;}
	int Height {get; set;}
	int BackgroundColor {get; set;}
	/// <summary>
	/// Window state flags such as Enabled, Visible, Focus, Maximized and Minimized are typed as
	/// strings, not bool.
	/// </summary>
	String Enabled {get; set;}
	String Visible {get; set;}
	String Focus {get; set;}
	String Maximized {get; set;}
	String Minimized {get; set;}
	String BitmapDisplayMode {get; set;}
	String Caption {get; set;}
	  void SetBitmapBackground (String bitmapName, String fileName,
	                             String drawingMode);
	  void Redraw ();
	  void Close ();
	  Object Field (String name);
	  Object Fields ();
	  Object Menu (String name);
	  Object Menus ();
	  Object Button (String name);
	  Object Buttons ();
	  Object ListBox (String name);
	  Object ListBoxes ();
	  Object EnterableListBox (String name);
	  Object EnterableListBoxes ();
	  Object DropDownList (String name);
	  Object DropDownLists ();
	  Object EnterableDropDownList (String name);
	  Object EnterableDropDownLists ();
	  Object RadioButtonGroup (String name);
	  Object RadioButtonGroups ();
	  Object CheckBox (String name);
	  Object CheckBoxes ();
	  Object Picture (String name);
	  Object Pictures ();
	  Object Literal (String name);
	  Object Literals ();
	  Object GroupBox (String name);
	  Object GroupBoxes ();
	  Object OleArea (String name);
	  Object OleAreas ();
	  Object OleControl (String name);
	  Object OleControls ();
	  Object ToolBar ();
	  Object StatusBar ();
	  Object PermValueList (String name);
	  Object PermValueLists ();
	  int ConvertColor (int color);
	  /// <summary>
	  /// Unlike the Object-returning lookups above, this returns an ArrayList filtered by a control
	  /// type string.
	  /// </summary>
	  ArrayList FindControls (string type);
	} //IDotNotationWindow ends here

	/// <summary>
	/// Wrapper over one Control, set through SetControl. It gathers the members of every control
	/// kind into one interface: list, combo, radio group, bitmap, OLE and prompt settings. The
	/// smaller interfaces below each repeat a subset of these members.
	/// </summary>
	public interface IDotNotationControl {
	  void SetControl(Control control);
	  Object Parent {get;}
	  String ObjectType {get;}
	  String Name {get;}
	  Object Application {get;}
	  int Handle {get;}
	  Object Value {get; set;}
	  int Left {get; set;}
	  int Top {get; set;}
	  int Width {get; set;}
	  int Height {get; set;}
	  String Visible {get; set;}
	  String Caption {get; set;}
	  int ForegroundColor {get; set;}
	  int BackgroundColor {get; set;}
	  String FontType {get; set;}
	  int FontSize {get; set;}
	  String FontStyle {get; set;}
	  /// <summary>
	  /// As on the window, state flags such as Enabled, Focus, ReadOnly and Check are strings
	  /// rather than bool.
	  /// </summary>
	  String Enabled {get; set;}
	  String Focus {get; set;}
	  String EditedValue {get; set;}
	  String EditPattern {get; set;}
	  String ReadOnly {get;}
	  void Redraw ();
	  void Click ();
	  Object ListPermittedValues ();
	  void Cut ();
	  void Copy ();
	  void Paste ();
	  void Clear ();
	  void Undo ();
	  void SetSelection (int start, int stop);
	  String Prompt {get; set;}
	  int PromptLeft {get; set;}
	  int PromptTop {get; set;}
	  int PromptWidth {get; set;}
	  int PromptHeight {get; set;}
	  String PromptFontType {get; set;}
	  String PromptFontStyle {get; set;}
	  int PromptFontSize {get; set;}
	  int PromptBackgroundColor {get; set;}
	  int PromptForegroundColor {get; set;}
	  String Multiline {get;}
	  String BitmapBackground {get; set;}
	  void SetBitmapBackground (String bitmapName, String fileName,
	                             String drawingMode);
	  String Selected {get;}
	  int CurrentCount {get; set;}
	  Object ListItem (int itemNumber);
	  Object ListItems ();
	  int CurrentRow {get; set;}
	  int CurrentColumn {get; set;}
	  Object ListRowItem (int rowNumber);
	  Object ListRowItems ();
	  Object Cell (int rowNumber, int columnNumber);
	  /// <summary>
	  /// The double overload lets callers holding floating-point row and column numbers bind
	  /// without a cast.
	  /// </summary>
	  Object Cell (double rowNumber, double columnNumber);
	  Object RadioButtons ();
	  Object GetGroupBox ();
	  void HideRadioButtonGroup (String hide);
	  Object Button (String buttonName);
	  Object Buttons ();
	  String Check {get; set;}
	  String BitmapDisplayMode {get; set;}
	  String BitmapName {get;}
	  void SetBitmapName (String bitmapName, String fileName,
	                       String drawingMode);
	  Object Field (String fieldName);
	  Object Fields ();
	  Object Literal (String literalName);
	  Object Literals ();
	  String DisplayAsDefaultButton {get; set;}
	  String TextAlign {get; set;}
	  String Border {get; set;}
	  void Activate ();
	  void Deactivate ();
	  void Verb (String verb);
	  Object GetObject ();
	  String SaveObject ();
	  String LoadObject ();
	  String LoadObjectFromFile ();
	  String SaveObjectAs ();
	  void PasteSpecial ();
	  void Insert ();
	} //IDotNotationControl ends here

	/// <summary>
	/// Same bitmap members as IDotNotationControl, for wrappers that need only those.
	/// </summary>
	public interface IDotNotationBitmap {
	  String BitmapName {get;}
	  void SetBitmapName (String bitmapName, String fileName,
	                       String drawingMode);
	} //IDotNotationBitmap ends here

	/// <summary>
	/// List-box subset of IDotNotationControl: count plus row and cell access.
	/// </summary>
	public interface IDotNotationListBox {
	  int CurrentCount {get; set;}
	  Object ListRowItem (int rowNumber);
	  Object ListRowItems ();
	  Object Cell (int rowNumber, int columnNumber);
	} //IDotNotationListBox ends here

	/// <summary>
	/// Combo-box subset of IDotNotationControl: count plus item access.
	/// </summary>
	public interface IDotNotationComboBox {
	  int CurrentCount {get; set;}
	  Object ListItem (int itemNumber);
	  Object ListItems ();
	} //IDotNotationComboBox ends here

	/// <summary>
	/// Radio-group subset of IDotNotationControl.
	/// </summary>
	public interface IDotNotationRadioButtonGroup {
	  Object RadioButtons ();
	  Object GetGroupBox ();
	} //IDotNotationRadioButtonGroup ends here

	/// <summary>
	/// Adds read/write ActiveWindow and the top-level window list to the outward contract.
	/// WindowManager implements it, and its ActiveWindow setter moves the IsActiveWindow flag from
	/// the old window to the new one.
	/// </summary>
	public interface IDotNotationWindowManager : IWindowManager, ICloseWindow {
	  Window ActiveWindow { get; set; }
	  ArrayList WindowList { get; }
	} //IDotNotationWindowManager ends here
} //namespace ends here
