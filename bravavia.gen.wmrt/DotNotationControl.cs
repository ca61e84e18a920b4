/*
 * Wraps one window control in a property-and-method object model in which flags are "True"/"False"
 * strings, colours are integers and positions are numbers, while the control stores many of these
 * as strings. The wrapped control reference is not serialized, so nearly every member first calls
 * the private FindControl(), which finds the control again by its saved id in the parent window's
 * control list. For a control whose form control is a radio button group, most layout, font and
 * colour members act on the group box found by FindGroupBox() instead. Click and Redraw queue raw
 * events on the application's window manager, and the Menu/Button/Field/Literal lookups search the
 * parent window for sibling controls.
 */
using System;
using System.Collections;
using System.Text;

using bravavia.gen.vwrt;
using bravavia.gen.fmrt;

namespace bravavia.gen.wmrt
{
  /// <summary>
  /// Serializable, but the live control is marked NonSerialized. The id, parent window and window
  /// manager are stored, so a deserialized instance can find its control again by id through the
  /// parent window.
  /// </summary>
  [Serializable]
  public class DotNotationControl : IDotNotationControl
  {
    /// <summary>
    /// Null after deserialization and until FindControl() succeeds. If no control in the parent
    /// window has the saved id, it stays null and members that use it without a check will fail.
    /// </summary>
    [NonSerialized]
    private Control _Control = null;
    /// <summary>
    /// The key that FindControl() matches against each Control.Id in the parent window's control
    /// list to restore _Control.
    /// </summary>
    private int _ControlId = 0;
    
    /// <summary>
    /// Taken from the application in SetControl; Click and Redraw queue their raw events here and
    /// do nothing while it is null.
    /// </summary>
    private IDotNotationWindowManager _WindowManager = null;
    /// <summary>
    /// Kept separately from _Control so the lookup and the Application property still work while
    /// _Control is null.
    /// </summary>
    private Window _ParentWindow = null;
    
    /// <summary>
    /// Plain cursor values set and read by callers. No member in this class ties them to the
    /// control's rows or columns, and both start at 0.
    /// </summary>
    private int _CurrentRow = 0;
    private int _CurrentColumn = 0;
    
    /// <summary>
    /// All setup is done by SetControl, so the constructor and a later rebind fill the same four
    /// fields.
    /// </summary>
    public DotNotationControl(Control control)
    {
      this.SetControl(control);
    }
    
    /// <summary>
    /// Caches the control, its parent window, the window manager and the control id. The
    /// application behind the parent window must implement IDotNotationApplication or the cast
    /// throws. Call this again to point the wrapper at another control.
    /// </summary>
    public void SetControl(Control control)
    {
      this._Control = control;
      this._ParentWindow = control.ParentWindow;
      this._WindowManager = ((IDotNotationApplication)_ParentWindow.DotNotationWindow.Application).GetWindowManager();
      this._ControlId = control.Id;
    }

    /// <summary>
    /// Read through the cached parent window, not _Control, so no lookup is done here.
    /// </summary>
    public object Application
    {
      get
      {
        return _ParentWindow.DotNotationWindow.Application;
      }
    }

    /// <summary>
    /// Returns the parent window's dot-notation object, read through the resolved control.
    /// </summary>
    public object Parent
    {
      get
      {
        if (_Control == null) this.FindControl();
        return _Control.ParentWindow.DotNotationWindow;
      }
    }

    public string ObjectType
    {
      get
      {
        if (_Control == null) this.FindControl();
        return _Control.ControlType;
      }
    }

    /// <summary>
    /// Always 0; nothing in this class supplies a handle.
    /// </summary>
    public int Handle 
    {
      get
      {
        return 0;
      }
    }
    
    public string Name
    {
      get
      {
        if (_Control == null) this.FindControl();
        return _Control.Name;
      }
    }
    
    /// <summary>
    /// Passes the raw value straight through with no formatting; EditedValue and Check are the
    /// formatted views of the same value.
    /// </summary>
    public Object Value 
    {
      get
      {
        if (_Control == null) this.FindControl();
        return _Control.Value;
      }
      set
      {
        if (_Control == null) this.FindControl();
        _Control.Value = value;
      }
    }
    
    /// <summary>
    /// The getter always reports "False" and does not read the control.
    /// </summary>
    public string Focus
    {
      get
      {
        return "False";
      }
      // Only a value that is "true" once trimmed and compared without case does anything, and then
      // only when both the control and the window manager are present; any other value leaves
      // Focus unchanged.
      set
      {
        if (_Control == null) this.FindControl();
        if ("TRUE".Equals(value.ToUpper().Trim()) && _Control != null && _WindowManager != null)
          _Control.Focus = "TRUE".Equals(value.ToUpper().Trim()) ? true : false;
      }
    }
    
    /// <summary>
    /// Exposes the boolean as a "True"/"False" string.
    /// </summary>
    public string Enabled
    {
      get
      {
        if (_Control == null) this.FindControl();
        return _Control.Enabled ? "True" : "False";
      }
      // Any text other than "true" (after trimming, in any case) disables the control. The new
      // state is copied to the prompt's presentation so the label follows its field.
      set
      {
        if (_Control == null) this.FindControl();
        _Control.Enabled = "TRUE".Equals(value.ToUpper().Trim()) ? true : false;
        if (_Control.Prompt != null && _Control.Prompt.Presentation != null)
          _Control.Prompt.Presentation.Enabled = _Control.Enabled;
      }
    }

