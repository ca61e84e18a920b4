using System;
using System.Collections;
using System.Reflection;
using System.Web;
using System.Drawing;
using bravavia.gen.csu.nls;
using bravavia.gen.fmrt;
using bravavia.gen.abrt.functions;
using bravavia.gen.vwrt.types;
using bravavia.gen.vwrt;
using bravavia.gen.exits.amrt;

namespace bravavia.gen.wmrt 
{
    /// The Control class represents all of the controls that have been created within the EnterPrise Genereation framework.
    /// <summary>
    /// A Control includes any kind of interactive user interface element within a window.  
    /// This could be a text box, radio button, check box, list box, drop-down list, 
    /// command button, menu bar, or table. 
    /// 
    /// Many control attributes can be defined in the model and the generated value 
    /// can be determined based on other attributes.  E.G., there is no point in having an 
    /// export/import view, or even validating input, if the control is just a text label.  
    /// The topRow and selectedRow attributes can both be determined easily by inspecting 
    /// the control type.
    /// 
    /// A control can represent an entity view and the command it causes, or both.
    /// For example, a command button can have the export view assigned to CM_OK, CM_CANCEL, or MDI_CHILD.
    /// 
    /// Types of Controls: (excludes .NET control types)
    ///   Button, BitmapButton, Bitmap, CheckBox, ComboBox, ComboBoxEntry, ComboBoxNoEntry, DropDown,
    ///   DropDownEntry, DropDownNoEntry, EditBox, EnterableListBox, FixedSizeTable, VaryingSizeTable, FileName, FileOpen,
    ///   FileSave, Grid, HyperLink, LinkButton, MenuBar, ListBox, ListBoxColumn, ListItemText, ProcessPrintButton,
    ///   Radio, RadioButton, RangeBox, RasterImage, ScrollListBoxColumn, Spinner, StaticLiteral, StaticMessageText,
    ///   StaticText, TabSet, TextEnumeration, and VextBanner. 
    /// </summary>
    public class Control : IViewable, IControl
    {
        /// <summary>
        /// Sentinel marking a value never assigned. It is compared by Equals, so a real value with
        /// the same text would be treated as unassigned.
        /// </summary>
        private const string UNINITIALIZED = "Hello World";
        private ControlData _ControlData;
        private Window _ParentWindow;
        private string _ValidName;
        private IList _ControlViews = null;
        private int _RowCount = 0;
        private SelectionView _SelectionView;
        private bool _ExportViewIsSysAttribute;
        private string _ExportViewFieldName;
        private string _ExportViewFieldType;
        private int _ExportViewFieldLength;
        private string _ExportViewATFieldName;
        private string _ImportViewFieldName;
        private string _ImportViewFieldType;
        private int _ImportViewFieldLength;
        private FieldInfo _IV_FieldInfo;
        private FieldInfo _EV_FieldInfo;
        private FieldInfo _EV_Attr_FieldInfo;
        private object _Value;
        private string _ControlType;
        private string _SelectedRows;
        private string _VHScrollPositions;
        private string _TopRow;

        // The FormControl is a reference to a .NET control -- e.g., Button (web or smart client)
        //
        private IFormControl _FormControl = null;

        // The DotNotationControl supports control properties access when you use dot-notation.
        //
        private IDotNotationControl _DotNotationControl = null;

        // This is the control received from a dot-notation reference.
        //
        private Object _ContainedControl = null;

        /// <summary>
        /// Constructor for control.
        /// </summary>
        /// <param name="controlData">
        /// The control data.
        /// </param>
        /// <param name="parentWindow">
        /// The parent window of this control.
        /// </param>
        public Control(ControlData controlData, Window parentWindow)
        {
            _ControlData = controlData;
            ControlType = _ControlData.Type;
            // This starts as the sentinel, so Accept can tell a button that was never given a
            // value.
            _Value = UNINITIALIZED;
            ValidName = _ControlData.Name;

            ParentWindow = parentWindow;

            WindowData wd = parentWindow.WindowData;
            String cname = controlData.Name;
            int cid = Convert.ToInt32(controlData.Id);

            // The output map is cast to InputWindowMap to reach its group and entity views. A
            // different runtime type would throw here.
            if (wd.OutputWindowMap != null && ((InputWindowMap)wd.OutputWindowMap).HasGroupViews(cid))
            {
                WindowGroupView oGroupView = (WindowGroupView)((InputWindowMap)wd.OutputWindowMap).WindowGroupViews[cid];
                WindowGroupView iGroupView = null;
                // The import group view is optional. SelectionView receives null when the input
                // map has no group for this control.
                if (wd.InputWindowMap != null && wd.InputWindowMap.HasGroupViews(cid))
                    iGroupView = (WindowGroupView)wd.InputWindowMap.WindowGroupViews[cid];

                _SelectionView = new SelectionView(this, iGroupView, oGroupView);
                foreach (WindowEntityView vmap in oGroupView.WindowEntityViews)
                {
                    // This creates one ControlView per entity view of the output group, in map
                    // order. That order fixes the column order of the grid built in Accept.
                    ControlViews.Add(new ControlView(this, vmap, oGroupView.GroupViewMA));
                }
            }

            if (wd.OutputWindowMap != null && ((InputWindowMap)wd.OutputWindowMap).HasEntityViews(cid))
            {
                WindowEntityView vmap = (WindowEntityView)((InputWindowMap)wd.OutputWindowMap).WindowEntityViews[cid];

                _ExportViewIsSysAttribute = vmap.IsSysAttribute;
                _ExportViewFieldName = vmap.ViewName;
                _ExportViewFieldType = vmap.ViewType;
                _ExportViewFieldLength = vmap.ViewLength;
                // The attribute companion field is the export field name plus "_AT".
                _ExportViewATFieldName = _ExportViewFieldName + "_AT";

                IExportView eview = wd.ExportView;
                // System attributes have no backing field on the export view, so no FieldInfo is
                // resolved for them.
                if (!_ExportViewIsSysAttribute)
                {
                    _EV_FieldInfo = GetFieldInfo(eview, "_" + _ExportViewFieldName);
                    _EV_Attr_FieldInfo = GetFieldInfo(eview, "_" + _ExportViewATFieldName);
                }
            }

            if (wd.InputWindowMap != null && wd.InputWindowMap.HasEntityViews(cid))
            {
                WindowEntityView vmap = (WindowEntityView)wd.InputWindowMap.WindowEntityViews[cid];

                _ImportViewFieldName = vmap.ViewName;
                _ImportViewFieldType = vmap.ViewType;
                _ImportViewFieldLength = vmap.ViewLength;

                IImportView iview = wd.ImportView;
                _IV_FieldInfo = GetFieldInfo(iview, "_" + _ImportViewFieldName);
            }

            // The control registers itself with its parent only after all view bindings are
            // resolved.
            parentWindow.AddChild(this);
        }

