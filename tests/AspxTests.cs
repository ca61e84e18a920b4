/*
 * Renders a fixed-size table through the real ASP.NET pipeline and checks its HTML. In OnInit the
 * page builds a procedure step that carries a three-row export view, then a window whose output
 * map ties the table to that view's group, and then the table's controls. It puts the table in a
 * form and fills it. Host runs the page inside the application domain AspNetHost creates and
 * brings back only the rendered text.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using bravavia.gen.aspx.browser;
using bravavia.gen.csu;
using bravavia.gen.fmrt;
using bravavia.gen.vwrt;
using bravavia.gen.vwrt.types;
using bravavia.gen.vwrt.vdf;
using bravavia.gen.wmrt;
using Xunit;

namespace Tests
{
    public class AspxTests
    {
        /// <summary>
        /// An export view with a group of three rows: a name column and the selection markers.
        /// </summary>
        [Serializable]
        public class GroupExport : IExportView
        {
            /// <summary>
            /// These are the three rows the table shows; GAMMA is the third, at row index 2.
            /// </summary>
            private string[] _GrpName = { "ALPHA", "BETA", "GAMMA" };
            private DynamicAttr[] _GrpName_AT = new DynamicAttr[3];
            public string[] GrpName { get { return _GrpName; } }
            /// <summary>
            /// Only the second row, index 1, is marked, which is why the test expects selectedRows
            /// to be [1].
            /// </summary>
            public string[] GrpSel { get { return new string[] { " ", "*", " " }; } }
            public DynamicAttr[] GrpSel_AT { get { return new DynamicAttr[3]; } }
            public int Grp_MA { get { return 3; } }
            public void CopyFrom(IExportView view) { }
            public void SetFromVDF(VDF vdf) { }
            public VDF GetVDF() { return null; }
            public void FreeInstance() { }
            public void Reset() { }
            /// <summary>
            /// Clone gives back this same object rather than a copy.
            /// </summary>
            public object Clone() { return this; }
        }

        public class TablePage : Page
        {
            protected override void OnInit(EventArgs e)
            {
                base.OnInit(e);
                ProcedureStep step = (ProcedureStep)Build(typeof(ProcedureStep),
                    "<ProcedureStep Id='1' Name='LIST'><Type>0</Type><ActionBlockName>LIST</ActionBlockName></ProcedureStep>", new ArrayList { "lm", "ns" });
                // The window data below is built with this step as its argument, and its output
                // map names GrpName, GrpSel and Grp_MA from this export view.
                step.ExportView = new GroupExport();
                WindowData data = (WindowData)Build(typeof(WindowData),
                    "<WindowData Id='1' Name='LISTWIN'><WindowProperties Type='S'><Presentation X='0' Y='0' Width='300' Height='200'/></WindowProperties>"
                    + "<OutputWindowMap><WindowGroupView ControlId='10' GroupViewMA='Grp_MA'><WindowEntityView ControlId='11' ViewName='GrpName' ViewType='StringAttr' ViewLength='10'/>"
                    + "<SelectionIndicator ViewName='GrpSel'/></WindowGroupView></OutputWindowMap>"
                    + "<ControlList><ControlData Type='FixedSizeTable' Id='10' Name='TABLE'><Presentation X='10' Y='10' Width='100' Height='60'/><FixedSizeTableAttributes/>"
                    + "<ControlData Type='ListBoxColumn' Id='11' Name='NAMECOL'><Presentation X='0' Y='0' Width='50' Height='10'/><ListBoxColumnAttributes EditAlign='L'/>"
                    + "<Domain DisplayFieldLength='10' DomainType='A' FldLength='10' EditPattern=''/></ControlData></ControlData></ControlList></WindowData>",
                    new ArrayList { step, null });
                Window window = new Window(data);
                window.UserExit = new bravavia.gen.exits.amrt.UserExit();
                // Builds the controls for control data 10, the table with its column 11. The next
                // line then finds the table under id 10 in the window's ControlMap.
                new bravavia.gen.aspx.browser.WindowBuilder().CreateChildControls(data.ControlList[10], window, null);
                bravavia.gen.wmrt.Control table = (bravavia.gen.wmrt.Control)window.ControlMap[10];

                HtmlForm form = new HtmlForm();
                form.ID = "Form1";
                Controls.Add(form);
                DocStyle docStyle = new DocStyle();
                docStyle.ID = "DocStyle";
                docStyle.ThisWindow = window;
                form.Controls.Add(docStyle);
                form.Controls.Add((System.Web.UI.Control)table.FormControl);
                // The FormUpdater visits the table only after its form control is in the page's
                // form. The rows and selection the test checks come from the export view set on
                // the step.
                table.Accept(new FormUpdater(new bravavia.gen.aspx.ResponseHandler(null, null, null)));
            }

            static object Build(Type type, string xml, ArrayList args)
            {
                return XmlBuilder.Build(type, new MemoryStream(Encoding.UTF8.GetBytes(xml)), args);
            }
        }

        /// <summary>
        /// Deriving from MarshalByRefObject lets the test call RenderTable across into the ASP.NET
        /// domain and get back only the string.
        /// </summary>
        public class Host : MarshalByRefObject
        {
            public string RenderTable()
            {
                return AspNetHost.Render(new TablePage());
            }
        }

        [Fact]
        public void FixedSizeTableRendersRowsAndSelection()
        {
            // Each Create call copies the test's assemblies into a fresh temporary application
            // directory.
            string html = AspNetHost.Create<Host>().RenderTable();
            Assert.Contains("id=\"TABLE_DATATABLE\"", html);
            Assert.Contains("id=\"TABLE_TABLEPANEL\"", html);
            Assert.Contains("selectedRows=\"[1]\"", html);
            // R2C0 names row 2, column 0, the name cell of the third row, which holds GAMMA.
            Assert.Contains("id=\"TABLE_R2C0\"", html);
            Assert.Contains("<p>GAMMA</p>", html);
            Assert.Contains("function cellClick()", html);
            Assert.Contains("genTables.push('TABLE_')", html);
            Assert.Contains("name=\"__TABLE_SELECTEDROWS\" id=\"__TABLE_SELECTEDROWS\" value=\"[1]\"", html);
        }
    }
}