    /// <summary>
    /// Same string mapping as Enabled, and the setter copies the result to the prompt the same way.
    /// </summary>
    public string Visible
    {
      get
      {
        if (_Control == null) this.FindControl();
        return _Control.Visible ? "True" : "False";
      }
      set
      {
        if (_Control == null) this.FindControl();
        _Control.Visible = "TRUE".Equals(value.ToUpper().Trim()) ? true : false;
        if (_Control.Prompt != null && _Control.Prompt.Presentation != null)
          _Control.Prompt.Presentation.Visible = _Control.Visible;
      }
    }
    
    /// <summary>
    /// For a radio button group the caption belongs to its group box. A missing group box or a null
    /// caption yields "".
    /// </summary>
    public string Caption
    {
      get
      {
        if (_Control == null) this.FindControl();
        if (_Control.FormControl is IDotNotationRadioButtonGroup)
        {
          Control control = this.FindGroupBox();
          if (control != null && control.Caption != null)
            return control.Caption;
        }
        else if (_Control.Caption != null)
          return _Control.Caption;
        return "";
      }
      // For a radio button group, a value is dropped when no group box is found; otherwise it goes
      // to the control itself.
      set
      {
        if (_Control == null) this.FindControl();
        if (_Control.FormControl is IDotNotationRadioButtonGroup)
        {
          Control control = this.FindGroupBox();
          if (control != null)
            control.Caption = value;
        }
        else
          _Control.Caption = value;
      }
    }
    
    /// <summary>
    /// Colours are stored as hexadecimal strings and parsed base 16 before ConvertColor. For
    /// example a stored "ff0000" is parsed to 16711680 and then passed to the window's
    /// ConvertColor.
    /// </summary>
    public int ForegroundColor
    {
      get
      {
        if (_Control == null) this.FindControl();
        if (_Control.FormControl is IDotNotationRadioButtonGroup)
        {
          Control control = this.FindGroupBox();
          return _Control.ParentWindow.DotNotationWindow.ConvertColor(Convert.ToInt32(control.ForegroundColor, 16));
        }
        else
          return _Control.ParentWindow.DotNotationWindow.ConvertColor(Convert.ToInt32(_Control.ForegroundColor, 16));
      }
      // The setter runs ConvertColor on the incoming value and stores the result as six lowercase
      // hex digits, zero padded, so 255 becomes "0000ff".
      set
      {
        if (_Control == null) this.FindControl();
        if (_Control.FormControl is IDotNotationRadioButtonGroup)
        {
          Control control = this.FindGroupBox();
          control.ForegroundColor = _Control.ParentWindow.DotNotationWindow.ConvertColor(value).ToString("x6");
        }
        else
          _Control.ForegroundColor = _Control.ParentWindow.DotNotationWindow.ConvertColor(value).ToString("x6");
      }
    }

    /// <summary>
    /// Same hex string round trip as ForegroundColor, including the redirect to the group box for
    /// radio button groups.
    /// </summary>
    public int BackgroundColor
    {
      get
      {
        if (_Control == null) this.FindControl();
        if (_Control.FormControl is IDotNotationRadioButtonGroup)
        {
          Control control = this.FindGroupBox();
          return _Control.ParentWindow.DotNotationWindow.ConvertColor(Convert.ToInt32(control.BackgroundColor, 16));
        }
        else
          return _Control.ParentWindow.DotNotationWindow.ConvertColor(Convert.ToInt32(_Control.BackgroundColor, 16));
      }
      set
      {
        if (_Control == null) this.FindControl();
        if (_Control.FormControl is IDotNotationRadioButtonGroup)
        {
          Control control = this.FindGroupBox();
          control.BackgroundColor = _Control.ParentWindow.DotNotationWindow.ConvertColor(value).ToString("x6");
        }
        else
          _Control.BackgroundColor = _Control.ParentWindow.DotNotationWindow.ConvertColor(value).ToString("x6");
      }
    }

    /// <summary>
    /// A null font name is reported as "". The setter stores the value as given, including null.
    /// </summary>
    public string FontType
    {
      get
      {
        if (_Control == null) this.FindControl();
        if (_Control.FormControl is IDotNotationRadioButtonGroup)
        {
          Control control = this.FindGroupBox();
          return control.Font == null ? "" : control.Font;
        }
        else
          return _Control.Font == null ? "" : _Control.Font;
      }
      set
      {
        if (_Control == null) this.FindControl();
        if (_Control.FormControl is IDotNotationRadioButtonGroup)
        {
          Control control = this.FindGroupBox();
          control.Font = value;
        }
        else
          _Control.Font = value;
      }
    }

    /// <summary>
    /// Read from and written to the group box for a radio button group, otherwise to the control.
    /// </summary>
    public int FontSize
    {
      get
      {
        if (_Control == null) this.FindControl();
        if (_Control.FormControl is IDotNotationRadioButtonGroup)
        {
          Control control = this.FindGroupBox();
          return control.FontSize;
        }
        else
          return _Control.FontSize;
      }
      set
      {
        if (_Control == null) this.FindControl();
        if (_Control.FormControl is IDotNotationRadioButtonGroup)
        {
          Control control = this.FindGroupBox();
          control.FontSize = value;
        }
        else
          _Control.FontSize = value;
      }
    }

