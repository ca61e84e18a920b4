/*
 * Turns one form control of a window into an ASP.NET web control and the JavaScript that drives it
 * in the browser. Initialize and Update place the control, set its fonts and colors, then apply
 * the dynamic attributes read from the window's export view, so colors, protection and cursor
 * follow the current data. GetEventsData reads the control's event list into the Has*Event flags
 * and writes onclick, onfocus, onblur and similar handlers that post back through the page's
 * client script manager. The domain, permitted-value and disabling script builders all write into
 * one shared StringBuilder and return its text. Window-wide state such as initial focus, client
 * validation, default button and cursor target is kept on ParentWindow and shared by every control
 * of that window.
 */
using System;
using System.Collections;
using System.Text;
using System.Drawing;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using bravavia.gen.wmrt;
using bravavia.gen.vwrt.types;

namespace bravavia.gen.aspx.browser
{
  public class BrowserControl : IFormControl
  {
    /// <summary>
    /// Shared scratch buffer for the script builders below. Each builder clears or replaces it
    /// before writing, so a builder's result must be taken as the returned string before any other
    /// builder runs; ToString returns whatever was written last.
    /// </summary>
    protected StringBuilder buffer = new StringBuilder(200);

    /// <summary>
    /// Names of the HTML event attributes that the handlers are written to.
    /// </summary>
    public const String ONCHANGE       = "onchange";
    public const String ONGAINFOCUS    = "onfocus";
    public const String ONLOSEFOCUS    = "onblur";
    public const String ONMOUSEDOWN    = "onmousedown";
    public const String ONMOUSEUP      = "onmouseup";
    public const String ONMOUSEOVER    = "onmouseover";
    public const String ONMOUSEOUT     = "onmouseout";
    public const String ONCLICK        = "onclick";
    public const String ONDBLCLICK     = "ondblclick";
    public const String ONKEYUP        = "onkeyup";

    /// <summary>
    /// Scale factors from the control's layout units to CSS pixels. For example, Left 10 gives "16"
    /// and Top 10 gives "20".
    /// </summary>
    public const double XFactor = 1.6;
    public const double YFactor = 2.0;

    /// <summary>
    /// Prefix of the client-side variable that holds a control's disabling state. It is also the
    /// prefix of the startup-script key under which that variable is registered.
    /// </summary>
    public const String DISABLEDBYSCRIPT = "disabledby_";
        
    /// <summary>
    /// Set back to true before each comma-separated list. After that, AppendComma puts a comma
    /// before every item except the first.
    /// </summary>
    private bool _FirstComma = true;

    //Indicate if the first comma is appeared in Permitted value list
    private bool _FirstPVComma = true;
		
	/// <summary>
	/// Pairs of search and replacement strings used by SpecialCharSubstitution. They can only be
	/// set from outside, so they must be assigned before that method is called.
	/// </summary>
	private string[][] _specialChars;
	public string[][] specialChars{ set{ _specialChars = value; }}
    
    /// <summary>
    /// The style properties below pass straight through to the underlying form control, so reading
    /// or writing them needs Ctrl to be set first.
    /// </summary>
    public Color ForeColor
    {
      get
      {
        return _Control.FormControl.ForeColor;
      }
      set
      {
         _Control.FormControl.ForeColor = value;
      }
    }
    public Color BackColor
    {
      get
      {
        return _Control.FormControl.BackColor;
      }
      set
      {
         _Control.FormControl.BackColor = value;
      }
    }
    public FontInfo Font
    {
      get
      {
        return _Control.FormControl.Font;
      }
    }
    public CssStyleCollection Style
    {
      get
      {
        return _Control.FormControl.Style;
      }
    }
    public bool Enabled
    {
      get
      {
        return _Control.FormControl.Enabled;
      }
      set
      {
         _Control.FormControl.Enabled = value;
      }
    }
    
    /// <summary>
    /// The container this control sits in. Layout checks it for toolbars and status bars, and event
    /// wiring checks it for radio button groups.
    /// </summary>
    private IFormControl _ParentControl;

    public IFormControl ParentControl
    {
      get
      {
        return _ParentControl;
      }
      set
      {
        _ParentControl = value;
      }
    }

    /// <summary>
    /// Stays null until the first AddChild call creates the list.
    /// </summary>
    private IList _ChildControls;
    
    public IList ChildControls
    {
      get
      {
        return _ChildControls;
      }
    }

    /// <summary>
    /// The runtime control this browser control renders. Nearly every member reads its data, parent
    /// window and form control through it.
    /// </summary>
    private IControl _Control;
    
    public IControl Ctrl
    {
      get
      {
        return _Control;
      }
      set
      {
        _Control = value;
      }
    }

    /// <summary>
    /// Label for the control's prompt. It stays null until AddPrompt creates it, and the prompt
    /// font and color methods skip or need it accordingly.
    /// </summary>
    public Label Prompt = null;
 
    public bool cursor = false;


    /// <summary>
    /// Writes absolute position, size, stacking order, visibility and text direction into the given
    /// style. It also claims the window's initial focus for the first suitable control that reaches
    /// it.
    /// </summary>
    public void SetControlStyle(CssStyleCollection style) 
    {
      // A right-to-left control gets dir RTL. Otherwise, inside a right-to-left window, the
      // control is set back to LTR explicitly so that it does not take the window's direction.
      WebControl webctrl = _Control.FormControl as WebControl;
      if (webctrl != null)
        if (Ctrl.RightToLeft)
          webctrl.Attributes["dir"] = "RTL";
        else if (Ctrl.ParentWindow.RightToLeft)
          webctrl.Attributes["dir"] = "LTR";

      // Children of a toolbar or status bar get z-index 2 so they stack above ordinary controls,
      // which get 1.
      ASPXToolBar tbar      = ParentControl as ASPXToolBar;
      ASPXStatusBar sbar    = ParentControl as ASPXStatusBar;
      if (sbar != null || tbar != null)
        style["Z-Index"] = "2";
      else
        style["Z-Index"] = "1";
        
      // Left, Top and Width are cut to whole pixels. Height is skipped for permitted-value lists,
      // so their height is left to the web control itself.
      style["Left"]    = Convert.ToString((int)(Ctrl.Left * XFactor));
      style["Top"]     = Convert.ToString((int)(Ctrl.Top * YFactor));
      style["Width"]   = Convert.ToString((int)(Ctrl.Width * XFactor));
      if (!Ctrl.ControlType.Equals("PermValueList"))
        style["Height"] = Convert.ToString(Ctrl.Height * YFactor);
      style["Position"]= "Absolute";
      // Hidden controls still get their position. Only the visibility style changes.
      style["visibility"] = Ctrl.Visible ? "show" : "hidden";

      // Initial focus goes to the first control that reaches this point while the window has no
      // InitialFocusName yet. Which control wins therefore depends on the order in which controls
      // are styled. Toolbar children never take it.
      if ((Ctrl.ParentWindow.InitialFocusName == null || Ctrl.ParentWindow.InitialFocusName.Length == 0) && tbar == null)
      {
        if ((Ctrl.ControlType.Equals("SingleLineEdit") ||
             Ctrl.ControlType.Equals("MultiLineEdit") ||
             Ctrl.ControlType.Equals("CheckBox") ||
             Ctrl.ControlType.Equals("RadioButton") ||
             Ctrl.ControlType.Equals("PermValueList") ||
             Ctrl.ControlType.Equals("DropDownNoEntry") ||
             Ctrl.ControlType.Equals("Button") ||
             Ctrl.ControlType.Equals("BitmapButton") ||
             Ctrl.ControlType.Equals("LinkButton"))
            &&
            (Ctrl.Visible && Ctrl.TabIndex >= 1)
           )
        {
          // Entry fields take focus only when they are editable. The other listed kinds take it
          // whenever they are visible and have TabIndex 1 or more.
          if (Ctrl.ControlType.Equals("SingleLineEdit") ||
            Ctrl.ControlType.Equals("MultiLineEdit"))
          {
            if (!Ctrl.Attributes.IsReadOnly)
             Ctrl.ParentWindow.InitialFocusName = Ctrl.Name;
          }
          else
            Ctrl.ParentWindow.InitialFocusName = Ctrl.Name;
        }
      }
    }

    /// <summary>
    /// Creates the child list on first use. Adding the same control twice adds it twice.
    /// </summary>
    public void AddChild(IFormControl childFormControl)
    {
      if (_ChildControls == null)
      {
        _ChildControls = new ArrayList();
      }

      _ChildControls.Add(childFormControl);
    }


    /// <summary>
    /// Some framework constants
    /// </summary>
    public static Hashtable Alignment = new Hashtable();
    /// <summary>
    /// Lookup tables from the single-letter alignment codes C, L and R to a HorizontalAlign value
    /// or to a CSS text-align word.
    /// </summary>
    public static Hashtable AlignmentText = new Hashtable();
    /// <summary>
    /// Eight-entry palette indexed by the color codes in dynamic attributes. A code from 0 to 7
    /// picks an entry, and -1 means no color.
    /// </summary>
    public static Color[]   Colors =  {Color.FromArgb(0,0,0),
      Color.FromArgb(0,0,255),Color.FromArgb(255,0,0),
      Color.FromArgb(255,0,255),Color.FromArgb(0,255,0),
      Color.FromArgb(0,255,255),Color.FromArgb(255,255,0),
      Color.FromArgb(255,255,255)};

