/*
 * Window builder that changes only one thing from the base: its constructor sets prefix to
 * "browser.", and the rest is left to the base builder.
 */
using System.Windows.Forms;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.UI;

using bravavia.gen.wmrt;
using bravavia.gen.fmrt;
using bravavia.gen.grtx;
using bravavia.gen.aspx.browser;

namespace bravavia.gen.aspx
{
    public class WindowBuilder : bravavia.gen.wmrt.WindowBuilder
    {
        public WindowBuilder()
        {
            prefix = "browser.";
        }
    }
}