    /// <summary>
    /// Builds a space-separated list from the four style flags, each followed by a space. Italic
    /// plus Bold gives "Italic Bold "; no flags gives "Normal".
    /// </summary>
    public String FontStyle
    {
      get
      {
        if (_Control == null) this.FindControl();
        Control control = _Control;
        if (control.FormControl is IDotNotationRadioButtonGroup) control = this.FindGroupBox();
        StringBuilder style = new StringBuilder();
        if (control.Italic) style.Append("Italic ");
        if (control.Underline) style.Append("Underline ");
        if (control.Bold) style.Append("Bold ");
        if (control.Strikeout) style.Append("Strikeout ");
        return style.Length > 0 ? style.ToString() : "Normal";
      }
      // The setter hands the string to the control's FontStyle unchanged; parsing into flags is
      // left to Control.
      set
      {
        if (_Control == null) this.FindControl();
        Control control = _Control;
        if (control.FormControl is IDotNotationRadioButtonGroup) control = this.FindGroupBox();
        control.FontStyle = value;
      }
    }
    
    /// <summary>
    /// For a radio button group the position is that of its group box.
    /// </summary>
    public int Left
    {
      get
      {
        if (_Control == null) this.FindControl();
        if (_Control.FormControl is IDotNotationRadioButtonGroup)
        {
          Control control = this.FindGroupBox();
          return control.Left;
        }
        else
          return _Control.Left;
      }
      // The delta is taken from the current Left before anything moves. Moving a group from 100 to
      // 130 gives a delta of 30, so a radio button at 110 ends at 140. A plain control also moves
      // its prompt by the same delta, keeping the label's offset.
      set
      {
        if (_Control == null) this.FindControl();
        int delta = value - this.Left;
        if (_Control.FormControl is IDotNotationRadioButtonGroup)
        {
          Control control = this.FindGroupBox();
          control.Left = value;
          // The collection is indexed from 1 through Count() inclusive. Each item is expected to
          // be a DotNotationControl whose _Control is already resolved.
          DotNotationCollection radioButtons = (DotNotationCollection)((IDotNotationRadioButtonGroup)_Control.FormControl).RadioButtons();
          for(int i = 1; i <= radioButtons.Count(); i++)
          {
            DotNotationControl c = radioButtons.Item(i) as DotNotationControl;
            c._Control.Left = c._Control.Left + delta;
          }
        }
        else
        {
          _Control.Left = value;
          if (_Control.Prompt != null && _Control.Prompt.Presentation != null)
          {
            // The prompt's X is stored as a string, so it is parsed, shifted and written back as
            // text.
            int p = Convert.ToInt32(_Control.Prompt.Presentation.X) + delta;
            _Control.Prompt.Presentation.X = p.ToString();
          }
        }
      }
    }

    /// <summary>
    /// Reads from the group box for a radio button group, the same way Left does.
    /// </summary>
    public int Top
    {
      get
      {
        if (_Control == null) this.FindControl();
        if (_Control.FormControl is IDotNotationRadioButtonGroup)
        {
          Control control = this.FindGroupBox();
          return control.Top;
        }
        else
          return _Control.Top;
      }
      // Vertical form of Left: the delta moves every radio button in a group, or the prompt's Y of
      // a plain control.
      set
      {
        if (_Control == null) this.FindControl();
        int delta = value - this.Top;
        if (_Control.FormControl is IDotNotationRadioButtonGroup)
        {
          Control control = this.FindGroupBox();
          control.Top = value;
          DotNotationCollection radioButtons = (DotNotationCollection)((IDotNotationRadioButtonGroup)_Control.FormControl).RadioButtons();
          for(int i = 1; i <= radioButtons.Count(); i++)
          {
            DotNotationControl c = radioButtons.Item(i) as DotNotationControl;
            c._Control.Top = c._Control.Top + delta;
          }
        }
        else
        {
          _Control.Top = value;
          if (_Control.Prompt != null && _Control.Prompt.Presentation != null)
          {
            int p = Convert.ToInt32(_Control.Prompt.Presentation.Y) + delta;
            _Control.Prompt.Presentation.Y = p.ToString();
          }
        }
      }
    }
    
    /// <summary>
    /// Width and Height go to the group box for radio button groups, but unlike Left and Top they
    /// neither resize nor move the radio buttons or the prompt.
    /// </summary>
    public int Width
    {
      get
      {
        if (_Control == null) this.FindControl();
        if (_Control.FormControl is IDotNotationRadioButtonGroup)
        {
          Control control = this.FindGroupBox();
          return control.Width;
        }
        else
          return _Control.Width;
      }
      set
      {
        if (_Control == null) this.FindControl();
        if (_Control.FormControl is IDotNotationRadioButtonGroup)
        {
          Control control = this.FindGroupBox();
          control.Width = value;
        }
        else
          _Control.Width = value;
      }
    }
    
    public int Height
    {
      get
      {
        if (_Control == null) this.FindControl();
        if (_Control.FormControl is IDotNotationRadioButtonGroup)
        {
          Control control = this.FindGroupBox();
          return control.Height;
        }
        else
          return _Control.Height;
      }
      set
      {
        if (_Control == null) this.FindControl();
        if (_Control.FormControl is IDotNotationRadioButtonGroup)
        {
          Control control = this.FindGroupBox();
          control.Height = value;
        }
        else
          _Control.Height = value;
      }
    }
    