    public BrowserControl()
    {
    }

    /// <summary>
    /// Fills the alignment tables once per application domain, before any instance is used.
    /// </summary>
    static BrowserControl()
    {
      Alignment.Add("C", HorizontalAlign.Center);
      Alignment.Add("L", HorizontalAlign.Left);
      Alignment.Add("R", HorizontalAlign.Right);

      AlignmentText.Add("C", "center");
      AlignmentText.Add("L", "left");
      AlignmentText.Add("R", "right");
    }

    /// <summary>
    /// First-time setup. It styles and positions the control, applies the control and prompt fonts,
    /// then applies the dynamic attributes.
    /// </summary>
    public virtual void Initialize()
    {
      SetControlStyle(Style);
      SetFont();
      SetPromptFont();
      UpdateAttributes();
    }

    /// <summary>
    /// Per-round-trip refresh. SetColors runs before UpdateAttributes so that highlight, intensity
    /// and color attributes from the data override the plain presentation colors. The adapter
    /// argument is not used here.
    /// </summary>
    public virtual void Update(IOutputAdapter oa)
    {
      SetControlStyle(Style);
      SetColors(Ctrl);
      UpdateAttributes();
    }

    /// <summary>
    /// Adds a value wrapped in single quotes, with a comma before it unless it is the first item
    /// since _FirstComma was last reset. The value is written as is, with no escaping.
    /// </summary>
    private void AppendQuotedValue(String value)
    {
      AppendComma();
      buffer.Append("'");
      buffer.Append(value);
      buffer.Append("'");
    }

    /// <summary>
    /// Like AppendQuotedValue but without quotes, so the text is written as a raw JavaScript
    /// expression.
    /// </summary>
    private void AppendValue(String value)
    {
      AppendComma();
      buffer.Append(value);
    }

    private void AppendComma()
    {
      if (!_FirstComma)
      {
        buffer.Append(",");
      }

      _FirstComma = false;
    }
    
    /// <summary>
    /// Works like AppendComma but keeps its own first-item flag, so two lists can be built side by
    /// side.
    /// </summary>
    private void AppendPVComma()
    {
      if (!_FirstPVComma)
      {
        buffer.Append(",");
      }

      _FirstPVComma = false;
    }
    
    public virtual void GetDomain()
    {
    }

    public virtual void GetEvents()
    {
    }

    /// <summary>
    /// Builds the client-side handler attributes on the web control from the Has*Event flags. The
    /// resulting handlers either post back the named event or only keep track of focus.
    /// </summary>
    public void GetEventsData()
    {
	  // Controls inside a radio button group do not read their own event list here, so their
	  // Has*Event flags keep whatever values they already have.
	  ASPXRadioButtonGroup btnGrp = ParentControl as ASPXRadioButtonGroup;
	  if( btnGrp == null )
	  	SetEventType();

      WebControl webctrl       = _Control.FormControl as WebControl;
      Page page                = webctrl.Page;
      // Entry fields get a validating blur handler and a keyup disabling script. Checkboxes and
      // radio buttons get no focus or blur handler at all.
      bool entryfield          = (_Control.ControlType.Equals("SingleLineEdit")) || (_Control.ControlType.Equals("MultiLineEdit"));
      bool permvalueList       = (_Control.ControlType.Equals("CheckBox")) || (_Control.ControlType.Equals("RadioButton"));
      
      // Invisible controls get no handlers at all.
      if (Ctrl.Visible)
      {
        // Focus, blur and change handlers are attached when the control has no attributes or is
        // not read-only. The mouse and click handlers below are attached either way.
        if ( Ctrl.Attributes != null && !Ctrl.Attributes.IsReadOnly || Ctrl.Attributes == null)
        {
	        // Every other kind records itself as the last-focused control on focus. If a GainFocus
	        // event exists, it then posts back, guarded by the field-error check.
	        if (!permvalueList)
	        {
	          //Not needed for entry field, and checkbox/radiobutton
	          if (HasGainFocusEvent)
		          webctrl.Attributes[ONGAINFOCUS] =   lastFocus+ noError +  page.ClientScript.GetPostBackEventReference(webctrl, "GainFocus")+ noErrorElse;
	          else
	            webctrl.Attributes[ONGAINFOCUS] = lastFocus;
	        }
	
	        if (entryfield)
	        {
		        SetEntryFieldLoseFocusEventAttribute(webctrl.Attributes, page, webctrl);
                // Re-runs the disabling rules as the user types, so that controls depending on
                // this field's value can change state before it loses focus.
                string ss = GetControlDisabling();
                if (ss.Length > 0)  webctrl.Attributes[ONKEYUP] = ss;
	        }
	        //Not needed for entry field, and checkbox/radiobutton
	        else if (!permvalueList)
	        {
		        // On blur the last-focus record is cleared, and a LoseFocus postback is added only
		        // when that event exists.
		        if (HasLoseFocusEvent)
			        webctrl.Attributes[ONLOSEFOCUS] = lastFocusNull    + noError  + page.ClientScript.GetPostBackEventReference(webctrl, "LoseFocus")  + noErrorElse;
		        else
		          webctrl.Attributes[ONLOSEFOCUS] = lastFocusNull;
	        }
	        // Written last so that, for a checkbox or radio button, the change handler can take
	        // the onclick attribute.
	        SetChangedEventAttribute(webctrl.Attributes, page, webctrl);
        }
	
				// Mouse attributes
		if (HasLeftMouseBtnDownEvent)
			webctrl.Attributes[ONMOUSEDOWN]  = noError + page.ClientScript.GetPostBackEventReference(webctrl, "LeftMouseBtnDown") + noErrorElse;
		if (HasLeftMouseBtnUpEvent)
			webctrl.Attributes[ONMOUSEUP]    = noError + page.ClientScript.GetPostBackEventReference(webctrl, "LeftMouseBtnUp")   + noErrorElse;
		if (HasMouseEnterEvent)
			webctrl.Attributes[ONMOUSEOVER]  = noError + page.ClientScript.GetPostBackEventReference(webctrl, "MouseEnter")      + noErrorElse;
		if (HasMouseExitEvent)
			webctrl.Attributes[ONMOUSEOUT]   = noError + page.ClientScript.GetPostBackEventReference(webctrl, "MouseExit")       + noErrorElse;

		// When a control has both click and double-click events, both go to the client delayClick
		// function with the control ID and event name. This keeps a double click from also firing
		// two single-click postbacks. Without both events, each one posts back directly.
		if (HasClickEvent && HasDoubleClickEvent)
		{
		   String postBackReference = page.ClientScript.GetPostBackEventReference(webctrl, "");
		   webctrl.Attributes[ONCLICK]     =  noError + "delayClick('" + webctrl.ID + "','Click')"
				+ noErrorElse;
		   webctrl.Attributes[ONDBLCLICK]  =  noError + "delayClick('" + webctrl.ID + "','DoubleClick')" 
				+ noErrorElse;
		}
		else
		{
			if (HasClickEvent)
				webctrl.Attributes[ONCLICK]     = noError + 
					page.ClientScript.GetPostBackEventReference(webctrl, "Click") + 
					noErrorElse;
			if (HasDoubleClickEvent)
				webctrl.Attributes[ONDBLCLICK]  = noError + 
					page.ClientScript.GetPostBackEventReference(webctrl, "DoubleClick") + 
					noErrorElse;
		}
      }
    }
    
    /// <summary>
    /// Returns a JavaScript expression that finds an element by id. It uses document.getElementById
    /// when the upper-cased browser name contains IE, and genGetElementById otherwise.
    /// </summary>
    private string getElementById(string id)
    {
      Page page = ((WebControl)_Control.FormControl).Page;
      return (page.Request.Browser.Browser.ToUpper().IndexOf("IE") > -1) ? 
		  "document.getElementById('" + id + "')" : "genGetElementById('" + id + "')";
    }
    
