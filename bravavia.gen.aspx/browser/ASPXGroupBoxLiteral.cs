/*
 * Renders a model control's caption as a titled, absolutely positioned HTML fieldset, with the
 * caption drawn in its legend. Initialize must run after Ctrl is assigned, because it copies the
 * caption, name and visibility from the model. It then fills in the shared BrowserControl's
 * default colors and state. Render builds the fieldset's position and size from this control's
 * Style and the legend's font and colors from the model's presentation data. Posted values are
 * ignored: both client-value methods return null.
 */
using System;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using bravavia.gen.fmrt;
using bravavia.gen.wmrt;

namespace bravavia.gen.aspx.browser
{
	public class ASPXGroupBoxLiteral : WebControl, IASPXFormControl
	{
		private string _Text = "";
		private BrowserControl bc = new BrowserControl();

		public String Text 
		{
			get { return _Text; }
			set { _Text = value; }
		}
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
			// Text comes from the model caption through GetValueForClient, so Render later shows
			// Ctrl.Caption.
			Text = (string)GetValueForClient();
			ID =  Ctrl.Name;
			// Default color data is loaded before bc.Initialize runs.
			bc.GetDefaultColorsData();
			
			bc.Initialize();
			Visible = Ctrl.Visible;
		}

		public void GetOptionalQuote()
		{
		}

		#region IFormControl interface Members
		public string GetControlType()
		{
			return "GroupBoxLiteral";
		}

		public object GetClientValue(String value)
		{
			return null;
		}

		public object GetValueForClient()
		{
			return Ctrl.Caption;
		}

		public String GetValueFromClient()
		{
			return null;
		}
		public String GetControlMovingScript(String offset)
		{
			// The offset is inserted as script text: an offset of "20" produces
			// "genGetElementById('<ClientID>').style.pixelTop += 20;" followed by a newline.
			return "genGetElementById('" + ClientID + "').style.pixelTop += " + offset + ";\n";
		}

		#endregion
		public void GetEvents()
		{
		}

		public void GetDomain()
		{
		}

		public void GetDefaultColors()
		{
			bc.GetDefaultColorsData();
		}

		public void AddChild(IFormControl childFormControl)
		{
		}

		public void Update(bravavia.gen.wmrt.IOutputAdapter oa)
		{
			bc.Update(oa);
		}


		protected override void Render(HtmlTextWriter output)
		{
			// This is true when the browser name contains "Netscape". For such browsers the width
			// and height below are reduced to allow for the fieldset's margins.
			bool ns = Page.Request.Browser.Browser.IndexOf("Netscape")>-1;
			StringBuilder styleCSS = new StringBuilder();
			styleCSS.Append("Position:");
			styleCSS.Append(Style["Position"] + ";");
			styleCSS.Append("Left:"); 
			styleCSS.Append(Style["Left"] + ";");
			styleCSS.Append("Top:"); 
			styleCSS.Append(Style["Top"] + ";");
			styleCSS.Append("Width:");
			if(ns)
			{
				// The style value must parse as a plain integer for Convert.ToInt32: a Width of
				// "300" gives "Width:280;", but "300px" throws a FormatException.
				int widthLessMargins = System.Convert.ToInt32(Style["Width"].ToString()) -20;
				styleCSS.Append(widthLessMargins.ToString() + ";");
			}
			else
				styleCSS.Append(Style["Width"] + ";");
			styleCSS.Append("Height:");
			if(ns)
			{
				// Same as the width, but 25 is taken off: a Height of "200" becomes "Height:175;".
				int heightLessMargins = System.Convert.ToInt32(Style["Height"].ToString()) -25;
				styleCSS.Append(heightLessMargins.ToString() + ";");
			}
			else
				styleCSS.Append(Style["Height"] + ";");

			output.WriteBeginTag("fieldset");
			if(ID != null)
				output.WriteAttribute("id",ClientID);
			output.WriteAttribute("style",styleCSS.ToString());
			output.Write('>');

			// The StringBuilder is reused for the legend's style. It is only written out if
			// something was appended.
			styleCSS = new StringBuilder();
			// The WebControl color only decides whether a rule is emitted; the value written is
			// the model presentation's hex color, which gets a "#" prefix.
			if(ForeColor != System.Drawing.Color.Empty)
			{
				styleCSS.Append("color:#");
				styleCSS.Append(Ctrl.CtrlData.Presentation.ForegroundColor + ";");
			}
			if(BackColor != System.Drawing.Color.Empty)
			{
				styleCSS.Append("background-color:#");
				styleCSS.Append(Ctrl.CtrlData.Presentation.BackgroundColor + ";");
			}
			if( Ctrl.FontStyle != null || Ctrl.CtrlData.Presentation.FontSize != null || Ctrl.Font != null)
			{
				if(Ctrl.FontStyle != null)
				{
					if(Ctrl.Italic)
						styleCSS.Append("font-style:italic;");

					if(Ctrl.Bold)
						styleCSS.Append("font-weight:bold;");
					else
						styleCSS.Append("font-weight:normal;");
				
					// Both decorations share one property. With both set, this emits
					// "text-decoration:underline line-through ;".
					if(Ctrl.Underline || Ctrl.Strikeout)
					{
						styleCSS.Append("text-decoration:");
						if(Ctrl.Underline)
							styleCSS.Append("underline ");
						if(Ctrl.Strikeout)
							styleCSS.Append("line-through ");
						styleCSS.Append(";");
					}

				}
				if(Ctrl.CtrlData.Presentation.FontSize != null)
					styleCSS.Append("font-size:" + Ctrl.FontSize + "pt;");
				if(Ctrl.Font != null)
					styleCSS.Append("font-family:" + Ctrl.Font + ";");

			}
			output.WriteBeginTag("legend");
			if(styleCSS.Length  > 0)
				output.WriteAttribute("style",styleCSS.ToString());
			// Right-to-left parent windows right-align the legend. All others get left alignment.
			if(Ctrl.ParentWindow.RightToLeft)
				output.WriteAttribute("align","right");
			else
				output.WriteAttribute("align","left");
			output.WriteAttribute("valign","top");
			output.Write('>');
			// An empty or null caption leaves an empty legend element.
			if(Text != null &&  Text.Length > 0)
				output.Write(Text);
			output.WriteEndTag("legend");
        
			output.WriteEndTag("fieldset");
			output.Write("\n") ;

		}


	}
}
