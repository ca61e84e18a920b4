using System;
using System.Collections;
using System.Security.Cryptography;
using bravavia.gen.aspx.browser;
using bravavia.gen.wmrt;
using bravavia.gen.fmrt;

namespace bravavia.gen.aspx
{
    public class ResourceHandler : bravavia.gen.wmrt.ResourceHandler
    {

        private ResponseHandler _ResponseHandler;

        protected ResponseHandler ResponseHandler
        {
            get
            {
                return _ResponseHandler;
            }
        }

        public ResourceHandler(ResponseHandler handler, ResourceHelper helper)
            :base(helper)
        {
            _ResponseHandler = handler;
        }

        //TT95703 added in order to always close window under browser control
        public override void Remove(IBusinessSystemManager bsm, WindowManager wm, ProcedureStepManager psm)
        {
            // only call the window manager to close the window if it
            //  hasn't been closed already.
            if ( Browser.IsBrowserControlled() || !Browser.IsBrowserControlled() && bsm.CurrentEvent.GetType() == typeof(ReturnFlow) )
            {
                // Values are copied first because CloseWindow can remove entries from OpenWindows
                // while they are being walked.
                ArrayList openWindowDatas = new ArrayList();

                System.Collections.IEnumerator enume = psm.ProcedureStep.OpenWindows.Values.GetEnumerator();
                while(enume.MoveNext())
                {
                    openWindowDatas.Add(enume.Current);
                }
                foreach ( WindowData windowData in openWindowDatas )
                {
                    // Windows already closing are skipped so none is closed twice.
                    if ( !wm.WindowCloser.IsClosing(Convert.ToInt32(windowData.Id)) )
                    {
                        bsm.CloseWindow(windowData);
                    }
                }
                // Steps back to the parent procedure step once its windows are closed.
                psm.ProcedureStep = psm.ProcedureStep.Parent; 
            }
            else
            {
                base.Remove(bsm, wm, psm);
            }
        }

        //TT95703 added in order to always close window under browser control
        public override void Transfer(IBusinessSystemManager bsm, ProcedureStepManager psm)
        {
            // for starters, we won't tell the window manager to
            //  close the getWindow.  With the browser, most States have error message
            //  windows and continuation output windows and such which ought not to be
            //  closed by a transfer.  Next, we only want to close leftover windows - and
            //  we'll just do that through the ActiveEmbeddableWindows class.  We don't want
            //  necessarily to hit the window manager and tell it to close them because
            //  they might have already been closed at a user's behest - and then the
            //  window manager would go bonkers trying to find them to close them.
            if(Browser.IsBrowserControlled())
            {
                ActiveEmbeddableWindows aews = _ResponseHandler.Context.Session["ActiveEmbeddableWindows"] as ActiveEmbeddableWindows;
                if(aews != null)
                    aews.CloseAll();
            }
            else
            {
                base.Transfer(bsm, psm);
            }
        }

        public override void CloseAllWindows(IBusinessSystemManager bsm, WindowManager wm, ProcedureStepManager psm)
        {
            if(Browser.IsBrowserControlled())
            {
                ArrayList openWindowDatas = new ArrayList();

                // Copied before closing since closing can change the dictionary; reversed so
                // windows close in the opposite order of enumeration.
                System.Collections.IDictionaryEnumerator enume = psm.ProcedureStep.OpenWindows.GetEnumerator();
                while(enume.MoveNext())
                    openWindowDatas.Add(enume.Value);

                openWindowDatas.Reverse ();

                ActiveEmbeddableWindows aews = this.ResponseHandler.Context.Session["ActiveEmbeddableWindows"] as ActiveEmbeddableWindows;
                foreach (WindowData windowData in openWindowDatas )
                {
                    int windowId = Convert.ToInt32(windowData.Id);
                    // Only windows still tracked and not yet closed are passed to the window
                    // manager, since the user may already have closed them.
                    if (aews.Contains(windowId))
                    {
                        ActiveEmbeddableWindow window = (ActiveEmbeddableWindow)aews.ActiveWindows[windowId];
                        if ( window != null && !window.IsClosed )
                        {
                            wm.CloseWindow(windowData);
                        }
                    }
                }
            }
            else
            {
                base.CloseAllWindows(bsm, wm, psm);
            }
        }
    }
}