    /// <summary>
    /// Applies the dynamic attributes of the window's export view to the rendered control. A
    /// fixed-size table is handled cell by cell. A drop-down merges all its rows into one
    /// attribute. Any control with its own attribute field then gets that attribute, and finally
    /// the read-only flag and edit alignment are applied.
    /// </summary>
    public void UpdateAttributes()
    {
	  	bravavia.gen.wmrt.IFormControl copyControl = null; 
        // For a fixed-size table, each control view is a column and each entry of that view's
        // attribute array belongs to one data row. Row 0 of the table's rows is skipped, so data
        // row j is at index j + 1.
        ASPXFixedSizeTable fixedTbl = _Control.FormControl as ASPXFixedSizeTable;
        if (fixedTbl != null) 
		{ 
		  	DynamicAttr attr;
            int colNo = 0;
            bravavia.gen.wmrt.Control ctrl = (bravavia.gen.wmrt.Control)fixedTbl.Ctrl;

            DynamicAttr[] rowAttr = ctrl.SelectionView.GetRowAttributes(ctrl);
            string[] rowSelection = ctrl.SelectionView.GetSelectionIndicators(ctrl);
            int disabled = 0;

            // colNo counts every view, including null ones, so that it stays equal to the cell
            // index in the row.
            foreach (bravavia.gen.wmrt.ControlView cv in fixedTbl.Ctrl.ControlViews)
			{
              if (cv != null)
              {
                bravavia.gen.vwrt.IExportView export = _Control.ParentWindow.WindowData.ExportView;
                // A view without the column's attribute array leaves the rows' attributes unset.
                DynamicAttr[] rows = cv.EV_Attr_FieldInfo == null ? new DynamicAttr[0] : (DynamicAttr[])cv.EV_Attr_FieldInfo.GetValue(export);

                // rows_length is the number of data rows. With 3 data rows, Rows.Count is 4 and j
                // runs from 0 to 2.
                if (fixedTbl.DataTable != null)
                {
                copyControl = fixedTbl;
                int rows_length = fixedTbl.DataTable.Rows.Count - 1;
                
                int j = 0;
                while ( j < rows_length)
                {
                    // Rows beyond the end of the attribute array get no attribute. They then count
                    // as highlight 0, intensity 2, not protected and no color.
                    attr = j < rows.Length ? rows[j] : null;

                    int highlight = attr != null? attr.GetHighlight() : 0;
                    int intensity = attr != null? attr.GetIntensity() : 2;

                    TableRow dataRow = fixedTbl.DataTable.Rows[j + 1];
                    if (dataRow != null)
                    {
                        dataRow.Visible = true;
                        // A selection indicator of "H" hides the row. A missing indicator leaves
                        // the row visible.
                        if (rowSelection.Length > j)
                            dataRow.Visible = rowSelection[j] != "H";
                        // The row's isprotected flag comes from the selection view's row
                        // attributes, while the cell's flag below comes from the column's own
                        // attribute.
                        if (rowAttr.Length > j && rowAttr[j] != null && rowAttr[j].GetProtect())
                        {
                            dataRow.Attributes["isprotected"] = "true";
                        } else {
                            dataRow.Attributes["isprotected"] = "false";
                        }

                        // disabled goes up for each protected cell and down, never below 0, for
                        // each unprotected one. Missing cells and null views add nothing. It can
                        // therefore reach rows times views only when every cell exists and is
                        // protected.
                        TableCell cell = dataRow.Controls[colNo] as TableCell;
                        if (cell != null)
                        {
                            //Compute whether to disable whole form in this window
                            //All cells must exist and be protected to disable the window
                            if (attr != null && attr.GetProtect())
                            {
                                cell.Attributes["isprotected"] = "true";
                                disabled++;
                            }
                            else
                            {
                                cell.Attributes["isprotected"] = "false";
                                if (disabled > 0)
                                {
                                    disabled--;
                                }
                            }
                            // Cell colors start from the palette entry of the attribute's color,
                            // or from Empty when there is no color, and are then changed by
                            // intensity and highlight.
                            Color cellForeColor = cell.ForeColor;
                            Color cellBackColor = cell.BackColor;
                            if (attr != null && attr.GetColor() != -1)
                                cellForeColor = BrowserControl.Colors[attr.GetColor()];
                            else
                                cellForeColor = System.Drawing.Color.Empty;
                            // Intensity 1 moves the current back color into the fore color and
                            // paints the background red. Highlight 2, when intensity is not 1,
                            // swaps the colors and uses the cell's old background as the text
                            // color.
                            if (intensity == 1)
                            {
                                cellForeColor = cellBackColor;
                                cellBackColor = System.Drawing.Color.Red;
                            }
                            else if (highlight == 2)
                            {
                                cellBackColor = cellForeColor;
                                cellForeColor = cell.BackColor;
                            }
                            // Intensity 8 without highlight 2 sets both colors to the table's
                            // background, which hides the text. Intensity 8 together with
                            // highlight 2 keeps the colors already worked out.
                            if (intensity == 8)
                            {
                                if (highlight == 2)
                                { }
                                else
                                {
                                    cellForeColor = fixedTbl.ForeColor;
                                    cellBackColor = fixedTbl.BackColor;
                                    cellForeColor = cellBackColor;
                                }
                            }
                            // Colors are assigned only when they change.
                            if (cell.ForeColor != cellForeColor)
                                cell.ForeColor = cellForeColor;
                            if (cell.BackColor != cellBackColor)
                                cell.BackColor = cellBackColor;

                        }
                    }
                    j++;
                } //for j
                }
              }
              colNo++;
            } //foreach controlview
			// The table control is disabled only when every data cell of every view was protected.
			// For example, 3 rows and 2 views need disabled to equal 6. An empty table, or one
			// with no views, stays enabled.
			if (fixedTbl.DataTable != null && (fixedTbl.DataTable.Rows.Count-1) * fixedTbl.Ctrl.ControlViews.Count != 0 && 
				disabled == (fixedTbl.DataTable.Rows.Count-1) * fixedTbl.Ctrl.ControlViews.Count)
			{
				ctrl.Enabled = false;
			}
            else
            {
                ctrl.Enabled = true;
            }
          } 

        if (_Control.ControlType.Equals("DropDownNoEntry"))
	  		UpdateAttributesForDropDown();

        Object value;
        // The control's own attribute is read by reflection from the export view. GetViewObject
        // picks the object for this control out of that value.
        if (_Control.EV_Attr_FieldInfo != null)
        {
            value = _Control.EV_Attr_FieldInfo.GetValue(_Control.ParentWindow.WindowData.ExportView);
            DynamicAttr attr = (DynamicAttr)_Control.GetViewObject(value);
            if (attr != null)
            {
                UpdateAttributes1(attr.GetHighlight(),
                                  attr.GetIntensity(),
                                  attr.GetColor(),
                                  attr.GetProtect(),
                                  attr.GetCursor());
                // The cursor flag is used once. After it has moved the window's cursor it is
                // cleared on the attribute, so the next round trip does not move it again.
                if (attr.GetCursor()) //reset
                    attr.SetCursor(false);
            }
        }
        // Only single-line edits take the read-only flag from the attributes. Other controls keep
        // their ReadOnly state.
        if (_Control.CtrlData.Attributes != null)
		{
			ASPXSingleLineEdit textbox = _Control.FormControl as ASPXSingleLineEdit;
			if (textbox != null)
			{
				textbox.ReadOnly = _Control.CtrlData.Attributes.IsReadOnly;
			}
			if (_Control.CtrlData.Attributes.EditAlign != null)
			{
				string textAlign = null;
				// Only the first character of EditAlign is checked. C, L, R and J map to CSS
				// text-align values, and any other character leaves text-align untouched.
				switch (_Control.CtrlData.Attributes.EditAlign[0])
				{ 
					case 'C':{textAlign = "center";break;}
					case 'L':{textAlign = "left";break;}
					case 'R':{textAlign = "right";break;}
					case 'J':{textAlign = "justify";break;}
				}
                if (textAlign != null)
                    _Control.FormControl.Style["text-align"] = textAlign;
			}
		} 

    }

    /// <summary>
    /// Merges the attribute arrays of every view of a drop-down into one set of values and applies
    /// them to the whole control.
    /// </summary>
    public void UpdateAttributesForDropDown()
    {
      ASPXDropDownNoEntry combobox = _Control.FormControl as ASPXDropDownNoEntry;

      if(combobox != null)
      {
        bool cursor = false;
        bool protect = false;
        int highlight = 0;
        int intensity = 2;
        int newcolor = -1;

        // The first non-default highlight, intensity and color found wins. Protect and cursor are
        // true if any row sets them. For example, rows with color -1, then 4, then 6 give color 4.
        if (Ctrl.ControlViews != null)
        {
          foreach (bravavia.gen.wmrt.ControlView cv in combobox.Ctrl.ControlViews)
          {
            if (cv != null)
            {
              bravavia.gen.vwrt.IExportView export = _Control.ParentWindow.WindowData.ExportView;
              DynamicAttr[] rows = cv.EV_Attr_FieldInfo == null ? new DynamicAttr[0] : (DynamicAttr[])cv.EV_Attr_FieldInfo.GetValue(export);

              // Every row's cursor flag is cleared after being read, so a cursor request moves the
              // focus only once.
              foreach (DynamicAttr attr in rows)
                if (attr != null)
                {
                  if (highlight == 0 && attr.GetHighlight() > 0)
                    highlight = attr.GetHighlight();
                  if (intensity == 2 && attr.GetIntensity() != 2)
                    intensity = attr.GetIntensity();
                  if ( !protect && attr.GetProtect() ) 
                    protect = true;
                  if ( !cursor && attr.GetCursor() )
                    cursor = true;
                  if ( newcolor == -1 && attr.GetColor() != -1 )
                    newcolor = attr.GetColor();
                  if (attr.GetCursor()) //reset
                    attr.SetCursor(false);
                }
            }
          }
        }
        // With no rows, the defaults are highlight 0, intensity 2, color -1, no protection and no
        // cursor. This leaves the colors as they are, clears underline and enables the control.
        UpdateAttributes1(highlight, intensity, newcolor, protect, cursor);
      }
    }

