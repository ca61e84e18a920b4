/*
 * Describes one window of a procedure step by combining values copied from a ProcedureStep with
 * values read from a window XML node. The constructor takes the step's hash code, name, command
 * lists, views and clear-screen transaction code, and takes the permitted values from the caller.
 * It then reads the Id and Name attributes and the known child elements, building
 * WindowProperties, the window maps, a bitmap, events and a ControlList whose controls point back
 * to this window. Most layout, font and style members read or write strings held in
 * WindowProperties.Presentation, converting to and from int where needed. WindowProperties must
 * therefore be set before those members are used.
 */
namespace bravavia.gen.fmrt {
	using System;
	using System.Collections;
	using System.Xml;

	[Serializable]
	public class WindowData : ControlData, bravavia.gen.csu.IPoolable{

		private IList _DisabledCommands;
		private IList _MarkedCommands;
		private IDictionary _PermittedValues;
		private IList _Alerts;
		private int _ProcedureStepId;
		private int _EventWindowId;
		private string _ProcedureStepName;
		private string _Title;
		private char _WindowClass;
		private char _WindowPlacement;
		private char _Modality;
		private string _BitmapName;
		private int _BitmapResource;
		private char _BitmapUsage;
		private string _ExecUnit;
		private bravavia.gen.vwrt.IImportView _ImportView;
		private bravavia.gen.vwrt.IExportView _ExportView;
		private string _PstepId;
		private string _LoadModuleName;
		private string _Dialect;
		private string _Culture;
		private WindowProperties _WindowProperties;
		private string _HtmlfileName;
		private InputWindowMap _InputWindowMap;
		private OutputWindowMap _OutputWindowMap;
		private ControlList _ControlList;
		/// <summary>
		/// Both lists start empty with capacity 5 and are handed out by getControlDataList and
		/// getCommandList.
		/// </summary>
		private System.Collections.ArrayList _ControlDataList = new ArrayList(5);
		private System.Collections.ArrayList _CommandList = new ArrayList(5);
		private string _PoolName;
		private Bitmap _BackgroundBitmap;
		private string _ClearScreenTranCode;

		/// <summary>
		/// The XML constructor sets this to a single space; the parameterless constructor leaves it
		/// null.
		/// </summary>
		private string _ExitInfoMsg;

		/// <summary>
		/// Leaves every field at its default, so members that go through WindowProperties throw
		/// NullReferenceException until it is set.
		/// </summary>
		public WindowData() {
		}

		public WindowData(System.Xml.XmlNode node, bravavia.gen.fmrt.ProcedureStep procedureStep, IDictionary pv) {
			_Alerts = new ArrayList();

			// The step's InternalHashCode becomes ProcedureStepId.
			_ProcedureStepId = procedureStep.InternalHashCode;
			_ProcedureStepName = procedureStep.Name;
			_DisabledCommands = procedureStep.DisabledCommands;
			_MarkedCommands = procedureStep.MarkedCommands;
			_PermittedValues = pv;
			_ImportView = procedureStep.ImportView;
			_ExportView = procedureStep.ExportView;

			_ClearScreenTranCode = procedureStep.ClearScreenTranCode;
			_ExitInfoMsg = " ";	// Set a default one space value.

			for (int i = 0; i < node.Attributes.Count; i++) {
				XmlAttribute a = node.Attributes[i];
				if (a.Name == "Id") {
					this.Id = a.Value;
					// The Id is kept both as text and as an int; a non-numeric Id makes
					// Convert.ToInt32 throw FormatException.
					this._EventWindowId = Convert.ToInt32(this.Id);
				} else if (a.Name == "Name") {
					Name = a.Value;
				}
			}

			// Child elements with other names are ignored. When a name repeats, the last one wins,
			// except EventList, whose events are appended.
			for (int i = 0; i < node.ChildNodes.Count; i++) {
				XmlNode child = node.ChildNodes[i];
				if (child.Name == "PstepId") {
					PstepId = child.InnerText;
				} else if (child.Name == "LoadModuleName") {
					LoadModuleName = child.InnerText;
				} else if (child.Name == "Dialect") {
					Dialect = child.InnerText;
				} else if (child.Name == "Culture") {
					Culture = child.InnerText;
				} else if (child.Name == "WindowProperties") {
					WindowProperties = new WindowProperties(child);
				} else if (child.Name == "Title") {
					Title = child.InnerText;
				} else if (child.Name == "HtmlfileName") {
					HtmlfileName = child.InnerText;
				} else if (child.Name == "BackgroundBitmap") {
					BackgroundBitmap = new Bitmap(child);
				} else if (child.Name == "InputWindowMap") {
					InputWindowMap = new InputWindowMap(child);
				} else if (child.Name == "OutputWindowMap") {
					OutputWindowMap = new OutputWindowMap(child);
				} else if (child.Name == "EventList") {
					XmlNodeList cc = child.SelectNodes("Event");
					int ccc = cc.Count;
					for (int ii = 0; ii < ccc; ii++) {
						EventList.Add(new Event(cc[ii]));
					}
				} else if (child.Name == "ControlList") {
					// Passing this gives each ControlData its parent window.
					ControlList = new ControlList(child, this);
				}
			}
		}

