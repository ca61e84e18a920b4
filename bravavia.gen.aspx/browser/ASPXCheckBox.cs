/*
 * Maps a two-state Ctrl model onto a check box. Update sets Checked from whether the control's
 * value matches the on value, and it copies the enabled state. GetValueFromClient turns Checked
 * back into the model's on or off value. Post-back events go, with the request context, to the
 * BrowserControl field. Render writes the box and then the focus and disabled-state scripts.
 */
namespace bravavia.gen.aspx.browser{

using System;
using System.Collections;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using HtmlTextWriter = System.Web.UI.HtmlTextWriter;
using bravavia.gen.wmrt;

public class ASPXCheckBox : CheckBox, IASPXFormControl, IPostBackEventHandler {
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
        ID = Ctrl.Name;
        bc.GetDefaultColorsData();
        bc.Initialize();
        bc.Style["visibility"] = Ctrl.Visible ? "show" : "hidden";
        TabIndex = (short)Ctrl.TabIndex;
        if (Ctrl.Attributes.MnemonicKey != null)
            AccessKey = Ctrl.Attributes.MnemonicKey;
    // AddAccessKeyToText is called after AccessKey has been assigned from the mnemonic key.
    Text = bc.AddAccessKeyToText();
        bc.SetDisabledByFlag();
    }
    public string GetControlType() {  return Ctrl.ControlType;  }
    
    public Object GetClientValue(string value) {  return value;  }
    
    public Object GetValueForClient() { return null; }

    public string GetValueFromClient() {
        // A checked box reports OnValue and an unchecked one OffValue, so the result is one of the
        // model's two values.
        if (Checked)
            return Ctrl.Attributes.OnValue;
        else
            return Ctrl.Attributes.OffValue;
        }
    
    public string GetControlMovingScript(string offset) {
        // The script shifts the input's parent node rather than the input itself.
        return "genGetElementById('" + ClientID + "').parentNode.style.pixelTop += " + offset + ";\n";
    }
 
    public void AddChild(bravavia.gen.wmrt.IFormControl childFormControl) {
    }
    public void Update(bravavia.gen.wmrt.IOutputAdapter oa) {
        if (bc.ControlValueEqualsPV(Ctrl.Attributes.OnValue))
            Checked = true;
        else
            Checked = false;
        Enabled = Ctrl.Enabled;
        bc.Update(oa);
    }

    public void RaisePostBackEvent(string eventArgument) {
        bc.AnyEvent(Context, eventArgument);
    }
 
    protected override void Render(HtmlTextWriter output) {
        bc.GetEventsData();
        base.Render(output);
        output.Write("\n");
        bc.GenFocusEventHandlerScript();
        bc.GenDisabledbyScript();
    }

}


}
