/*
 * Renders a text push button for a Ctrl model, with the model's caption as the button text.
 * Initialize copies the name, style class, tab order, access key and focus scripts, and it hooks
 * the server Click event, which passes "Click" to the BrowserControl field. OnPreRender sets the
 * enabled state and the client onclick script. Render writes the button and then the
 * disabled-state script. AddChild hands children on to the BrowserControl field.
 */
namespace bravavia.gen.aspx.browser{

using System;
using System.Collections;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using HtmlTextWriter = System.Web.UI.HtmlTextWriter;
using bravavia.gen.wmrt;

public class ASPXButton : Button, IASPXFormControl {
    public bravavia.gen.wmrt.IFormControl ParentControl {
        get { return bc.ParentControl; }
        set { bc.ParentControl = value; }
    }
    public bravavia.gen.wmrt.IControl Ctrl {
        get { return bc.Ctrl; }
        set { bc.Ctrl = value; }
    }
    public IList ChildControls {
        get { return bc.ChildControls; }
    }

    private BrowserControl bc = new BrowserControl();

    public virtual void Initialize() {
        // The text is the caption returned by GetValueForClient, cast to string.
        Text = (string)GetValueForClient();
        // With a parent control, the name is written only as the HTML id attribute; otherwise it
        // becomes the server ID.
        if (ParentControl != null)
            Attributes["id"] = Ctrl.Name;
        else
            ID = Ctrl.Name;
        CssClass = "bodyLayer";
        bc.GetDefaultColorsData();
        bc.Initialize();
        bc.Style["visibility"] = Ctrl.Visible ? "show" : "hidden";
        TabIndex = (short)Ctrl.TabIndex;
        if (Ctrl.Attributes.MnemonicKey != null)
            AccessKey = Ctrl.Attributes.MnemonicKey;
        Attributes["onfocus"] = bc.lastFocus;
        Attributes["onblur"] = bc.lastFocusNull;
        Click += new EventHandler(ClickHandler);
        bc.SetWindowDefaultButton();
    }
    public string GetControlType() {  return Ctrl.CtrlData.Type; }

    public Object GetClientValue(string value) {  return null;  }
    
    public Object GetValueForClient() { return Ctrl.CtrlData.Attributes.Caption; }

    public void AddChild(bravavia.gen.wmrt.IFormControl childFormControl) {
	    bc.AddChild(childFormControl);
    }
    public void Update(bravavia.gen.wmrt.IOutputAdapter oa) {
        bc.Update(oa);
    }
    public void ClickHandler(object obj, EventArgs ea) {
        bc.AnyEvent(Context, "Click");
    }

    public string GetValueFromClient()
    {
        return null;
    }
    
    public string GetControlMovingScript(string offset) {
        return "genGetElementById('" + ClientID + "').style.pixelTop += " + offset + ";\n";
    }
    
    protected override void OnPreRender (EventArgs e) {
		bc.SetCommandIsDisabled();
        // Unlike the image button, the post-back call is wrapped with noError and noErrorElse
        // around it. It posts this control's UniqueID, which a parent control gives it.
        Attributes["onclick"] =  bc.IsHelpCommand ? bc.HelpWindowAttribute() : bc.lastFocus + bc.noError + "javascript:return parent.__doPostBack('" + this.UniqueID + "','" +
	                                          "Click')" + bc.noErrorElse;
		// Enabled ends true only when the command is not disabled and Ctrl itself is enabled.
		Enabled = !Ctrl.CtrlData.Command.IsDisabled;
		if (Enabled)
			   Enabled = Ctrl.Enabled;
	   base.OnPreRender (e);
	}
    protected override void Render(HtmlTextWriter output) {
        base.Render(output);
        output.Write("\n");
        // The disabled-state script is requested after the button tag and its trailing newline
        // have been written.
        bc.GenDisabledbyScript();
    }

}


}
