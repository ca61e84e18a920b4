/*
 * Wraps a static image as a server control whose settings come from the Ctrl model. Initialize
 * names it and sets its alternate text and alignment. OnInit points ImageUrl at the bitmap in the
 * application's images folder, and Render writes the image tag. Post-back events arriving through
 * RaisePostBackEvent are passed, with the request context, to the BrowserControl field, which also
 * backs ParentControl, Ctrl and ChildControls. Ctrl must be assigned before OnInit and Initialize
 * run, because both read it.
 */
namespace bravavia.gen.aspx.browser{

using System;
using System.Collections;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using HtmlTextWriter = System.Web.UI.HtmlTextWriter;
using bravavia.gen.wmrt;

public class ASPXBitmap : Image, IASPXFormControl, IPostBackEventHandler, IDotNotationBitmap {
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
        ImageAlign = System.Web.UI.WebControls.ImageAlign.Middle;
        string bitmapName = Ctrl.CtrlData.Bitmap.BitmapName;
        // The alternate text is the bitmap name up to its first dot, so "logo.gif" gives "logo"; a
        // name without a dot is used whole.
        string[] s = bitmapName.Split(new char[] { '.' });
        AlternateText = s[0];
        bc.SetEventType();
        // The parent window is told to delay image clicks only when both a click and a
        // double-click event are present.
        if (bc.HasClickEvent && bc.HasDoubleClickEvent)
            Ctrl.ParentWindow.DelayImgClick = true;
    }
    public string GetControlType() { return Ctrl.ControlType; }

    public Object GetClientValue(string value) { return value; }

    public Object GetValueForClient() { return null; }

    public string GetValueFromClient() { return ""; }

    public string GetControlMovingScript(string offset) {
        // offset is inserted as raw script text, so "20" yields "...style.pixelTop += 20;".
        return "genGetElementById('" + ClientID + "').style.pixelTop += " + offset + ";\n";
    }

    public void AddChild(bravavia.gen.wmrt.IFormControl childFormControl) {
    }

    public void Update(bravavia.gen.wmrt.IOutputAdapter oa) {
        bc.Update(oa);
    }

    public void RaisePostBackEvent(string eventArgument) {
        bc.AnyEvent(Context, eventArgument);
    }

    protected override void OnInit(EventArgs e) {
        base.OnInit(e);
        this.ImageUrl = Page.Request.ApplicationPath + "/images/" + Ctrl.CtrlData.Bitmap.BitmapName;
    }
    protected override void Render(HtmlTextWriter output) {
        bc.GetEventsData();
        base.Render(output);
        output.Write("\n");
    }

    public void SetBitmapName(string bitmapName, string fileName, string drawingMode) {
        Ctrl.CtrlData.Bitmap.BitmapName = bitmapName;
    }

    public string BitmapName {
        get { return Ctrl.CtrlData.Bitmap.BitmapName; }
    }

}


}