    /// <summary>
    /// Applies one set of dynamic attribute values to the form control, or to every button of a
    /// radio button group. The color chosen as text color is written to BackColor, and the one
    /// chosen as background is written to ForeColor.
    /// </summary>
    private void UpdateAttributes1(int highlight, int intensity, int newcolor, bool protect, bool setcursor)
    {
      bravavia.gen.wmrt.IFormControl copyControl = _Control.FormControl;
      bool colorSet             = false;
      Color foreGroundColor     = Color.Empty;
      Color backGroundColor     = Color.Empty;
	  Color txtColor			= Color.Empty;
      // A color code from 0 to 7 picks a palette entry. Any other value except -1 is out of the
      // palette's range.
      if (newcolor != -1)
      {
        colorSet = true;
        foreGroundColor = Colors[newcolor];
      }

	  // u records that intensity, highlight or color has already decided the colors, so later
	  // rules do not override them.
	  bool u = false;
	  // Intensity 1 sets BackColor to red and sets ForeColor to the control's previous BackColor.
	  if (intensity == 1)
      {
        Color tmpColor = copyControl.BackColor;
        foreGroundColor = Color.Red;
		txtColor = foreGroundColor;
	    backGroundColor = tmpColor;
		u = true;
      }
      else
        if (highlight == 2)
      {
		  if (colorSet) txtColor = foreGroundColor;
		  else txtColor = ForeColor;
		  backGroundColor = BackColor;
		  u = true;
      }
      // A color code alone, with neither intensity 1 nor highlight 2, writes the palette color to
      // ForeColor and the control's background to BackColor.
      if (!u &&	colorSet)
		{
		backGroundColor = foreGroundColor;
		txtColor = BackColor;
		u = true;
		}

      // For a radio button group, the same values are applied to each child button instead of to
      // the group control.
      if (!_Control.ControlType.Equals("RadioButtonGroup"))
      {
         // Empty colors leave the current colors unchanged.
         if (!txtColor.IsEmpty)
           copyControl.BackColor = txtColor;
         if (!backGroundColor.IsEmpty)
           copyControl.ForeColor = backGroundColor;
         // Underline is on only for highlight 4, and the control is enabled only when not
         // protected.
         copyControl.Font.Underline  = highlight == 4;
         copyControl.Enabled         = !protect;
         // A cursor request records this web control's ID as the window's cursor target.
         if(setcursor) Ctrl.ParentWindow.CursorUniqueId = ((WebControl)copyControl).ID;
         // Intensity 8 makes the text color equal to the background, which hides the text.
         if (intensity == 8)
         { 
           copyControl.ForeColor = copyControl.BackColor;
         }
      }
      else
      {
        ASPXRadioButtonGroup btnGrp = copyControl as ASPXRadioButtonGroup;
        if (btnGrp != null)
        {
          int numChildren = btnGrp.ChildControls.Count;
          foreach (ASPXRadioButton childControl in btnGrp.ChildControls)
          {
            if (!txtColor.IsEmpty)
              childControl.BackColor = txtColor;
            if (!backGroundColor.IsEmpty)
              childControl.ForeColor = backGroundColor;
            childControl.Font.Underline  = highlight == 4;
            childControl.Enabled         = !protect;
            if (intensity == 8)
            {
              childControl.ForeColor = childControl.BackColor;
            }
          }
        }
      }
      
    }

    /// <summary>
    /// Writes a JavaScript boolean literal, with no comma.
    /// </summary>
    private void AppendBoolValue(bool bValue)
    {
      buffer.Append(bValue ? "true" : "false");
    }
    

    /// <summary>
    /// Base version, which returns an empty type name.
    /// </summary>
    public virtual String GetControlType()
    {
      return "";
    }
    
    /// <summary>
    /// Returns the text left in the shared buffer by the last script builder that wrote to it.
    /// </summary>
    public override String ToString()
    {
      return buffer.ToString();
    }
    

    /// <summary>
    /// Base version, which hands back the client value unchanged.
    /// </summary>
    public virtual Object GetClientValue(String value)
    {
      return value;
    }

	/// <summary>
	/// Applies each search and replacement pair in array order, so later pairs see earlier results.
	/// For example, pairs a to b then b to c turn "a" into "c".
	/// </summary>
	public virtual Object SpecialCharSubstitution(String value)
    {				
       StringBuilder stbVal = new StringBuilder(value);       
       for(int i=0;i < _specialChars.Length ; i++)			
          {					
			stbVal.Replace(_specialChars[i][0],_specialChars[i][1]);
          }			
		  return stbVal.ToString();		
	}
    
    public virtual Object FormattedValue(Object value)
    {
      bravavia.gen.fmrt.Domain domain = Ctrl.CtrlData.Domain;
      String strval = (Ctrl.Value).ToString();
      if (domain != null)
      {
        if (domain.IsNumberic)
        {
          // Only the first letter of DomainType is checked. Other letters, and non-numeric
          // domains, fall through to the trimmed string.
          switch (domain.DomainType[0])
          {
            case 'I':
            case 'L':
              {
                long dval = 0;
                string intValue = "";
                // Text that does not convert leaves dval at 0.
                try 
                {
                  dval = Convert.ToInt64(strval);
                }
                catch (Exception) {}
                finally 
                {
                  // Only a zero value is reformatted, with the N0 format for integers and with
                  // FldDecimal decimals for the real types. For example, "abc" or "0" becomes "0",
                  // while "1234" is returned as "1234". Non-zero values keep their raw text and
                  // are not trimmed.
                  if (dval == 0) 
                    intValue = dval.ToString("N0");
				  else
				  	intValue = strval;
                }
                return intValue;
              }
            case 'B':
            case 'N':
            case 'W':
              {
                double dval = 0;
                string realValue = "";
                try 
                {
                  dval = Convert.ToDouble(strval);
                }
                catch (Exception) {}
                finally 
                {
                  if (dval == 0) 
                    realValue = dval.ToString("N"+domain.FldDecimal);
				  else
				  	realValue = strval;
                }
                return realValue;
              }
          }
        }
      }
      // Non-numeric domains, and controls with no domain, get the value with its spaces trimmed.
      return strval.Trim();
      
    }
    
    public virtual Object GetValueForClient()
    {
      return null;
    }
      
    public virtual void GetDefaultColors()
    {
    }

    /// <summary>
    /// Appends the control's fore and back colors as a two-element JavaScript array. The leading
    /// comma means this is meant to follow earlier items in the buffer.
    /// </summary>
    public void GetDefaultColorsDataJS()
    {
      buffer.Append(",['");
      buffer.Append(_Control.ForegroundColor);
      buffer.Append("','");
      buffer.Append(_Control.BackgroundColor);
      buffer.Append("']");
    }
    
    //Converted a string to color either it is Key or combine hexcode
    public static Color ConvertToColor(String ColorString)
    {
      // Reads the string as a hexadecimal number and keeps only its low three bytes as red, green
      // and blue, with full opacity. For example, "FF8000" gives 255, 128, 0.
      int ArgbValue = Convert.ToInt32(("0x" + ColorString), 16);
      int red = (ArgbValue >> 16) & 0xFF;
      int green = (ArgbValue >> 8) & 0xFF;
      int blue = (ArgbValue ) & 0xFF;
      
      return Color.FromArgb(red,green,blue);      
    }

    /// <summary>
    /// Sets the control's colors from its presentation data. List boxes and checkboxes get fixed
    /// defaults when a color is null, radio groups refresh each button instead, and other web
    /// controls keep their color unless the presentation gives one.
    /// </summary>
    public void SetColors(IControl wmrtctrl)
    {
      ASPXListBox listbox = _Control.FormControl as ASPXListBox;
      if (listbox != null)
      {
        // List boxes default to white text on blue.
        listbox.ForeColor = wmrtctrl.ForegroundColor == null ? Color.White : GetColor(wmrtctrl.ForegroundColor);
        listbox.BackColor = wmrtctrl.BackgroundColor == null ? Color.Blue : GetColor(wmrtctrl.BackgroundColor);
        return;
      }

      ASPXRadioButtonGroup radiogroup = _Control.FormControl as ASPXRadioButtonGroup;
      if (radiogroup != null)
      {
        // Each child button applies its own colors through Update, which passes null as the
        // adapter.
        foreach (ASPXRadioButton btn in radiogroup.ChildControls)
          btn.Update(null);
        return;
      }



      ASPXCheckBox checkbox = _Control.FormControl as ASPXCheckBox;
      if (checkbox != null)
      {
        checkbox.ForeColor = wmrtctrl.ForegroundColor == null ? Color.Black : GetColor(wmrtctrl.ForegroundColor);
        checkbox.BackColor = wmrtctrl.BackgroundColor == null ? Color.White : GetColor(wmrtctrl.BackgroundColor);
        return;
      }

      // Entry fields with no background color get white. Other controls keep their current
      // background.
      WebControl webctrl = _Control.FormControl as WebControl;
      if (webctrl != null)
      {
        if (Ctrl.CtrlData.Presentation.ForegroundColor != null)
          webctrl.ForeColor = GetColor(Ctrl.CtrlData.Presentation.ForegroundColor);

        if (Ctrl.CtrlData.Presentation.BackgroundColor != null)
          webctrl.BackColor = GetColor(Ctrl.CtrlData.Presentation.BackgroundColor);
        else     //Set background color to white in case of entry Fields
        {
          ASPXSingleLineEdit singlelineedit = _Control.FormControl as ASPXSingleLineEdit;
          ASPXMultiLineEdit multilineedit = _Control.FormControl as ASPXMultiLineEdit;
          if ( singlelineedit != null || multilineedit != null)
            webctrl.BackColor = Color.White;
        }
      }
    }
    //forPrompt
    public void SetPromptColors(IControl wmrtctrl)
    {
      // Colors the prompt label from the prompt's presentation. When a color is missing it falls
      // back to the parent control's color, or to a fixed hex color if there is no parent. Prompt
      // must already exist.
      WebControl prompticon = this.Prompt;
      bravavia.gen.wmrt.IFormControl the_parent = wmrtctrl.FormControl.ParentControl;
      bool hasparent = !(the_parent == null);
      
      prompticon.ForeColor = GetColor(wmrtctrl.Prompt.Presentation.ForegroundColor == null ?
        (hasparent?the_parent.Ctrl.ForegroundColor:"0000FF") : wmrtctrl.Prompt.Presentation.ForegroundColor);
      prompticon.BackColor = GetColor(wmrtctrl.Prompt.Presentation.BackgroundColor == null ?
        (hasparent?the_parent.Ctrl.BackgroundColor:"FFFF00") : wmrtctrl.Prompt.Presentation.BackgroundColor);
    }

