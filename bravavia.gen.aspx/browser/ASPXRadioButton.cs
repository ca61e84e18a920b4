/*
 * Shows one radio button of a group and keeps its state in a private BrowserControl. Initialize
 * sets GroupName to the parent's control name, so the browser treats the siblings as one group,
 * and ParentControl must be set before it runs. Before rendering, the button copies the event
 * flags of its parent ASPXRadioButtonGroup, so it emits scripts for events the group handles.
 * Postbacks go to the parent's event handling through ParentEvent.
 */
namespace bravavia.gen.aspx.browser
{
	using System;

	using bravavia.gen.wmrt;
	using System.Web.UI;
	using System.Web.UI.WebControls;

	[ParseChildren()]
	public class ASPXRadioButton : RadioButton, IPostBackEventHandler, IASPXFormControl
	{
		private BrowserControl bc = new BrowserControl();
		private bool _IsDefault;
		public IFormControl ParentControl
		{
			get
			{
				return bc.ParentControl;
			}
			set
			{
				bc.ParentControl = value;
			}
		}
		public IControl Ctrl
		{
			get
			{
				return bc.Ctrl;
			}
			set
			{
				bc.Ctrl = value;
			}
		}
		public System.Collections.IList ChildControls
		{
			get
			{
				return bc.ChildControls;
			}
		}
		public ASPXRadioButton(): base()
		{
		}
		public virtual void Initialize()
		{
			this.ID = Ctrl.Name;
			// ParentControl must already be set; if it is null, reading its Ctrl throws.
			GroupName = ParentControl.Ctrl.Name;
			bc.GetDefaultColorsData();
			bc.Initialize();
			this.TabIndex = (short) Ctrl.TabIndex;
			if (Ctrl.Attributes.MnemonicKey != null) this.AccessKey = Ctrl.Attributes.MnemonicKey;
			// Spaces become &nbsp; so the label text stays on one line in HTML.
			this.Text = bc.AddAccessKeyToText().Replace(" ", "&nbsp;");
			// The value attribute holds the same value that GetValueFromClient returns when the
			// button is checked.
			this.Attributes["value"] = Ctrl.Attributes.Value;
			// The group's Update reads IsDefault to decide which button to check when the group
			// has no value.
			if (Ctrl.CtrlData.Attributes.IsDefault) IsDefault = true;
			bc.SetDisabledByFlag();
		}
		public string GetControlType()
		{
			return Ctrl.ControlType;
		}
		public object GetClientValue(string value)
		{
			return value;
		}
		public object GetValueForClient()
		{
			return null;
		}
		public string GetValueFromClient()
		{
			// Returns an empty string when the button is unchecked; the group only asks buttons
			// that are checked.
			if (Checked)
				return Ctrl.Attributes.Value;
			else
				return "";
		}
		public string GetControlMovingScript(string offset)
		{
			return "genGetElementById('"+this.ClientID+"').parentNode.style.pixelTop += "+offset+";\n";
		}
		public void AddChild(IFormControl childFormControl)
		{
			// Empty
		}
		public void Update(IOutputAdapter oa)
		{
			bc.SetColors(Ctrl);
			Enabled = Ctrl.Enabled;
			bc.Update(oa);
		}
		public bool IsDefault 
		{
			get 
			{
				return _IsDefault;
			}
			set 
			{
				_IsDefault = value;
			}
		}
		public string GetControlDisabling()
		{
			return bc.GetControlDisabling();
		}
		protected override void Render(HtmlTextWriter output)
		{
			// The flags are copied first, so the calls that follow see the group's settings.
			SetEventFlags();
			bc.GetEventsData();
			base.Render(output);
			output.Write( "\n" );
			bc.GenFocusEventHandlerScript();
			bc.GenDisabledbyScript();
		}
		public void RaisePostBackEvent(string eventArgument)
		{
			// The event is handled by the parent's event path, not by this button's own.
			bc.ParentEvent(this.Context, eventArgument);
		}

		protected void SetEventFlags()
		{
			// If the parent is not a radio button group, the flags stay as they are.
			ASPXRadioButtonGroup aspxRadioButtonGroup = ParentControl as ASPXRadioButtonGroup;
			if (aspxRadioButtonGroup != null)
			{
				BrowserControl aspxRadioButtonGroupBrowserControl = aspxRadioButtonGroup.TheBrowserControl;
				bc.HasChangedEvent = aspxRadioButtonGroupBrowserControl.HasChangedEvent;
				bc.HasGainFocusEvent = aspxRadioButtonGroupBrowserControl.HasGainFocusEvent;
				bc.HasLoseFocusEvent = aspxRadioButtonGroupBrowserControl.HasLoseFocusEvent;
				bc.HasLeftMouseBtnDownEvent = aspxRadioButtonGroupBrowserControl.HasLeftMouseBtnDownEvent;
				bc.HasLeftMouseBtnUpEvent = aspxRadioButtonGroupBrowserControl.HasLeftMouseBtnUpEvent;
				bc.HasMouseEnterEvent = aspxRadioButtonGroupBrowserControl.HasMouseEnterEvent;
				bc.HasMouseExitEvent = aspxRadioButtonGroupBrowserControl.HasMouseExitEvent;
			}
		}
		CssStyleCollection IFormControl.Style
		{
			get
			{
				return this.Style;
			}
		}
	}

}
