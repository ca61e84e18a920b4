/*
 * A Button that only fills out the form-control interface. Initialize and Update do nothing,
 * AddChild ignores children, the value methods return null, and GetControlType reports
 * "DialogCloser". No click handler or event wiring is set up here.
 */
namespace bravavia.gen.aspx.browser{

using System;
using System.Collections;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using HtmlTextWriter = System.Web.UI.HtmlTextWriter;
using bravavia.gen.wmrt;

public class ASPXDialogCloser : Button, IASPXFormControl {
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
	}
    public string GetControlType() { return "DialogCloser"; }
    
    public Object GetClientValue(string value) {  return null; }
    
    public Object GetValueForClient() { return null; }

    public void AddChild(bravavia.gen.wmrt.IFormControl childFormControl) {
    }
    public void Update(bravavia.gen.wmrt.IOutputAdapter oa) {}

    public string GetValueFromClient()
    {
        return null;
    }
    
    public string GetControlMovingScript(string offset) {
    	   // Because the moving script is empty, this control is not shifted when the others move.
    	   return "";
    }
    
}


}