        /// <summary>
        /// Returns the Control data / presentation.
        /// </summary>
        public ControlData CtrlData
        {
            get
            {
                return this._ControlData;
            }
        }

        /// <summary>
        /// Return/Set the parent window for this control.
        /// </summary>
        public Window ParentWindow
        {
            get
            {
                return this._ParentWindow;
            }
            set
            {
                this._ParentWindow = value;
            }
        }

        /// <summary>
        /// Returns the export view for this control's parent window.
        /// </summary>
        public IExportView ParentExportView
        {
            get
            {
                return _ParentWindow.WindowData.ExportView;
            }
        }

        /// <summary>
        /// Returns the import view for this control's parent window.
        /// </summary>
        public IImportView ParentImportView
        {
            get
            {
                return _ParentWindow.WindowData.ImportView;
            }
        }

        /// <summary>
        /// Returns the valid (i.e., de-uglified)
        /// </summary>
        public string ValidParentWindowName
        {
            get
            {
                return _ParentWindow.ValidName;
            }
        }

        /// <summary>
        /// Returns the parent window id.
        /// </summary>
        public int ParentWindowId
        {
            get
            {
                return this._ParentWindow.Id;
            }
        }

        /// <summary>
        /// Returns/Sets the control data name.
        /// </summary>
        public string Name
        {
            get
            {
                return this._ControlData.Name;
            }
            set
            {
                this._ControlData.Name = value;
            }
        }

        /// <summary>
        /// Gets and Sets the valid name.
        /// </summary>
        public string ValidName
        {
            get
            {
                return this._ValidName;
            }
            set
            {
                // The stored name is normalised through ValidLabel, so ValidName can differ from
                // Name.
                this._ValidName = ValidLabel.getValidLabel(value);
            }
        }

        /// <summary>
        /// Returns the control id.
        /// </summary>
        public int Id
        {
            get
            {
                // Ids are stored as strings in ControlData. A non-numeric id throws
                // FormatException here.
                return Convert.ToInt32(this._ControlData.Id);
            }
            set
            {
                this._ControlData.Id = Convert.ToString(value);
            }
        }

        /// <summary>
        /// Returns the table row count when this control is part of a table (list) view MA.
        /// </summary>
        public int RowCount
        {
            get
            {
                return this._RowCount;
            }
        }

        /// <summary>
        /// Return the control views.
        /// </summary>
        public IList ControlViews
        {
            get
            {
                // The list is created lazily. Accept checks the field directly, so an unread list
                // counts as empty there.
                if (_ControlViews == null)
                    _ControlViews = new ArrayList();
                return _ControlViews;
            }
        }

        /// <summary>
        /// Returns a reference to the SELECTION VIEW lists.
        /// </summary>
        public SelectionView SelectionView
        {
            get
            {
                return this._SelectionView;
            }
        }

        /// <summary>
        /// Gets and Sets the import view field info.
        /// </summary>
        public FieldInfo IV_FieldInfo
        {
            get
            {
                return _IV_FieldInfo;
            }
            set
            {
                _IV_FieldInfo = value;
            }
        }

        /// <summary>
        /// Gets and Sets the export view field info.
        /// </summary>
        public FieldInfo EV_FieldInfo
        {
            get
            {
                return _EV_FieldInfo;
            }
            set
            {
                _EV_FieldInfo = value;
            }
        }

        /// <summary>
        /// Gets and Sets the export view attribute field info.
        /// </summary>
        public FieldInfo EV_Attr_FieldInfo
        {
            get
            {
                return _EV_Attr_FieldInfo;
            }
            set
            {
                _EV_Attr_FieldInfo = value;
            }
        }

        /// <summary>
        /// Returns a reference to the .NET form control, if it has one.
        /// </summary>
        public IFormControl FormControl
        {
            get
            {
                return _FormControl;
            }
            set
            {
                _FormControl = value;
            }
        }

