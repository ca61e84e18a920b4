/*
 * Shows read-only text from Ctrl.Attributes.Str, with newlines turned into <br> tags; it sends no
 * value back to the server. Horizontal centering goes into the style, and vertical centering makes
 * Render wrap the text in a one-cell table.
 */
namespace bravavia.gen.aspx.browser
{
	using System;
	using System.ComponentModel;
	using HorizontalAlignment = System.Windows.Forms.HorizontalAlignment;
	using System.Web.UI;
	using System.Web.UI.WebControls;

	using bravavia.gen.wmrt;

	[ParseChildren()]
	public class ASPXStaticLiteral : Label,  IASPXFormControl
	{
		private BrowserControl bc = new BrowserControl();
		private HorizontalAlignment _CenterHorizontally;
		private bool _CenterVertically = false;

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
		public ASPXStaticLiteral(): base()
		{
		}
		public virtual void Initialize()
		{
			Text = (string) GetValueForClient();
			this.ID = Ctrl.Name;
			bc.GetDefaultColorsData();
			bc.Initialize();
			this.Visible = Ctrl.Visible;
			// Only "Y" centers; otherwise the field keeps its default enum value, which is Left.
			// The style call below runs in both cases.
			if (Ctrl.CtrlData.Attributes.HAlign.Equals("Y")) CenterHorizontally = HorizontalAlignment.Center;
			if (Ctrl.CtrlData.Attributes.VAlign.Equals("Y")) CenterVertically = true;
			bc.SetControlStyleTextAlign(this.Style, CenterHorizontally);
		}
		public void GetOptionalQuote()
		{
			// do nothing
		}
		public string GetControlType()
		{
			 return "StaticLiteral";
		}
		public object GetClientValue(string value)
		{
			 return null;
		}
		public object GetValueForClient()
		{
			// Replaced on every call: "\n" becomes "<br>" and "\r" is dropped, so "a\r\nb" becomes
			// "a<br>b".
			bc.specialChars = new string[][] {
				new string[] {"\n", "<br>"},
				new string[] {"\r", ""}
																 };
			return bc.SpecialCharSubstitution(Ctrl.Attributes.Str);
		}
		public string GetValueFromClient()
		{
			 return null;
		}
		public string GetControlMovingScript(string offset)
		{
			return "genGetElementById('"+this.ClientID + "').style.pixelTop += "+offset+";\n";
		}
		public void GetEvents()
		{
			// Empty
		}
		public void GetDomain()
		{
			// Empty
		}
		public void GetDefaultColors()
		{
			bc.GetDefaultColorsData();
		}
		public void AddChild(IFormControl childFormControl)
		{
			// Empty
		}
		public void Update(IOutputAdapter oa)
		{
			bc.Update(oa);
		}
		[Category("Appearance"), DefaultValue("")]
		public HorizontalAlignment CenterHorizontally 
		{
			get 
			{
				return _CenterHorizontally;
			}
			set 
			{
				_CenterHorizontally = value;
			}
		}
		public bool CenterVertically 
		{
			get 
			{
				return _CenterVertically;
			}
			set 
			{
				_CenterVertically = value;
			}
		}
		protected override void Render(HtmlTextWriter output)
		{
			if (CenterVertically)
			{
				Table outTable = new Table();
				// The table takes the label's ClientID, so scripts that look up that id, such as
				// the moving script, find the table.
				outTable.ID = ClientID;
				TableRow localizedStaticLiteralRow = new TableRow();
				TableCell localizedStaticLiteralCell = new TableCell();
				localizedStaticLiteralCell.Text = Text;
				localizedStaticLiteralRow.Cells.Add(localizedStaticLiteralCell);
				outTable.Rows.Add(localizedStaticLiteralRow);

				// The label itself is not rendered, so its style entries, font and colors are
				// copied onto the table, with vertical-align middle added.
				foreach (String key in Style.Keys)
				{
					outTable.Style[key] = Style[key];
				}

				outTable.Style["vertical-align"] = "middle";
				outTable.Font.CopyFrom(Font);
				outTable.ForeColor = ForeColor;
				outTable.BackColor = BackColor;
				outTable.RenderControl(output);
			}
			else
			{
				base.Render(output);
				output.Write("\n");
			}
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
