/*
 * Renders a model command as an ASP.NET HyperLink, optionally drawn as an image with
 * state-dependent bitmaps. Initialize takes the name, tab index, caption and focus handlers from
 * the model, and chooses a bookmark or open-window click script. NavigateUrl is "#", so the click
 * script does the work. OnInit adds image source attributes and mouse/focus scripts by bitmap
 * segment count. OnPreRender reads the command's disabled state and picks the enabled or disabled
 * image. Render swaps that image into the link text as an img tag before the base HyperLink writes
 * the anchor.
 */
using System;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using bravavia.gen.fmrt;
using bravavia.gen.wmrt;

namespace bravavia.gen.aspx.browser
{
	public class ASPXHyperLink : System.Web.UI.WebControls.HyperLink, IASPXFormControl
	{
		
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
		private BrowserControl bc = new BrowserControl();

		public virtual void Initialize()
		{
			ID =  Ctrl.Name;
			bc.Initialize();
			// Visibility is set on BrowserControl's style, using "show" or "hidden".
			bc.Style["visibility"] = Ctrl.Visible ? "show" : "hidden";
			TabIndex = (short) Ctrl.TabIndex;
			Text = Ctrl.CtrlData.Attributes.Caption;
			// These focus handlers come from BrowserControl. OnInit later appends to them with +=
			// when the bitmap has four or more segments, so Initialize's values come first if it
			// ran earlier.
			Attributes["onfocus"] = bc.lastFocus;
			Attributes["onblur"] = bc.lastFocusNull;
			NavigateUrl = "#";
			// Any type other than 'E' gets bookmark scripts. 'E' gets scripts that open a window.
			if(Ctrl.CtrlData.Attributes.HyperLinkType != 'E')
				Attributes["onclick"] = bc.GetBookMarkScripts();
			else
				Attributes["onclick"] = bc.GetOpenWindowScripts();
		}



		#region IFormControl interface Members
		public string GetControlType()
		{
			return Ctrl.CtrlData.Type;
		}

        public object GetClientValue(String value)
		{
			return null;
		}

          public object GetValueForClient()
		{

			return Ctrl.CtrlData.Attributes.Caption;
		}

		public void AddChild(IFormControl childFormControl)
		{}

		public void Update(bravavia.gen.wmrt.IOutputAdapter oa)
		{
			bc.Update(oa);
		}
        public String GetValueFromClient()
		{
			return null;
		}
        public String GetControlMovingScript(String offset)
		{
			return "genGetElementById('" + ClientID + "').style.pixelTop += " + offset +";\n";
		}
		#endregion

		protected override void OnInit(System.EventArgs e)
		{
			base.OnInit(e);
			//setup the enabled/disabled image buttons based on Commands with Attributes
			if(Ctrl.CtrlData.Bitmap != null)
			{
				// Segment counts add up: 2 gives enabled and disabled sources; 3 also adds pushed
				// with mousedown/mouseup swapping. For example, a 3-segment bitmap shows pushedSrc
				// on mousedown and enabledSrc on mouseup.
				if(Ctrl.CtrlData.Bitmap.NumberSegments >=2)
				{
					Attributes["enabledSrc"] = Page.Request.ApplicationPath + @"/images/" + Ctrl.CtrlData.Bitmap.BitmapName;
					Attributes["disabledSrc"] = Page.Request.ApplicationPath + @"/images/" + Ctrl.CtrlData.Bitmap.DisabledBitmapName;
				}
				if(Ctrl.CtrlData.Bitmap.NumberSegments >=3)
				{
					Attributes["pushedSrc"] = Page.Request.ApplicationPath + @"/images/" + Ctrl.CtrlData.Bitmap.PushedBitmapName;
					Attributes["onmousedown"] = @"if(this.disabled == false) this.children[0].src = this.pushedSrc;";
					Attributes["onmouseup"] = @"if(this.disabled == false) this.children[0].src = this.enabledSrc;";
				}
				if(Ctrl.CtrlData.Bitmap.NumberSegments >=4)
				{
            
					Attributes["focusedSrc"] = Page.Request.ApplicationPath + @"/images/" + Ctrl.CtrlData.Bitmap.FocusedBitmapName;
					Attributes["onfocus"] += @"if(this.disabled == false) this.children[0].src = this.focusedSrc;";
					Attributes["onblur"] += @"if(this.disabled == false) this.children[0].src = this.enabledSrc;";
					// This replaces the mouseup handler from the three-segment case. Releasing the
					// mouse restores the focused image while focused.
					Attributes["onmouseup"] = @"if(this.disabled == false) {if(this.focus)this.children[0].src = this.focusedSrc; else this.children[0].src = this.enabledSrc;}";
				}
			}

		}
		protected override void OnPreRender(System.EventArgs e)
		{
			// The command's disabled flag is refreshed before it is read into Enabled.
			bc.SetCommandIsDisabled();
			Enabled = !Ctrl.CtrlData.Command.IsDisabled;
			//set the img attribute of the <a> tag
			if(Ctrl.CtrlData.Bitmap != null)
			{
				// The disabled image is used only when the bitmap has a disabled segment, meaning
				// more than one segment. A one-segment disabled link keeps its normal image.
				if(Ctrl.CtrlData.Bitmap.NumberSegments > 1 && !Enabled)
				{
					ImageUrl = Page.Request.ApplicationPath + @"/images/" + Ctrl.CtrlData.Bitmap.DisabledBitmapName; 
				}
				else
				{
					ImageUrl = Page.Request.ApplicationPath + @"/images/" + Ctrl.CtrlData.Bitmap.BitmapName;
				}
			}
			// The base OnPreRender runs after Enabled and ImageUrl are set.
			base.OnPreRender( e);

		}

		protected override void Render(HtmlTextWriter output)
		{
			StringBuilder html = new StringBuilder();
			// With an image, the caption becomes the img alt text, and Height and Width come from
			// Style. ImageUrl is then cleared and Text replaced, so the base HyperLink writes this
			// img markup as the anchor content instead of its own image.
			if(ImageUrl != null && ImageUrl.Length > 0) 
			{
				html.Append("<img src=\"");
				html.Append(ImageUrl);
				html.Append("\" alt=\"");
				html.Append(Text);
				html.Append("\" border=0 HEIGHT=");
				html.Append(Style["Height"]);
				html.Append(" WIDTH=");
				html.Append(Style["Width"]);
				html.Append(" />");
				ImageUrl = null;
				Text = html.ToString();
			}
			base.Render(output);
			output.Write("\n");

			// BrowserControl's disabled script is generated after the anchor is written.
			bc.GenDisabledbyScript();
		}

		CssStyleCollection IFormControl.Style
		{
			get{ return Style; }
		}
	}
}
