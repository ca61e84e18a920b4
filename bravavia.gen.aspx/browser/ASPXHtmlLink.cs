using System;
using System.Web.UI;
using bravavia.gen.fmrt;
using bravavia.gen.wmrt;
using Control = System.Web.UI.Control;

namespace bravavia.gen.aspx.browser
{
	public class ASPXHtmlLink : Control, IASPXFormControl
	{
		private BrowserControl bc = new BrowserControl();
		private bool _Enabled = true;
		
		#region IFormControl Membmers
		public IFormControl ParentControl
		{
			get{return bc.ParentControl;}
			set{bc.ParentControl = value;}
		}

		public IControl Ctrl
		{
			get{return bc.Ctrl;}
			set{bc.Ctrl = value;}
		}

		public System.Collections.IList ChildControls
		{
			get{return bc.ChildControls;}
		}
		#endregion

		// Interface implementation 
		public String GetValueFromClient()
		{
			return null;
		}
		public String GetControlMovingScript(String offset)
		{
			// Like the other form controls, this returns script that shifts the element's pixelTop
			// by the given offset text.
			return "genGetElementById('" + ClientID + "').style.pixelTop += " + offset+ ";\n";
		}

		public object GetClientValue(String value)
		{
			return null;
		}

		public object GetValueForClient()
		{
			return null;
		}

		public void AddChild(IFormControl childFormControl)
		{}

		public void Update(bravavia.gen.wmrt.IOutputAdapter oa)
		{
		}

		public void Initialize()
		{
		}

		/// <summary>
		/// Enabled lives in a local field that defaults to true. It hides any base member of the
		/// same name.
		/// </summary>
		new public bool Enabled
		{
			get{ return _Enabled;}
			set {_Enabled = value;}
		}

		/// <summary>
		/// Font and Style always return null. Callers must check for null before reading style
		/// entries from this control.
		/// </summary>
		public new System.Web.UI.WebControls.FontInfo Font
		{
			get{return null;}
		}

		/// <summary>
		/// Both colors always read as the default System.Drawing.Color, and assignments are
		/// discarded.
		/// </summary>
		public new System.Drawing.Color BackColor
		{
			get { return new System.Drawing.Color();}
			set{}
		}
		public new System.Drawing.Color  ForeColor
		{
			get { return new System.Drawing.Color();}
			set{}
		}

		new public System.Web.UI.CssStyleCollection Style
		{

			get{return null;}
		}
	}
}
