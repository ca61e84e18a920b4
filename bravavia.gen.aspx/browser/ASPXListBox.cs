/*
 * Renders a list box as two absolutely positioned panels. A header panel with hidden overflow
 * holds a titles table, and a scrollable panel holds a data table filled from the model's string
 * grid. Update copies top row, width, selection and scroll positions from the model. It also
 * clears ChildControlsCreated, so the next EnsureChildControls rebuilds the children through
 * CreateChildControls. CreateChildControls writes per-column CSS into the page's DocStyle control.
 * It also builds JavaScript array strings of the columns that carry click and double-click events.
 * Render applies the control style to the data table, renders both panels, and registers the
 * shared client scripts.
 */
using System;
using System.Text;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using bravavia.gen.fmrt;
using bravavia.gen.wmrt;
using Control = System.Web.UI.Control;
using bravavia.gen.vwrt;

namespace bravavia.gen.aspx.browser
{
	public class ASPXListBox : ASPXFixedSizeTable, INamingContainer, IPostBackDataHandler, IASPXFormControl, IFormControl, IListboxControl, IDotNotationListBox
	{
		protected override void Render(HtmlTextWriter writer)
		{
			// This holds the postback reference for this control plus ";". The select and
			// scrolling scripts receive it so client code can post back.
			string selectCallname = "";
			if(Page != null) 
			{
				selectCallname = Page.ClientScript.GetPostBackEventReference(this,"") + ";";
			}
			EnableTable(this.Enabled);

			if(ControlStyleCreated)
			{
				//get the data table from the controls list, because this works when it's enabled or disabled
				Table tbl = (Table)(Controls[1].Controls[0]);
				tbl.ApplyStyle(ControlStyle);
			}

			foreach(Control ctrl in Controls)
			{
				ctrl.RenderControl(writer);
			}
			// Each startup script is keyed by page type and a fixed name, so several list boxes on
			// one page register it only once. The per-instance initialization script below is
			// written inline for every list box.
			if(!Page.ClientScript.IsStartupScriptRegistered(Page.GetType(),"selectRowScript"))
				Page.ClientScript.RegisterStartupScript(Page.GetType(),"selectRowScript",EmitSelectRowScrript(selectCallname));
			if(!Page.ClientScript.IsStartupScriptRegistered(Page.GetType(),"scrollingScript"))
				Page.ClientScript.RegisterStartupScript(Page.GetType(),"scrollingScript",EmitScrollingScript(selectCallname));
			if(!Page.ClientScript.IsStartupScriptRegistered(Page.GetType(),"initTableScript"))
				Page.ClientScript.RegisterStartupScript(Page.GetType(),"initTableScript",EmitInitTableScript());
			writer.Write( EmitTableElementsInitializationScript()) ;
			
			bc.GenDisabledbyScript();
		}