    /// <summary>
    /// The getter turns the stored value into a string, with null becoming "".
    /// </summary>
    public string EditedValue
    {
      get
      {
        if (_Control == null) this.FindControl();
        return _Control.Value == null ? "" : _Control.Value.ToString();
      }
      // The trimmed input is formatted through the control's domain with the parent window's user
      // exit before it is stored. A control with no domain ignores the assignment.
      set
      {
        if (_Control == null) this.FindControl();
        if (_Control.CtrlData.Domain != null)
          _Control.Value = _Control.CtrlData.Domain.EditForOutput(value.ToString().Trim(), _ParentWindow.UserExit);
      }
    }
    
    /// <summary>
    /// Each of CtrlData, its Domain and the pattern may be null, and each null gives "".
    /// </summary>
    public string EditPattern
    {
      get
      {
        if (_Control == null) this.FindControl();
        return _Control.CtrlData == null ? "" : _Control.CtrlData.Domain == null ? "" : _Control.CtrlData.Domain.Epattern == null ? "" : _Control.CtrlData.Domain.Epattern;
      }
      // The order matters: the new pattern is stored, then parsed, and only then used to reformat
      // the current value, so the stored value matches the new pattern.
      set
      {
        if (_Control == null) this.FindControl();
        if (_Control.CtrlData.Domain != null)
        {
          _Control.CtrlData.Domain.Epattern = value;
          _Control.CtrlData.Domain.parseEpattern(_ParentWindow.UserExit);
          _Control.Value = _Control.CtrlData.Domain.EditForOutput(_Control.Value.ToString(), _ParentWindow.UserExit);
        }
      }
    }
    
    /// <summary>
    /// Queues a Click raw event for this control on the window manager. Unlike Click it skips the
    /// enabled check and changes no value.
    /// </summary>
    public void Redraw()
    {
      if (_Control == null) this.FindControl();
      if (_Control != null && _WindowManager != null)
      {
        // The event carries the parent window id, the window's event window id and this control's
        // id; the window manager takes it from there.
        RawEvent rawEvent = new RawEvent();
        rawEvent.EventType = "Click";
        rawEvent.WindowId = _ParentWindow.Id;
        rawEvent.EventWindowId = _ParentWindow.WindowData.EventWindowId;
        rawEvent.ControlId = _Control.Id;
        _WindowManager.AddWindowSpecificEvent(rawEvent);
      }
    }
    
    /// <summary>
    /// Runs only for an enabled, resolved control with a window manager present; otherwise the call
    /// does nothing.
    /// </summary>
    public void Click()
    {
      if (_Control == null) this.FindControl();
      if (_Control != null && _Control.Enabled && _WindowManager != null)
      {
        // A CheckBox flips between "1" and "0" before the event is queued, so the handler sees the
        // new state. Any value other than "1" becomes "1".
        if (_Control.ControlType.Equals("CheckBox")) _Control.Value = _Control.Value.Equals("1") ? "0" : "1";
        RawEvent rawEvent = new RawEvent();
        rawEvent.EventType = "Click";
        rawEvent.WindowId = _ParentWindow.Id;
        rawEvent.EventWindowId = _ParentWindow.WindowData.EventWindowId;
        rawEvent.ControlId = _Control.Id;
        _WindowManager.AddWindowSpecificEvent(rawEvent);
      }
    }

    /// <summary>
    /// Wraps each entry of the control's value list in a DotNotationPermValue that refers back to
    /// this wrapper, keeping list order.
    /// </summary>
    public Object ListPermittedValues()
    {
      if (_Control == null) this.FindControl();
      ArrayList perms = new ArrayList();
      foreach (PermValue value in _Control.CtrlData.ValueList)
      {
        DotNotationPermValue newValue = new DotNotationPermValue(this, value);
        perms.Add(newValue);
      }
      return new DotNotationCollection(perms);
    }
    
    public void Cut()
    {
      if (_Control == null) this.FindControl();
    }

    public void Copy()
    {
      if (_Control == null) this.FindControl();
    }

    public void Paste()
    {
      if (_Control == null) this.FindControl();
    }
    
    public void Clear()
    {
      if (_Control == null) this.FindControl();
    }

    public void Undo()
    {
      if (_Control == null) this.FindControl();
    }

    public void SetSelection(int start, int stop)
    {
      if (_Control == null) this.FindControl();
    }

    /// <summary>
    /// Returns the prompt's text, or "" when the control has no prompt. The setter is ignored
    /// without a prompt.
    /// </summary>
    public string Prompt
    {
      get
      {
        if (_Control == null) this.FindControl();
        return _Control.Prompt == null ? "" : _Control.Prompt.Attributes.Str;
      }
      set
      {
        if (_Control == null) this.FindControl();
        if (_Control.Prompt != null)
        {
          _Control.Prompt.Attributes.Str = value;
        }
      }
    }

    /// <summary>
    /// Prompt positions and sizes are stored as strings; a missing prompt reads as 0.
    /// </summary>
    public int PromptLeft
    {
      get
      {
        if (_Control == null) this.FindControl();
        return Convert.ToInt32(_Control.Prompt == null ? "0" : _Control.Prompt.Presentation.X);
      }
      // Stored back as decimal text, the same form the getter parses.
      set
      {
        if (_Control == null) this.FindControl();
        if (_Control.Prompt != null)
        {
          _Control.Prompt.Presentation.X = value.ToString();
        }
      }
    }
    
