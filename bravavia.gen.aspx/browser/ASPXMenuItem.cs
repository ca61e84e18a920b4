using System;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;

using bravavia.gen.wmrt;
using bravavia.gen.localizationrt;
namespace bravavia.gen.aspx.browser
{	
	/// <summary>
	/// Not rendered as HTML itself; it produces a JavaScript array literal per item for a
	/// client-side menu script.
	/// </summary>
	public class ASPXMenuItem : WebControl, IASPXFormControl
	{		
		BrowserControl bc = new BrowserControl();		
		MenuStringBuilder msb = new MenuStringBuilder();

		#region Properties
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

		private string _Text;
		public string Text
		{
			get
			{
				return _Text;
			}
            set
            {
                _Text = value;
            }
		}
		#endregion Properties		

		#region Constructor
		public ASPXMenuItem()
		{			
		}
		#endregion Constructor

		#region IASPXFormControl Implementation

		public virtual void Initialize() 
		{ 
			// The control ID is the numeric Ctrl.Id, and BuildMenuItemData1 puts it into the
			// menuEvent call, so changing it changes which item the server sees as clicked.
			this.ID = Convert.ToString(Ctrl.Id);
			//substitute special chars in the caption
			_Text = msb.SpecialCharSubstitution(Ctrl.Caption);
			AccessKey = Ctrl.Attributes.MnemonicKey;
				
			//See if this is a sys gen'd Help or Close
			if (Ctrl.Attributes.SysGenned)
			{
				// Compared after '<' and '>' have been replaced, which leaves these plain words
				// unchanged.
				if (_Text == "Help")
				{
					//for sys-gen'd Help mnemonic and text are hardcoded in english
					//we will substitute them with localized values here. You cannot set 
					//the hardcoded english values through properties used for Default Act Window...
					_Text = MessageBundle.GetMessage("aspx", "RcmsHelp", new object[0], Ctrl.ParentWindow.WindowData.Culture);
					AccessKey = MessageBundle.GetMessage("aspx", "RcmsHelpAccessKey", new object[0], Ctrl.ParentWindow.WindowData.Culture);
				}
				else if (_Text == "Close")
				{
					_Text = MessageBundle.GetMessage("aspx", "RcmsClose", new object[0], Ctrl.ParentWindow.WindowData.Culture);
					AccessKey = MessageBundle.GetMessage("aspx", "RcmsCloseAccessKey", new object[0], Ctrl.ParentWindow.WindowData.Culture);
				}
 			}
		}

		public String GetControlType() 
		{
			return Ctrl.ControlType;
		}
		
		public Object GetClientValue(String value)
		{
			return null;
		}

		/// <summary>
		/// return the value for client based on native object type (unconvert the value here)
		/// </summary>
		/// <returns></returns>
		public object GetValueForClient()
		{
			return null;
		}

		public void AddChild(IFormControl childFormControl)
		{

		}

		public void Update(IOutputAdapter oa)
		{
			bc.Update(oa);
		}

		public String GetValueFromClient()
		{
			return null;
		}

		public String GetControlMovingScript(String offset)
		{
			return "";
		}

		protected override void Render(HtmlTextWriter output) 
		{						
			// A disabled command wins; Ctrl.Enabled is checked only when the command is enabled.
			Enabled = (!(Ctrl.CtrlData.Command.IsDisabled)); //this is the disabled property for the real control
			if (Enabled)
				Enabled = Ctrl.Enabled; //this is the setdisplaypresentation on IEFMenuItem			
			
			bc.GenDisabledbyScript();
		}	

		public string BuildMenuItemData(bool isLastItem)
		{		
			//Set the Disabled Flag now
			bc.SetCommandIsDisabled();

			//Determine if the parent is an Standard Window...
			ASPXMenu parentMenu = ParentControl as ASPXMenu;
			// Only an ASPXMenu parent counts as standard; any other parent, or none, counts as a
			// dialog.
			bool parentIsStandard = false; //true for std window, false for dialog window
			if (parentMenu != null)
				parentIsStandard = true;
			
			return BuildMenuItemData1(this, isLastItem, parentIsStandard);

		}

		public string BuildMenuItemData1(ASPXMenuItem menuitem, bool lastItem, bool hasParentMenu)
		{						
			// A fresh buffer with FirstComma set keeps a leading comma out of each item's array.
			msb.Buffer = new StringBuilder ();			
			msb.Buffer.Append ("  new Array(");			
			msb.FirstComma = true;
			
			msb.AppendDQuotedValue(menuitem.Text);

			//need to do this before you worry about the actual menu items
			//otherwise the state hashtable won't contain the IDs needed to generate the menu
			//code for disabling/enabling...
			if (bc.IsHelpCommand)
				msb.AppendDQuotedValue(bc.HelpWindowAttribute());
			else
				msb.AppendDQuotedValue ("javascript:menuEvent('" + menuitem.ID +"');");

			//by default consider the disable attribute in the command
			//In another case the command has no disable attribute but the control on the window
			//may have an attribute which determines if the disableby statement...
			bool isEnabled = true;
			// An empty command value skips the command's disabled flag, so only Ctrl.Enabled
			// decides.
			if (Ctrl.CtrlData.Command.Value.Length > 0)
				isEnabled = !(Ctrl.CtrlData.Command.IsDisabled);
			if (isEnabled)
				isEnabled = Ctrl.Enabled;
			msb.AppendDQuotedValue (bc.GetBoolValue(isEnabled));
			// Field order is fixed at text, action, enabled, "0", access key; the client script
			// reads them by position.
			msb.AppendValue ("0");
			msb.AppendDQuotedValue (AccessKey);
					
			// The last item closes the array without a trailing comma; for a standard-window
			// parent it also closes one more enclosing array.
			if (lastItem)
			{
				//if the parent is a std window append a little extra
				if (hasParentMenu)
					msb.Buffer.Append (")) \n"); 
				else
					msb.Buffer.Append (") \n"); 
			}
			else
			{
				msb.Buffer.Append ("), \n"); 		
			}
			return msb.Buffer.ToString();
		}		

		public string CallDisabledBy()
		{					
			msb.DisabledbyBuffer = new StringBuilder();
			// Output is empty unless some disabling states exist; the script refers to a client
			// variable named disabledby_ plus the DOM div id.
			if (Ctrl.CtrlData.DisablingStateList != null && Ctrl.CtrlData.DisablingStateList.Count > 0)				
			{				
				string myID = Ctrl.CtrlData.Attributes.DomDivId;
				msb.DisabledbyBuffer.Append("\n disabledBy('");
				msb.DisabledbyBuffer.Append(myID);
				msb.DisabledbyBuffer.Append("','menuitem',");
				msb.DisabledbyBuffer.Append("disabledby_");
				msb.DisabledbyBuffer.Append(myID);
				msb.DisabledbyBuffer.Append(");");				
			}
			return msb.DisabledbyBuffer.ToString();
		}

		System.Web.UI.CssStyleCollection IFormControl.Style
		{
			get
			{
				return Style;
			}
		}
				
		#endregion IASPXFormControl Implementation
	}
}