		protected override void CreateChildControls()
		{
			// width keeps TableWidth as it was before widening, and the panels are sized from it.
			// With columns 50 and 100 wide, calcWidth is 240, so a TableWidth of 200 becomes 240.
			// The scroll panel stays 204 wide.
			int width = TableWidth;
			double calcWidth = 0;
			double minWidthFactor = 1.6; //Minimum width factor used in column calculation. 
			foreach(IFormControl child in bc.ChildControls)
			{
				ASPXListBoxColumn l = child as ASPXListBoxColumn;
				if(l != null) 
				{
					calcWidth += l.Ctrl.Width * minWidthFactor;
				}
			}
			if(calcWidth > TableWidth)
			{
				TableWidth = (int) calcWidth;
			}

			// The grid is indexed [row, column] and must cover RowCount rows and one column per
			// child control.
			string[,] list = (string[,])GetValueForClient();
			DataTable = null;
			EventColumnList = new StringBuilder();
			DoubleClickEventColumnList = new StringBuilder();
			ie = (Page.Request.Browser.Browser.ToUpper().IndexOf("IE")>-1);
			// The page must hold a DocStyle control with ID "DocStyle". All the CSS rules below
			// are written into it.
			Control ctrl = Page.FindControl("DocStyle");
			DocStyle docS = (DocStyle) ctrl;

			docS.AppendStyle("#",DATA_TABLE,DataTableFontCSS());
			docS.AppendTablePrefix(".","genPanel","WHITE-SPACE:nowrap; background-color:" + bc.Ctrl.BackgroundColor + ";Position:Absolute;");
			docS.AppendTablePrefix(".","genTable","rules:all;cellspacing:0;cellpadding:0;table-layout:fixed;BORDER-COLLAPSE:collapse;padding:0");
			docS.AppendTablePrefix("td,th","","CURSOR:default;TEXT-DECORATION:none;border-color:#D4D0C8;border:0;padding:0");
			docS.AppendTablePrefix("td p, th p","","WHITE-SPACE:nowrap;Overflow:hidden");
			docS.AppendTablePrefix("tr.","selected","color:#ffffff; background-color:#000080");
			docS.TableIsSet = true;
			docS.AppendTablePrefix("th","","font: 10pt 'System Proportional',Arial, sans-serif, serif, monospace, cursive, fantasy;"); 

			Panel controlPanel = new Panel();
			// The 16 pixel shift and matching width cut keep the header aligned with the data
			// panel in right-to-left mode.
			if(Ctrl.RightToLeft) //This scroll bar has been introduced in IE during right to left presentation, so make room fo it.
			controlPanel.Style.Add("Left", (Left + 16) + "px");
			else
			controlPanel.Style.Add("Left", Left + "px");
			controlPanel.Style.Add("Top", Top + "px");
			controlPanel.Style.Add("Z-Index","2");
			if(Ctrl.RightToLeft)
				controlPanel.Width = width - 16;
			else
				controlPanel.Width = width;			
			controlPanel.Style.Add("background-color",bc.Ctrl.ParentWindow.BackgroundColor);
			
			// The header panel is two pixels taller than the titles so the title row is not
			// clipped.
			controlPanel.Height = TitlesHeight + 2;
			controlPanel.Style.Add("Overflow","hidden");
			controlPanel.CssClass = "genPanel";
			int titlesCount = 0;
			foreach(Object ChildControl in bc.ChildControls)
			{
				// This cast throws InvalidCastException unless every child is an
				// ASPXListBoxColumn. With no prompts, the header is still built but hidden.
				ASPXListBoxColumn child = (ASPXListBoxColumn) ChildControl;
				if(child.Ctrl.Prompt != null)
					titlesCount++;
			}
			if(titlesCount == 0)
				controlPanel.Visible = false;
				
			Panel panel1 = new Panel();
			panel1.Style.Add("Left","0px");
			panel1.Style.Add("Top","0px");
			panel1.Style.Add("Position","Absolute");
			panel1.CssClass = "content";
			Table titlesTable = new Table();
			titlesTable.CssClass = "genTable";
			TableRow headersRowTable = new TableRow();
			// A ColGroup row is added first in both tables, so data rows start at index 1 of
			// DataTable.Rows.
			titlesTable.Rows.Add(new ASPXFixedSizeTable.ColGroup(this));
			// These become client-side arrays of column indexes. If columns 0 and 2 have click
			// events, EventColumnList ends as "[0,2]". A column with two click events appears
			// twice.
			EventColumnList.Append("[");
			DoubleClickEventColumnList.Append("[");			
			int columnNumberIndex = 0;
			bool addedEventCommaHelper = false; // For managing commas when columns have multiple events.
			bool dblClickAddedCommaHelper = false;
			foreach (Object ChildControl in bc.ChildControls)
			{
				ASPXListBoxColumn child = (ASPXListBoxColumn) ChildControl;
				if(child.Ctrl.CtrlData.EventList.Count > 0) //parse event click presence
				{
					foreach(Object evtCtrl in (System.Collections.IList)child.Ctrl.CtrlData.EventList)
					{
						Event clickEvt = (Event) evtCtrl;
						if (clickEvt.IsEventClick()) 
						{
							if(addedEventCommaHelper)
							{
								EventColumnList.Append(",");
							}
							addedEventCommaHelper = true;
							EventColumnList.Append(Convert.ToString(columnNumberIndex));
						}
						if (clickEvt.IsEventDoubleClick()) 
						{
							if(dblClickAddedCommaHelper)
							{
								DoubleClickEventColumnList.Append(",");
							}
							dblClickAddedCommaHelper = true;
							DoubleClickEventColumnList.Append(Convert.ToString(columnNumberIndex));
						}
					} //end foreach
				} //end if(list...
				// The index advances for every column, whether or not it has events, so indexes
				// match column positions.
				columnNumberIndex++;

				// The column control itself becomes the header cell.
				headersRowTable.Cells.Add(child); 
				child.RenderCSS(UniqueID,docS);
				// Data cells get this same "c"+ID class, so the rule built here styles the whole
				// column.
				string currentCss = "c" + child.ID;
				docS.AppendPrefix("td.",currentCss);
				bool Applied = false;
				// For a bold column with no size or font type, this builds "font: bold 10pt
				// Arial".
				string Font = "font:";
				Presentation pres = child.Ctrl.CtrlData.Presentation;
				
				if(pres.Bold)
				{
					Font = Font + " bold";
					Applied = true;
				}	
				if(pres.Italic)
				{
					Font = Font + " italic";
					Applied = true;
				}
				if(pres.FontSize != null)
				{
					Font = Font + " " + pres.FontSize;
					Applied = true;
				}
				else
				{
					Font = Font + " 10pt";
				}	
				if(pres.FontType != null)
				{
					Font = Font + " " + pres.FontType;
					Applied = true;
				}
				else
				{
					Font = Font + " " + "Arial";
				}

				// The font rule is emitted only if at least one setting was given. A column using
				// only the defaults gets no font declaration.
				if(Applied)
					docS.AppendStyle(Font);
				// Padding goes on the left in right-to-left mode and on the right otherwise. The
				// column's DataAlignment completes text-align, and AppendSuffix closes the rule.
				if(Ctrl.RightToLeft)
					docS.AppendStyle("padding-left:4px;text-align:");
				else
					docS.AppendStyle("padding-right:4px;text-align:");
				docS.AppendStyle(child.DataAlignment);
				docS.AppendSuffix();

			} //end foreach (for loop)
			EventColumnList.Append("]");
			DoubleClickEventColumnList.Append("]");
			titlesTable.Rows.Add(headersRowTable);
			panel1.Controls.Add(titlesTable);
			
			Panel tablePanel = new Panel();
			tablePanel.CssClass = "genPanel";
			if(Ctrl.RightToLeft)
				tablePanel.Attributes["dir"] = "rtl";
			tablePanel.Style.Add("Left",Left + "px");
			// The data panel starts directly below the titles, at Top + TitlesHeight.
			tablePanel.Style.Add("Top",Top + TitlesHeight + "px");
			
			panel1.ID = TITLES_PANEL_ID;
			tablePanel.Style.Add("Overflow","auto");
			tablePanel.Style.Add("visibility", Ctrl.Visible ? "visible" : "hidden");
			tablePanel.Style.Add("Z-Index","5");
			
			tablePanel.Style.Add("border-style", "solid");
			tablePanel.Style.Add("border-color", "#ffffff");
			tablePanel.Style.Add("border-width", "2 1 1 2");
			tablePanel.Style.Add("border-style", "Ridge");

			tablePanel.Width = width + 4;
			tablePanel.Height = TableHeight;
			tablePanel.ID = TABLE_PANEL_ID;
			// Scroll, click and double-click handlers do nothing until the client sets
			// loadingCompleted. Clicks before then return false.
			tablePanel.Attributes["onscroll"] = "if (loadingCompleted) scrollTable();";
			// This is the selection string from Update, which is "new Array()" when the model has
			// none.
			tablePanel.Attributes["selectedRows"] = SelectedRows;

			DataTable = new Table();
			DataTable.CssClass = "genTable";
			DataTable.Style.Add("Width","0px");
			DataTable.Enabled = Ctrl.Enabled;
			DataTable.Attributes["BorderColor"] = bc.Ctrl.BackgroundColor;
			DataTable.ID = DATA_TABLE_ID;
			DataTable.Attributes.Add("onclick","if (loadingCompleted) cellClick(); else return false;");
			DataTable.Attributes.Add("ondblclick","if (loadingCompleted) dblcellClick(); else return false;");
			DataTable.Attributes.Add("adjustPosition", Ctrl.AdjustPosition ? "true" : "false");
			DataTable.Attributes.Add("multiSelect", Ctrl.IsMultiSelection ? "true" : "false");
			DataTable.Attributes.Add("extendedSelect", Ctrl.IsExtendedSelection ? "true" : "false");
			DataTable.Attributes.Add("eventColumns", EventColumnList.ToString() );
			DataTable.Attributes.Add("dblEventColumns", DoubleClickEventColumnList.ToString() );
			DataTable.Attributes.Add("name", Ctrl.Name);
			DataTable.Attributes.Add("rcid", Convert.ToString(Ctrl.Id));
			// Each control-level event sets an attribute whose name and value are the event name.
			// Client script can then test for the attribute's presence.
			if(Ctrl.CtrlData.EventList.Count > 0) {
				foreach(Object evtCtrl in (System.Collections.IList)Ctrl.CtrlData.EventList)
				{
					Event clickEvt = (Event) evtCtrl;
					if (clickEvt.IsEventClick()) 
					{
						DataTable.Attributes.Add("Click","Click");
					}
					if (clickEvt.IsEventDoubleClick()) 
					{
						DataTable.Attributes.Add("DoubleClick","DoubleClick");
					}
					if (clickEvt.IsLeftMouseBtnDown()) 
					{
						DataTable.Attributes.Add("LeftMouseBtnDown","LeftMouseBtnDown");
					}
					if (clickEvt.IsLeftMouseBtnUp()) 
					{
						DataTable.Attributes.Add("LeftMouseBtnUp","LeftMouseBtnUp");
					}
					if (clickEvt.IsRightMouseBtnDown()) 
					{
						DataTable.Attributes.Add("RightMouseBtnDown","RightMouseBtnDown");
					}
					if (clickEvt.IsRightMouseBtnUp()) 
					{
						DataTable.Attributes.Add("RightMouseBtnUp","RightMouseBtnUp");
					}
					if (clickEvt.IsEventScrollTop()) 
					{
						DataTable.Attributes.Add("ScrollTop","ScrollTop");
					}
					if (clickEvt.IsEventScrollBottom()) 
					{
						DataTable.Attributes.Add("ScrollBottom","ScrollBottom");
					}
				} //end foreach
			} //end if(list...
	

			NumRows = ((bravavia.gen.wmrt.Control)Ctrl).RowCount;
			DataTable.Rows.Add(new ASPXFixedSizeTable.ColGroup(this));
			// numcells counts every child. A child that is not an ASPXListBoxColumn makes child
			// null and child.ID throw.
			numcells = bc.ChildControls.Count;
			for(int i = 0; i < NumRows; i++)
			{
				TableRow row = new TableRow();
				row.ID = "R" + i;
				for(int j = 0; j < numcells; j++)
				{
					ASPXListBoxColumn child = (bc.ChildControls[j]) as ASPXListBoxColumn;
					TableCell cell = new TableCell();
					// An empty value becomes "<p>&nbsp;</p>" so the cell keeps its height. "A&B"
					// is HTML-encoded to "<p>A&amp;B</p>".
					cell.Text = "<p>" + (list[i,j].Length > 0? System.Web.HttpUtility.HtmlEncode(list[i,j]) : "&nbsp;") + "</p>";
					cell.CssClass = "c"+child.ID;
					// Row 2, column 1 gets the ID "R2C1" inside row "R2".
					cell.ID = "R" + i + "C" + j;
							
					row.Cells.Add(cell);
				}		
				DataTable.Rows.Add(row);
			}

			tablePanel.Controls.Add(DataTable);
			controlPanel.Controls.Add(panel1);
		
			// The header panel must be added before the data panel, because Render reads the data
			// table from Controls[1].
			Controls.Add(controlPanel);
			Controls.Add(tablePanel);

			bc.UpdateAttributes();
		}



