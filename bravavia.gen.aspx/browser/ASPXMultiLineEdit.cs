/*
 * Shows a model control as a multi-line ASP.NET text box, with a BrowserControl helper holding the
 * model, parent, children, colors, events and disabled-by script. Initialize copies the model's
 * scrolling, value, name, prompt, read-only and wrapping settings onto the box. Update later
 * refreshes prompt visibility, text and enabled state, then hands the output adapter to the
 * helper. Postback events go to the helper, and the value read back from the client is the box's
 * Text.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using bravavia.gen.wmrt;

namespace bravavia.gen.aspx.browser
{	
	public class ASPXMultiLineEdit : TextBox, IASPXFormControl, IPostBackEventHandler
	{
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

		public Label Prompt = null;

		BrowserControl bc = new BrowserControl();

		#region Constructor		
		public ASPXMultiLineEdit(): base()
		{
		}
		#endregion Constructor
		
		#region IASPXFormControl

		public virtual void Initialize() 
		{			
			this.Style["overflow-x"] = (Ctrl.Attributes.HorizontalScroll) ? "scroll" : "hidden"; 
			this.Style["overflow-y"] = (Ctrl.Attributes.VerticalScroll) ? "scroll" : "hidden"; 
			
			Text = (String) GetValueForClient(); 
			this.ID = Ctrl.Name; 			 
			this.CssClass = "bodyLayer";
			
			//Do we have a prompt? 
			if (Ctrl.Prompt != null) 
			{
				Prompt = bc.AddPrompt();
				// Runs after ID is set, since ClientID is derived from it.
				Prompt.AssociatedControlID = this.ClientID;
			}

			//Initialize State
			bc.GetDefaultColors(); 
			bc.Initialize();

			//Note Read-only versus display in order of which you do things!
			if (Ctrl.Attributes.IsReadOnly) 
				ReadOnly = true; 

			if (Ctrl.Visible && !ReadOnly) 
				bc.WindowHasClientValidation = true;
			
			// Tab index -1 takes read-only boxes out of the keyboard tab order; this must follow
			// the ReadOnly assignment above.
			this.TabIndex = (ReadOnly) ? (short) -1 : (short) Ctrl.TabIndex; 
			TextMode = TextBoxMode.MultiLine; 

			// For read-only boxes, the axis the text can overflow on is switched to auto,
			// overriding the setting at the start of Initialize. Wrapped text grows downward, so
			// that is overflow-y; unwrapped text grows sideways, so that is overflow-x.
			if (Ctrl.Attributes.WordWrap == "Y") 
			{
				Wrap = true;
				if (ReadOnly) 
					this.Style["overflow-y"] = "auto"; //In Other Modes the client dealt with it so dunt ned ds...
			}
			else
			{
				Wrap = false;
				if (ReadOnly) 
					this.Style["overflow-x"] = "auto"; 
			}

			bc.SetDisabledByFlag();
		}

		public void GetOptionalQuote()
		{
		}

		public String GetControlType() 
		{
			return Ctrl.ControlType;
		}
	
		public Object GetClientValue(String value)
		{
			return value;
		}

		/// <summary>
		/// return the value for client based on native object type (unconvert the value here)
		/// </summary>
		/// <returns></returns>
		public object GetValueForClient()
		{
			return bc.FormattedValue(Ctrl.Value);
		}

		public String GetValueFromClient()
		{
			return Text;
		}

		public String GetControlMovingScript(String offset)
		{
			// The offset is inserted as given, so "20" yields "style.pixelTop += 20;". The
			// associated label is moved as well only when a prompt exists.
			if (Ctrl.Prompt != null)
				return "genGetElementById('" + Ctrl.Name + "').style.pixelTop += " + offset + ";\n" + "getAssociatedLabel('" + Ctrl.Name + "').style.pixelTop += " + offset + ";\n";
			else
				return "genGetElementById('" + Ctrl.Name + "').style.pixelTop += " + offset + ";\n";
		}

		public void GetDomain()
		{	
		}		

		public void GetDefaultColors()
		{
			bc.GetDefaultColorsData();
			bc.GetPromptDefaultColorsData();
		}
		
		public void AddChild(IFormControl childFormControl)
		{
			bc.AddChild(childFormControl);
		}
		
		public void Update(IOutputAdapter oa)
		{	
			//Control Specific Model Properties
			if (Prompt != null && Ctrl.Prompt != null && Ctrl.Prompt.Presentation != null)
				Prompt.Visible = Ctrl.Prompt.Presentation.Visible;
			
			Text = (String) GetValueForClient();
				
			Enabled = Ctrl.Enabled;

			bc.Update(oa);
		}
		#endregion IASPXFormControl

		public void RaisePostBackEvent(string eventArgument)
		{
			bc.AnyEvent(Context, eventArgument);
		}

		protected override void Render(HtmlTextWriter output) 
		{					
			// Event data is gathered before the box renders; the disabled-by script comes after
			// it.
			bc.GetEventsData();
			base.Render(output); 

			output.Write("\n");

			bc.GenDisabledbyScript();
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
