/*
 * Shows a toolbar panel that holds buttons from ChildControls. As an INamingContainer, it prefixes
 * each child's client id with the toolbar's own id. CreateChildControls adds the children to the
 * control tree, and moving the toolbar produces no script.
 */
namespace bravavia.gen.aspx.browser
{
	using bravavia.gen.wmrt;

	using System.Web.UI;
	using System.Web.UI.WebControls;

	[ParseChildren()]
	public class ASPXToolBar : WebControl, INamingContainer, IASPXFormControl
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
		public ASPXToolBar(): base()
		{
		}
		public virtual void Initialize()
		{
			this.ID = Ctrl.Name;
			bc.GetDefaultColorsData();
			bc.Initialize();
			this.Visible = Ctrl.Visible;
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
			// An empty script, so the toolbar is never moved on the client.
			return "";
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
					// Only ASPXButton, ASPXBitmapButton and ASPXLinkButton children are added;
					// other kinds are skipped.
					IASPXFormControl button = childFormControl as ASPXButton;
					IASPXFormControl bButton = childFormControl as ASPXBitmapButton;
					IASPXFormControl lButton = childFormControl as ASPXLinkButton;
					if (button != null) this.Controls.Add(button as System.Web.UI.Control);
					if (bButton != null) this.Controls.Add(bButton as System.Web.UI.Control);
					if (lButton != null) this.Controls.Add(lButton as System.Web.UI.Control);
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