		public IList DisabledCommands {
			get {
				return _DisabledCommands;
			}
		}

		public IDictionary PermittedValues {
			get {
				return _PermittedValues;
			}
		}

		public IList Alerts {
			get {
				return _Alerts;
			}
		}

		public int ProcedureStepId {
			get {
				return _ProcedureStepId;
			}
			set {
				_ProcedureStepId = value;
			}
		}

		public int EventWindowId {
			get {
				return _EventWindowId;
			}
		}

		public string ProcedureStepName {
			get {
				return _ProcedureStepName;
			}
			set {
				_ProcedureStepName = value;
			}
		}

		public bool IsPrimary() {
			// Type "S" or "P" counts as primary, so a "P" window is both primary and a primary
			// dialog, while "D" is a dialog only.
			return "S".Equals(WindowProperties.Type) || "P".Equals(WindowProperties.Type);
		}

		public bool IsDialog() {
			return "D".Equals(WindowProperties.Type);
		}

		public bool IsPrimaryDialog() {
			return "P".Equals(WindowProperties.Type);
		}

		public bool IsModal() {
			return "A".Equals(WindowProperties.Modality);
		}

		public bool IsModelessMultiple() {
			return "M".Equals(WindowProperties.Modality);
		}

		public int Left {
			get {
				// Convert.ToInt32 turns a null string into 0 but throws on non-numeric text; the
				// setter stores the number as text, so 120 becomes "120".
				return Convert.ToInt32(WindowProperties.Presentation.X);
			}
			set {
				WindowProperties.Presentation.X = value.ToString();
			}
		}

		public int Top {
			get {
				return Convert.ToInt32(WindowProperties.Presentation.Y);
			}
			set {
				WindowProperties.Presentation.Y = value.ToString();
			}
		}

		public int Width {
			get {
				return Convert.ToInt32(WindowProperties.Presentation.Width);
			}
			set {
				WindowProperties.Presentation.Width = value.ToString();
			}
		}

		public int Height {
			get {
				return Convert.ToInt32(WindowProperties.Presentation.Height);
			}
			set {
				WindowProperties.Presentation.Height = value.ToString();
			}
		}

		public string ForegroundColor {
			get {
				return WindowProperties.Presentation.ForegroundColor;
			}
			set {
				WindowProperties.Presentation.ForegroundColor = value;
			}
		}

		public string BackgroundColor {
			get {
				return WindowProperties.Presentation.BackgroundColor;
			}
			set {
				WindowProperties.Presentation.BackgroundColor = value;
			}
		}

		public bool HasSysMenu() {
			// Only an exact "Y" counts as true; "y", null or any other value gives false.
			return "Y".Equals(WindowProperties.Sysmenu);
		}

		public bool HasMinimizeBox() {
			return "Y".Equals(WindowProperties.Minimize);
		}

		public bool HasMaximizeBox() {
			return "Y".Equals(WindowProperties.Maximize);
		}

		public bool IsMouseAligned() {
			// Position "M" and "S" are checked separately; any other value makes both checks
			// false.
			return "M".Equals(WindowProperties.Position);
		}

		public bool IsSystemPlaced() {
			return "S".Equals(WindowProperties.Position);
		}

		public string Font {
			get {
				return WindowProperties.Presentation.FontType;
			}
			set {
				WindowProperties.Presentation.FontType = value;
			}
		}

		public int FontSize {
			get {
				return Convert.ToInt32(WindowProperties.Presentation.FontSize);
			}
			set {
				WindowProperties.Presentation.FontSize = value.ToString();
			}
		}

		public string FontStyle {
			get {
				return WindowProperties.Presentation.FontStyle;
			}
			set {
				WindowProperties.Presentation.FontStyle = value;
			}
		}

		public bool RightToLeft() {
			return WindowProperties.Presentation.RightToLeft;
		}

		public string Title {
			get {
				return _Title;
			}
			set {
				_Title = value;
			}
		}