		public override string  GetControlType()
		{
			return "ListBox";
		}

		public override void  Update(IOutputAdapter oa)
		{
			if(Page != null) 
			{
				// Clearing this makes ASP.NET call CreateChildControls again, so the tables
				// reflect the new model state.
				this.ChildControlsCreated = false;
			
				TopRow = ((bravavia.gen.wmrt.Control)Ctrl).TopRow;
			
				// The same 1.6 factor is used for columns in CreateChildControls. A model width of
				// 100 gives a TableWidth of 160.
				TableWidth = Convert.ToInt32(Ctrl.Width * 1.6);
			
				SelectedRows = ((bravavia.gen.wmrt.Control)Ctrl).SelectedRows;
				if(SelectedRows == null) SelectedRows = "new Array()";
				double width = 0;
				string scrollPos = ((bravavia.gen.wmrt.Control)Ctrl).VHScrollPositions;
				if(scrollPos != null && scrollPos.Length > 0)
				{
				
					// The expected format is "vertical,horizontal", such as "30,12". A value
					// without a comma throws IndexOutOfRangeException on positions[1].
					string[] positions = scrollPos.Split(',');
					VerticalScrollPosition = positions[0]; 
					HorizontalScrollPosition = positions[1];
				}
				else
				{
					VerticalScrollPosition = "0";
					if(!Ctrl.RightToLeft)
					HorizontalScrollPosition = "0";
						 
					else
					{
						// With no saved position, right-to-left tables start scrolled to the right
						// end. Columns 100 and 100 give 320, so a TableWidth of 160 sets the
						// horizontal position to 320-160-4 = 156.
						foreach(IFormControl child in bc.ChildControls)
						{
							ASPXListBoxColumn l = child as ASPXListBoxColumn;
							if(l != null) 
							{
								width += l.Ctrl.Width * 1.6;
							}
						}
						if((int) width > TableWidth)
							HorizontalScrollPosition = Convert.ToString((int) width -TableWidth -4);
						else
							HorizontalScrollPosition = "0";
					 }
				}
				// Per-request event details are reset for the new render.
				SelectedCell = "";
				EventType = "";
				EventIdSource = "";
			}
			// The BrowserControl update runs even when there is no Page.
			bc.Update(oa);
		}

		public override string GetVHScrollPositions()
		{
			// This produces the "vertical,horizontal" format that Update parses. Missing ViewState
			// entries leave a side empty, down to just ",".
			return (string) ViewState[VerticalScrollPositionID] + "," + (string) ViewState[HorizontalScrollPositionID];
		}

		/// <summary>
		/// IFormControl.Style
		/// </summary>
		CssStyleCollection IFormControl.Style
		{
			get {return Style;}
		}
	}
}