        /// <summary>
        /// Gets and Sets the value of this control.
        /// </summary>
        public Object Value
        {
            get
            {
                // StaticLiteral stores its text in the attributes, not in _Value. Reads and writes
                // both go there.
                if (_ControlType.Equals("StaticLiteral"))
                    return _ControlData.Attributes.Str;
                else
                {
                    // An unchecked CheckBox holding an empty string reads as "0". The sentinel
                    // reads as an empty string, so callers never see it.
                    if (!_ControlType.Equals("CheckBox") || !_Value.Equals(""))
                    {
                        if ((_Value != null) && (_Value.Equals(UNINITIALIZED)))
                            return "";
                        else
                            return _Value;
                    }
                    else
                        return "0";
                }
            }
            set
            {
                // A system-attribute field is display-only. Assigning to it clears the stored
                // value and never writes a view.
                if (_ExportViewIsSysAttribute)
                    _Value = "";
                else
                {
                    if (_ControlType.Equals("StaticLiteral"))
                        _ControlData.Attributes.Str = (String)value;
                    else
                    {
                        if (!(IsListbox) && !("ListBoxColumn".Equals(ControlType)))
                        {
                            // The export field name and type are paired with the export length.
                            // The value is cast with "as", so non-string values arrive as null.
                            SetViewValue(ParentExportView, _ExportViewFieldName, _ExportViewFieldType, _ExportViewFieldLength, value as String);
                        }
                    }
                }
                // _Value is set last for every control type, so a view write that throws leaves
                // the previous value in place.
                _Value = value;
            }
        }

        /// <summary>
        /// Returns the selected flag for a ScrollListBoxColumn.
        /// </summary>
        public bool Selected
        {
            get
            {
                if (_ControlType.Equals(("CheckBox")))
                {
                    // Only CheckBox can report selected, when its value is "1". Every other type
                    // reports false.
                    return this.Value.Equals("1") ? true : false;
                }

                return false;
            }
        }

        /// <summary>
        /// Returns the control type.
        /// </summary>
        public String ControlType
        {
            get
            {
                return this._ControlType;
            }
            set
            {
                this._ControlType = value;
            }
        }

        /// <summary>
        /// Gets and Sets the x-coordinate for this control relative to the top left corner of the Window.
        /// </summary>
        public int Left
        {
            get
            {
                return Convert.ToInt32(this._ControlData.Presentation.X);
            }
            set
            {
                this._ControlData.Presentation.X = value.ToString();
            }
        }

        /// <summary>
        /// Gets and Sets the y-coordinate for this control relative to the top left corner of the Window.
        /// </summary>
        public int Top
        {
            get
            {
                return Convert.ToInt32(this._ControlData.Presentation.Y);
            }
            set
            {
                this._ControlData.Presentation.Y = value.ToString();
            }
        }

        /// <summary>
        /// Gets and Sets the width for this control.
        /// </summary>
        public int Width
        {
            get
            {
                return Convert.ToInt32(this._ControlData.Presentation.Width);
            }
            set
            {
                this._ControlData.Presentation.Width = value.ToString();
            }
        }

        /// <summary>
        /// Gets and Sets the height for this control.
        /// </summary>
        public int Height
        {
            get
            {
                return Convert.ToInt32(this._ControlData.Presentation.Height);
            }
            set
            {
                this._ControlData.Presentation.Height = value.ToString();
            }
        }

        /// <summary>
        /// RTL in view vs no RTL in view (left to right).
        /// </summary>
        public bool RightToLeft
        {
            get
            {
                return this._ControlData.Presentation.RightToLeft;
            }
        }

        /// <summary>	
        /// Gets and Sets the visibility of the control.
        /// </summary>
        public bool Visible
        {
            get
            {
                return this._ControlData.Presentation.Visible;
            }
            set
            {
                this._ControlData.Presentation.Visible = value;
            }
        }

        /// <summary>	
        /// Gets and Sets the enabled, disabled of the control.
        /// </summary>
        public bool Enabled
        {
            get
            {
                return this._ControlData.Presentation.Enabled;
            }
            set
            {
                this._ControlData.Presentation.Enabled = value;
            }
        }

        /// <summary>
        /// Gets and Sets the focus property of the control.
        /// </summary>
        public bool Focus
        {
            get
            {
                return this._ControlData.Presentation.Focus;
            }
            set
            {
                this._ControlData.Presentation.Focus = value;
            }
        }

        /// <summary>
        /// Gets and Sets the Attributes of this control.
        /// </summary>
        public String Caption
        {
            get
            {
                // Controls without attributes report a null caption and ignore assignments.
                return _ControlData.Attributes == null ? null : _ControlData.Attributes.Caption;
            }
            set
            {
                if (_ControlData.Attributes != null)
                {
                    _ControlData.Attributes.Caption = value;
                }
            }
        }

        /// <summary>	
        /// Gets and sets the prompt of the control.	
        /// The prompt is the "OTHER" match to the caption attribute.
        /// </summary>
        public Prompt Prompt
        {
            get
            {
                return this._ControlData.Prompt;
            }
        }

        /// <summary>	
        /// Gets and sets the tabindex of the control.	
        /// </summary>
        public int TabIndex
        {
            get
            {
                return Convert.ToInt32(this._ControlData.TabIndex);
            }
        }

        /// <summary>
        /// Gets the control attribute.
        /// </summary>
        public Attributes Attributes
        {
            get
            {
                return _ControlData.Attributes;
            }
        }

        /// <summary>
        /// Gets and sets the foreground color.
        /// </summary>
        public String ForegroundColor
        {
            get
            {
                // A null control setting falls back to the parent window's presentation. An empty
                // string does not, and is returned as is.
                return (_ControlData.Presentation.ForegroundColor == null) ? ParentWindow.WindowData.WindowProperties.Presentation.ForegroundColor : _ControlData.Presentation.ForegroundColor;
            }
            set
            {
                _ControlData.Presentation.ForegroundColor = value;
            }
        }