    /// <summary>
    /// Same string storage as PromptLeft, on the prompt's Y.
    /// </summary>
    public int PromptTop
    {
      get
      {
        if (_Control == null) this.FindControl();
        return Convert.ToInt32(_Control.Prompt == null ? "0" : _Control.Prompt.Presentation.Y);
      }
      set
      {
        if (_Control == null) this.FindControl();
        if (_Control.Prompt != null)
        {
          _Control.Prompt.Presentation.Y = value.ToString();
        }
      }
    }
    
    /// <summary>
    /// Same string storage, on the prompt's width.
    /// </summary>
    public int PromptWidth
    {
      get
      {
        if (_Control == null) this.FindControl();
        return Convert.ToInt32(_Control.Prompt == null ? "0" : _Control.Prompt.Presentation.Width);
      }
      set
      {
        if (_Control == null) this.FindControl();
        if (_Control.Prompt != null)
        {
          _Control.Prompt.Presentation.Width = value.ToString();
        }
      }
    }
    
    /// <summary>
    /// Same string storage, on the prompt's height.
    /// </summary>
    public int PromptHeight
    {
      get
      {
        if (_Control == null) this.FindControl();
        return Convert.ToInt32(_Control.Prompt == null ? "0" : _Control.Prompt.Presentation.Height);
      }
      set
      {
        if (_Control == null) this.FindControl();
        if (_Control.Prompt != null)
        {
          _Control.Prompt.Presentation.Height = value.ToString();
        }
      }
    }
    
    /// <summary>
    /// The prompt's own font type wins; if it is null, the window's default presentation is used.
    /// With no prompt, or nulls on both, the result is "".
    /// </summary>
    public string PromptFontType
    {
      get
      {
        if (_Control == null) this.FindControl();
        String promptFont = "";
        if (_Control.Prompt != null)
        {
          promptFont = _Control.Prompt.Presentation.FontType;
          if (promptFont == null) promptFont = _Control.ParentWindow.WindowData.WindowProperties.Presentation.FontType;
        }
        if (promptFont != null)
          return promptFont;
        return "";
      }
      set
      {
        if (_Control == null) this.FindControl();
        if (_Control.Prompt != null)
        {
          _Control.Prompt.Presentation.FontType = value;
        }
      }
    }
    
    /// <summary>
    /// The window's presentation flags are used unless the prompt's presentation has its own
    /// FontStyle string. The chosen flags are then joined as in FontStyle, giving "Normal" when
    /// none are set or there is no prompt.
    /// </summary>
    public string PromptFontStyle
    {
      get
      {
        if (_Control == null) this.FindControl();
        StringBuilder promptStyle = new StringBuilder();
        if (_Control.Prompt != null)
        {
          Presentation p = _Control.ParentWindow.WindowData.WindowProperties.Presentation;
          if (_Control.Prompt.Presentation.FontStyle != null)
            p = _Control.Prompt.Presentation;

          if (p.Italic) promptStyle.Append("Italic ");
          if (p.Underline) promptStyle.Append("Underline ");
          if (p.Bold) promptStyle.Append("Bold ");
          if (p.Strikeout) promptStyle.Append("Strikeout ");
        }
        return promptStyle.Length > 0 ? promptStyle.ToString() : "Normal";
      }
      // The setter writes only the prompt's FontStyle string; the window defaults are left alone.
      set
      {
        if (_Control == null) this.FindControl();
        if (_Control.Prompt != null)
        {
          _Control.Prompt.Presentation.FontStyle = value;
        }
      }
    }

    public int PromptFontSize
    {
      get
      {
        if (_Control == null) this.FindControl();
        String promptSize = null;
        if (_Control.Prompt != null)
        {
          promptSize = _Control.Prompt.Presentation.FontSize;
          // The fallback to the window's presentation works as for the font type. With no prompt
          // the result is 0, because the size stays null and is not parsed.
          if (promptSize == null) promptSize = _Control.ParentWindow.WindowData.WindowProperties.Presentation.FontSize;
        }
        if (promptSize != null)
          return Convert.ToInt32(promptSize);
        return 0;
      }
      set
      {
        if (_Control == null) this.FindControl();
        if (_Control.Prompt != null)
        {
          _Control.Prompt.Presentation.FontSize = value.ToString();
        }
      }
    }

    /// <summary>
    /// Looks up a colour string on the prompt, then on the window's presentation, then parses it as
    /// hex for ConvertColor.
    /// </summary>
    public int PromptBackgroundColor
    {
      get
      {
        if (_Control == null) this.FindControl();
        String background = null;
        if (_Control.Prompt != null)
        {
          background = _Control.Prompt.Presentation.BackgroundColor;
          if (background == null) background = _Control.ParentWindow.WindowData.WindowProperties.Presentation.BackgroundColor;
        }
        // A missing colour on both prompt and window becomes 0 before ConvertColor. With no
        // prompt, the colour stays null and also becomes 0.
        return _Control.ParentWindow.DotNotationWindow.ConvertColor(background != null ? Convert.ToInt32(background, 16) : 0);
      }
      // Stores the converted colour as six hex digits on the prompt only, and is ignored when
      // there is no prompt.
      set
      {
        if (_Control == null) this.FindControl();
        if (_Control.Prompt != null)
        {
          _Control.Prompt.Presentation.BackgroundColor = _Control.ParentWindow.DotNotationWindow.ConvertColor(value).ToString("x6");
        }
      }
    }

