/*
 * Renders a list-box table as two absolutely positioned panels: a heading strip holding one header
 * cell per column, and a bordered panel holding the data table with one row per data row.
 * CreateChildControls builds that child tree from the column children of bc and the string grid
 * from GetValueForClient. It also writes the table and per-column CSS rules into the page's
 * DocStyle control. Render depends on that tree's order, applies the control style, renders the
 * children and registers startup scripts. One of those scripts, a per-instance function, shifts
 * the form controls placed below the table by its rendered height.
 */
using System;
using System.Collections;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Drawing;
using bravavia.gen.wmrt;
using Control = System.Web.UI.Control;
using bravavia.gen.fmrt;
using bravavia.gen.aspx.browser;
using System.Web.SessionState;

namespace bravavia.gen.aspx.browser
{
    public class ASPXVaryingSizeTable : ASPXFixedSizeTable, INamingContainer, IPostBackDataHandler, IASPXFormControl, IFormControl, IListboxControl, IDotNotationListBox
    {
        public ASPXVaryingSizeTable()
            :base()
        {
        }
        #region Private methods

        /// <summary>
        /// Returns the form controls in the same parent window whose Top is at or below this
        /// table's Top and whose horizontal span overlaps this table's span. Only the x-axis is
        /// compared: each rectangle is one unit tall at y=0. A control's span is widened by its
        /// prompt's span, so this table at Left 10, Width 100 (x 10..110) matches a control at Left
        /// 120, Width 50 whose prompt starts at X 80, Width 40, since the union 80..170 overlaps.
        /// </summary>
        private ArrayList findAffectedControl()
        {
            Rectangle thisRect = new Rectangle(Ctrl.Left, 0, Ctrl.Width, 1);

            ArrayList retVal = new ArrayList();
            if (Ctrl.ParentWindow.ChildControls != null)
            {
                for (int i = 0; i < Ctrl.ParentWindow.ChildControls.Count; i++)
                {
                    if (Ctrl.ParentWindow.ChildControls[i] is IASPXFormControl)
                    {
                        IASPXFormControl aspxCtrl = Ctrl.ParentWindow.ChildControls[i] as IASPXFormControl;
                        // Not affect herself and controls listed above herself.
                        if (null != aspxCtrl && aspxCtrl != (object)this)
                        {
                            if (aspxCtrl.Ctrl.Top >= Ctrl.Top)
                            {
                                Rectangle ctrlRect = new Rectangle(aspxCtrl.Ctrl.Left, 0, aspxCtrl.Ctrl.Width, 1);
                                if (null != aspxCtrl.Ctrl.Prompt)
                                {
                                    Rectangle promptRect =
                                        new Rectangle(Convert.ToInt32(aspxCtrl.Ctrl.Prompt.Presentation.X), 0,
                                        Convert.ToInt32(aspxCtrl.Ctrl.Prompt.Presentation.Width), 1);
                                    ctrlRect = Rectangle.Union(ctrlRect, promptRect);
                                }
                                if (thisRect.IntersectsWith(ctrlRect))
                                {
                                    retVal.Add(aspxCtrl);
                                }
                            }

                        }
                    }

                }
            }
            return retVal;
        }

        /// <summary>
        /// Builds the body of the client move function: one moving statement per affected control,
        /// each given an expression that refers to the client variable named by tblObject.
        /// </summary>
        private String getControlMovingScript(String tblObject)
        {
            ArrayList arlControl = findAffectedControl();
            StringBuilder retVal = new StringBuilder();
            foreach (IASPXFormControl ctrl in arlControl)
            {
                // With Ctrl.Height 50 and tblObject "dataTable" the argument is
                // "dataTable.offsetHeight-100", so controls move by the table's rendered height
                // less twice its designed height.
                retVal.Append(ctrl.GetControlMovingScript(tblObject + ".offsetHeight-" + ((Ctrl.Height * 2).ToString())));
            }
            //In order to not miss the last resize, suppose all the afftected controls (wider) below
            //the variable size table are moved.
            DocStyle docStyle = (DocStyle)(this.Page.FindControl("DocStyle"));
            retVal.Append("parent.resize(" + docStyle.Height.Value + "," + docStyle.Width.Value + ",document.body);");

            return retVal.ToString();
        }
        #endregion