        /// <summary>
        /// Gets and sets the background color.
        /// </summary>
        public String BackgroundColor
        {
            get
            {
                return (_ControlData.Presentation.BackgroundColor == null) ? ParentWindow.WindowData.WindowProperties.Presentation.BackgroundColor : _ControlData.Presentation.BackgroundColor;
            }
            set
            {
                _ControlData.Presentation.BackgroundColor = value;
            }
        }

        /// <summary>
        /// Gets and sets the font for the caption.
        /// </summary>
        public String Font
        {
            get
            {
                return (_ControlData.Presentation.FontType == null) ? ParentWindow.WindowData.WindowProperties.Presentation.FontType : _ControlData.Presentation.FontType;
            }
            set
            {
                _ControlData.Presentation.FontType = value;
            }
        }

        /// <summary>
        /// Gets and sets the font size in pixels for the caption.
        /// </summary>
        public int FontSize
        {
            get
            {
                // The size is inherited from the window when the control has none. Convert.ToInt32
                // gives 0 for null and throws on non-numeric text.
                String fs = (_ControlData.Presentation.FontSize == null) ? ParentWindow.WindowData.WindowProperties.Presentation.FontSize : _ControlData.Presentation.FontSize;
                return Convert.ToInt32(fs);

            }
            set
            {
                _ControlData.Presentation.FontSize = value.ToString();
            }
        }

        /// <summary>
        /// Gets and sets the font style for the caption.
        /// </summary>
        public String FontStyle
        {
            get
            {
                return (_ControlData.Presentation.FontStyle == null) ? ParentWindow.WindowData.WindowProperties.Presentation.FontStyle : _ControlData.Presentation.FontStyle;
            }
            set
            {
                _ControlData.Presentation.FontStyle = value;
            }
        }

        /// <summary>
        /// Returns whether or not the control font is italic.
        /// </summary>
        public bool Italic
        {
            get
            {
                return this._ControlData.Presentation.Italic;
            }
        }

        /// <summary>
        /// Returns whether or not the control font is bold.
        /// </summary>
        public bool Bold
        {
            get
            {
                return this._ControlData.Presentation.Bold;
            }
        }

        /// <summary>
        /// Returns whether or not the control font is underlined.
        /// </summary>
        public bool Underline
        {
            get
            {
                return this._ControlData.Presentation.Underline;
            }
        }

        /// <summary>
        /// Returns whether or not the control font is strikethrough.
        /// </summary>
        public bool Strikeout
        {
            get
            {
                return this._ControlData.Presentation.Strikeout;
            }
        }

        /// <summary>
        /// Returns the selection type, one of:
        ///
        ///   E - Extended (similar to Multi, except can select a range)
        ///   N - None
        ///   Y - Multi (this is a Bool not ShortChar, so can't be sure it isn't a random value)
        /// </summary>
        public Char SelectionType
        {
            get
            { 
                return _ControlData.Attributes.SelectionType;
            }
        }

        /// <summary>
        /// Returns whether or not can make multiple selections (based on SelectionType = Y).
        /// </summary>
        public bool IsMultiSelection
        {
            get
            {
                // Only an exact 'Y' counts as multi-select. Any other character leaves all three
                // Is... flags false except the one it matches.
                return ('Y' == SelectionType);
            }
        }

        /// <summary>
        /// Returns whether or not can make extended (range) selections (based on SelectionType = E).
        /// </summary>
        public bool IsExtendedSelection
        {
            get
            {
                return ('E' == SelectionType);
            }
        }

        /// <summary>
        /// Returns whether or not can make single selection (based on SelectionType = N).
        /// </summary>
        public bool IsSingleSelection
        {
            get
            {
                return ('N' == SelectionType);
            }
        }

        /// <summary>
        /// Gets and sets the adjust position flag for a control that is a list box.
        /// </summary>
        public bool AdjustPosition
        {
            get
            {
                return _ControlData.Attributes.AdjustPosition;
            }
        }

        /// <summary>
        /// Gets and sets what type of list view this control represents.  
        /// Valid types include:
        /// 
        ///   C - Compound (Typically, one group view with nested group views)
        ///   N - Nested (Typically, nested group views but the owning group view has no entity views)
        ///   S - Simple (Typically, one group view containing entity views)
        /// </summary>
        public String ListType
        {
            get
            {
                return _ControlData.Attributes.ListType;
            }
        }

        /// <summary>
        /// Gets and sets size of list if this control is a list.
        /// </summary>
        public int ListSize
        {
            get
            {
                return _ControlData.Attributes.ListSize;
            }
        }

        /// <summary>
        ///  Gets and sets if a control has a horizontal scroll
        /// </summary>
        public bool HorizontalScroll
        {
            get
            {
                return _ControlData.Attributes.HorizontalScroll;
            }
        }

        /// <summary>
        /// Gets and sets if a control has a vertical scroll
        /// </summary>
        public bool VerticalScroll
        {
            get
            {
                return _ControlData.Attributes.VerticalScroll;
            }
        }

        /// <summary>
        /// Returns true if is a listbox (of a similar type).
        /// </summary>
        public bool IsListbox
        {
            get
            {
                // These six types take list selections in ValidateAndAssign and are kept out of
                // the export write in the Value setter.
                return("ListBox".Equals(ControlType) || 
                       "EnterableListBox".Equals(ControlType) || 
                       "DropDownNoEntry".Equals(ControlType) || 
                       "DropDownEntry".Equals(ControlType) ||
                       "FixedSizeTable".Equals(ControlType) ||
                       "VaryingSizeTable".Equals(ControlType));
            }
        }

        /// <summary>
        /// Gets the selected rows of a ListBox, Drop Down or Table control as a
        /// comma-separated string of integers. PERFORM Select ... All rows.
        /// </summary>
        public string SelectedRows
        {
            get
            {
                return _SelectedRows;
            }
        }