    /// <summary>
    /// Same prompt-then-window fallback as PromptBackgroundColor; missing or null colours become 0
    /// before ConvertColor.
    /// </summary>
    public int PromptForegroundColor
    {
      get
      {
        if (_Control == null) this.FindControl();
        String foreground = null;
        if (_Control.Prompt != null)
        {
          foreground = _Control.Prompt.Presentation.ForegroundColor;
          if (foreground == null) foreground = _Control.ParentWindow.WindowData.WindowProperties.Presentation.ForegroundColor;
        }
        return _Control.ParentWindow.DotNotationWindow.ConvertColor(foreground != null ? Convert.ToInt32(foreground, 16) : 0);
      }
      set
      {
        if (_Control == null) this.FindControl();
        if (_Control.Prompt != null)
        {
          _Control.Prompt.Presentation.ForegroundColor = _Control.ParentWindow.DotNotationWindow.ConvertColor(value).ToString("x6");
        }
      }
    }

    /// <summary>
    /// The attribute counts as read-only only if it is "Y" once trimmed and compared without case,
    /// so " y " gives "True" and null gives "False".
    /// </summary>
    public string ReadOnly
    {
      get
      {
        if (_Control == null) this.FindControl();
        String roAttribute = _Control.CtrlData.Attributes.ReadOnly;
        if (roAttribute != null && "Y".Equals(roAttribute.ToUpper().Trim()))
          return "True";
        else
          return "False";
      }
    }

    /// <summary>
    /// Derived from the control type alone: only "MultiLineEdit" reports "True".
    /// </summary>
    public string Multiline
    {
      get
      {
        if (_Control == null) this.FindControl();
        if (_Control.ControlType.Equals("MultiLineEdit"))
          return "True";
        else
          return "False";
      }
    }

    /// <summary>
    /// Returns the bitmap name cut at its first ".jpg", so "logo.jpg" gives "logo". The match is
    /// case-sensitive, so "logo.JPG" is returned whole. Controls other than BitmapButton give "".
    /// </summary>
    public string BitmapBackground
    {
      get
      {
        if (_Control == null) this.FindControl();
        if (_Control.ControlType.Equals("BitmapButton"))
        {
          String bitmap = _Control.CtrlData.Bitmap.BitmapName;
          int end = bitmap.IndexOf(".jpg");
          return end < 0 ? bitmap : bitmap.Substring(0, end);
        }
        else
          return "";
      }
      set
      {
        if (_Control == null) this.FindControl();
      }
    }

    public void SetBitmapBackground(String bitmapName, String fileName, String drawingMode)
    {
      if (_Control == null) this.FindControl();
    }

    public string Selected
    {
      get
      {
        if (_Control == null) this.FindControl();
        return _Control.Selected ? "True" : "False";
      }
    }

    /// <summary>
    /// Delegated to a combo box or list box form control, with a combo box checked first; other
    /// controls report 0.
    /// </summary>
    public int CurrentCount
    {
      get
      {
        if (_Control == null) this.FindControl();
        if (_Control.FormControl is IDotNotationComboBox)
            return ((IDotNotationComboBox)_Control.FormControl).CurrentCount;
        else if (_Control.FormControl is IDotNotationListBox)
            return ((IDotNotationListBox)_Control.FormControl).CurrentCount;
        return 0;

      }
      // Assignments to other control kinds are ignored.
      set
      {
        if (_Control == null) this.FindControl();
        if (_Control.FormControl is IDotNotationComboBox)
        {
          ((IDotNotationComboBox)_Control.FormControl).CurrentCount = value;
        }
        else if (_Control.FormControl is IDotNotationListBox)
        {
          ((IDotNotationListBox)_Control.FormControl).CurrentCount = value;
        }
      }
    }

    /// <summary>
    /// Only combo box form controls answer; for anything else the result is null.
    /// </summary>
    public Object ListItem(int itemNumber)
    {
      if (_Control == null) this.FindControl();
      if (_Control.FormControl is IDotNotationComboBox)
          return ((IDotNotationComboBox)_Control.FormControl).ListItem(itemNumber);
      return null;
    }

    public Object ListItems()
    {
      if (_Control == null) this.FindControl();
      if (_Control.FormControl is IDotNotationComboBox)
          return ((IDotNotationComboBox)_Control.FormControl).ListItems();
      return null;
    }

    /// <summary>
    /// Maps the first character of the domain type code to a column type name. A letter not listed
    /// gives "".
    /// </summary>
    public string ColumnType
    {
      get
      {
        if (_Control == null) this.FindControl();
        String domain = _Control.CtrlData.Domain.DomainType;
        switch (domain[0])
        {
          case 'L': // Long numeric (int)
	          return "Long";
	        case 'N': // Packed numeric (double)
	          return "Decimal";
	        case 'B': // Binary numeric (double)
	          return "Double";
	        case 'I': // Short numeric (int)
	          return "Short";
	        case 'W': // Fixed point numeric (double)
	          return "Fixed";
	        case 'Q': // Timestamp (DateTime)
	          return "TimeStamp";
	        case 'T': // Time (DateTime)
	          return "Time";
	        case 'D': // Date (DateTime)
	          return "Date";
	        case 'A': // Alphanumeric
	        case 'H': // Double-byte
	        case 'J': // Mixed alphanumeric and double-byte
	        case 'O': // MLS
	        case 'S': // String alphanumeric
	        case 'Y': // String alphanumeric and double-byte
	          return "Text";
        }
        return "";
      }
    }

