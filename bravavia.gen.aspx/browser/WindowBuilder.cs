/*
 * Builds windows for the browser runtime with the window prefix "ASPX". Each control is
 * initialized first and then registered with its parent window, except in the cases below.
 */
using bravavia.gen.fmrt;

namespace bravavia.gen.aspx.browser
{
    public class WindowBuilder : bravavia.gen.wmrt.WindowBuilder
    {
        private Browser _Browser;

        public Browser theBrowser
        {
            get { return _Browser; }
            set { _Browser = value; }
        }

        public WindowBuilder()
		{
			prefix="ASPX";
        }

		public override bravavia.gen.wmrt.Window CreateWindow(WindowData windowData)
		{
		    return base.CreateWindow(windowData);
		}

		public override void Initialize(bravavia.gen.wmrt.IFormControl formControl)
        {
			formControl.Initialize();
            // List box columns and controls inside a toolbar or status bar are not registered with
            // the window. The other checks use `is` and `as`, so a null ParentControl passes them.
            if (!(formControl is ASPXListBoxColumn)
            && ! ( (formControl.ParentControl is ASPXToolBar)
            || ( null != formControl.ParentControl as ASPXStatusBar) ) )
                formControl.Ctrl.ParentWindow.AddFormChildControl(formControl);

		}
    }
}