    /// <summary>
    /// Same conversion as ConvertToColor.
    /// </summary>
    public static Color GetColor(String color)
    {
      return ConvertToColor(color);
    }

    /// <summary>
    /// Refreshes colors from the control's own data through SetColors.
    /// </summary>
    public void GetDefaultColorsData()
    {      
      SetColors(_Control);
    }

    public void GetPromptDefaultColorsData()
    {
      if (Ctrl.Prompt != null)
      {
        SetPromptColors(_Control);
      }
    }

    /// <summary>
    /// The overloads read the font from the control itself, from a ControlData, or from the prompt,
    /// and all end in the private SetFont.
    /// </summary>
    public void SetFont()
    {
      SetFont((WebControl)_Control.FormControl, _Control.Font, _Control.FontSize,
        _Control.Bold, _Control.Italic, _Control.Strikeout, _Control.Underline);
    }

    public void SetFont(bravavia.gen.fmrt.ControlData cd)
    {
      SetFont((WebControl)_Control.FormControl, cd.Presentation.FontType, Convert.ToInt32(cd.Presentation.FontSize),
        cd.Presentation.Bold, cd.Presentation.Italic, cd.Presentation.Strikeout, cd.Presentation.Underline);
    }
    
    public void SetPromptFont()
    {
      if (Prompt != null)
      {
        SetFont(Prompt, _Control.Prompt.Presentation.FontType, Convert.ToInt32(_Control.Prompt.Presentation.FontSize),
            _Control.Prompt.Presentation.Bold, _Control.Prompt.Presentation.Italic, _Control.Prompt.Presentation.Strikeout, _Control.Prompt.Presentation.Underline);
      }
    }
    
    /// <summary>
    /// Applies font settings to one web control.
    /// </summary>
    private void SetFont(WebControl control, String type, int size, bool bold,  bool italic, bool strikeout, bool underline)
    {
      // A size of 0 or a null type name leaves the current value unchanged. Bold is always
      // assigned.
      if (size != 0)
      {
        control.Font.Size = new FontUnit(size);
      }
      if (type != null)
        control.Font.Name = type;
      control.Font.Bold      = bold;
      // Italic, strikeout and underline can only be switched on here, never off.
      if (italic)    
        control.Font.Italic    = italic;
      if (strikeout) 
        control.Font.Strikeout = strikeout;
      if (underline) 
        control.Font.Underline = underline;
    }
    
    /// <summary>
    /// Always returns an empty string.
    /// </summary>
    public String GetValueFromClient()
    {
      return "";
    }

    /// <summary>
    /// The event flags below are set only by SetEventType, which never clears them. Each one
    /// decides whether GetEventsData writes a postback for that event.
    /// </summary>
    private bool _HasChangedEvent;
    public bool HasChangedEvent
    {
      get
      {
        return _HasChangedEvent;
      }
      set
      {
        _HasChangedEvent = value;
      }
    }

    private bool _HasGainFocusEvent;
    public bool HasGainFocusEvent
    {
      get
      {
        return   _HasGainFocusEvent;
      }
      set
      {
        _HasGainFocusEvent = value;
      }
    }

    private bool _HasLoseFocusEvent;
    public bool HasLoseFocusEvent
    {
      get
      {
         return _HasLoseFocusEvent;
      }
      set
      {
        _HasLoseFocusEvent = value;
      }
    }

    private bool _HasLeftMouseBtnDownEvent;
    public bool HasLeftMouseBtnDownEvent
    {
      get
      {
        return _HasLeftMouseBtnDownEvent;
      }
      set
      {
        _HasLeftMouseBtnDownEvent = value;
      }
    }

    private bool _HasLeftMouseBtnUpEvent;
    public bool HasLeftMouseBtnUpEvent
    {
      get
      {
        return _HasLeftMouseBtnUpEvent;
      }
      set
      {
        _HasLeftMouseBtnUpEvent = value;
      }
    }

    private bool _HasMouseEnterEvent;
    public bool HasMouseEnterEvent
    {
      get
      {
        return _HasMouseEnterEvent;
      }
      set
      {
        _HasMouseEnterEvent = value;
      }
    }

    private bool _HasMouseExitEvent;
    public bool HasMouseExitEvent
    {
      get
      {
        return _HasMouseExitEvent;
      }
      set
      {
        _HasMouseExitEvent = value;
      }
    }

    private bool _HasClickEvent = false;
    public bool HasClickEvent
    {
      get
      {
        return _HasClickEvent;
      }
      set
      {
        _HasClickEvent = value;
      }
    }

    private bool _HasDoubleClickEvent = false;
    public bool HasDoubleClickEvent
    {
      get
      {
        return _HasDoubleClickEvent;
      }
      set
      {
        _HasDoubleClickEvent = value;
      }
    }

    /// <summary>
    /// Builds the blur handler of an entry field. It clears the last-focus record, creates this.DM
    /// and, when there is a permitted-value list, this.PV on the element. It then calls Validate
    /// and posts back LoseFocus only if validation passes and the event exists.
    /// </summary>
    public void SetEntryFieldLoseFocusEventAttribute(AttributeCollection attributes, Page page, WebControl webctrl)
    {
		StringBuilder stb = new StringBuilder();
		stb.Append(lastFocusNull);
		// GetDomainData1 and GetPermittedValueData1 each replace the shared buffer, so each result
		// is appended here before the next call.
		stb.Append(GetDomainData1());
		// A non-empty PermittedValue names a permitted-value list of the window, which is then
		// passed to Validate.
		if (PermittedValue.Length > 0) 
		{
			stb.Append(GetPermittedValueData1());
			stb.Append("if (Validate(this, this.DM, this.PV)) ");
		}
		else			
			stb.Append("if (Validate(this, this.DM, null)) ");
		// With no LoseFocus event, the if statement gets an empty body ";" so that Validate still
		// runs.
		if (HasLoseFocusEvent) 
			stb.Append(page.ClientScript.GetPostBackEventReference(webctrl, "LoseFocus"));
		else
			stb.Append(";"); 
      attributes[ONLOSEFOCUS] = stb.ToString();
    }
    
    /// <summary>
    /// Writes the change handler. Checkboxes and radio buttons use onclick, while permitted-value
    /// lists and both drop-down kinds use onchange. For these kinds the disabling script runs
    /// first, followed by the Changed postback when the event exists.
    /// </summary>
    public void SetChangedEventAttribute(AttributeCollection attributes, Page page, WebControl webctrl)
    {
      /* indicates whether setting the "disabledBy_ctlname" control*/
			string disablingstr="";
      // For these kinds the disabling rules of dependent controls are written out again on each
      // change.
      if (_Control.ControlType.Equals("CheckBox") || 
		  _Control.ControlType.Equals("PermValueList") || 
		  _Control.ControlType.Equals("DropDownNoEntry") || 
		  _Control.ControlType.Equals("DropDownEntry"))
      		disablingstr = GetControlDisabling();
      
      if (_Control.ControlType.Equals("CheckBox"))
      {
	      	if (HasChangedEvent)
				webctrl.Attributes[ONCLICK] =  
					disablingstr + noError + 
					page.ClientScript.GetPostBackEventReference(webctrl, "Changed") + 
					noErrorElse;
		else if ( disablingstr.Length > 0 )
				webctrl.Attributes[ONCLICK] = disablingstr;
      }
      else if (_Control.ControlType.Equals("PermValueList") || 
					_Control.ControlType.Equals("DropDownNoEntry") || 
					_Control.ControlType.Equals("DropDownEntry"))
      {
	      	if (HasChangedEvent)
				webctrl.Attributes[ONCHANGE] = 
					disablingstr + noError + 
					page.ClientScript.GetPostBackEventReference(webctrl, "Changed") + 
					noErrorElse;
		else if ( disablingstr.Length > 0 )
				webctrl.Attributes[ONCHANGE] = disablingstr;
      }
      else if(_Control.ControlType.Equals("RadioButton"))  
      {
			// A radio button uses its group's disabling string, because the rules belong to the
			// group and not to the single button.
			ASPXRadioButtonGroup btnGrp = ParentControl as ASPXRadioButtonGroup; 
			if( btnGrp != null && btnGrp.HasDisabling )
				disablingstr = btnGrp.DisabledByChangeString;
		  if (HasChangedEvent)
				webctrl.Attributes[ONCLICK] =  
					disablingstr + noError + 
					page.ClientScript.GetPostBackEventReference(webctrl, "Changed") + 
					noErrorElse;
		  else if ( disablingstr.Length > 0 )
				webctrl.Attributes[ONCLICK] = disablingstr;
      }
      else
      	if (HasChangedEvent)
		    webctrl.Attributes[ONCHANGE] = noError
		      + page.ClientScript.GetPostBackEventReference(webctrl, "Changed")
		      + noErrorElse;
    }
    