    /// <summary>
    /// Only list box form controls answer; others give null.
    /// </summary>
    public Object ListRowItem(int rowNumber)
    {
      if (_Control == null) this.FindControl();
      if (_Control.FormControl is IDotNotationListBox)
          return ((IDotNotationListBox)_Control.FormControl).ListRowItem(rowNumber);
      return null;
    }
    
    /// <summary>
    /// Builds one DotNotationRowItem per row, using the control's RowCount, each made from this
    /// control. Non-list-box controls give null.
    /// </summary>
    public Object ListRowItems()
    {
      if (_Control == null) this.FindControl();
      if (_Control.FormControl is IDotNotationListBox)
      {
        ArrayList cells = new ArrayList();
        for (int i = 0; i < _Control.RowCount; i++)
        {
          DotNotationRowItem newCell = new DotNotationRowItem(_Control);
          cells.Add(newCell);
        }
        return new DotNotationCollection(cells);
      }
      return null;
    }

    public int CurrentRow
    {
      get
      {
        return _CurrentRow;
      }
      set
      {
        _CurrentRow = value;
      }
    }

    public int CurrentColumn
    {
      get
      {
        return _CurrentColumn;
      }
      set
      {
        _CurrentColumn = value;
      }
    }

    /// <summary>
    /// Convert.ToInt32 on a double rounds to the nearest integer and, at a tie, to the even one, so
    /// 2.5 becomes 2 and 3.5 becomes 4.
    /// </summary>
    public Object Cell(double rowNumber, double columnNumber)
    {
      return this.Cell(Convert.ToInt32(rowNumber), Convert.ToInt32(columnNumber));
    }

    /// <summary>
    /// This overload checks again for a null control after the lookup and returns null rather than
    /// failing.
    /// </summary>
    public Object Cell(int rowNumber, int columnNumber)
    {
      if (_Control == null) this.FindControl();
      if (_Control == null) return null;
      if (_Control.FormControl is IDotNotationListBox)
          return ((IDotNotationListBox)_Control.FormControl).Cell(rowNumber, columnNumber);
      return null;
    }
    
    /// <summary>
    /// Delegated to the radio button group form control; other controls return null.
    /// </summary>
    public object RadioButtons()
    {
      if (_Control == null) this.FindControl();
      if (_Control.FormControl is IDotNotationRadioButtonGroup)
      {
        return ((IDotNotationRadioButtonGroup)_Control.FormControl).RadioButtons();
      }
      return null;
    }

    public object GetGroupBox()
    {
      if (_Control == null) this.FindControl();
      if (_Control.FormControl is IDotNotationRadioButtonGroup)
      {
        return ((IDotNotationRadioButtonGroup)_Control.FormControl).GetGroupBox();
      }
      return null;
    }

    public void HideRadioButtonGroup(string hide)
    {
      if (_Control == null) this.FindControl();
    }
    
    /// <summary>
    /// Menu, Button, Field and Literal all search by name alone across the whole parent window and
    /// ignore control type, so any control with that name is returned.
    /// </summary>
    public Object Menu(String menuName)
    {
      return FindControl(menuName, null);
    }
    
    /// <summary>
    /// Menus, Buttons, Fields and Literals list only controls that are children of this control,
    /// filtered by type through FindControls.
    /// </summary>
    public Object Menus()
    {
      return new DotNotationCollection(FindControls("Menu"));
    }
    
    public Object Button(String buttonName)
    {
      return FindControl(buttonName, null);
    }
    
    public Object Buttons()
    {
      return new DotNotationCollection(FindControls("Button"));
    }
    
    /// <summary>
    /// The getter reads the value as text and reports "True" only when it is "true" without regard
    /// to case or surrounding space.
    /// </summary>
    public string Check
    {
      get
      {
        if (_Control == null) this.FindControl();
        return "TRUE" == _Control.Value.ToString().ToUpper().Trim() ? "True" : "False";
      }
      // Only "false" (trimmed, any case) stores "False"; every other input stores "True", so "no"
      // counts as checked.
      set
      {
        if (_Control == null) this.FindControl();
        if ("FALSE" == value.ToUpper().Trim())
          _Control.Value = "False";
        else
          _Control.Value = "True";
      }
    }

    public string BitmapDisplayMode
    {
      get
      {
        return "Scaled";
      }
      set
      {
      }
    }

    /// <summary>
    /// Reports the bitmap form control's name, with null shown as ""; other controls give "". The
    /// setter only resolves the control.
    /// </summary>
    public string BitmapName
    {
      get
      {
        if (_Control == null) this.FindControl();
        return _Control.FormControl is IDotNotationBitmap ? ((IDotNotationBitmap)_Control.FormControl).BitmapName == null ? "" : ((IDotNotationBitmap)_Control.FormControl).BitmapName : "";
      }
      set
      {
        if (_Control == null) this.FindControl();
      }
    }

    /// <summary>
    /// Delegates to a bitmap form control; for other controls the call only resolves the control.
    /// </summary>
    public void SetBitmapName(String bitmapName, String fileName, String drawingMode)
    {
      if (_Control == null) this.FindControl();
      if (_Control.FormControl is IDotNotationBitmap)
      {
        ((IDotNotationBitmap)_Control.FormControl).SetBitmapName(bitmapName, fileName, drawingMode);
      }
    }

