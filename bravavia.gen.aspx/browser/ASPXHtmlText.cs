/*
 * Writes a model control's HTML text fragment into the page body or flags it for the page head.
 * Which one depends on the location code read in Initialize. Code "H" only sets HasHeadHtmlText on
 * the parent window. Code "B" makes Render emit the fragment inside a span. Any other code renders
 * nothing. Initialize must run before Render, because TextLocation stays null until then.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using bravavia.gen.fmrt;
using bravavia.gen.wmrt;

namespace bravavia.gen.aspx.browser
{
	public class ASPXHtmlText : WebControl, IASPXFormControl
	{
		/// <summary>
		/// The location code comes from the model attributes. "H" and "B" are the values this class
		/// checks.
		/// </summary>
		private string _TextLocation;
		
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
		public System.Collections.IList ChildControls
		{
			get{return bc.ChildControls;}
		}
		#endregion

		/// <summary>
		/// This field is initialized at construction even though it is declared after the
		/// properties that use it.
		/// </summary>
		private BrowserControl bc = new BrowserControl();

     
		public virtual void Initialize()
		{
			ID =  Ctrl.Name;
			TextLocation = Ctrl.CtrlData.Attributes.Location;
			// A null location throws here, so the model must supply one.
			if(TextLocation.Equals("H"))
				Ctrl.ParentWindow.HasHeadHtmlText = true;
			
		}

		#region IFormControl interface Members
		public string GetControlType()
		{
			return Ctrl.ControlType;
		}

        public object GetClientValue(string value)
		{
			return null;
		}

          public object GetValueForClient()
		{

			return null;
		}

    
        public string GetValueFromClient()
		{
			return null;
		}
        public string GetControlMovingScript(string offset)
		{
			return "genGetElementById('" +ClientID + "').style.pixelTop += " + offset+";\n";
		}
		#endregion


		public void AddChild(IFormControl childFormControl)
		{}

		public void Update(bravavia.gen.wmrt.IOutputAdapter oa)
		{
			bc.Update(oa);
		}

		public string TextLocation
		{
			get{return _TextLocation;}
			set {_TextLocation = value;}
		}

		public String HtmlCode
		{
			get{return (Ctrl.CtrlData.HtmlTextString);}
		}
        protected override void Render(HtmlTextWriter output)
		{
			string html = Ctrl.CtrlData.HtmlTextString;
			// Only body-located text produces markup. Head text is left for code that reads
			// HasHeadHtmlText.
			if(TextLocation.Equals("B"))
			{
				output.WriteBeginTag("span");
				output.WriteAttribute("id",ClientID);
				output.Write('>');
				output.Write(HtmlCode);
				output.WriteEndTag("span");
				output.Write("\n") ;
			}
		}

		CssStyleCollection IFormControl.Style
		{
			get{ return Style; }
		}
	}
}