        /// <summary>
        /// Gets the horizontal and vertical scroll positions of a ListBox, Drop Down,
        /// or Table control as a comma-separated string of integers.
        /// </summary>
        public string VHScrollPositions
        {
            get
            {
                return _VHScrollPositions;
            }
        }

        /// <summary>
        /// Gets the topmost row of a table control (or any other table / list form).
        /// </summary>
        public string TopRow
        {
            get
            {
                return _TopRow;
            }
        }

        /// <summary>
        /// Gets the GUI-clicked row on another list from this control's list row
        /// when they are owned by the same group view.  Only a GUI can provide this.
        /// </summary>
        public string GetClickedRow()
        {
            String clickedRow = null;
            // Only form controls implementing IListboxControl supply a clicked row. Otherwise the
            // result is null.
            if (FormControl is IListboxControl)
                clickedRow = (FormControl as IListboxControl).GetClickedRow();

            return clickedRow;
        }

        /// <summary>
        /// Gets a list of horizontal/vertical scroll positions for each row of
        /// this control's list.  This list of scroll positions would be provided for
        /// the owning group view only by a GUI.
        /// </summary>
        public string GetVHScrollPositions()
        {
            String vhScrollPos = null;
            // This is null unless the form control implements IListboxControl.
            if (FormControl is IListboxControl)
                vhScrollPos = (FormControl as IListboxControl).GetVHScrollPositions();

            return vhScrollPos;
        }

        /// <summary>
        /// Called when a Controls Group View is set
        /// </summary>
        /// <param name="updater">The window form updater.</param>
        public void Accept(FormUpdater updater)
        {
            if ((_ControlViews != null) && (_ControlViews.Count > 0))
            {
                Object newValue = null;
                String groupViewName = null;
                foreach (ControlView cView in _ControlViews)
                {
                    groupViewName = cView.GroupViewMA;
                    // Only the first control view is needed for the group view name.
                    break;
                }

                // The row count comes from the group view's count property, read by name from the
                // export view. The name is taken from the first control view only, so all control
                // views of one control are assumed to share the same group view MA.
                _RowCount = (int)GetViewObject(ParentWindow.WindowData.ExportView, groupViewName);
                // The grid is rows by columns, one column per control view, in list order. For
                // example, 3 rows and 2 views give a 3x2 string array filled row by row.
                string[,] vvalues = new string[_RowCount, _ControlViews.Count];
                for (int i = 0; i < _RowCount; i++)
                {
                    int c = 0;
                    foreach (ControlView cView in _ControlViews)
                    {
                        string val = cView.GetViewValue(this, i, c);
                        vvalues[i, c++] = val;
                    }
                }
                newValue = vvalues;

                // This goes through the Value setter. For list boxes and ListBoxColumn the setter
                // does not write to the export view, so here it only stores the grid.
                Value = newValue;
                // Top row, selected rows and scroll positions are read after the grid is set, and
                // before the updater is told, so the updater sees a consistent state.
                _TopRow = _SelectionView.GetTopRow(this);
                _SelectedRows = _SelectionView.GetSelectedRows(this);
                _VHScrollPositions = _SelectionView.GetVHScrollPositions(this);
                updater.SetValue(this);
            }
            else if (_ExportViewFieldName != null || _ControlData.Type.Equals("Button") ||
                     _ControlData.Type.Equals("BitmapButton") || _ControlData.Type.Equals("Bitmap") || 
                     _ControlData.Type.Equals("LinkButton") || _ControlData.Type.Equals("HyperLink") ||
                     _ControlData.Type.Equals("MenuBar"))
            {
                Object newValue = null;
                bool validated = false;

                bool errmsgFld = false;
                if (_ExportViewFieldName != null)
                {
                    if (_ExportViewIsSysAttribute)
                    {
                        // ERRMSG is flagged on the window, and it is kept out of the domain output
                        // edit below.
                        if (_ExportViewFieldName.Equals("ERRMSG"))
                        {
                            errmsgFld = true;
                            ParentWindow.HasErrmsgField = true;
                        }
                        newValue = GetSystemAttributeValue(_ExportViewFieldName, _ExportViewFieldType, _ExportViewFieldLength);
                        validated = Validate(newValue);
                    }
                    else
                    {
                        newValue = GetViewValue(ParentExportView, _ExportViewFieldName, _ExportViewFieldType, _ExportViewFieldLength);
                        validated = Validate(newValue);
                    }
                }
                else
                {
                    // A button that has already been given a value counts as validated. Otherwise
                    // it is validated by its name.
                    if (!UNINITIALIZED.Equals(Value))
                    {
                        validated = true;
                    }
                    else
                    {
                        validated = Validate(_ControlData.Name);
                    }
                    if (_ControlData.Command != null)
                    {
                        // A command maps to "OK", "CANCEL" or "Click". Without a command, newValue
                        // stays null.
                        newValue = _ControlData.Command.IsCM_OK ? "OK" :
                                   _ControlData.Command.IsCM_CANCEL ? "CANCEL" : "Click";
                    }
                }

                // The domain edit calls ToString on newValue. A button with a domain but no
                // command would reach this with null.
                if (_ControlData.Domain != null)
                {
                    if (!errmsgFld)
                        newValue = _ControlData.Domain.EditForOutput(newValue.ToString(), ParentWindow.UserExit);
                }

                // This stores into the field directly rather than through Value, so the export
                // view is not written back while it is being displayed.
                _Value = newValue;
                updater.SetValue(this);
            }
            else if (_ControlData.Type.Equals("NetControl"))
            {
                updater.SetValue(this);
            }
        }

