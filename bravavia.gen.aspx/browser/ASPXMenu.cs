using System;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using bravavia.gen.wmrt;
using bravavia.gen.fmrt;

namespace bravavia.gen.aspx.browser {
    /// <summary>
    /// Menu that renders no markup of its own; its items are emitted as nested JavaScript arrays by
    /// BuildMenuData and its disabling calls by CallDisabledBy.
    /// </summary>
    public class ASPXMenu: WebControl, IASPXFormControl {

		BrowserControl bc = new BrowserControl();
		MenuStringBuilder msb = new MenuStringBuilder();
		private string _Text;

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

		public string Text {
			get {
				return _Text;
			}
			set {
				_Text = value;
			}
		}

		public virtual void Initialize() { 
			ID = Convert.ToString(Ctrl.Id);
			
			// Replace Special C characters for menu initialization
			_Text = msb.SpecialCharSubstitution(Ctrl.Caption);

			// MnemonicKey may be null here, unlike in the link button, which checks for it.
			AccessKey = Ctrl.Attributes.MnemonicKey;
		}

		public string GetControlType() {
			return Ctrl.ControlType;
		}

		public object GetClientValue(string value) {
			return null;
		}
		
		public object GetValueForClient() {
			return null;
		}
		
		public void AddChild(IFormControl childFormControl) {
			bc.AddChild(childFormControl);
		}

		public void Update(IOutputAdapter oa) {
			bc.Update(oa);
		}

		public string GetValueFromClient() {
			return null;
		}

		public string GetControlMovingScript(string offset) {
			return "";
		}

		protected override void Render(HtmlTextWriter output) {
			// Ensures that the enablement state of the menu items is checked 
			// when Menu commands are used as PF keys. 
			Enabled = Ctrl.Enabled;
			bc.GenDisabledbyScript();
		}

		// recursive method to build menu structure
		public string BuildMenuData(bool isLastItem) {
			bool hasParentMenu = false;

			// It is possible to have a menu within another menu and for the child menu
			// NOT to be a group.  Therefore, we can't just use the isGroup property to
			// determine whether a sub menu is a group or not.  It may be connected to
			// a parent menu.
			if (ParentControl as ASPXMenu != null)
				hasParentMenu = true; // this is a sub menu

			// A menu is treated as a sub menu by its parent's type, not its group flag, because a
			// nested menu need not be a group.
			return BuildMenuData1(isLastItem, hasParentMenu);
		}

		private string BuildMenuData1(bool lastItem, bool hasParentMenu) {
			// The shared builder is replaced for each call; the result is taken before returning,
			// so recursion into child menus, which use their own builders, does not clobber it.
			msb.Buffer = new StringBuilder();
			msb.Buffer.Append("new Array(");
			msb.FirstComma = true;

			// the item string (0th position)
			msb.AppendDQuotedValue(Text);
			// expanded state (1st position)
			msb.AppendDQuotedValue(""); // the ""give it a value in JavaScript
			// Menu enabled state
			msb.AppendDQuotedValue(bc.GetBoolValue(Ctrl.Enabled));
			// group state
			msb.AppendValue("1");
			// mnemonic key
			msb.AppendDQuotedValue(AccessKey);
			// the start of the child items
			msb.AppendValue(" new Array( \n");
			// Resetting FirstComma makes the first child item start without a leading comma.
			msb.FirstComma = true;

			// the child items string
			msb.AppendValue(GetChildItems());
			// close out the definition of this item
			if (lastItem) {
				// A last sub menu also closes its parent's child array, so the final item of a
				// nested level emits "))"; non-last items end with "),".
				if (hasParentMenu)
					msb.Buffer.Append("))");
				else
					msb.Buffer.Append(")");				 
			} else 
				msb.Buffer.Append("),");

			return msb.Buffer.ToString();
		}

		private string GetChildItems() {
			StringBuilder tmpStringBuf = new StringBuilder();
			// lastItem is decided by position among all children, so a trailing child that is
			// neither ASPXMenu nor ASPXMenuItem leaves the last written item without its closing
			// bracket.
			int childCounter = ChildControls.Count;
			int iterationCounter = 1;
			bool lastItem = false;
             
			foreach (IFormControl objChildItem in ChildControls) {
				// if we've added the last item, mark it as the last one
				if (iterationCounter == childCounter) 
					lastItem = true;
 
				// if the child is a menu, call this method recursively to get the sub menu
				// if the child is a menu item, call the appropriate method to get it's data
				ASPXMenu tOfObjChildItem = objChildItem as ASPXMenu;
				if (tOfObjChildItem != null) {
					tmpStringBuf.Append(tOfObjChildItem.BuildMenuData(lastItem));

				// else it's a menu item so call the appropriate method
				} else {	
					ASPXMenuItem tOfObjChildItem1 = objChildItem as ASPXMenuItem;
					if (tOfObjChildItem1 != null){
						tmpStringBuf.Append(tOfObjChildItem1.BuildMenuItemData(lastItem));
					}
				}
				iterationCounter++;
			}
			return tmpStringBuf.ToString();
		}
		public string CallDisabledBy() {
			msb.DisabledbyBuffer = new StringBuilder();
			// The disabledBy call is written only when the menu has disabling states; children are
			// always visited, so an empty list still yields their calls.
			if (Ctrl.CtrlData.DisablingStateList != null && Ctrl.CtrlData.DisablingStateList.Count > 0) {
				String domDivId = Ctrl.CtrlData.Attributes.DomDivId;				
				msb.DisabledbyBuffer.Append("\n disabledBy('");
				msb.DisabledbyBuffer.Append(domDivId);
				msb.DisabledbyBuffer.Append("','menuitem',");
				msb.DisabledbyBuffer.Append("disabledby_");
				msb.DisabledbyBuffer.Append(domDivId);
				msb.DisabledbyBuffer.Append(");");							
			}
			msb.DisabledbyBuffer.Append(ChildItemCallDisabledBy());
			return msb.DisabledbyBuffer.ToString();
		}	
		private string ChildItemCallDisabledBy() {		
			StringBuilder tmpStringBuf = new StringBuilder();
			// Depth-first walk: each sub menu emits its own call before its children, and children
			// of other types are skipped.
			foreach(IFormControl objChildItem in ChildControls) {
				ASPXMenu tOfObjChildItem = objChildItem as ASPXMenu;
				if (tOfObjChildItem != null) {
					tmpStringBuf.Append(tOfObjChildItem.CallDisabledBy());
				} else {
					ASPXMenuItem tOfObjChildItem1 =  objChildItem as ASPXMenuItem;
					if (tOfObjChildItem1 != null){
						tmpStringBuf.Append(tOfObjChildItem1.CallDisabledBy());
					}
				}
			}
			return tmpStringBuf.ToString();
		}
	}
}