        /// <summary>
        /// Render indexes this.Controls by position, so it relies on CreateChildControls having
        /// added the heading panel first and the data panel second.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            String postbackRef = "";
            if (this.Page != null)
            {
                postbackRef = this.Page.ClientScript.GetPostBackEventReference(this, "") + ";";
            }

            // Enabled state is pushed into the table before any child is rendered.
            EnableTable(this.Enabled);

            if (ControlStyleCreated)
            {
                // Controls[1] is the data panel and its first child is the data table, so the
                // control style lands on the data table and not on the outer element.
                Table tb = (Table)this.Controls[1].Controls[0];
                tb.ApplyStyle(this.ControlStyle);
            }

            foreach (Control child in this.Controls)
            {
                child.RenderControl(writer);
            }

            // The select-row, scrolling and init-table scripts use fixed keys, so with several
            // tables on one page only the first table's script, built from its own postback
            // reference, is registered.
            if (!this.Page.ClientScript.IsStartupScriptRegistered(this.Page.GetType(), "selectRowScript"))
            {
                this.Page.ClientScript.RegisterStartupScript(this.Page.GetType(), "selectRowScript", EmitSelectRowScrript(postbackRef));
            }
            if (!this.Page.ClientScript.IsStartupScriptRegistered(this.Page.GetType(), "scrollingScript"))
            {
                this.Page.ClientScript.RegisterStartupScript(this.Page.GetType(), "scrollingScript", EmitScrollingScript(postbackRef));
            }
            // ControlOutsideGrid - Client control moving.
            string controlMovingScript = @"
<script language=javascript>
         function "
              + this.ClientID + @"_TABLEPANEL_MvCtrls(tableCtrlId) {
            var dataTable=genGetElementById(tableCtrlId+'DATATABLE');"
                           + getControlMovingScript("dataTable") +
           @"
         }
</script>";
            // Register control moving function for the client.
            if (!this.Page.ClientScript.IsStartupScriptRegistered(this.Page.GetType(), this.ClientID + "moveControlScript"))
            {
                this.Page.ClientScript.RegisterStartupScript(this.Page.GetType(), this.ClientID + "moveControlScript", controlMovingScript);
            }
            if (!this.Page.ClientScript.IsStartupScriptRegistered(this.Page.GetType(), "initTableScript"))
            {
                this.Page.ClientScript.RegisterStartupScript(this.Page.GetType(), "initTableScript", EmitInitTableScript());
            }
            // The element initialization script is written inline after the children, not
            // registered as a startup script, so it follows this table's markup directly.
            writer.Write(EmitTableElementsInitializationScript());
            this.bc.GenDisabledbyScript();
        }



        protected override void CreateChildControls()
        {
            // The width is read before any widening, so both panels below use the designed width
            // even when TableWidth is raised.
            int tableWidth = this.TableWidth;
            double columnsWidth = 0d;
            // The 'as' cast skips children that are not columns here, while the later loops cast
            // every child directly and throw InvalidCastException on any other type.
            foreach (IFormControl formCtrl in this.bc.ChildControls)
            {
                ASPXListBoxColumn column = formCtrl as ASPXListBoxColumn;
                if (null != column)
                    columnsWidth += column.Ctrl.Width * 1.6;
            }
            // Each column counts as 1.6 times its width: columns of 40 and 60 give 160, which
            // replaces a TableWidth of 150.
            if (columnsWidth > this.TableWidth)
                this.TableWidth = (int)columnsWidth;

            // Size modification END
            string[,] values = (string[,])this.GetValueForClient();

            this.DataTable = null;
            this.EventColumnList = new StringBuilder();
            this.DoubleClickEventColumnList = new StringBuilder();
            // The flag is true when the upper-cased browser name contains "IE".
            ie = Page.Request.Browser.Browser.ToUpper().IndexOf("IE") > -1;

            // Style Sheets
            Control docStyleControl = this.Page.FindControl("DocStyle");
            DocStyle ds = (DocStyle)docStyleControl;
            ds.AppendStyle("#", DATA_TABLE, this.DataTableFontCSS());
            ds.AppendTablePrefix(".", "genPanel", "WHITE-SPACE:nowrap; background-color:"
                + bc.Ctrl.BackgroundColor + ";Position:Absolute;");
            ds.AppendTablePrefix(".", "genTable", "rules:all;cellspacing:0;cellpadding:0;table-layout:fixed;BORDER-COLLAPSE:collapse;padding:0");
            // Without a border, cells also get border:0 so no cell edges show.
            if (this.Ctrl.Attributes.ShowBorder)
            {
                ds.AppendTablePrefix("td,th", "", "CURSOR:default;TEXT-DECORATION:none;border-color:#D4D0C8;padding:0");
            }
            else
            {
                ds.AppendTablePrefix("td,th", "", "CURSOR:default;TEXT-DECORATION:none;border-color:#D4D0C8;border:0;padding:0");
            }
            ds.AppendTablePrefix("td p, th p", "", "WHITE-SPACE:nowrap;Overflow:hidden");
            ds.AppendTablePrefix("tr.", "selected", "color:#ffffff; background-color:#000080");
            // Marks the shared table rules as set on the DocStyle.
            ds.TableIsSet = true;
            ds.AppendTablePrefix("th", "", "font: 10pt 'System Proportional',Arial, sans-serif, serif, monospace, cursive, fantasy;" );
            // End Style

            Panel dataTablePanel = new Panel();
            dataTablePanel.Style["Left"] = this.Left + "px";
            dataTablePanel.Style["Top"] = this.Top + "px";
            dataTablePanel.Style["Z-Index"] = "2";
            dataTablePanel.Width = tableWidth;
            dataTablePanel.Style["background-color"] = this.bc.Ctrl.ParentWindow.BackgroundColor;
            dataTablePanel.Height = this.TitlesHeight + 2;
            dataTablePanel.Style["Overflow"] = "hidden";
            dataTablePanel.CssClass = "genPanel";

            // The heading panel is hidden when no column has a prompt, leaving no visible heading
            // strip.
            int titles = 0;
            foreach (Object cc in this.bc.ChildControls)
            {
                ASPXListBoxColumn col = (ASPXListBoxColumn)cc;
                if (null != col.Ctrl.Prompt)
                    titles++;
            }
            if (titles == 0)
                dataTablePanel.Visible = false;

            Panel scrolldiv = new Panel();
            scrolldiv.Style["Left"] = "0px";
            scrolldiv.Style["Top"] = "0px";
            scrolldiv.Style["Position"] = "Absolute";
            scrolldiv.CssClass = "content";

            Table dataTableHeadings = new Table();
            dataTableHeadings.CssClass = "genTable";

            TableRow dataTableHeadingRow = new TableRow();
            dataTableHeadings.Rows.Add(new ColGroup(this));
            // ControlOutsideGrid - Event Columns.
            EventColumnList.Append("[");
            DoubleClickEventColumnList.Append("[");
            int eventColumnIn = 0;
            // These flags stay false until the first entry, so a comma is written before every
            // entry except the first.
            bool firstInEvt = false;
            bool firstInDblEvt = false;
            foreach (Object cc in this.bc.ChildControls)
            {
                ASPXListBoxColumn col = (ASPXListBoxColumn)cc;
                //Find Events Associated with Controls<Columns>.
                if (col.Ctrl.CtrlData.EventList.Count > 0)
                {
                    foreach (Object colm in col.Ctrl.CtrlData.EventList)
                    {
                        bravavia.gen.fmrt.Event ev = (bravavia.gen.fmrt.Event)colm;
                        if (ev.IsEventClick())
                        {
                            if (firstInEvt)
                            {
                                EventColumnList.Append(",");
                            }
                            firstInEvt = true;
                            EventColumnList.Append(Convert.ToString(eventColumnIn));
                        }
                        if (ev.IsEventDoubleClick())
                        {
                            if (firstInDblEvt)
                            {
                                DoubleClickEventColumnList.Append(",");
                            }
                            firstInDblEvt = true;
                            DoubleClickEventColumnList.Append(Convert.ToString(eventColumnIn));
                        }
                    }
                }
                // The position counts every column, with or without events, so it matches the
                // column's index in bc.ChildControls and in the cell IDs.
                eventColumnIn++;
                dataTableHeadingRow.Cells.Add(col);
                col.RenderCSS(this.UniqueID, ds);
                String columnClass = "c" + col.ID;
                // Opens a per-column rule, "td.c" plus the column ID, which the data cells pick up
                // through their CssClass; AppendSuffix closes it.
                ds.AppendPrefix("td.", columnClass);
                // The font shorthand is written only when the column sets at least one of bold,
                // italic, size or type. The defaults 10pt and Arial fill only the missing parts,
                // so Bold alone gives "font: bold 10pt Arial" and no settings give no font
                // declaration.
                bool first = false;
                String otherDisplayProperties = "font:";
                bravavia.gen.fmrt.Presentation p = col.Ctrl.CtrlData.Presentation;
                if (p.Bold)
                {
                    otherDisplayProperties += " bold";
                    first = true;
                }
                if (p.Italic)
                {
                    otherDisplayProperties += " italic";
                    first = true;
                }
                if (null != p.FontSize)
                {
                    otherDisplayProperties = otherDisplayProperties + " " + p.FontSize;
                    first = true;
                }
                else
                    otherDisplayProperties += " 10pt";
                if (null != p.FontType)
                {
                    otherDisplayProperties = otherDisplayProperties + " " + p.FontType;
                    first = true;
                }
                else
                    otherDisplayProperties += " Arial";
                if (first)
                    ds.AppendStyle(otherDisplayProperties);
                ds.AppendStyle("padding-right:4px;text-align:");
                ds.AppendStyle(col.DataAlignment);
                ds.AppendSuffix();
            }
            EventColumnList.Append("]");
            DoubleClickEventColumnList.Append("]");
            dataTableHeadings.Rows.Add(dataTableHeadingRow);
            scrolldiv.Controls.Add(dataTableHeadings);
            // The data panel sits right below the heading strip at Top plus TitlesHeight and
            // starts hidden.
            Panel tablePanel = new Panel();
            tablePanel.CssClass = "genPanel";
            tablePanel.Style["Left"] = this.Left + "px";
            tablePanel.Style["Top"] = (this.Top + this.TitlesHeight) + "px";

            scrolldiv.ID = TITLES_PANEL_ID;
            tablePanel.Style["height"] = "auto";
            tablePanel.Style["visibility"] = "hidden";
            tablePanel.Style["Z-Index"] = "5";
            // Add border as frame
            tablePanel.Style["border-style"] = "solid";
            tablePanel.Style["border-color"] = "#ffffff";
            tablePanel.Style["border-width"] = "2 1 1 2";
            // The same style key is set twice, so the later value "Ridge" replaces "solid".
            tablePanel.Style["border-style"] = "Ridge";

            tablePanel.Width = tableWidth;
            tablePanel.Height = this.TableHeight;
            tablePanel.ID = TABLE_PANEL_ID;

            // Add the selected rows as an attribute to the table div
            tablePanel.Attributes["selectedRows"] = this.SelectedRows;

            this.DataTable = new Table();
            this.DataTable.CssClass = "genTable";
            this.DataTable.Style["Width"] = "0px";
            if (this.Ctrl.Attributes.ShowBorder)
            {
                this.DataTable.GridLines = GridLines.Both;
            }
            else
            {
                this.DataTable.Attributes["BorderColor"] = this.bc.Ctrl.BackgroundColor;
            }
            this.DataTable.ID = DATA_TABLE_ID;                                                       
            // Both click handlers run only once the client-side loadingCompleted flag is true;
            // until then the event is cancelled.
            this.DataTable.Attributes.Add("onclick", "if (loadingCompleted) cellClick(); else return false;");
            this.DataTable.Attributes.Add("ondblclick", "if (loadingCompleted) dblcellClick(); else return false;");
            this.DataTable.Attributes.Add("multiSelect", this.Ctrl.IsMultiSelection ? "true" : "false");
            this.DataTable.Attributes.Add("extendedSelect", this.Ctrl.IsExtendedSelection ? "true" : "false");
            this.DataTable.Attributes.Add("eventColumns", this.EventColumnList.ToString());
            this.DataTable.Attributes.Add("dblEventColumns", this.DoubleClickEventColumnList.ToString()); // ControlOutsideGrid - Event columns
            this.DataTable.Attributes.Add("name", this.Ctrl.Name);
            this.DataTable.Attributes.Add("rcid", Convert.ToString(this.Ctrl.Id));

            // Table-level events are passed to the client as marker attributes whose name and
            // value are the event name.
            if (Ctrl.CtrlData.EventList.Count > 0)
            {
                foreach (Object cev in Ctrl.CtrlData.EventList)
                {
                    bravavia.gen.fmrt.Event ev = (bravavia.gen.fmrt.Event)cev;
                    if (ev.IsEventClick())
                    {
                        this.DataTable.Attributes.Add("Click", "Click");
                    }
                    if (ev.IsEventDoubleClick())
                    {
                        this.DataTable.Attributes.Add("DoubleClick", "DoubleClick");
                    }
                    if (ev.IsLeftMouseBtnDown())
                    {
                        this.DataTable.Attributes.Add("LeftMouseBtnDown", "LeftMouseBtnDown");
                    }
                    if (ev.IsLeftMouseBtnUp())
                    {
                        this.DataTable.Attributes.Add("LeftMouseBtnUp", "LeftMouseBtnUp");
                    }
                    if (ev.IsRightMouseBtnDown())
                    {
                        this.DataTable.Attributes.Add("RightMouseBtnDown", "RightMouseBtnDown");
                    }
                    if (ev.IsRightMouseBtnUp())
                    {
                        this.DataTable.Attributes.Add("RightMouseBtnUp", "RightMouseBtnUp");
                    }
                }
            }
            this.NumRows = ((bravavia.gen.wmrt.Control)this.Ctrl).RowCount;
            // The column group row comes first in the data table, ahead of the data rows.
            this.DataTable.Rows.Add(new ColGroup(this));

            //Create the data rows here
            numcells = this.bc.ChildControls.Count;
            for (int r = 0; r < NumRows; r++)
            {
                TableRow tempTR = new TableRow();
                // Row IDs are "R" plus the row index and cell IDs "R" plus row "C" plus column, so
                // row 3, column 1 is "R3C1".
                tempTR.ID = "R" + r.ToString();

                for (int c = 0; c < numcells; c++)
                {
                    ASPXListBoxColumn lbc = (ASPXListBoxColumn) this.bc.ChildControls[c];
                    TableCell tempTC = new TableCell();
                    // Cell text is HTML-encoded. An empty value becomes &nbsp; so the cell keeps
                    // its height.
                    tempTC.Text = "<p>" + ((values[r,c].Length>0) ? HttpUtility.HtmlEncode(values[r,c]) : "&nbsp;") + "</p>";
                    // This class matches the per-column "td.c" rule written in the heading loop.
                    tempTC.CssClass = "c" + lbc.ID;
                    tempTC.ID = "R" + r.ToString() + "C" + c.ToString();
                    tempTR.Cells.Add(tempTC);
                }

                this.DataTable.Rows.Add(tempTR);
            }
            tablePanel.Controls.Add(this.DataTable);
            dataTablePanel.Controls.Add(scrolldiv);
            // This add order gives Controls[0] the heading panel and Controls[1] the data panel,
            // which Render indexes.
            this.Controls.Add(dataTablePanel);
            this.Controls.Add(tablePanel);

            bc.UpdateAttributes();
        }

        /// <summary>
        /// Returns the fixed type name "VaryingSizeTable".
        /// </summary>
        public override string GetControlType()
        {
            return "VaryingSizeTable";
        }

        #region wmrt.IFormControl Methods

        /// <summary>
        /// Explicit IFormControl implementation that exposes the control's own CssStyleCollection.
        /// </summary>
        CssStyleCollection IFormControl.Style
        {
            get
            {
                return this.Style;
            }
        }


        #endregion
    }
}