        /// <summary>
        /// Called when a control is requested.
        /// </summary>
        /// <param name="requestVisitor">The window request visitor.</param>
        public void Accept(RequestVisitor requestVisitor)
        {
            requestVisitor.SetValue(this);
        }

        /// <summary>
        /// Valids the new value with the control domain.  If 
        /// domain is none, then set value.
        /// </summary>
        public bool Validate(Object newValue)
        {
            // Without a domain, non-button controls are always valid. For Button and BitmapButton,
            // the result depends on the Name comparison. With a domain, a ValidateInput result of
            // 0 means valid, and any non-string value is passed as null.
            return (_ControlData.Domain == null) ?
                !(_ControlData.Type.Equals("Button") || _ControlData.Type.Equals("BitmapButton")) || !Name.Equals(_ControlData.Name) :
                _ControlData.Domain.ValidateInput(newValue as String) == bravavia.gen.fmrt.Domain.EDITINGOK;
        }

        /// <summary>	
        /// Validates and assigns the new value from the GUI based on the control data.	
        /// </summary>	
        public void ValidateAndAssign(Object newValue)
        {
            // List selections are applied before the import field. A list box that also has an
            // import field gets both updates from the same value.
            if (IsListbox && newValue != null)
            {
                SetListViewSelections(newValue as string);
            }
            if (_ImportViewFieldName != null)
            {
                String nv = newValue as String;
                // Only a string that passes the domain check, or any string when there is no
                // domain, is stored. Anything else, including null or a non-string, leaves both
                // _Value and the import view unchanged.
                if (nv != null && (_ControlData.Domain == null || _ControlData.Domain.ValidateInput(nv) == bravavia.gen.fmrt.Domain.EDITINGOK))
                {
                    // _Value is updated before the view write. If SetViewValue rejects the edited
                    // value or throws, the control and the view can disagree.
                    _Value = newValue;
                    SetViewValue(ParentImportView, _ImportViewFieldName,
                                 _ImportViewFieldType, _ImportViewFieldLength, nv);
                }
            }
        }

        /// <summary>
        /// Gets an Object representing the specified row of the given value.  For list views, 
        /// the control will have an Array value while the entity view has a specific type of
        /// array attribute.
        /// </summary>
        public Object IndexOfObject(Object value, String type, int row)
        {
            // Types are compared by reference with ==, so the type strings must be the same
            // instances as the constants for a branch to match. Date and time rows are held as
            // ints, and timestamps as strings.
            if (type == VWRTTypeIDConstants.StringAttr)
            {
                return ((string[])value)[row];
            }
            else if (type == VWRTTypeIDConstants.FixedStringAttr)
            {
                return ((string[])value)[row];
            }
            else if (type == VWRTTypeIDConstants.CharAttr)
            {
                return ((char[])value)[row];
            }
            else if (type == VWRTTypeIDConstants.ShortAttr)
            {
                return ((short[])value)[row];
            }
            else if (type == VWRTTypeIDConstants.IntAttr)
            {
                return ((int[])value)[row];
            }
            else if (type == VWRTTypeIDConstants.LongAttr)
            {
                return ((long[])value)[row];
            }
            else if (type == VWRTTypeIDConstants.FloatAttr)
            {
                return ((float[])value)[row];
            }
            else if (type == VWRTTypeIDConstants.DoubleAttr)
            {
                return ((double[])value)[row];
            }
            else if (type == VWRTTypeIDConstants.DecimalAttr)
            {
                return ((decimal[])value)[row];
            }
            else if (type == VWRTTypeIDConstants.DateAttr)
            {
                return ((int[])value)[row];
            }
            else if (type == VWRTTypeIDConstants.TimeAttr)
            {
                return ((int[])value)[row];
            }
            else if (type == VWRTTypeIDConstants.TimestampAttr)
            {
                return ((string[])value)[row];
            }
            else if (type == VWRTTypeIDConstants.ObjectAttr)
            {
                return ((Object[])value)[row];
            }
            else if (type == VWRTTypeIDConstants.BooleanAttr)
            {
                return ((bool[])value)[row];
            }
            else
                return ((Object[])value)[row];
        }

        /// <summary>	
        /// Gets the string value of the object based on the view type, length, and value.	
        /// </summary>	
        public String StringValueOfObject(Object value, String type, int length)	
        {	
			if (type == VWRTTypeIDConstants.StringAttr)	
			{	
				return StringAttr.ToString((String)value);		
			}	
			else if (type == VWRTTypeIDConstants.FixedStringAttr)	
			{	
				// Fixed strings are formatted to the declared length.
				return FixedStringAttr.ToString((String)value, length);		
			}	
			else if (type == VWRTTypeIDConstants.CharAttr)	
			{
				return CharAttr.ToString((char)value);		
			}	
			else if (type == VWRTTypeIDConstants.ShortAttr)	
			{	
				return Convert.ToString(value);		
			}	
			else if (type == VWRTTypeIDConstants.IntAttr)	
			{	
				return IntAttr.ToString((int)value);
			}	
			else if (type == VWRTTypeIDConstants.LongAttr)	
			{	
				return LongAttr.ToString((long)value);		
			}	
			else if (type == VWRTTypeIDConstants.FloatAttr)	
			{	
				return FloatAttr.ToString((float)value);		
			}	
			else if (type == VWRTTypeIDConstants.DoubleAttr)	
			{	
				return DoubleAttr.ToString((double)value);		
			}	
			else if (type == VWRTTypeIDConstants.DecimalAttr)	
			{	
				return DecimalAttr.ToString((decimal)value);		
			}	
			else if (type == VWRTTypeIDConstants.DateAttr)	
			{	
				return DateAttr.ToString((int)value);		
			}	
			else if (type == VWRTTypeIDConstants.TimeAttr)	
			{	
				return TimeAttr.ToString((int)value);		
			}	
			else if (type == VWRTTypeIDConstants.TimestampAttr)	
			{	
				return TimestampAttr.ToString((String)value);		
			}	
			else if (type == VWRTTypeIDConstants.ObjectAttr)	
			{	
				return ObjectAttr.ToString(value);		
			}	
			else if (type == VWRTTypeIDConstants.BooleanAttr)	
			{	
				return BooleanAttr.ToString((bool)value);		
			}
            else
            {
                // An unknown type yields this text instead of throwing, and it flows on as a
                // display value.
                return "Unexpected View Type";
            }
        }