    /// <summary>
    /// Client script that records this control's name as the last focused one in the parent frame.
    /// It does nothing when the parent window is closed.
    /// </summary>
    public string lastFocus
    {
      get
      {
        StringBuilder stb = new StringBuilder();
        WebControl webctrl  = _Control.FormControl as WebControl;

		stb.Append("if (!parent.closed) parent.setLastFocus('");
		stb.Append(Ctrl.Name);
		stb.Append("'); ");
        return stb.ToString();
      }
    }
    /// <summary>
    /// Clears the parent's last-focus record only when it still names this control, so a blur never
    /// clears a record already taken by another control.
    /// </summary>
    public string lastFocusNull
    {
      get
      {
        StringBuilder stb = new StringBuilder();
        WebControl webctrl  = _Control.FormControl as WebControl;

		stb.Append("if (!parent.closed && parent.lastFocus=='");
		stb.Append(Ctrl.Name);
		stb.Append("') parent.clearLastFocus();");
        return stb.ToString();
      }
    }
    /// <summary>
    /// Registers a startup script that sets the element's focus and blur functions on the client,
    /// in place of attributes. The key "EH" plus the control id means a second call on the same
    /// page adds nothing.
    /// </summary>
    public void GenFocusEventHandlerScript()
    {
	if (Ctrl.Visible)
	{
	    StringBuilder stb = new StringBuilder();
	    WebControl webctrl  = _Control.FormControl as WebControl;
	    Page page           = webctrl.Page;
	    
	    string gain = "";
	    if (HasGainFocusEvent)
		    gain =     noError +    page.ClientScript.GetPostBackEventReference(webctrl, "GainFocus")    + noErrorElse;
	    // The functions are set by the control's Name, so the element's client id must equal
	    // Ctrl.Name.
	    stb.Append("genGetElementById('");
	    stb.Append(Ctrl.Name);
	    stb.Append("').");
	    stb.Append(ONGAINFOCUS);
	    stb.Append(" = function() {");
	    stb.Append(lastFocus);
	    stb.Append(gain);
	    stb.Append("};\n");
	    
	    string lose = "";
			if (HasLoseFocusEvent)
		    lose =     noError +    page.ClientScript.GetPostBackEventReference(webctrl, "LoseFocus")    + noErrorElse;
	    stb.Append("genGetElementById('");
	    stb.Append(Ctrl.Name);
	    stb.Append("').");
	    stb.Append(ONLOSEFOCUS);
	    stb.Append(" = function() {");
	    stb.Append(lastFocusNull);
	    stb.Append(lose);
	    stb.Append("};\n");

            string Script = "\r\n<script language='javascript'>" + stb.ToString() + "\r\n</script>";
						if (!page.ClientScript.IsStartupScriptRegistered(page.GetType(),"EH" + Ctrl.Id ))
						{
							page.ClientScript.RegisterStartupScript(page.GetType(),"EH" + Ctrl.Id, Script);
				}
	}
    }
    
    	/// <summary>
    	/// Passes a browser event to BrowserEvent.Load with this control's id, the window data id
    	/// converted to an integer, and the parent window.
    	/// </summary>
    	public void AnyEvent(HttpContext context, String type)
    	{
      		BrowserEvent.Load(context, type, Ctrl.Id, Convert.ToInt32(((bravavia.gen.fmrt.ControlData)Ctrl.ParentWindow.WindowData).Id), Ctrl.ParentWindow);
    	}

    	/// <summary>
    	/// Same as AnyEvent, but reports the event as coming from the parent control's id.
    	/// </summary>
    	public void ParentEvent(HttpContext context, String type)
    	{
      		BrowserEvent.Load(context, type, Ctrl.FormControl.ParentControl.Ctrl.Id,  Convert.ToInt32(((bravavia.gen.fmrt.ControlData)Ctrl.ParentWindow.WindowData).Id), Ctrl.ParentWindow);
    	}
    
    /// <summary>
    /// Sets the Has*Event flags from the control's event list. Type names are matched exactly, and
    /// unknown types are ignored.
    /// </summary>
    public void SetEventType()
    {
      if(Ctrl.CtrlData.EventList.Count > 0)
      {
      // Buttons and bitmap buttons get no flags from here, even when their list has events.
      if (!("Button".Equals(Ctrl.CtrlData.Type)) &&
          !("BitmapButton".Equals(Ctrl.CtrlData.Type)))
      
      foreach (bravavia.gen.fmrt.Event evt in Ctrl.CtrlData.EventList)
      {
          if ("Changed".Equals(evt.Type))
          {
            _HasChangedEvent = true;
          }
          else if ("GainFocus".Equals(evt.Type))
          {
            _HasGainFocusEvent = true;
          }
          else if ("LoseFocus".Equals(evt.Type))     
          {
            _HasLoseFocusEvent = true;
          }
	  else if ("LeftMouseBtnDown".Equals(evt.Type))     
          {
            _HasLeftMouseBtnDownEvent = true;
          }
	  else if ("LeftMouseBtnUp".Equals(evt.Type))     
          {
            _HasLeftMouseBtnUpEvent = true;
          }
	  else if ("MouseEnter".Equals(evt.Type))     
          {
            _HasMouseEnterEvent = true;
          }
	  else if ("MouseExit".Equals(evt.Type))     
          {
            _HasMouseExitEvent = true;
          }
	  else if ("Click".Equals(evt.Type))     
          {
            _HasClickEvent = true;
          }
	  else if ("DoubleClick".Equals(evt.Type))     
          {
            _HasDoubleClickEvent = true;
          }
        }
      }
    }

    /// <summary>
    /// Name of the domain's permitted-value list, or an empty string when it has none. It needs a
    /// non-null Domain.
    /// </summary>
    public string PermittedValue 
    {
      get
      {
        return (Ctrl.CtrlData.Domain.PermittedValue);
      }
    }

    /// <summary>
    /// Gives "1" or "0" for WIDOMAIN arguments, unlike AppendBoolValue, which writes true or false
    /// literals.
    /// </summary>
    public string GetBoolValue(bool bValue)
    {
      return bValue ? "1" : "0";
    }

    /// <summary>
    /// Returns a statement that creates this.DM as a WIDOMAIN with nine quoted arguments: display
    /// length, type, field length, decimals, edit pattern, has-permitted-values, input required,
    /// upper-cased and default value. A read-only control gets an empty string.
    /// </summary>
    public string GetDomainData1()
    {
		buffer = new StringBuilder();
		// The buffer is replaced first, so text from any earlier builder is dropped.
		if (!Ctrl.CtrlData.Attributes.IsReadOnly)
		{
			buffer.Append("this.DM = new WIDOMAIN(");
			bravavia.gen.fmrt.Domain domain = Ctrl.CtrlData.Domain;
			_FirstComma = true;
			
			AppendQuotedValue(domain.DisplayFieldLength.ToString());
			AppendQuotedValue(domain.DomainType);
			AppendQuotedValue(domain.FldLength.ToString());
			AppendQuotedValue(domain.FldDecimal.ToString());
			AppendQuotedValue(domain.EditPattern);
			AppendQuotedValue(GetBoolValue(domain.PermittedValue.Length > 0));
			AppendQuotedValue(GetBoolValue(domain.InputRequired));
			AppendQuotedValue(GetBoolValue(domain.UpperCased));
			// An empty default value is sent as a single space, so that the ninth argument is
			// never an empty string.
			if (domain.DefaultValue.Length > 0)
				AppendQuotedValue(domain.DefaultValue);
			else
			AppendQuotedValue(" ");
			buffer.Append("); \n");
		}
		// Both comma flags are reset so that the next builder starts a new list.
		_FirstComma = true;
		_FirstPVComma = true;
		return buffer.ToString();
    }

    /// <summary>
    /// Returns a statement that sets this.PV to an array of WIPERMIT low and high pairs, for
    /// example [new WIPERMIT('A','A'),new WIPERMIT('B','D')]. It returns an empty string when the
    /// domain has no permitted-value list.
    /// </summary>
    public string GetPermittedValueData1()
    {
		buffer = new StringBuilder();
		bravavia.gen.fmrt.Domain domain = Ctrl.CtrlData.Domain;
		if (domain.PermittedValue.Length > 0)
		{
			buffer.Append("this.PV = [");
			_FirstComma = true;
			
			// The list is looked up in the window's PermittedValues by the domain's list name.
			IList permList = (IList)(Ctrl.ParentWindow.WindowData.PermittedValues)[domain.PermittedValue];
			foreach (bravavia.gen.fmrt.PermittedValue pv in permList)
			{
				AppendComma();
				AppendPermittedValue1(pv);
			}
      	    buffer.Append("]; \n");
		}
		_FirstComma = true;
		_FirstPVComma = true;
		return buffer.ToString();
    }

    /// <summary>
    /// Writes one range without escaping its values.
    /// </summary>
    private void AppendPermittedValue1(bravavia.gen.fmrt.PermittedValue pv)
    { 
		buffer.Append("new WIPERMIT('");
		buffer.Append(pv.LowValue);
		buffer.Append("','");
		buffer.Append(pv.HighValue);
		buffer.Append("')");
    }