		/// <summary>
		/// WindowClass, WindowPlacement, Modality and the bitmap fields are not set by the XML
		/// constructor and stay at their defaults until assigned.
		/// </summary>
		public char WindowClass {
			get {
				return _WindowClass;
			}
			set {
				_WindowClass = value;
			}
		}

		public char WindowPlacement {
			get {
				return _WindowPlacement;
			}
			set {
				_WindowPlacement = value;
			}
		}

		/// <summary>
		/// IsModal, IsModelessMultiple and IsModelessSingle read WindowProperties.Modality, not
		/// this char.
		/// </summary>
		public char Modality {
			get {
				return _Modality;
			}
			set {
				_Modality = value;
			}
		}

		public bool IsModelessSingle {
			get {
				// "O" here, "A" in IsModal and "M" in IsModelessMultiple are distinct codes, so at
				// most one of the three checks is true.
				return "O".Equals(WindowProperties.Modality);
			}
		}

		public string BitmapName {
			get {
				return _BitmapName;
			}
			set {
				_BitmapName = value;
			}
		}

		public int BitmapResource {
			get {
				return _BitmapResource;
			}
			set {
				_BitmapResource = value;
			}
		}

		public char BitmapUsage {
			get {
				return _BitmapUsage;
			}
			set {
				_BitmapUsage = value;
			}
		}

		public string ExecUnit {
			get {
				return _ExecUnit;
			}
			set {
				_ExecUnit = value;
			}
		}

		public bravavia.gen.vwrt.IImportView ImportView {
			get {
				return _ImportView;
			}
			set {
				_ImportView = value;
			}
		}

		public bravavia.gen.vwrt.IExportView ExportView {
			get {
				return _ExportView;
			}
			set {
				_ExportView = value;
			}
		}

		/// <summary>
		/// For a modeless multiple window the Id is also compared, so two windows with the same
		/// name and step but different ids are not equal. Otherwise name and step name decide. Only
		/// this window's modality is checked, not that of wd.
		/// </summary>
		public bool Equals(WindowData wd) {
			if (this.IsModelessMultiple()) {
				return wd.Name == Name && wd.ProcedureStepName == ProcedureStepName &&
					wd.Id == Id;
			} else {
				return wd.Name == Name && wd.ProcedureStepName == ProcedureStepName;
			}
		}

		public bool Equals(int windowId) {
			// Compares against the id as text, so 7 matches Id "7" but not "07".
			return this.Id.Equals(Convert.ToString(windowId));
		}

		public bool Equals(string windowName) {
			// Name must not be null, since Equals is called on it.
			return this.Name.Equals(windowName);
		}

		public ArrayList getControlDataList() {
			return _ControlDataList;
		}

		public ArrayList getCommandList() {
			return _CommandList;
		}

		public string PstepId {
			get {
				return _PstepId;
			}
			set {
				_PstepId = value;
			}
		}

		public string LoadModuleName {
			get {
				return _LoadModuleName;
			}
			set {
				_LoadModuleName = value;
			}
		}

		public string Dialect {
			get {
				return _Dialect;
			}
			set {
				_Dialect = value;
			}
		}

		public string Culture {
			get {
				return _Culture;
			}
			set {
				_Culture = value;
			}
		}

		public WindowProperties WindowProperties {
			get {
				return _WindowProperties;
			}
			set {
				_WindowProperties = value;
			}
		}

		public string HtmlfileName {
			get {
				return _HtmlfileName;
			}
			set {
				_HtmlfileName = value;
			}
		}

		public InputWindowMap InputWindowMap {
			get {
				return _InputWindowMap;
			}
			set {
				_InputWindowMap = value;
			}
		}

		public OutputWindowMap OutputWindowMap {
			get {
				return _OutputWindowMap;
			}
			set {
				_OutputWindowMap = value;
			}
		}

		public ControlList ControlList {
			get {
				return _ControlList;
			}
			set {
				_ControlList = value;
			}
		}

		#region IPoolable Members

		public void reset() {
		}

		public string PoolName {
			get {
				return _PoolName;
			}
			set {
				_PoolName = value;
			}
		}
		#endregion
		public Bitmap BackgroundBitmap {
			get {
				return _BackgroundBitmap;
			}
			set {
				_BackgroundBitmap = value;
			}
		}
		/// <summary>
		/// Read-only; it is set only from the step in the XML constructor.
		/// </summary>
		public string ClearScreenTranCode {
			 get {
				 return _ClearScreenTranCode;
			 }
		}
		public string ExitInfoMsg {
			get {
				return _ExitInfoMsg;
			}
			set {
				_ExitInfoMsg = value;
			}
		}
	}
}