        /// <summary>
        /// Gets the view attribute value for the specified row.
        /// </summary>
        public String GetViewValue(IView view, String attributeName, String type, int length, int row)
        {
            Object value = GetViewObject(view, attributeName);
            // The row is taken from the attribute's array. A row outside its length throws
            // IndexOutOfRangeException.
            value = IndexOfObject(value, type, row);
            return StringValueOfObject(value, type, length);
        }

        /// <summary>
        /// Sets the selected and clicked rows in the list views bounded by this control.
        /// </summary>
        /// <param name="selectedRows">
        /// The value set to the group view selection attribute.
        /// </param>
        public void SetListViewSelections(String selectedRows)
        {
            // _SelectionView is set only for controls bound to a group view. A list box without
            // one throws here.
            _SelectionView.SetSelectionValue(this, selectedRows, GetClickedRow());
            _SelectionView.SetVHScrollPositionsValue(this, GetVHScrollPositions());
        }

        /// <summary>
        /// Gets the view group attribute value.
        /// This is used to get index of the group view.
        /// </summary>
        public Object GetViewObject(IView view, String attributeName)
        {
            // Reflection reads a public instance property by name. An unknown name throws
            // MissingMethodException, and no lookup is cached, so each call resolves the property
            // again.
            return view.GetType().InvokeMember(attributeName,
                 BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetProperty, null, view, null);
        }

        /// <summary>
        /// Gets the view attribute value (non List View Attribute).
        /// </summary>
        public String GetViewValue(IView view, String attributeName, String type, int length)
        {
            Object obj = GetViewObject(view, attributeName);
            Object value = GetViewObject(obj);
            return StringValueOfObject(value, type, length);
        }
 
        /// <summary>
        /// Gets the view attribute value for List View at index location,  if a List View; else passes through as is.
        /// </summary>
        public Object GetViewObject(Object val)
        {
            // Only array values are indexed, at GVIndex. A scalar attribute passes through
            // unchanged, so one method serves both plain and list views.
            if (val is Array)
            {
                return ((Array)val).GetValue(GVIndex);
            }
            else
                return val;
        }

        //
        // Gets the index of the selected group view row that is used to set a control
        // on its parent window.
        // 
        private int GVIndex
        {
            get
            {
                // The GV window and control ids come from the output map. They name the window and
                // list control whose selected row decides which element of an array-valued view
                // attribute this control reads or writes.
                int GVWindowId = ((InputWindowMap)ParentWindow.WindowData.OutputWindowMap).GVWindowId;
                int GVControlId = ((InputWindowMap)ParentWindow.WindowData.OutputWindowMap).GVControlId;
                Window parent = ParentWindow;
                // When the group view belongs to another window, the walk goes up parent links to
                // the first primary window, which is then indexed by the GV window id. If no
                // primary window is found, parent ends as null and the indexer throws.
                if (parent.Id != GVWindowId)
                {
                    while (parent != null && !parent.IsPrimary())
                        parent = parent.Parent;

                    parent = parent[GVWindowId];
                }
                // With no selection recorded, or none for this control id, the index falls back to
                // row 0. A list-view attribute is then read or written at its first element.
                if (parent.SelectionIndicator.Count == 0)
                    return 0;

                if (parent.SelectionIndicator.ContainsKey(GVControlId))
                    return (int)parent.SelectionIndicator[GVControlId];
                else 
                    return 0;
            }
        }

