/*
 * Presents a Ctrl model's rows as a drop-down list whose selected row travels in a hidden field
 * instead of in the list's own posted value. On the first request, Update fills the items from a
 * two-dimensional string array whose first column holds the text, and it stores the selected row
 * in view state. OnPreRender writes that row into the hidden field, and client script updates the
 * field whenever the selection changes. On post-back, LoadPostData reads the field back and
 * GetValueFromClient returns it. ListItem, ListItems and CurrentCount expose the same rows for
 * dot-notation access.
 */
namespace bravavia.gen.aspx.browser{
using System;
using System.Collections;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using bravavia.gen.wmrt;

public class ASPXDropDownNoEntry : DropDownList, INamingContainer, IPostBackDataHandler,
                                   IASPXFormControl, IPostBackEventHandler, IDotNotationComboBox {
    public Label Prompt {
        get { return bc.Prompt; }
        set { bc.Prompt = value; }
    }
    public BrowserControl BrowserControl {
        get { return bc; }
    }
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

    public string SelectedRow {
        get {
            object savedState = ViewState[SELECTEDROW_ID];
            // When nothing is in view state this reads as "", meaning no row is selected.
            return savedState == null ? "" : (string)savedState;
        }
        set {
            ViewState[SELECTEDROW_ID] = value;
        }
    }
    protected string SelectedRowID {
        // For a ClientID of "ctl1" the hidden field name is "__ctl1_SelectedRow".
        get { return "__" + this.ClientID + "_" + SELECTEDROW_ID; }
    }

    // private members go here
    private BrowserControl bc = new BrowserControl();
    private const string SELECTEDROW_ID = "SelectedRow";
    /// <summary>
    /// ie defaults to false; Render uses it to choose the element lookup written into the client
    /// script.
    /// </summary>
    public bool ie;
    private string _SelectedRow = "";

    private string getElementById(string id) {
        return ie ? "document.all." + id : "genGetElementById('" + id + "')";
    }
    protected override void OnInit(EventArgs e) {
	    base.OnInit(e);
	    if (this.Page != null) {
	        // Registering makes the page call LoadPostData on post-back even though the row
	        // arrives under the hidden field's name rather than the list's own key.
	        this.Page.RegisterRequiresPostBack(this);
	    }
	}
    protected override void OnPreRender(EventArgs e) {
        Enabled = Ctrl.Enabled;
        base.OnPreRender(e);
		if (this.Page != null) {
		    // The hidden field starts with the server's selected row, so a post-back without a
		    // selection change sends the same row back.
		    this.Page.ClientScript.RegisterHiddenField(SelectedRowID, SelectedRow);
		}
	}

    protected override void Render(HtmlTextWriter writer) {
		base.Render(writer);
		
		//render the code to call the method that disables this control
		bc.GenDisabledbyScript();
		
		string postBackRaisingMethodName = "";
		if (this.Page != null) {
			postBackRaisingMethodName = this.Page.ClientScript.GetPostBackEventReference(this, "") + ";";	
		}
		
		// selectionChanged subtracts one when the first option has an empty value, which is the
		// blank row Update adds when nothing is selected, so the field holds an index into the
		// values rows. With the blank row present, picking the third option (index 2) stores 1,
		// and picking the blank stores -1.
		string script = "\r\n<script language=javascript>\r\n" +
                   "function getTarget(arguments) { return typeof event != 'undefined'?event.srcElement:arguments.callee.caller.arguments[0].target; }\r\n" +
                   "function selectionChanged(target) {\r\n" +
                   "  var selectedRow=getTarget(arguments).selectedIndex;\r\n" +
                   "  if ((selectedRow != -1) && (target.options.length >= 1) && (target.options[0].value == ''))\r\n" +
                   "     selectedRow--;    \r\n" +
                   "  if ( typeof selectedRow != 'undefined'){target.getSelectedRow().value=selectedRow;} \r\n}\r\n" +
                   "</script>";
        // The helper functions are shared by every drop-down on the page, so they are registered
        // only once, under a fixed key.
        if (!Page.ClientScript.IsStartupScriptRegistered(Page.GetType(), "selectDropDownRowScript"))
        {
            Page.ClientScript.RegisterStartupScript(Page.GetType(), "selectDropDownRowScript", script);
        }

        // This per-control script runs right after the select element is written and attaches to
        // it the hidden field that selectionChanged writes through getSelectedRow.
        string extraHTML = "\r\n<script language=javascript>\r\n" +
                           "         var dropdown=" + getElementById(this.UniqueID) + ";\r\n" +
                           "         dropdown.viewElements=[" + getElementById(SelectedRowID) + "];\r\n" +
                           "         dropdown.getSelectedRow=function getSelectedRow(){return this.viewElements[0];};\r\n" +
                           "</script>";
        writer.Write(extraHTML);
	}
    bool IPostBackDataHandler.LoadPostData(string postDataKey, System.Collections.Specialized.NameValueCollection postCollection) {
		string newValue = postCollection[this.SelectedRowID];
		// A missing or empty field leaves SelectedRow unchanged, and returning false means no
		// data-changed event is raised.
		if (newValue != null && newValue != ""){
	        SelectedRow = newValue; 
	    }
		return false;
	}
	    
    public void RaisePostBackEvent(string eventArgument) {
        bc.AnyEvent(Context, eventArgument);
    }


    public virtual void Initialize() {
        if (Ctrl.Prompt != null) {
            Prompt = bc.AddPrompt();
            Prompt.AssociatedControlID = this.ClientID;
        }
        ID = Ctrl.Name;
        bc.GetDefaultColors();
        bc.Initialize();
        bc.SetDisabledByFlag();
    }
    public void GetOptionalQuote() {
    }

    public virtual string GetControlType()  {  return "DropDownNoEntry"; }
    
    public Object GetClientValue(string value) {  return value; }
    
    public Object GetValueForClient() {
        return Ctrl.Value;
    }
    public string GetValueFromClient()
    {
        return SelectedRow; // this cannot be an ASP.Net property because it is simulated
    }

    
    public string GetControlMovingScript(string offset) {
    	if (Ctrl.Prompt != null)
        	return "genGetElementById('" + ClientID + "').style.pixelTop += " + offset + ";\ngetAssociatedLabel('" + ClientID + "').style.pixelTop += " + offset + ";\n";
        else
        	return "genGetElementById('" + ClientID + "').style.pixelTop += " + offset + ";\n";
    }
    public void GetEvents() {
		bc.GetEventsData();
		// With a change event or controls to disable, selectionChanged runs before the onchange
		// script already gathered; otherwise onchange is replaced by selectionChanged alone.
		if (bc.HasChangedEvent || (Ctrl.CtrlData.DisabledControls != null &&  Ctrl.CtrlData.DisabledControls.Count > 0))
			this.Attributes["onchange"] = "selectionChanged(this);" + this.Attributes["onchange"];
		else
			this.Attributes["onchange"] = "selectionChanged(this);";
    }

    public void GetDomain() {
    }

    public void GetDefaultColors() {
        bc.GetDefaultColorsData();
        bc.GetPromptDefaultColorsData();
    }
    public void AddChild(bravavia.gen.wmrt.IFormControl childFormControl) {
	    bc.AddChild(childFormControl);
    }
    public void Update(bravavia.gen.wmrt.IOutputAdapter oa) {
        if (Prompt != null && Ctrl.Prompt != null && Ctrl.Prompt.Presentation != null)
            Prompt.Style["visibility"] = Ctrl.Prompt.Presentation.Visible ? "show" : "hidden";
        // Items, the selected row and the change scripts are built here only when the page is not
        // a post-back.
        if (this.Page != null && !this.Page.IsPostBack) {
            _SelectedRow = ((bravavia.gen.wmrt.Control) Ctrl).SelectedRows;
            int selectedRows = -1;
            // SelectedRows is read as a bracketed number: "[3]" gives row 3 and SelectedRow "3",
            // while "[]" leaves row -1 and SelectedRow empty. More than one number in the brackets
            // makes Convert.ToInt32 throw.
            if (!("[]").Equals(_SelectedRow)){
                selectedRows = Convert.ToInt32(_SelectedRow.Substring(1, _SelectedRow.Length-2));
                SelectedRow = Convert.ToString(selectedRows);
          } else SelectedRow="";
            string [,] values = GetValueForClient() as string [,];
            Items.Clear();
            ListItem empty = null;
                // The blank entry is added only when no row is selected, which matches the
                // decrement in selectionChanged.
                if (selectedRows == -1){
                    empty = new ListItem("", "");
                    Items.Add(empty);
                }
            // GetLength(0) gives the row count whatever the number of columns.
            for (int i = 0; i < values.GetLength(0); i++) {
                string value = values[i,0];
                empty = new ListItem(values[i,0]);
                // Row i is selected when it equals the parsed row; each item uses the first column
                // as both text and value.
                if (selectedRows == i) 
                    empty.Selected = true;
                Items.Add(empty);
            }
            GetEvents();
        }
        bc.Update(oa);
    }
    
    public Object ListItem(int itemNumber) {
        string [,] values = GetValueForClient() as string[,];
        if (values != null) {
            // Dot notation numbers items from 1, as IsSelectedItem does.
            ListItem item = new ListItem(values[itemNumber - 1,0]);
        	item.Selected = IsSelectedItem(itemNumber);
        	return item;
        } else 
            return null;
    }
    
    public Object ListItems() {
        // Clearing Items here drops the blank entry that Update may have added, so the list
        // matches the values rows one for one.
        Items.Clear();
        string [,] values = GetValueForClient() as string[,];
        if (values != null) {
            for (int i = 0; i < values.GetLength(0); i++) {
                ListItem item = new ListItem(values[i,0]);
            	item.Selected = IsSelectedItem(i+1);
                Items.Add(item);
            }
        }
        return new DotNotationCollection(Items);
    }
    
    public int CurrentCount
    {
        get { 
            string [,] values = GetValueForClient() as string[,];
            if (values != null)
                return values.GetLength(0); 
            else                     
                return 0;                    
        }
        // The setter ignores its value; the count always follows the values array and is 0 when
        // that is not a string array.
        set {} 
    }

    private bool IsSelectedItem(int itemNumber) {
        string selectedRows = SelectedRow;
        // Accepts a bracketed list such as "[0,2]" or the plain row number stored by Update.
        if (selectedRows != null && selectedRows.StartsWith("[") && selectedRows.Length >= 2) {
            selectedRows = selectedRows.Remove(0, 1);
            selectedRows = selectedRows.Remove(selectedRows.Length - 1, 1);
        }
        if (selectedRows != null && selectedRows.Length > 0) {
            string[] rows = selectedRows.Split(new char[] { ',' });
            for (int i = 0; i < rows.Length; i++) {
                // With SelectedRow "2", item number 3 matches because 3 - 1 = 2, while "-1"
                // matches no item numbered from 1.
                if (Convert.ToInt32(rows[i], 10) == itemNumber - 1) { // start from 0
                    return true;
                }
            }
        }
        return false;
    }

}


}
