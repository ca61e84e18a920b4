/*
 * Renders a clickable image as a post-back button that can switch among up to four bitmaps.
 * Initialize copies the name, tab order, access key, caption and focus scripts from Ctrl and hooks
 * the server Click event. OnInit adds the other image paths and the mouse and focus scripts
 * according to the bitmap's segment count. OnPreRender then settles the enabled state, the onclick
 * script and which image to show. A server click reaches the BrowserControl field as a "Click"
 * event with the current request context.
 */
namespace bravavia.gen.aspx.browser{

using System;
using System.Collections;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using HtmlTextWriter = System.Web.UI.HtmlTextWriter;
using bravavia.gen.wmrt;

public class ASPXBitmapButton : ImageButton, IASPXFormControl {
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
        // With a parent control, the model name goes only into the HTML id attribute and the
        // server ID is left as it is; without one, the name becomes the server ID.
        if (ParentControl != null)
            Attributes["id"] = Ctrl.Name;
        else
            ID = Ctrl.Name;
        bc.Initialize();
        bc.Style["visibility"] = Ctrl.Visible ? "show" : "hidden";
       // The cast to short is unchecked by default, so a tab index outside the short range wraps.
       TabIndex = (short)Ctrl.TabIndex;
       if (Ctrl.Attributes.MnemonicKey != null)
           AccessKey = Ctrl.Attributes.MnemonicKey;
       ImageAlign = System.Web.UI.WebControls.ImageAlign.Middle;
        AlternateText = Ctrl.CtrlData.Attributes.Caption;
        // OnInit appends to onfocus and onblur with +=, so when Initialize has already run, the
        // image-switching scripts follow these values.
        Attributes["onfocus"] = bc.lastFocus;
        Attributes["onblur"] = bc.lastFocusNull;
        Click += new ImageClickEventHandler(ClickHandler);
        bc.SetWindowDefaultButton();
    }
    public string GetControlType() {  return Ctrl.CtrlData.Type; }
    
    public Object GetClientValue(string value) {  return null;  }
    
    public Object GetValueForClient() { return Ctrl.CtrlData.Attributes.Caption; }

    public void AddChild(bravavia.gen.wmrt.IFormControl childFormControl) {
    }
    public void Update(bravavia.gen.wmrt.IOutputAdapter oa) {
        bc.Update(oa);
    }
    public void ClickHandler(object obj, ImageClickEventArgs ea) {
        bc.AnyEvent(Context, "Click");
    }

    public string GetValueFromClient()
    {
        return null;
    }
    
    public string GetControlMovingScript(string offset) {
        return "genGetElementById('" + ClientID + "').style.pixelTop += " + offset + ";\n";
    }
    
    protected override void OnInit(EventArgs e) {
	    base.OnInit(e);
	    // Each threshold includes the ones below it: with three segments the button gets enabled,
	    // disabled and pushed images plus the mouse-down and mouse-up swaps, but no focused image.
	    if (!(Ctrl.CtrlData.Bitmap.NumberSegments < 2)) {
	        this.Attributes["enabledSrc"] =   Page.Request.ApplicationPath + "/images/" + Ctrl.CtrlData.Bitmap.BitmapName;
	        this.Attributes["disabledSrc"] =  Page.Request.ApplicationPath + "/images/" + Ctrl.CtrlData.Bitmap.DisabledBitmapName;
	    }
        
	    if (!(Ctrl.CtrlData.Bitmap.NumberSegments < 3)) {
	      this.Attributes["pushedSrc"] = Page.Request.ApplicationPath + "/images/" + Ctrl.CtrlData.Bitmap.PushedBitmapName;
	      this.Attributes["onmousedown"] = "if(this.disabled == false) this.src = this.pushedSrc;";
	      this.Attributes["onmouseup"] = "if(this.disabled == false) this.src = this.enabledSrc;";
	    }
	    if (!(Ctrl.CtrlData.Bitmap.NumberSegments < 4)) {
	      this.Attributes["focusedSrc"] =   Page.Request.ApplicationPath + "/images/" + Ctrl.CtrlData.Bitmap.FocusedBitmapName;
	      this.Attributes["onfocus"] += "if(this.disabled == false) this.src = this.focusedSrc;";
	      this.Attributes["onblur"] += "if(this.disabled == false) this.src = this.enabledSrc;";
	      // This replaces the mouse-up script set for three segments.
	      this.Attributes["onmouseup"] = "if(this.disabled == false) {if(this.focus)this.src = this.focusedSrc; else this.src = this.enabledSrc;}";
	    }
	}
    protected override void OnPreRender (EventArgs e) {
       bc.SetCommandIsDisabled();
        // Help commands open the help window; otherwise the click records focus and posts back
        // through the parent frame with the argument "Click" for this control's UniqueID, which a
        // parent control gives it.
        Attributes["onclick"] =  bc.IsHelpCommand ? bc.HelpWindowAttribute() : bc.lastFocus + bc.noError + "javascript:return parent.__doPostBack('" + this.UniqueID + "','Click');";
       // The button is enabled only when the command is not disabled and Ctrl is enabled;
       // SetCommandIsDisabled is called before IsDisabled is read.
       Enabled = !Ctrl.CtrlData.Command.IsDisabled;
       if (Enabled)
		   Enabled = Ctrl.Enabled;
	   // A disabled button shows the disabled bitmap only when there are two or more segments;
	   // with one segment it keeps the normal bitmap.
	   if (Ctrl.CtrlData.Bitmap.NumberSegments > 1 && ! Enabled)
		   this.ImageUrl = Page.Request.ApplicationPath + "/images/" + Ctrl.CtrlData.Bitmap.DisabledBitmapName;
	    else
	       this.ImageUrl = Page.Request.ApplicationPath + "/images/" + Ctrl.CtrlData.Bitmap.BitmapName;
	   base.OnPreRender (e);
	}
    protected override void Render(HtmlTextWriter output) {
        base.Render(output);
        output.Write("\n");
        bc.GenDisabledbyScript();
    }

}


}