    /// <summary>
    /// Any assignment, even false, sets the window's client-validation flag to true.
    /// </summary>
    public bool WindowHasClientValidation
    {
      get
      {
        return (Ctrl.ParentWindow.HasClientValidation);
      }
      set
      {
        Ctrl.ParentWindow.HasClientValidation = true;
      }
    }

    /// <summary>
    /// With client validation on, handlers are wrapped as "if (!isFieldinError()) postback; else
    /// return false;". A field in error then blocks the postback and cancels the event. With
    /// validation off the wrapper becomes " " and "".
    /// </summary>
    public String noError
    {
      get
      {
        return (WindowHasClientValidation) ? "if (!isFieldinError()) " : " ";
      }
    }

    public String noErrorElse
    {
      get
      {
        return (WindowHasClientValidation) ? "; else return false;" : "";
      }
    }

    /// <summary>
    /// Maps a Windows Forms alignment to CSS text-align. Any other value leaves the style
    /// unchanged.
    /// </summary>
    public void SetControlStyleTextAlign(CssStyleCollection style, System.Windows.Forms.HorizontalAlignment textalign)
    {
      switch (textalign)
      {
        case System.Windows.Forms.HorizontalAlignment.Left: style["text-align"] = "left"; break;
        case System.Windows.Forms.HorizontalAlignment.Right: style["text-align"] = "right"; break;
        case System.Windows.Forms.HorizontalAlignment.Center: style["text-align"] = "center"; break;
      }
    }

		 /// <summary>
		 /// Creates the prompt label from the prompt's presentation data and positions it with the
		 /// same scale factors as the control.
		 /// </summary>
		 public Label AddPrompt()
		 {
		   Prompt = new Label();
		   Prompt.Visible = Ctrl.Prompt.Presentation.Visible;
		   Prompt.Text = Ctrl.Prompt.Attributes.Str;
     // Text direction follows the same rule as in SetControlStyle: RTL when the prompt asks for
     // it, and an explicit LTR inside a right-to-left window.
     if (Ctrl.Prompt.Presentation.RightToLeft)
       Prompt.Attributes["dir"] = "RTL";
     else if (Ctrl.ParentWindow.RightToLeft)
       Prompt.Attributes["dir"] = "LTR";

     // Prompts in a status bar stack at z-index 2, and are not added to the window's form here.
     ASPXStatusBar sbar = ParentControl as ASPXStatusBar;
     if (sbar != null)
       Prompt.Style["Z-Index"] = "2";
     else
       Prompt.Style["Z-Index"] = "1";
		   // Prompt positions are stored as text and parsed, so a non-integer value throws. For
		   // example, X "10" gives Left "16".
		   Prompt.Style["Left"] = Convert.ToString((int)(int.Parse(Ctrl.Prompt.Presentation.X) * XFactor));
		   Prompt.Style["Top"] = Convert.ToString((int)(int.Parse(Ctrl.Prompt.Presentation.Y) * YFactor));
		   Prompt.Style["Position"] = "Absolute";
		   Prompt.Style["Width"] = Convert.ToString((int)(int.Parse(Ctrl.Prompt.Presentation.Width) * XFactor));
		   Prompt.Style["Height"] = Convert.ToString((int.Parse(Ctrl.Prompt.Presentation.Height)) * YFactor);
		   if (Ctrl.Prompt.Presentation.ForegroundColor != null)
			 Prompt.ForeColor = GetColor(Ctrl.Prompt.Presentation.ForegroundColor);
		   if (Ctrl.Prompt.Presentation.BackgroundColor != null)
			 Prompt.BackColor = GetColor(Ctrl.Prompt.Presentation.BackgroundColor);
     // Other prompts are added straight to the window's form as their own child control.
     if (sbar == null)
        Ctrl.ParentWindow.AddFormChildControl(Prompt);
		   return Prompt;
		 }

    /// <summary>
    /// Adds an access key to a control's Prompt.
    /// </summary>
    /// <returns Prompt></returns>
    /// <remarks>
    /// This function inserts tags around the mnemonic key character
    /// of a prompt for the Access Key to underline it.
    /// </remarks>
    public string AddAccessKeyToText()
    {
      // With no mnemonic key, the caption is returned unchanged.
      if (Ctrl.Attributes.MnemonicKey == null)
        return Ctrl.Caption;
      else
      {
        string     sLabel = Ctrl.Caption;
        string     sAccess = Ctrl.Attributes.MnemonicKey;
        const string     startTag = "<U>";
        const string     endTag = "</U>";

        // Only the first occurrence of the key text in the caption is wrapped.
        int     iPos = sLabel.IndexOf(sAccess);
        if (iPos >= 0)
        {
          sLabel = sLabel.Insert(iPos, startTag);
          // The end tag goes one character after the key's position, past the start tag. For
          // example, "Save" with key "S" gives "<U>S</U>ave".
          sLabel = sLabel.Insert(iPos + startTag.Length + 1, endTag);
        }
        return sLabel;
      }

    }  //   AddAccessKeyToText()


    /// <summary>
    /// Marks the control's command as disabled when any command in the window's disabled list has
    /// the same value.
    /// </summary>
    public void SetCommandIsDisabled()
    {
      IList list = Ctrl.ParentWindow.WindowData.DisabledCommands;
      string cv =  Ctrl.CtrlData.Command.Value;
      // Reset first, so that a command removed from the list becomes enabled again.
      Ctrl.CtrlData.Command.IsDisabled = false;

      // An empty command value is never marked as disabled.
      if (cv.Length > 0 && list.Count > 0 )
      {
        foreach (bravavia.gen.fmrt.Command cmd  in list)
        {
          if (cmd != null && cmd.Value.Equals(cv))
          {
            Ctrl.CtrlData.Command.IsDisabled = true;
            break;
          }
        }
      }
    }

    /// <summary>
    /// Like WindowHasClientValidation, any assignment sets the window flag to true.
    /// </summary>
    public bool WindowHasDisabledBy
    {
      get
      {
        return ( Ctrl.ParentWindow.HasDisabledBy);
      }
      set
      {
        Ctrl.ParentWindow.HasDisabledBy = true;
      }
    }

    /// <summary>
    /// Sets the window's disabled-by flag once any control has controls that depend on it. It never
    /// clears the flag.
    /// </summary>
    public void SetDisabledByFlag()
    {
      if (!WindowHasDisabledBy)
      {
        if (Ctrl.CtrlData.DisabledControls != null &&     Ctrl.CtrlData.DisabledControls.Count > 0)
          WindowHasDisabledBy = true;
      }
    }

    /// <summary>
    /// Returns one disabledBy call per dependent control, for example
    /// disabledBy('F2','control',disabledby_F2); with "menuitem" and the div id used for menu
    /// items. It returns an empty string when there are none, and callers test that length.
    /// </summary>
    public string GetControlDisabling()
    {
      // Clears the shared buffer, which drops any earlier builder output.
      buffer.Remove(0, buffer.Length);
      
      if (Ctrl.CtrlData.DisabledControls != null && Ctrl.CtrlData.DisabledControls.Count > 0)
      {
        
        String name;
        String type;
        bravavia.gen.fmrt.DisabledControls tmp = Ctrl.CtrlData.DisabledControls;
        for (int i = 0; i < tmp.Count; i++)
        {
          buffer.Append("disabledBy(");
          _FirstComma = true;
          // A non-null DomDivId marks a dependent menu item, which is named by its div id and not
          // by its control name.
          if (tmp[i].DomDivId != null)
          {
            name = tmp[i].DomDivId;
            type = "menuitem";
          }
          else
          {
            name = tmp[i].Name;
            type = "control";
          }
          // The first quoted value gets no comma, the type gets one, and the explicit AppendComma
          // separates the third argument, the state variable name.
          AppendQuotedValue(name);
          AppendQuotedValue(type);
          AppendComma();
          buffer.Append(DISABLEDBYSCRIPT);
          buffer.Append(name);
          buffer.Append("); ");
        }
      }
      return buffer.ToString();
    }

    /// <summary>
    /// Registers this control's disabling-state script once per page, under the prefix plus the
    /// control id. Nothing is registered when the control has no disabling states.
    /// </summary>
    public void GenDisabledbyScript()
    {
      WebControl webctrl  = _Control.FormControl as WebControl;
      Page page           = webctrl.Page;
      
      string script = CheckDisablingStateList();
      string Script = "\r\n<script language='javascript'>" + script + "\r\n</script>";
      if (script.Length > 0) 
      {
        if (!page.ClientScript.IsStartupScriptRegistered(page.GetType(), DISABLEDBYSCRIPT + Ctrl.Id))
        {
          page.ClientScript.RegisterStartupScript(page.GetType(), DISABLEDBYSCRIPT + Ctrl.Id, Script);
        }
      }
    }
    
    /// <summary>
    /// Returns the disabling-state script, or an empty string when the control has no
    /// disabling-state list.
    /// </summary>
    private string CheckDisablingStateList()
    {
      StringBuilder stb = new StringBuilder();
      bravavia.gen.fmrt.DisablingStateList tmp = Ctrl.CtrlData.DisablingStateList;
      if (tmp != null && tmp.Count > 0)
          stb.Append(GetDisablingStateList()); 
	  return stb.ToString();
    }

