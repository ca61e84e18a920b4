using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using bravavia.gen.wmrt;
using bravavia.gen.fmrt;

namespace bravavia.gen.aspx.browser {
	/// <summary>
	/// Link button whose state lives in a shared BrowserControl; every interface member delegates
	/// to it or reads Ctrl, so Ctrl must be set before Initialize or any getter runs.
	/// </summary>
	public class ASPXLinkButton: LinkButton, IASPXFormControl {

		BrowserControl bc = new BrowserControl();

		public IFormControl ParentControl {
			get {
				return bc.ParentControl;
			}
			set {
				bc.ParentControl = value;
			}
		}

		public IControl Ctrl {
			get {
				return bc.Ctrl;
			}
			set {
				bc.Ctrl = value;
			}
		}

		public System.Collections.IList ChildControls {
			get {
				return bc.ChildControls;
			}
		}

		public virtual void Initialize() {
			Text = (string) GetValueForClient();

			// A control with a parent gets only its HTML id attribute set, leaving the server ID
			// unset; the postback target is built from this.UniqueID when it renders.
			if (ParentControl != null)
				Attributes["id"] = Ctrl.Name;
			else
				ID = Ctrl.Name;

			CssClass = "bodyLayer";
			// Set Client Control Defaults for Form/Control
			bc.GetDefaultColorsData();
			bc.Initialize();
			bc.Style["visibility"] = Ctrl.Visible? "show":"hidden";
			TabIndex = (short) Ctrl.TabIndex;
			if (Ctrl.Attributes.MnemonicKey != null)
				AccessKey = Ctrl.Attributes.MnemonicKey;
			Attributes["onfocus"] = bc.lastFocus;
			Attributes["onblur"] = bc.lastFocusNull;

			// The handler is attached on every Initialize, so calling Initialize twice on one
			// instance would raise the event handling twice.
			Click += new EventHandler(ClickHandler);
			bc.SetWindowDefaultButton(); 
		}

		public string GetControlType() {
			return Ctrl.CtrlData.Type;
		}

		public object GetClientValue(string value) {
			return null;
		}

		public object GetValueForClient() {
			return Ctrl.CtrlData.Attributes.Caption;
		}
		
		public void AddChild(IFormControl childFormControl) {
			bc.AddChild(childFormControl);
		}

		public void Update(IOutputAdapter oa) {
			bc.Update(oa);
		}

		public void ClickHandler(object obj, EventArgs ea) {
			bc.AnyEvent(Context, "Click");
		}

		public string GetValueFromClient() {
			return null;
		}

		public string GetControlMovingScript(string offset) {
			return "genGetElementById('" + this.ClientID + "').style.pixelTop += " + offset + ";\n";
		}

		protected override void OnPreRender(EventArgs e) {
			// The command's disabled state is refreshed before Enabled is derived from it, so
			// rendering reflects the current command.
			bc.SetCommandIsDisabled();
			// Help commands open the help window instead of posting back; otherwise the click
			// posts back as a Click event for this control's UniqueID, which a tool bar gives it.
			Attributes["onclick"] = bc.IsHelpCommand? bc.HelpWindowAttribute() : bc.lastFocus + bc.noError + "javascript:return parent.__doPostBack('" + this.UniqueID + "','Click')" + bc.noErrorElse;
			Enabled = !Ctrl.CtrlData.Command.IsDisabled;
			// Control can be disabled by RUOW while command is enabled 
			if (Enabled)
				Enabled = Ctrl.Enabled;
			base.OnPreRender(e);
		}

		protected override void Render(HtmlTextWriter output) {
			base.Render(output);
			output.Write("\n");
			// The disabling script is generated after the button markup has been written.
			bc.GenDisabledbyScript();
		}
	}
}
