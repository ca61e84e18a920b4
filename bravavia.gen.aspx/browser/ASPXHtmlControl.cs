/*
 * Places a model control's stored HTML fragment on the page inside an absolutely positioned span.
 * The span's position and size come from this control's Style. Initialize copies the model name
 * into ID and hands the Style collection to the shared BrowserControl, so it must run after Ctrl
 * is set. The control type is taken from the model rather than fixed. The value-exchange methods
 * all return null, so this control carries no form value.
 */
using System;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using bravavia.gen.fmrt;
using bravavia.gen.wmrt;
using bravavia.gen.vwrt;

namespace bravavia.gen.aspx.browser
{
	public class ASPXHtmlControl : WebControl, IASPXFormControl
	{
        private BrowserControl bc = new BrowserControl();

		#region "Implementation of IFormControl interface"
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

		CssStyleCollection IFormControl.Style
		{
			get{ return Style; }
		}
		public System.Collections.IList ChildControls
		{
			get{return bc.ChildControls;}
		}
		#endregion

		public virtual void Initialize()
		{
			ID =  Ctrl.Name;
			// BrowserControl is given this control's own Style collection. Render then reads
			// Position, Left, Top, Width and Height from that same collection.
			bc.SetControlStyle(Style);
		}

		#region IFormControl interface Members
		public string GetControlType()
		{
			return Ctrl.ControlType;
		}

        public object GetClientValue(String value)
		{
			return null;
		}

          public object GetValueForClient()
		{

			return null;
		}

    
        public String GetValueFromClient()
		{
			return null;
		}
        public String GetControlMovingScript(String offset)
		{
			// The offset is concatenated as script text, so "-15" yields "... .style.pixelTop +=
			// -15;".
			return "genGetElementById('" +ClientID + "').style.pixelTop += " + offset+";\n";
		}
		#endregion

		public void AddChild(IFormControl childFormControl)
		{}

		public void Update(bravavia.gen.wmrt.IOutputAdapter oa)
		{
			bc.Update(oa);
		}


		public String HtmlCode
		{
			// This reads the HTML straight from the model data on every access.
			get{return (Ctrl.CtrlData.HtmlTextString);}
		}
        protected override void Render(HtmlTextWriter output)
		{
			StringBuilder styleCSS = new StringBuilder();
			styleCSS.Append("Position:");
			styleCSS.Append(Style["Position"] + ";");
			styleCSS.Append("Left:"); 
			styleCSS.Append(Style["Left"] + ";");
			styleCSS.Append("Top:"); 
			styleCSS.Append(Style["Top"] + ";");
			styleCSS.Append("Width:");
			styleCSS.Append(Style["Width"] + ";");
			styleCSS.Append("Height:");
			styleCSS.Append(Style["Height"] + ";");
			
			output.WriteBeginTag("span");
			output.WriteAttribute("id",ClientID);
			output.WriteAttribute("style",styleCSS.ToString());
			output.Write('>');
			// HtmlCode is written between the span tags as raw markup.
			output.Write(HtmlCode);
			output.WriteEndTag("span");
			output.Write("\n") ;

		}
	}
}