    /// <summary>
    /// Builds a client variable named by the prefix and the control name. It holds the control's
    /// enabled flag and an array of alternatives, each a list of ANDLIST conditions. For a control,
    /// it then adds a disabledBy call that applies that state.
    /// </summary>
    private string GetDisablingStateList()
    {
      string name;
      string type;
      bool HasMenuName=false;

      // Menus and menu items are named by their div id and get no disabledBy call.
      if (_Control.ControlType.Equals("Menu") || _Control.ControlType.Equals("MenuItem"))
	  {	
	      name = Ctrl.CtrlData.Attributes.DomDivId; type = "menuitem"; HasMenuName=true;
      }
      else
	  {
          name = Ctrl.Name;  type = "control";
      }

      buffer.Remove(0, buffer.Length);
      bravavia.gen.fmrt.DisablingStateList tmp = Ctrl.CtrlData.DisablingStateList;
      buffer.Append(DISABLEDBYSCRIPT);
      buffer.Append(name);
      buffer.Append("=[");
      AppendBoolValue(Enabled);
      buffer.Append(", new Array(");
      _FirstComma  = true;
      // For example, control F1 with one alternative holding state 1 on numeric field A gives
      // disabledby_F1=[true, new Array([new ANDLIST('1','A',true)])]; followed by
      // disabledBy('F1','control',disabledby_F1);
      for (int i = 0; i < tmp.Count; i++)
      {
        AppendComma();
        buffer.Append("[");
        bravavia.gen.fmrt.DisablingStates dss = tmp[i];
        bool firstDSComma = true;
        for (int j = 0; j < dss.Count; j++)
        {
          // firstDSComma separates the conditions within one alternative, while _FirstComma
          // separates the alternatives.
          if (firstDSComma == false)
            buffer.Append(",new ANDLIST('");
          else
          {
            buffer.Append("new ANDLIST('");
            firstDSComma = false;
          }
          buffer.Append(dss[j].State);

          buffer.Append("'");
          // _FirstComma is already false here, so the name always gets a leading comma after the
          // state.
          AppendQuotedValue(dss[j].Name);
          if (dss[j].IsNumeric)
            buffer.Append(",true");
          else
            buffer.Append(",false");
          buffer.Append(")");
        }
        buffer.Append("]");
      }
      buffer.Append(")];");
      
      // AppendValue writes the prefix without quotes, so the call passes the variable itself and
      // not its name.
      if (!HasMenuName)
      {
        buffer.Append("\n disabledBy(");
        _FirstComma  = true;
        AppendQuotedValue(name);
        AppendQuotedValue(type);
        AppendValue(DISABLEDBYSCRIPT);
        buffer.Append(name);
        buffer.Append("); ");
      }
      return buffer.ToString();
    }
    /// <summary>
    /// Makes this control the window's default button when its attributes say so. A later default
    /// control overwrites the ID.
    /// </summary>
    public void SetWindowDefaultButton()
    {
      if (Ctrl.CtrlData.Attributes.IsDefault)
      {
        Ctrl.ParentWindow.HasDefaultButton = true;
        Ctrl.ParentWindow.DefaultButtonId  = Ctrl.Name;
      }
    }

    /// <summary>
    /// True when the control's command is any of the six help commands.
    /// </summary>
    public bool IsHelpCommand
    {
      get
      {
        if (Ctrl.CtrlData.Command.IsCM_EXTENDED_HELP ||
          Ctrl.CtrlData.Command.IsCM_HELP ||
          Ctrl.CtrlData.Command.IsCM_HELP_FOR_HELP ||
          Ctrl.CtrlData.Command.IsCM_HELP_INDEX ||
          Ctrl.CtrlData.Command.IsCM_HelpAbout ||
          Ctrl.CtrlData.Command.IsCM_KEYS_HELP)
          return true;
        else
          return false;
      }    
    }

    /// <summary>
    /// Builds a javascript: link that opens the module's help page, named as the lower-cased load
    /// module name plus _help.html, in a fixed-size window named ApplicationHelp.
    /// </summary>
    public string HelpWindowAttribute()
    {
      StringBuilder stb = new StringBuilder();

      // The DEFAULT dialect uses html/. Any other dialect uses ../html/ followed by the dialect
      // name.
      if (Ctrl.ParentWindow.WindowData.Dialect.Equals("DEFAULT"))
        stb.Append("javascript:window.open('html/");
      else 
      {
        stb.Append("javascript:window.open('../html/");
        stb.Append(Ctrl.ParentWindow.WindowData.Dialect);
        stb.Append("/");
      }
      stb.Append(Ctrl.ParentWindow.WindowData.LoadModuleName.ToLower());
      stb.Append("_help.html','ApplicationHelp','status=no,toolbar=no,menubar=no,scrollbars=yes,height=430,width=535,top=45,left=220');");

      // Buttons also return false, so the element's default action does not run after the help
      // window opens.
      if (Ctrl.ControlType.Equals("Button") ||
          Ctrl.ControlType.Equals("BitmapButton") ||
          Ctrl.ControlType.Equals("LinkButton"))
        stb.Append("return false;");
      return stb.ToString();
    }

    /// <summary>
    /// Reports whether the control's value counts as empty for its domain. Controls with no domain
    /// are never empty.
    /// </summary>
    public bool ControlNoValue()
    {
      bool hasNoValue = false;
      bravavia.gen.fmrt.Domain domain = Ctrl.CtrlData.Domain;
      if (domain != null)
      {
        string strval = (Ctrl.Value).ToString();
        // Only the exact texts "0" and "0.0" count as an empty number, so "0.00" counts as a
        // value. Text made only of spaces counts as empty.
        if (domain.IsNumberic && (strval.Equals("0.0") || strval.Equals("0")))
          hasNoValue = true; 

        else if (domain.IsText && (strval.Length == 0 || strval.Trim().Length == 0))
          hasNoValue = true;
      }
      return hasNoValue;
    }

    /// <summary>
    /// Compares the control's value with a permitted value according to the domain type. Numeric
    /// text that does not convert makes Convert throw, and nothing here catches it.
    /// </summary>
    public bool ControlValueEqualsPV(String pv)
    {
      bool hasPV = false;
      bravavia.gen.fmrt.Domain domain = Ctrl.CtrlData.Domain;
      if (domain != null)
      {
        string strval = (Ctrl.Value).ToString();
        if (domain.IsText)
        {
          if (strval.Equals(pv))
            hasPV = true;
          else if (pv.Trim().Length == 0 && strval.Trim().Length == 0)
            hasPV = true;
        }
        else if (domain.IsNumberic)
        {
          switch (domain.DomainType[0])
          {
            case 'I':
            case 'L':
            {
              // Integer types compare as Int64, so "007" equals "7".
              if (Convert.ToInt64(strval).Equals (Convert.ToInt64(pv)))
                hasPV = true;
              break;
            }
            case 'B':
            case 'N':
            case 'W':
            {
              // Decimal comparison ignores trailing zeros, so "1.50" equals "1.5".
              if (Convert.ToDecimal(strval).Equals(Convert.ToDecimal(pv)))
                hasPV = true;
              break;
            }
          }
        }
      }
      return hasPV;
    }

    /// <summary>
    /// Builds an onclick script that records focus and, unless a field is in error, opens TargetURL
    /// in a window named after the control. Because the window is named, later clicks reuse the
    /// same window.
    /// </summary>
    public string GetOpenWindowScripts()
    {
		  buffer.Remove(0, buffer.Length);
		  buffer.Append(lastFocus);
		  buffer.Append(noError);
		  buffer.Append("window.open('");
		  buffer.Append(Ctrl.CtrlData.Attributes.TargetURL);
		  buffer.Append("','");
		  buffer.Append(Ctrl.Name);
		  buffer.Append("','");
		  //Attributes of window to open in a new window
		  bravavia.gen.fmrt.BrowserWinProperty bwp = Ctrl.CtrlData.BrowserWinProperty;
		  // Without window properties the feature string stays empty. With them, position and size
		  // always come first and each 'Y' flag adds its feature.
		  if (bwp != null)
		  {
				buffer.Append("left=");
				buffer.Append(bwp.BWinAnchorX);
				buffer.Append(",top=");
				buffer.Append(bwp.BWinAnchorY);
				buffer.Append(",width=");
				buffer.Append(bwp.BWinWidth);
				buffer.Append(",height=");
				buffer.Append(bwp.BWinHeight);

				if (bwp.BWinResizable == 'Y')
					buffer.Append(",resizable");
				if (bwp.BWinLocation == 'Y')
					buffer.Append(",location");
				if (bwp.BWinStatusbar == 'Y')
					buffer.Append(",status");
				if (bwp.BWinToolbar == 'Y')
					buffer.Append(",toolbar");
				if (bwp.BWinMenubar == 'Y')
					buffer.Append(",menubar");
				if (bwp.BWinScrollbar == 'Y')
					buffer.Append(",scrollbars");
		  }
		  // Always ends with return false, so the link's own navigation never runs.
		  buffer.Append("'); return false;");
    return buffer.ToString();
  }

  /// <summary>
  /// Builds an onclick script that records focus and then focuses the element whose id is
  /// TargetURL, guarded by the field-error check. It ends with return false.
  /// </summary>
  public string GetBookMarkScripts()
  {
    buffer.Remove(0, buffer.Length);
    buffer.Append(lastFocus);
    buffer.Append(noError);
    buffer.Append("genGetElementById('");
    buffer.Append(Ctrl.CtrlData.Attributes.TargetURL);
    buffer.Append("').focus(); return false;");

    return buffer.ToString();
  }
    
}



}
