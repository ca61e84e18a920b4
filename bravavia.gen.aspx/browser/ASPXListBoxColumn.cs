using System;
using System.Drawing;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using bravavia.gen.wmrt;
using bravavia.gen.fmrt;

namespace bravavia.gen.aspx.browser {
    /// <summary>
    /// The class for tables column
    /// <remarks>
    /// The Text of the cell is wrapped in a &lt;p&gt; tag to
    /// set spacing between the lines.
    /// </remarks>
    /// </summary>
	public class ASPXListBoxColumn: TableHeaderCell, IASPXFormControl {

		/// <summary>
		/// Column header cell for a list box; caption, colours and font come from the column's
		/// Prompt, and nothing is set when Prompt is null.
		/// </summary>
		private BrowserControl bc = new BrowserControl();

		public string AlignmentText;

		private Unit _ColWidth;

		public IFormControl ParentControl {
			get {
				return bc.ParentControl;
			}
			set {
				bc.ParentControl = value;
			}
		}

		public IControl Ctrl {
			get {
				return bc.Ctrl;
			}
			set {
				bc.Ctrl = value;
			}
		}

		public Unit ColWidth {
			get	{ 
				return this._ColWidth;
			}
		}

		public string DataAlignment {
			get {
				return (string)BrowserControl.AlignmentText[Ctrl.Attributes.EditAlign];
			}
		}

		public System.Collections.IList ChildControls {
			get	{
				return bc.ChildControls;
			}
		}

		public virtual void Initialize() {
			// Create unique ID for all subobjects, so .Net UI will not complain
			ID = System.Convert.ToString(Ctrl.Id);
			Style["Z-Index"] = "10";

			// Width scaled by 1.6 and truncated to points, e.g. a width of 25 gives 40pt.
			this._ColWidth = Unit.Point((int)(Ctrl.Width * 1.6));

			if (Ctrl.Prompt != null) {
				// AlignmentText stays null without an alignment, and RenderCSS then writes no
				// padding or text-align.
				if (Ctrl.Prompt.Attributes.EditAlign != null)
					AlignmentText = (string) BrowserControl.AlignmentText[Ctrl.Prompt.Attributes.EditAlign];

				// add <p> around the text to create a space between lines
				Text = "<p>" + (string) GetValueForClient() + "</p>";

				bc.Prompt=new Label();
				bc.Prompt.Text=(string) GetValueForClient();

				GetDefaultColors();
				ForeColor=bc.Prompt.ForeColor;
				BackColor=bc.Prompt.BackColor;
			}
		}

		/// <summary>
		/// Writes a rule for "#uniqueId_ID" only when the font differs from the 10pt Arial default
		/// or an alignment exists; a bold-only prompt yields "font: bold 10pt Arial;".
		/// </summary>
		public void RenderCSS(string uniqueId, DocStyle docStyle) {
			if (Ctrl.Prompt != null) {
				bool isHtmlNeeded = false;
				string cssString = "font:";
				if (Ctrl.Prompt.Presentation.Bold) {
					cssString += " bold";
					isHtmlNeeded = true;
				}

				if (Ctrl.Prompt.Presentation.Italic) {
					cssString += " italic";
					isHtmlNeeded = true;
				}

				if (Ctrl.Prompt.Presentation.FontSize != null) {
					cssString += (" " + Ctrl.Prompt.Presentation.FontSize + "pt");
					isHtmlNeeded = true;
				} else
					cssString += " 10pt";

				if (Ctrl.Prompt.Presentation.FontType != null) {
					cssString += (" " + Ctrl.Prompt.Presentation.FontType);
					isHtmlNeeded = true;
				} else
					cssString += " Arial";

				if (isHtmlNeeded || AlignmentText != null) {
					docStyle.AppendPrefix("#", uniqueId + "_" + ID);
					if (isHtmlNeeded)
						docStyle.AppendStyle(cssString + ";");
					if (AlignmentText != null) {
						// Padding goes on the side opposite the text start; this needs
						// ParentControl set whenever AlignmentText is not null.
						if (ParentControl.Ctrl.RightToLeft)
							docStyle.AppendStyle("padding-left:4px;text-align:");
						else
							docStyle.AppendStyle("padding-right:4px;text-align:");
						docStyle.AppendStyle(AlignmentText + ";");
					}
					docStyle.AppendSuffix();
				}
			}
		}

		public void GetOptionalQuote() {	}

		public string GetControlType() {
			return "EntryField";
		}

		public object GetClientValue(string value) {
			return value;    
		}
		
		public object GetValueForClient() {
			// There is no point in calling if Ctrl.Prompt is null 
			return Ctrl.Prompt.Attributes.Str;
		}

		public string GetValueFromClient() {
			return this.Text;
		}

		public string GetControlMovingScript(string offset) {
			return "genGetElementById('" + this.ClientID + "').style.pixelTop += " + offset + ";\n";
		}

		public void GetEvents() {	}

		public void GetDomain() {	}

		public void GetDefaultColors() {
			bc.GetPromptDefaultColorsData();
		}

		// This method is used when a Prompt needs to show Value - it is updated in Update method
		public void AddChild(IFormControl childFormControl) {
			bc.AddChild(childFormControl);
		}

		public void Update(IOutputAdapter oa) {
			// Replaces the "<p>"-wrapped caption set in Initialize with the plain value.
			Text = System.Convert.ToString(Ctrl.Value); // don't change, the value has to be text 
		}
	}
}
