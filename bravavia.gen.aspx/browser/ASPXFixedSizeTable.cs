/*
 * Turns a runtime control's string[,] value into an HTML table and carries what the user does
 * there back to the server. CreateChildControls builds the titles and data panels, and ColGroup
 * makes them share column widths. OnPreRender registers the hidden fields, and Render writes the
 * shared client scripts once per page plus one registration line per table. On post back,
 * LoadPostData copies the fields into ViewState; when an event was set, RaisePostDataChangedEvent
 * routes it. Update copies the runtime control's selection and scroll state into ViewState and
 * forces a rebuild, and all per-table state lives in ViewState-backed string properties.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using bravavia.gen.fmrt;
using bravavia.gen.wmrt;
using Control = System.Web.UI.Control;

namespace bravavia.gen.aspx.browser
{
	/// <summary>
	/// Table of a group view's rows, one column per child ASPXListBoxColumn: a titles panel over a
	/// scrolling data panel. The selected rows, the clicked cell, the event and the scroll positions
	/// go to the client in hidden fields and come back through LoadPostData. Built for the control
	/// type "FixedSizeTable", and the base of the list box and the varying size table.
	/// </summary>
	public class ASPXFixedSizeTable : WebControl, INamingContainer, IPostBackDataHandler, IASPXFormControl, IListboxControl, IDotNotationListBox
	{
		// Client ids are "<ClientID>_" + these; the client scripts find one from the other.
		public const string DATA_TABLE_ID = "DATATABLE";
		public const string TABLE_PANEL_ID = "TABLEPANEL";
		public const string TITLES_PANEL_ID = "TITLESPANEL";
		/// <summary>
		/// These keys serve both as ViewState keys and, through HiddenFieldName, as hidden field
		/// names; genTableField in the client script rebuilds the same names as '__' + prefix +
		/// key.
		/// </summary>
		protected const string VerticalScrollPositionID = "VSCROLL";
		protected const string HorizontalScrollPositionID = "HSCROLL";
		private const string SelectedRowsID = "SELECTEDROWS";
		private const string SelectedCellID = "SELECTEDCELL";
		private const string EventTypeID = "EVENTTYPE";
		/// <summary>
		/// Pixel height of the title row, used by TitlesHeight.
		/// </summary>
		private const int TitleRowHeight = 20;

		/// <summary>
		/// Holds the runtime control, the parent and the child columns; most members here delegate
		/// to it.
		/// </summary>
		protected BrowserControl bc = new BrowserControl();
		public Table DataTable;
		public StringBuilder EventColumnList;
		public StringBuilder DoubleClickEventColumnList;
		/// <summary>
		/// Set in CreateChildControls from the runtime control's RowCount.
		/// </summary>
		public int NumRows;
		/// <summary>
		/// Number of child columns, set in CreateChildControls.
		/// </summary>
		protected int numcells;
		/// <summary>
		/// Set in CreateChildControls: true when the upper-cased browser name contains "IE".
		/// </summary>
		public bool ie;

		public IControl Ctrl
		{
			get { return bc.Ctrl; }
			set { bc.Ctrl = value; }
		}

		public IFormControl ParentControl
		{
			get { return bc.ParentControl; }
			set { bc.ParentControl = value; }
		}

		public IList ChildControls
		{
			get { return bc.ChildControls; }
		}

		/// <summary>
		/// Returns the fallback when the key is unset or holds something other than a string.
		/// </summary>
		private string State(string key, string none)
		{
			string value = ViewState[key] as string;
			return value == null ? none : value;
		}

		public string SelectedRows
		{
			// The selection is a script array literal of zero-based row numbers, as genSelectRow
			// writes it, e.g. "[0,3]"; "[]" means no row is selected.
			get { return State(SelectedRowsID, "[]"); }
			set { ViewState[SelectedRowsID] = value; }
		}

		/// <summary>
		/// The clicked cell as "R<row>C<column>", or "" when nothing was clicked.
		/// </summary>
		public string SelectedCell
		{
			get { return State(SelectedCellID, ""); }
			set { ViewState[SelectedCellID] = value; }
		}

		public string EventType
		{
			get { return State(EventTypeID, ""); }
			set { ViewState[EventTypeID] = value; }
		}

		public string EventIdSource
		{
			get { return State("EventIdSource", ""); }
			set { ViewState["EventIdSource"] = value; }
		}

		public string TopRow
		{
			get { return State("TopRow", "-1"); }
			set { ViewState["TopRow"] = value; }
		}

		public string VerticalScrollPosition
		{
			get { return State(VerticalScrollPositionID, "0"); }
			set { ViewState[VerticalScrollPositionID] = value; }
		}

		public string HorizontalScrollPosition
		{
			get { return State(HorizontalScrollPositionID, "0"); }
			set { ViewState[HorizontalScrollPositionID] = value; }
		}

		public int TableWidth
		{
			// Until Update or a caller stores a width, this falls back to the control's width
			// scaled by XFactor.
			get { return ViewState["TableWidth"] == null ? (int)(Ctrl.Width * BrowserControl.XFactor) : (int)ViewState["TableWidth"]; }
			set { ViewState["TableWidth"] = value; }
		}

		public int Left
		{
			// Design coordinates are scaled by the same factors as the width and height.
			get { return (int)(Ctrl.Left * BrowserControl.XFactor); }
		}

		public int Top
		{
			get { return (int)(Ctrl.Top * BrowserControl.YFactor); }
		}

		/// <summary>
		/// One title row when any column has a prompt, none otherwise.
		/// </summary>
		public int TitlesHeight
		{
			get
			{
				foreach (IFormControl column in bc.ChildControls)
				{
					// A single prompt on any column is enough to add the whole title row.
					if (column.Ctrl.Prompt != null) return TitleRowHeight;
				}
				return 0;
			}
		}

		public int TableHeight
		{
			// The data panel gets what is left under the title row, so both panels together fill
			// the scaled height; e.g. a scaled height of 200 with prompts leaves 180.
			get { return (int)(Ctrl.Height * BrowserControl.YFactor) - TitlesHeight; }
		}

		public string DATA_TABLE
		{
			get { return ClientID + "_" + DATA_TABLE_ID; }
		}

		private string HiddenFieldName(string key)
		{
			// Gives "__" + ClientID + "_" + key, the same name the client's genTableField builds
			// from its prefix p.
			return "__" + ClientID + "_" + key;
		}

		public string DataTableFontCSS()
		{
			Presentation p = Ctrl.CtrlData.Presentation;
			// With Bold set and no size or type this yields "font: bold 10pt Arial;".
			return "font:" + (p.Bold ? " bold" : "") + (p.Italic ? " italic" : "")
				+ " " + (p.FontSize != null ? p.FontSize : "10") + "pt " + (p.FontType != null ? p.FontType : "Arial") + ";";
		}

		public void EnableTable(bool enabled)
		{
			if (DataTable != null) DataTable.Enabled = enabled;
		}

		/// <summary>
		/// The first row of the titles and of the data table: one col a column, so both tables
		/// share the column widths.
		/// </summary>
		public class ColGroup : TableRow
		{
			private ASPXFixedSizeTable _Table;

			public ColGroup(ASPXFixedSizeTable table)
			{
				_Table = table;
			}

			/// <summary>
			/// Writes a colgroup element in place of a row, so the browser's rows collection holds
			/// only data rows; children that are not ASPXListBoxColumn add no col.
			/// </summary>
			protected override void Render(HtmlTextWriter writer)
			{
				writer.Write("<colgroup>");
				foreach (IFormControl child in _Table.ChildControls)
				{
					ASPXListBoxColumn column = child as ASPXListBoxColumn;
					if (column != null) writer.Write("<col style=\"width:" + column.ColWidth + "\">");
				}
				writer.Write("</colgroup>");
			}
		}

		protected override void OnInit(EventArgs e)
		{
			base.OnInit(e);
			// LoadPostData runs on every post back, whichever control posted it.
			if (Page != null) Page.RegisterRequiresPostBack(this);
		}

		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);
			// The selection and the scroll positions go out with their current values. The cell
			// and the event go out empty, so a post back with no click or scroll brings no event
			// back.
			Page.ClientScript.RegisterHiddenField(HiddenFieldName(SelectedRowsID), SelectedRows);
			Page.ClientScript.RegisterHiddenField(HiddenFieldName(SelectedCellID), "");
			Page.ClientScript.RegisterHiddenField(HiddenFieldName(EventTypeID), "");
			Page.ClientScript.RegisterHiddenField(HiddenFieldName(VerticalScrollPositionID), VerticalScrollPosition);
			Page.ClientScript.RegisterHiddenField(HiddenFieldName(HorizontalScrollPositionID), HorizontalScrollPosition);
		}

		protected override void CreateChildControls()
		{
			// Indexed [row, column] for every row and column below, so it needs at least RowCount
			// rows and one column per child.
			string[,] values = (string[,])GetValueForClient();
			ie = (Page.Request.Browser.Browser.ToUpper().IndexOf("IE") > -1);
			// The page must hold a control with ID "DocStyle"; the table's styles are appended to
			// it.
			DocStyle docStyle = (DocStyle)Page.FindControl("DocStyle");
			docStyle.AppendStyle("#", DATA_TABLE, DataTableFontCSS());
			docStyle.AppendTablePrefix(".", "genPanel", "WHITE-SPACE:nowrap; background-color:" + bc.Ctrl.BackgroundColor + ";Position:Absolute;");
			docStyle.AppendTablePrefix(".", "genTable", "table-layout:fixed;BORDER-COLLAPSE:collapse;padding:0");
			docStyle.AppendTablePrefix("td p, th p", "", "WHITE-SPACE:nowrap;Overflow:hidden;margin:0");
			// The "selected" class is what genShowSelection puts on chosen rows.
			docStyle.AppendTablePrefix("tr.", "selected", "color:#ffffff; background-color:#000080");
			docStyle.TableIsSet = true;

			Panel titlesPanel = new Panel();
			titlesPanel.CssClass = "genPanel";
			titlesPanel.Style["Left"] = Left + "px";
			titlesPanel.Style["Top"] = Top + "px";
			titlesPanel.Style["Overflow"] = "hidden";
			titlesPanel.Width = TableWidth;
			titlesPanel.Height = TitlesHeight;
			// With no prompts the titles panel is not rendered.
			titlesPanel.Visible = TitlesHeight > 0;
			Panel titles = new Panel();
			// scrollTable moves this inner panel left by the data panel's scrollLeft, which keeps
			// the titles over their columns.
			titles.ID = TITLES_PANEL_ID;
			titles.Style["Position"] = "Absolute";
			Table titlesTable = new Table();
			titlesTable.CssClass = "genTable";
			titlesTable.Rows.Add(new ColGroup(this));
			TableRow titlesRow = new TableRow();

			// These build script array literals of zero-based column indexes that have click or
			// double click events, e.g. "[0,2]"; the Length > 1 test puts a comma only after the
			// first entry.
			EventColumnList = new StringBuilder("[");
			DoubleClickEventColumnList = new StringBuilder("[");
			numcells = bc.ChildControls.Count;
			for (int c = 0; c < numcells; c++)
			{
				// Every child must be an ASPXListBoxColumn here; the cast throws otherwise,
				// whereas ColGroup skips other children.
				ASPXListBoxColumn column = (ASPXListBoxColumn)bc.ChildControls[c];
				if (column.Ctrl.CtrlData.HasEvent(Event.EVENT_CLICK))
					EventColumnList.Append(EventColumnList.Length > 1 ? "," : "").Append(c);
				if (column.Ctrl.CtrlData.HasEvent(Event.EVENT_DOUBLECLICK))
					DoubleClickEventColumnList.Append(DoubleClickEventColumnList.Length > 1 ? "," : "").Append(c);
				// The column control itself is the title cell.
				titlesRow.Cells.Add(column);
				// The "c" + column ID class gives each data cell its column's alignment.
				docStyle.AppendStyle("td.", "c" + column.ID, "text-align:" + column.DataAlignment);
			}
			EventColumnList.Append("]");
			DoubleClickEventColumnList.Append("]");
			titlesTable.Rows.Add(titlesRow);
			titles.Controls.Add(titlesTable);
			titlesPanel.Controls.Add(titles);

			Panel tablePanel = new Panel();
			tablePanel.ID = TABLE_PANEL_ID;
			tablePanel.CssClass = "genPanel";
			tablePanel.Style["Left"] = Left + "px";
			// The data panel starts right under the titles, or at Top when there are none.
			tablePanel.Style["Top"] = (Top + TitlesHeight) + "px";
			tablePanel.Style["Overflow"] = "auto";
			// Hidden through style rather than Visible, so the panel is still rendered; initTable
			// makes it visible when a move function exists for it.
			tablePanel.Style["visibility"] = Ctrl.Visible ? "visible" : "hidden";
			tablePanel.Width = TableWidth;
			tablePanel.Height = TableHeight;
			// Scroll and click handlers do nothing until genInitTables sets loadingCompleted, so
			// restoring scroll positions posts no event.
			tablePanel.Attributes["onscroll"] = "if (loadingCompleted) scrollTable();";
			// The client's working copy of the selection, which genSelectRow and genShowSelection
			// read and rewrite.
			tablePanel.Attributes["selectedRows"] = SelectedRows;

			DataTable = new Table();
			DataTable.ID = DATA_TABLE_ID;
			DataTable.CssClass = "genTable";
			DataTable.Enabled = Ctrl.Enabled;
			// Returning false before loading completes cancels the click.
			DataTable.Attributes.Add("onclick", "if (loadingCompleted) cellClick(); else return false;");
			DataTable.Attributes.Add("ondblclick", "if (loadingCompleted) dblcellClick(); else return false;");
			DataTable.Attributes.Add("multiSelect", Ctrl.IsMultiSelection ? "true" : "false");
			DataTable.Attributes.Add("extendedSelect", Ctrl.IsExtendedSelection ? "true" : "false");
			DataTable.Attributes.Add("eventColumns", EventColumnList.ToString());
			DataTable.Attributes.Add("dblEventColumns", DoubleClickEventColumnList.ToString());
			DataTable.Attributes.Add("name", Ctrl.Name);
			DataTable.Attributes.Add("rcid", Convert.ToString(Ctrl.Id));
			// Table-level events: genTableEvent and scrollTable post back when the table carries
			// an attribute named after the event type.
			if (Ctrl.CtrlData.HasEvent(Event.EVENT_CLICK)) DataTable.Attributes.Add("Click", "Click");
			if (Ctrl.CtrlData.HasEvent(Event.EVENT_DOUBLECLICK)) DataTable.Attributes.Add("DoubleClick", "DoubleClick");

			NumRows = ((bravavia.gen.wmrt.Control)Ctrl).RowCount;
			DataTable.Rows.Add(new ColGroup(this));
			for (int r = 0; r < NumRows; r++)
			{
				TableRow row = new TableRow();
				// Row ids render as prefix + "R" + r; genShowSelection strips prefix plus "R" to
				// get the row number back.
				row.ID = "R" + r;
				for (int c = 0; c < numcells; c++)
				{
					TableCell cell = new TableCell();
					// For example, cell "R2C1" renders as prefix + "R2C1". genTableEvent strips
					// the prefix and parses row 2 from "2C1" and column 1 from after the "C".
					cell.ID = "R" + r + "C" + c;
					cell.CssClass = "c" + ((ASPXListBoxColumn)bc.ChildControls[c]).ID;
					// An empty value becomes a non-breaking space so the cell keeps its height;
					// other text is HTML-encoded.
					cell.Text = "<p>" + (values[r, c].Length > 0 ? System.Web.HttpUtility.HtmlEncode(values[r, c]) : "&nbsp;") + "</p>";
					row.Cells.Add(cell);
				}
				DataTable.Rows.Add(row);
			}
			tablePanel.Controls.Add(DataTable);
			Controls.Add(titlesPanel);
			Controls.Add(tablePanel);
			bc.UpdateAttributes();
		}

		protected override void Render(HtmlTextWriter writer)
		{
			// The post back carries an empty argument; the event type travels in the hidden field
			// instead.
			string postBack = Page.ClientScript.GetPostBackEventReference(this, "") + ";";
			EnableTable(Enabled);
			foreach (Control child in Controls)
			{
				child.RenderControl(writer);
			}
			// The shared functions are registered once per page type key, so several tables use
			// one copy.
			if (!Page.ClientScript.IsStartupScriptRegistered(Page.GetType(), "selectRowScript"))
				Page.ClientScript.RegisterStartupScript(Page.GetType(), "selectRowScript", EmitSelectRowScrript(postBack));
			if (!Page.ClientScript.IsStartupScriptRegistered(Page.GetType(), "scrollingScript"))
				Page.ClientScript.RegisterStartupScript(Page.GetType(), "scrollingScript", EmitScrollingScript(postBack));
			if (!Page.ClientScript.IsStartupScriptRegistered(Page.GetType(), "initTableScript"))
				Page.ClientScript.RegisterStartupScript(Page.GetType(), "initTableScript", EmitInitTableScript());
			// Written per table: it adds this table's prefix to genTables for genInitTables. Each
			// write resets loadingCompleted.
			writer.Write(EmitTableElementsInitializationScript());
			bc.GenDisabledbyScript();
		}

		/// <summary>
		/// cellClick and dblcellClick: select the clicked row (toggle it in a multiple selection),
		/// keep the selection and the cell in the hidden fields, and post back when the table or
		/// the clicked column has that event.
		/// </summary>
		public string EmitSelectRowScrript(string postBack)
		{
			// With selection [1,3], a multiple-selection click on row 3 gives [1], and a click on
			// row 5 gives [1,3,5]. In a single selection any click gives just [row].
			return "\r\n<script language=javascript>\r\n"
				+ "function genTableField(p,key){return document.getElementById('__'+p+key);}\r\n"
				+ "function genShowSelection(p){var panel=document.getElementById(p+'" + TABLE_PANEL_ID + "');var sel=eval(panel.getAttribute('selectedRows'))||[];"
				+ "var rows=panel.getDataTable().rows;for(var i=0;i<rows.length;i++){var n=rows[i].id.substr(p.length+1);var on=false;"
				+ "for(var j=0;j<sel.length;j++)if(sel[j]==n)on=true;rows[i].className=on?'selected':'';}}\r\n"
				+ "function genSelectRow(p,row,multi){var panel=document.getElementById(p+'" + TABLE_PANEL_ID + "');var sel=eval(panel.getAttribute('selectedRows'))||[];"
				+ "var kept=[];var found=false;for(var i=0;i<sel.length;i++){if(sel[i]==row)found=true;else kept.push(sel[i]);}"
				+ "if(!multi)kept=[];if(!multi||!found)kept.push(row);var s='['+kept.join(',')+']';"
				+ "panel.setAttribute('selectedRows',s);genTableField(p,'" + SelectedRowsID + "').value=s;genShowSelection(p);}\r\n"
				+ "function genTableEvent(type,columns){var e=window.event;var cell=e?(e.srcElement||e.target):null;"
				+ "while(cell&&cell.tagName!='TD')cell=cell.parentNode;if(cell==null)return;var table=cell;while(table.tagName!='TABLE')table=table.parentNode;"
				+ "if(table.disabled||cell.getAttribute('isprotected')=='true')return;"
				+ "var p=table.id.substr(0,table.id.indexOf('" + DATA_TABLE_ID + "'));var id=cell.id.substr(p.length);"
				+ "var row=parseInt(id.substr(1));var col=parseInt(id.substr(id.indexOf('C')+1));"
				+ "genSelectRow(p,row,table.getAttribute('multiSelect')=='true'||table.getAttribute('extendedSelect')=='true');"
				+ "genTableField(p,'" + SelectedCellID + "').value=id;var post=table.getAttribute(type)!=null;"
				+ "var cols=eval(table.getAttribute(columns))||[];for(var i=0;i<cols.length;i++)if(cols[i]==col)post=true;"
				+ "if(post){genTableField(p,'" + EventTypeID + "').value=type;" + postBack + "}}\r\n"
				+ "function cellClick(){genTableEvent('Click','eventColumns');}\r\n"
				+ "function dblcellClick(){genTableEvent('DoubleClick','dblEventColumns');}\r\n"
				+ "</script>";
		}

		/// <summary>
		/// scrollTable: keeps the titles over their columns and the positions in the hidden fields,
		/// and posts ScrollTop or ScrollBottom when the rows reach the top or the bottom and the
		/// table has that event.
		/// </summary>
		public string EmitScrollingScript(string postBack)
		{
			// ScrollTop fires when the panel returns to 0 from a positive position. ScrollBottom
			// fires when it moved down and its bottom is within one pixel of the content's end.
			return "\r\n<script language=javascript>\r\n"
				+ "function scrollTable(){var e=window.event;var panel=e?(e.srcElement||e.target):null;if(panel==null)return;"
				+ "var p=panel.id.substr(0,panel.id.indexOf('" + TABLE_PANEL_ID + "'));var titles=document.getElementById(p+'" + TITLES_PANEL_ID + "');"
				+ "var v=genTableField(p,'" + VerticalScrollPositionID + "');var was=parseInt(v.value)||0;var top=panel.scrollTop;"
				+ "if(titles)titles.style.left=(-panel.scrollLeft)+'px';v.value=top;"
				+ "genTableField(p,'" + HorizontalScrollPositionID + "').value=panel.scrollLeft;"
				+ "var type=top==0&&was>0?'ScrollTop':top>was&&top+panel.clientHeight>=panel.scrollHeight-1?'ScrollBottom':null;"
				+ "var table=panel.getDataTable();if(type&&!table.disabled&&table.getAttribute(type)!=null){genTableField(p,'" + EventTypeID + "').value=type;" + postBack + "}}\r\n"
				+ "</script>";
		}

		/// <summary>
		/// initTable runs for every table of the page once the page has loaded, with every table's
		/// scripts on it (genInitTables, called from ief.js): it gives the panel its getDataTable,
		/// shows the selection, restores the scroll positions and shows a varying size table after
		/// moving the controls below it.
		/// </summary>
		public string EmitInitTableScript()
		{
			return "\r\n<script language=javascript>\r\n"
				+ "function initTable(p){var panel=document.getElementById(p+'" + TABLE_PANEL_ID + "');"
				+ "panel.getDataTable=function(){return document.getElementById(p+'" + DATA_TABLE_ID + "');};genShowSelection(p);"
				+ "panel.scrollTop=genTableField(p,'" + VerticalScrollPositionID + "').value;panel.scrollLeft=genTableField(p,'" + HorizontalScrollPositionID + "').value;"
				+ "var move=window[p+'" + TABLE_PANEL_ID + "_MvCtrls'];if(move){panel.style.visibility='visible';move(p);}}\r\n"
				+ "function genInitTables(){for(var i=0;i<genTables.length;i++)initTable(genTables[i]);loadingCompleted=true;}\r\n"
				+ "</script>";
		}

		public string EmitTableElementsInitializationScript()
		{
			// genTables is created only once, so the pushes of all tables accumulate.
			return "\r\n<script language=javascript>var loadingCompleted=false;if(typeof genTables=='undefined')var genTables=[];"
				+ "genTables.push('" + ClientID + "_');</script>";
		}

		public virtual bool LoadPostData(string postDataKey, NameValueCollection postCollection)
		{
			// A null value means the post carried none of this table's fields; state is then left
			// as it was and no event is raised.
			string selectedRows = postCollection[HiddenFieldName(SelectedRowsID)];
			if (selectedRows == null) return false;
			SelectedRows = selectedRows;
			SelectedCell = postCollection[HiddenFieldName(SelectedCellID)];
			EventType = postCollection[HiddenFieldName(EventTypeID)];
			VerticalScrollPosition = postCollection[HiddenFieldName(VerticalScrollPositionID)];
			HorizontalScrollPosition = postCollection[HiddenFieldName(HorizontalScrollPositionID)];
			// Only a non-empty event type makes the page call RaisePostDataChangedEvent.
			return EventType != null && EventType.Length > 0;
		}

		/// <summary>
		/// An event of the clicked column goes to that column, any other to the table.
		/// </summary>
		public virtual void RaisePostDataChangedEvent()
		{
			string cell = SelectedCell;
			// The column index is parsed after the "C"; e.g. "R2C1" selects child 1.
			IFormControl column = cell.Length > 0 ? (IFormControl)bc.ChildControls[Convert.ToInt32(cell.Substring(cell.IndexOf('C') + 1))] : null;
			// The clicked column must itself have the event. A scroll event after a click on a
			// column without that event goes to the table.
			if (column != null && column.Ctrl.CtrlData.HasEvent(EventType))
			{
				EventIdSource = Convert.ToString(column.Ctrl.Id);
				// The window id comes from the parent window's data and is passed with the column
				// id.
				BrowserEvent.Load(Context, EventType, column.Ctrl.Id, Convert.ToInt32(((ControlData)Ctrl.ParentWindow.WindowData).Id), Ctrl.ParentWindow);
			}
			else
			{
				EventIdSource = Convert.ToString(Ctrl.Id);
				bc.AnyEvent(Context, EventType);
			}
		}

		public virtual void Initialize()
		{
			// The runtime control's name becomes the ID, and so part of the ClientID every script
			// prefix is built from.
			ID = Ctrl.Name;
			bc.Initialize();
			bc.SetDisabledByFlag();
		}

		public virtual string GetControlType()
		{
			return "FixedSizeTable";
		}

		public void AddChild(IFormControl childFormControl)
		{
			bc.AddChild(childFormControl);
		}

		/// <summary>
		/// Takes the runtime control's state and has the table built again at the next render.
		/// </summary>
		public virtual void Update(IOutputAdapter oa)
		{
			if (Page != null)
			{
				// Clearing this makes ASP.NET run CreateChildControls again before rendering,
				// picking up the new rows and values.
				ChildControlsCreated = false;
				bravavia.gen.wmrt.Control control = (bravavia.gen.wmrt.Control)Ctrl;
				TopRow = control.TopRow;
				TableWidth = (int)(Ctrl.Width * BrowserControl.XFactor);
				SelectedRows = control.SelectedRows == null ? "[]" : control.SelectedRows;
				// VHScrollPositions is "vertical,horizontal", e.g. "120,0"; GetVHScrollPositions
				// writes the same form, and a missing second part means 0.
				string[] positions = (control.VHScrollPositions == null ? "0,0" : control.VHScrollPositions).Split(',');
				VerticalScrollPosition = positions[0];
				HorizontalScrollPosition = positions.Length > 1 ? positions[1] : "0";
				// These are cleared so an event from the last post back is not reported again.
				SelectedCell = "";
				EventType = "";
				EventIdSource = "";
			}
			bc.Update(oa);
		}

		public object GetClientValue(string value)
		{
			return value;
		}

		public object GetValueForClient()
		{
			return Ctrl.Value as string[,];
		}

		public string GetValueFromClient()
		{
			return SelectedRows;
		}

		public string GetControlMovingScript(string offset)
		{
			// Moves the data panel down by offset pixels through the script's pixelTop.
			return "genGetElementById('" + ClientID + "_" + TABLE_PANEL_ID + "').style.pixelTop += " + offset + ";\n";
		}

		public string GetClickedRow()
		{
			string cell = SelectedCell;
			// Returns the zero-based row as text: "R12C3" gives "12"; null when no cell was
			// clicked.
			return cell.Length > 0 ? cell.Substring(1, cell.IndexOf('C') - 1) : null;
		}

		public virtual string GetVHScrollPositions()
		{
			return VerticalScrollPosition + "," + HorizontalScrollPosition;
		}

		// Dot notation numbers rows and columns from 1.
		public int CurrentCount
		{
			get { return ((bravavia.gen.wmrt.Control)Ctrl).RowCount; }
			set { }
		}

		public object ListRowItem(int rowNumber)
		{
			DotNotationRowItem item = new DotNotationRowItem((bravavia.gen.wmrt.Control)Ctrl);
			// rowNumber counts from 1 and the selection from 0; with "[0,3]", row 4 looks up "3"
			// and is selected. "[]" splits to a single empty entry, so no row matches.
			item.Selected = Array.IndexOf(SelectedRows.Trim('[', ']').Split(','), Convert.ToString(rowNumber - 1)) >= 0 ? "True" : "False";
			return item;
		}

		public object ListRowItems()
		{
			ArrayList items = new ArrayList();
			for (int i = 1; i <= CurrentCount; i++) items.Add(ListRowItem(i));
			return new DotNotationCollection(items);
		}

		public object Cell(int rowNumber, int columnNumber)
		{
			string[,] values = (string[,])GetValueForClient();
			// Converts the 1-based row and column to array indexes; returns null when the control
			// has no value.
			return values == null ? null : values[rowNumber - 1, columnNumber - 1];
		}
	}
}