        /// <summary>
        /// Set the view attribute value.
        /// </summary>
        public void SetViewValue(IView view, String attributeName, String type, int length, String value)
        {
            try
            {
                // EditForInput may rewrite value through the ref parameter before conversion. A
                // non-zero result skips the assignment entirely, without an exception, so the view
                // keeps its old value.
                if (_ControlData.Domain == null || bravavia.gen.fmrt.Domain.EDITINGOK == _ControlData.Domain.EditForInput(ref value, ParentWindow.UserExit))
                {
                    Object obj;

                    if (type == VWRTTypeIDConstants.StringAttr)
                    {
                        obj = StringAttr.ValueOf(value);
                    }
                    else if (type == VWRTTypeIDConstants.FixedStringAttr)
                    {
                        obj = FixedStringAttr.ValueOf(value, length);
                    }
                    else if (type == VWRTTypeIDConstants.CharAttr)
                    {
                        obj = CharAttr.ValueOf(value);
                    }
                    else if (type == VWRTTypeIDConstants.ShortAttr)
                    {
                        obj = ShortAttr.ValueOf(value);
                    }
                    else if (type == VWRTTypeIDConstants.IntAttr)
                    {
                        obj = IntAttr.ValueOf(value);
                    }
                    else if (type == VWRTTypeIDConstants.LongAttr)
                    {
                        obj = LongAttr.ValueOf(value);
                    }
                    else if (type == VWRTTypeIDConstants.FloatAttr)
                    {
                        obj = FloatAttr.ValueOf(value);
                    }
                    else if (type == VWRTTypeIDConstants.DoubleAttr)
                    {
                        obj = DoubleAttr.ValueOf(value);
                    }
                    else if (type == VWRTTypeIDConstants.DecimalAttr)
                    {
                        obj = DecimalAttr.ValueOf(value);
                    }
                    else if (type == VWRTTypeIDConstants.DateAttr)
                    {
                        obj = DateAttr.ValueOf(value);
                    }
                    else if (type == VWRTTypeIDConstants.TimeAttr)
                    {
                        obj = TimeAttr.ValueOf(value);
                    }
                    else if (type == VWRTTypeIDConstants.TimestampAttr)
                    {
                        obj = TimestampAttr.ValueOf(value);
                    }
                    else if (type == VWRTTypeIDConstants.ObjectAttr)
                    {
                        obj = ObjectAttr.ValueOf(value);
                    }
                    else if (type == VWRTTypeIDConstants.BooleanAttr)
                    {
                        obj = BooleanAttr.ValueOf(value);
                    }
                    else
                        obj = "Unexpected View Type";

                    // And, set the value: Either a single value or an element within a LIST VIEW 
                    //
                    Object val = view.GetType().InvokeMember(attributeName,
                         BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetProperty, null, view, null);
                    // A list-view attribute is an array held by the view, so the new value is
                    // stored into that array at GVIndex. A scalar attribute goes through its
                    // public property setter.
                    if (val is Array)
                        ((Array)val).SetValue(obj, GVIndex);
                    else
                        view.GetType().InvokeMember(attributeName,
                          BindingFlags.SetProperty |
                          BindingFlags.Public |
                          BindingFlags.Instance,
                          null,
                          view,
                          new Object[] { obj }
                          );
                }
            }
            catch (Exception e)
            {
                // Any failure in editing, conversion or reflection is rethrown with the value,
                // attribute, type, length and view. The original exception is kept as the inner
                // exception.
                String err = "Could not set value='" + value + "' for\n" +
                              "attributeName=" + attributeName + "\n" +
                              "type=" + type + "\n" +
                              "length=" + Convert.ToString(length) + "\n" +
                              "view=" + view.ToString() + "\n";
                throw new Exception(err, e);
            }
        }

        /// <summary>
        /// Get Field Information. 
        /// </summary>
        public FieldInfo GetFieldInfo(IView view, String attributeName)
        {
            // This looks up a non-public instance field. The constructor passes "_" plus the view
            // attribute name, so the field must follow that prefix convention. When no such field
            // exists, this returns null.
            return view.GetType().GetField(attributeName, BindingFlags.Instance |
                                                        BindingFlags.NonPublic |
                                                        BindingFlags.IgnoreReturn);
        }

        /// <summary>
        /// Gets the value of an attribute that is on the export view.
        /// </summary>
        public String GetSystemAttributeValue(String attributeName, String type, int length)
        {
            Object attrValue = null;

            if (attributeName.Equals("CURRENT_DATE"))
            {
                // Date and time are produced as IntAttr by TIRDAT2, and the timestamp as
                // StringAttr.
                attrValue = IntAttr.GetInstance();
                TIRDAT2.GetSystemDate((IntAttr)attrValue, TIRDAT2.DF_YYYYMMDD);
            }
            else if (attributeName.Equals("CURRENT_TIME"))
            {
                attrValue = IntAttr.GetInstance();
                TIRDAT2.GetSystemTime((IntAttr)attrValue, TIRDAT2.TF_HHMMSS);
            }
            else if (attributeName.Equals("CURRENT_TIMESTAMP"))
            {
                attrValue = StringAttr.GetInstance();
                TIRDAT2.GetSystemTimestamp((StringAttr)attrValue);
            }
            else if (attributeName.Equals("ERRMSG"))
                attrValue = FixedStringAttr.GetInstance(ParentWindow.WindowData.ExitInfoMsg, (short)length);
            else if (attributeName.Equals("TRANCODE"))
                attrValue = FixedStringAttr.GetInstance(ParentWindow.WindowData.ClearScreenTranCode, (short)length);
            else if (attributeName.Equals("LOCAL_SYSTEM_ID"))
                attrValue = FixedStringAttr.GetInstance(UserExit.SystemId, (short)length);
            else if (attributeName.Equals("TERMINAL_ID"))
                attrValue = FixedStringAttr.GetInstance(UserExit.TerminalId, (short)length);
            else if (attributeName.Equals("USER_ID"))
                attrValue = FixedStringAttr.GetInstance(UserExit.UserId, (short)length);

            // An unrecognised attribute name gives an empty string.
            return (attrValue != null) ? attrValue.ToString() : "";
        }

        /// <summary>
        /// Gets and Sets the dot-notation control.
        /// </summary>
        public IDotNotationControl DotNotationControl
        {
            get
            {
                // The instance is created once and then re-pointed at this control on every read,
                // so a value assigned through the setter is also bound to this control when read.
                if (_DotNotationControl == null)
                {
                    _DotNotationControl =  new DotNotationControl(this);
                }
                else
                {
                    _DotNotationControl.SetControl(this);
                }

                return _DotNotationControl;
            }
            set
            {
                _DotNotationControl = value;
            }
        }

        /// <summary>
        /// Gets and sets the contained control.
        /// </summary>
        public Object ContainedControl
        {
            get
            {
                return _ContainedControl;
            }
            set
            {
                _ContainedControl = value;
            }
        }
     }
}
