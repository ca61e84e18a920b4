/*
 * Shows a single-line text field bound to Ctrl.Value. Initialize and Update both set Text from
 * GetValueForClient, and the posted value is read back as Text. Initialize also turns attribute
 * codes into TextBox settings: read-only, password mode, margin border, maximum length and text
 * alignment. Shared state and event scripts live in a private BrowserControl.
 */
namespace bravavia.gen.aspx.browser
{
	using bravavia.gen.wmrt;

	using System;
	using System.ComponentModel;
	using HorizontalAlignment = System.Windows.Forms.HorizontalAlignment;
	using System.Web.UI;
	using System.Web.UI.WebControls;

	[ParseChildren()]
	public class ASPXSingleLineEdit : TextBox, IPostBackEventHandler, IASPXFormControl
	{
		private BrowserControl bc = new BrowserControl();
		private bool _MarginBox;
		private HorizontalAlignment _EditAlign;
		public new Label Prompt
		{
			get
			{
				return bc.Prompt;
			}
			set
			{
				bc.Prompt = value;
			}
		}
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
		public ASPXSingleLineEdit(): base()
		{
		}
		public virtual void Initialize()
		{
			Text = (string) GetValueForClient();
			this.ID = Ctrl.Name;
			this.CssClass = "bodyLayer";
			if (Ctrl.Prompt != null)
			{
				Prompt = bc.AddPrompt();
				Prompt.AssociatedControlID = this.ClientID;
			}
			bc.GetDefaultColors();
			bc.Initialize();
			if (Ctrl.Attributes.IsReadOnly) this.ReadOnly = true;
			// A visible, editable field marks the window as needing client validation.
			if (Ctrl.Visible && !ReadOnly) bc.WindowHasClientValidation = true;
			// Throws if DisplayFieldLength is not numeric.
			MaxLength = Convert.ToInt32(Ctrl.CtrlData.Domain.DisplayFieldLength);
			// A read-only field gets TabIndex -1, which leaves it out of the tab order.
			this.TabIndex = ReadOnly ? (short)-1 : (short)Ctrl.TabIndex;
			if (Ctrl.CtrlData.Attributes.PassWord == "Y") TextMode = TextBoxMode.Password;
			if (Ctrl.CtrlData.Attributes.MarginBox == "Y") MarginBox = true;
			// The border is removed unless MarginBox is "Y".
			if (!MarginBox) this.BorderStyle = BorderStyle.None; 
			// "L", "R" and "C" map to left, right and center; any other code, including "D", falls
			// back to Left.
			if (Ctrl.CtrlData.Attributes.EditAlign.Equals("L")) EditAlign = HorizontalAlignment.Left;
			else if (Ctrl.CtrlData.Attributes.EditAlign.Equals("R")) EditAlign = HorizontalAlignment.Right;
			else if (Ctrl.CtrlData.Attributes.EditAlign.Equals("C")) EditAlign = HorizontalAlignment.Center;
			else  EditAlign = HorizontalAlignment.Left;
			// For "D" no text-align style is set, so the browser default applies; every other code
			// writes the alignment chosen above.
			if (!Ctrl.CtrlData.Attributes.EditAlign.Equals("D")) bc.SetControlStyleTextAlign(this.Style, EditAlign);
			bc.SetDisabledByFlag();
		}
		public void GetOptionalQuote()
		{
			// Empty
		}
		public string GetControlType()
		{
				return "EntryField";
			}
		public object GetClientValue(string value)
		{
			 return value;
		}
		public object GetValueForClient()
		{
			// With an edit pattern the raw value is sent; otherwise BrowserControl formats it.
			if (((Ctrl.CtrlData.Domain.EditPattern != null) && (Ctrl.CtrlData.Domain.EditPattern.Length != 0)))
				return Ctrl.Value;
			else
				return bc.FormattedValue(Ctrl.Value);
		}
		public string GetValueFromClient()
		{
			return Text;
		}
		public string GetControlMovingScript(string offset)
		{
			if (Ctrl.Prompt != null)
			{
				return "genGetElementById('"+Ctrl.Name+"').style.pixelTop += "+offset+";\n" +
						"getAssociatedLabel('"+Ctrl.Name+"').style.pixelTop += "+offset+";\n";
			}
			else
			{
				return "genGetElementById('"+Ctrl.Name+"').style.pixelTop += "+offset+";\n";
			}
		}
		public void GetDomain()
		{
			// Empty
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
			if (Prompt != null && Ctrl.Prompt != null && Ctrl.Prompt.Presentation != null)
				Prompt.Style["visibility"] = Ctrl.Prompt.Presentation.Visible ? "show" : "hidden";
			Text = (string) GetValueForClient();
			Enabled = Ctrl.Enabled;
			bc.Update(oa);
			// Inside a status bar the border becomes inset. It is applied after bc.Update on every
			// call, so it overrides the border set by Initialize.
			if (ParentControl is ASPXStatusBar)
			{
				BorderStyle = BorderStyle.Inset;
			}
		}
		public bool MarginBox 
		{
			get 
			{
				return _MarginBox;
			}
			set 
			{
				_MarginBox = value;
			}
		}
		[Category("Appearance"), DefaultValue("")]
			public HorizontalAlignment EditAlign
			{
				get
				{
					return _EditAlign;
				}
				set
				{
					_EditAlign = value;
				}
		}
		public void RaisePostBackEvent(string eventArgument)
		{
			bc.AnyEvent(this.Context, eventArgument);
		}
		protected override void Render(HtmlTextWriter output)
		{
			bc.GetEventsData();
			base.Render(output);
			output.Write( "\n" );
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
