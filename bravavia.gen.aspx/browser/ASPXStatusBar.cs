/*
 * Shows a status bar panel with an outset border that holds single-line edits and static literals
 * taken from ChildControls. CreateChildControls puts them into the ASP.NET control tree so they
 * render inside the panel. An edit placed here gives itself an inset border in its own Update.
 */
namespace bravavia.gen.aspx.browser
{
	using System.Text;

	using bravavia.gen.wmrt;
	using System.Web.UI;
	using System.Web.UI.WebControls;

	[ParseChildren()]
	public class ASPXStatusBar : WebControl, IASPXFormControl
	{
		private BrowserControl bc = new BrowserControl();
		public BrowserControl TheBrowserControl
		{
			get
			{
				return bc;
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
		public ASPXStatusBar(): base()
		{
		}
		public virtual void Initialize()
		{
			this.ID = Ctrl.Name;
			bc.GetDefaultColorsData();
			bc.Initialize();
			this.Visible = Ctrl.Visible;
			BorderStyle = BorderStyle.Outset;
			BorderWidth = 1;
		}
		public string GetControlType()
		{
			return Ctrl.ControlType;
		}
		public object GetClientValue(string value)
		{
			return value;
		}
		public object GetValueForClient()
		{
			// Empty
			return null;
		}
		public string GetValueFromClient()
		{
			// Empty
			return null;
		}
		public string GetControlMovingScript(string offset)
		{
			StringBuilder resultOutput = new StringBuilder();
			resultOutput.Append("genGetElementById('"+Ctrl.Name+"').style.pixelTop += "+offset+";\n");
			return resultOutput.ToString();
            
		}
		public void AddChild(IFormControl childFormControl)
		{
			bc.AddChild(childFormControl);
		}
		public void Update(IOutputAdapter oa)
		{
			bc.Update(oa);
		}
		protected override void CreateChildControls()
		{
			if (ChildControls != null)  
			{
				foreach (IFormControl childFormControl in ChildControls)
				{
					// Only these two kinds are placed in the panel; other children in
					// ChildControls are not rendered here.
					IASPXFormControl sle = childFormControl as ASPXSingleLineEdit;
					IASPXFormControl ctrl = childFormControl as ASPXStaticLiteral;
					if (sle != null) 
					{
						this.Controls.Add(sle as System.Web.UI.Control);
						Label prompt = ((ASPXSingleLineEdit) sle).Prompt;
						// An edit's prompt is a separate Label, so it is added after the edit as a
						// sibling.
						if (prompt  != null) this.Controls.Add(prompt);
					}
					if (ctrl != null) 
					{
						this.Controls.Add(ctrl as System.Web.UI.Control);
					}
				}
			}
		}
		protected override void Render(HtmlTextWriter output)
		{
			base.Render(output);
			output.Write( "\n" );
            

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