    public Object Field(String fieldName)
    {
      return FindControl(fieldName, null);
    }

    /// <summary>
    /// Fields also include MultiLineEdit controls, through the extra branch in FindControls.
    /// </summary>
    public Object Fields()
    {
      return new DotNotationCollection(FindControls("SingleLineEdit"));
    }

    public Object Literal(String literalName)
    {
      return FindControl(literalName, null);
    }

    /// <summary>
    /// Literals include only controls whose type is exactly "StaticLiteral".
    /// </summary>
    public Object Literals()
    {
      return new DotNotationCollection(FindControls("StaticLiteral"));
    }

    public string DisplayAsDefaultButton
    {
      get
      {
        if (_Control == null) this.FindControl();
        return null;
      }
      set
      {
        if (_Control == null) this.FindControl();
      }
    }
    
    public string TextAlign
    {
      get
      {
        if (_Control == null) this.FindControl();
        return null;
      }
      set
      {
        if (_Control == null) this.FindControl();
      }
    }

    public string Border
    {
      get
      {
        if (_Control == null) this.FindControl();
        return null;
      }
      set
      {
        if (_Control == null) this.FindControl();
      }
    }
    
    public void Activate()
    {
      if (_Control == null) this.FindControl();
    }
    
    public void Deactivate()
    {
      if (_Control == null) this.FindControl();
    }

    public void Verb(String verb)
    {
      if (_Control == null) this.FindControl();
    }

    public Object GetObject()
    {
      if (_Control == null) this.FindControl();
      return null;
    }

    public String SaveObject()
    {
      if (_Control == null) this.FindControl();
      return null;
    }

    public String LoadObject()
    {
      if (_Control == null) this.FindControl();
      return null;
    }

    public String LoadObjectFromFile()
    {
      if (_Control == null) this.FindControl();
      return null;
    }
    
    public String SaveObjectAs()
    {
      if (_Control == null) this.FindControl();
      return null;
    }

    public void PasteSpecial()
    {
      if (_Control == null) this.FindControl();
    }
    public void Insert()
    {
      if (_Control == null) this.FindControl();
    }

    /// <summary>
    /// Returns the dot-notation object of the first control in the parent window that matches. With
    /// a name the match is by name and the type is ignored; with a null name it is by control type.
    /// No match gives null.
    /// </summary>
    private IDotNotationControl FindControl(String name, String type)
    {	
      if (_Control == null) this.FindControl();
      foreach(Control c in _Control.ParentWindow.Controls)
      {
        if (name == null)
        {
          if (c.ControlType.Equals(type))
            {
              return c.DotNotationControl;
            }
        }
        else
        {
          if (c.Name.Equals(name))
          {
            return c.DotNotationControl;
          }
        }
      }
      return null;
    }

    /// <summary>
    /// Keeps only controls whose CtrlData is among this control's children. Some requested types
    /// pull in related types: Buttons also take BitmapButton, Fields take MultiLineEdit and
    /// DropDownNoEntry takes PermValueList.
    /// </summary>
    private ArrayList FindControls(String type)
    {
      if (_Control == null) this.FindControl();
      ArrayList controls = new ArrayList();
      foreach(Control c in _Control.ParentWindow.Controls)
      {
        if(_Control.CtrlData.Children.Contains(c.CtrlData))
        {
          if (c.ControlType.Equals(type))
          {
            // Buttons are left out when their id equals the window's event window id or 60.
            if (c.ControlType.Equals("Button") && c.Id != _Control.ParentWindow.WindowData.EventWindowId && c.Id != 60)
          {
              controls.Add(c.DotNotationControl);
          }
            else if (!c.ControlType.Equals("Button"))
            {
              controls.Add(c.DotNotationControl);
            }
          }
          else if (type.Equals("SingleLineEdit"))
          {
            if (c.ControlType.Equals("MultiLineEdit"))
            {
              controls.Add(c.DotNotationControl);
            }
          }
          else if (type.Equals("Button"))
          {
            if (c.ControlType.Equals("BitmapButton"))
            {
              controls.Add(c.DotNotationControl);
            }
          }
          else if (type.Equals("DropDownNoEntry"))
          {
            if (c.ControlType.Equals("PermValueList"))
            {
              controls.Add(c.DotNotationControl);
            }
          }
        }
      }
      return controls;
    }
    
    /// <summary>
    /// Linear search of the parent window's controls by the saved id; it stops at the first match
    /// and leaves _Control null if none matches.
    /// </summary>
    private void FindControl()
    {
      foreach (Control c in _ParentWindow.Controls)
      {
        if (c.Id == _ControlId)
        {
          _Control = c;
          break;
        }
      }
    }

    /// <summary>
    /// Parses the GroupBoxId attribute to an int and returns the first control with that id. It
    /// returns null when the attribute is missing or no control matches.
    /// </summary>
    private Control FindGroupBox()
    {
      if (_Control.Attributes.GroupBoxId != null)
      {
        int id = Convert.ToInt32(_Control.Attributes.GroupBoxId);
        foreach (Control c in _ParentWindow.Controls)
        {
          if (id == c.Id)
          {
            return c;
          }
        }
      }
      return null;
    }
  }
}
