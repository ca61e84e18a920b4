/*
 * Turns an incoming HTTP request into events for the window manager and runs them, then saves
 * third-party control view state, unloads the target window and redirects when the handler is not
 * a Page. The public entry points each store the HttpContext and fill RawEvents before calling the
 * private ProcessRequest. That method calls the base ProcessRequest and hands GenEvents to the
 * window manager. In threaded mode it does this on a thread-pool thread through RunPooled, and the
 * two threads share the ASPXSemaphore and the exception field. WindowId is set only by GetWindow,
 * and later steps use it to pick the window to work on.
 */
using System;
using System.Web;
using System.Threading;
using System.Globalization;
using System.Web.Configuration;
using System.Collections;
using System.ComponentModel.Design.Serialization;
using System.Drawing.Design;

using bravavia.gen.wmrt;
using bravavia.gen.fmrt;
using bravavia.gen.vwrt;
using bravavia.gen.amrt;
using bravavia.gen.aspx;
using bravavia.gen.aspx.browser;
using bravavia.gen.exits;


namespace bravavia.gen.aspx
{
    public class RequestHandler: bravavia.gen.wmrt.RequestHandler
    {
        /// <summary>
        /// Kept only in threaded mode and stays null otherwise, so each use in this class is
        /// guarded by Application.IsThreaded().
        /// </summary>
        private ASPXSemaphore _Blocker;
        /// <summary>
        /// Last id passed to GetWindow; ProcessRequest, LoadThirdPartyViewState and UnLoad all read
        /// it.
        /// </summary>
        private int _WindowId;
        /// <summary>
        /// Culture of the request thread, captured just before queueing so that RunPooled can apply
        /// it to the pool thread.
        /// </summary>
        private CultureInfo CI;

        public ASPXSemaphore Blocker
        {
            get
            {
                return _Blocker;
            }
        }

        public int WindowId
        {
            get
            {
                return _WindowId;
            }
        }

        //for runpooled funtions
        Exception exception = null;

        private System.Collections.IDictionary _ParametersMap = new System.Collections.Hashtable();

        private HttpContext _Context;
        public HttpContext Context
        {
            get
            {
                return _Context;
            }
            set
            {
                _Context = value;
            }
        }


        /// <summary>
        /// The blocker is kept only when the application runs threaded; in the single-threaded path
        /// it is dropped.
        /// </summary>
        public RequestHandler(IInputWindowManger wm, ASPXSemaphore blocker)
            :base(wm)
        {
            if(Application.IsThreaded())
            {

                _Blocker = blocker;
            }
        }
        /// <summary>
        /// Chooses one of three ways to seed processing. When threaded and the blocker reports
        /// blocked, it rebinds the window manager held by the session's ASPXMessageBox to this
        /// handler and to the session Application. Otherwise it replays events saved in the session
        /// under BrowserEvents. If there are none, it adds one default RawEvent.
        /// </summary>
        public override void ProcessRequest(object context)
        {
            _Context = (HttpContext) context;

            if(Application.IsThreaded() && Blocker.IsBlocked)
            {
                theWindowManger = ASPXMessageBox.Get(_Context.Session.SessionID).InputWindowManager;
                theWindowManger.InputAdapter = this;

                Application aspAdapter = (Application) (Context.Session[ASPAdapter.ASPX_SESSION]);
                aspAdapter.WindowManager = theWindowManger as WindowManager;
                // Bsm is taken from the rebound manager, and the manager is pointed back at the
                // adapter, so both sides of the link agree.
                aspAdapter.Bsm = aspAdapter.WindowManager.Bsm as BusinessSystemManager;
                aspAdapter.WindowManager.Application = aspAdapter;
            }
            else if(_Context.Session["BrowserEvents"] != null) //we dont to process multiple file events at a time
            {
                IList events = Context.Session["BrowserEvents"] as IList;
                foreach(BrowserEvent be in events)
                {
                    RawEvents.Add(be.Load(new RawEvent()));
                }
                // Clearing the session list stops the same events from being replayed on the next
                // request.
                events.Clear();
            }
            else
            {
                // With no saved events, a single default RawEvent still drives one pass through
                // base processing.
                RawEvents.Add(new RawEvent());
            }
			ProcessRequest();
        }

        /// <summary>
        /// Builds a single SystemClose event for the given id. EventWindowId is copied only when
        /// the window manager exists and knows the window with its data; otherwise it keeps its
        /// default.
        /// </summary>
        public void ProcessSystemClose(object context, int id)
        {
            _Context = (HttpContext) context;
            RawEvent rawEvent = new RawEvent();
            rawEvent.WindowId = id;			
			if (theWindowManger != null)
			{
				Window window = theWindowManger.GetWindow(id);
				if (window != null && window.WindowData != null)
				{
					rawEvent.EventWindowId = window.WindowData.EventWindowId ;
				}
            }
            rawEvent.EventType = "SystemClose";
            RawEvents.Add (rawEvent);
            ProcessRequest();
        }

        /// <summary>
        /// Does nothing, and does not redirect, unless the session holds a BrowserEvents list.
        /// </summary>
        public void ProcessThirdPartyInitializeEvents(object context)
        {
            _Context = (HttpContext) context;
            if(_Context.Session["BrowserEvents"] != null) //we dont to process multiple file events at a time
            {
                IList events = Context.Session["BrowserEvents"] as IList;
                foreach(BrowserEvent be in events)
                {
                    RawEvents.Add(be.Load(new RawEvent()));
                }
                events.Clear();
                ProcessRequest();
            }
        }

        /// <summary>
        /// Shared tail of every entry point. It resets exception and runs base processing, then
        /// marks WindowId as current in ActiveEmbeddableWindows unless the first event belongs to a
        /// dialog. Next it runs GenEvents on a pool thread or inline. View state, unload and
        /// redirect follow only when nothing threw, and any failure is shown at the end.
        /// </summary>
        private void ProcessRequest()
        {
            exception = null;
            base.ProcessRequest(Context);

            ActiveEmbeddableWindows activeEmbeddableWindows = _Context.Session["ActiveEmbeddableWindows"] as ActiveEmbeddableWindows;
            // An empty GenEvents gives a null e, which leaves Current unchanged.
            Event e = (GenEvents.Count > 0 ? GenEvents[0]  : null) as Event;
            if(e != null && e.WindowData != null && !e.WindowData.IsDialog())
            {
                activeEmbeddableWindows.Current = WindowId;
            }

            // Thread Safety: Save the calling thread's culture to transfer to the thread pool thread.
            CI = Thread.CurrentThread.CurrentCulture;
            // Enter and Exit bracket the queueing of RunPooled, which calls Enter, Pulse and Exit
            // on the same blocker. When the blocker already reports blocked, no work item is
            // queued and only PulseBlock is called.
            if(Application.IsThreaded())
            {
                Blocker.Enter();
                if(!Blocker.IsBlocked)
                {
                    ThreadPool.QueueUserWorkItem(new WaitCallback(RunPooled), this);
                }
                Blocker.PulseBlock();
                Blocker.Exit();
                // RunPooled receives this handler as its state, so a failure on the pool thread is
                // stored in this same field.
                if(exception == null)
                {
                    LoadThirdPartyViewState(Context);
                    UnLoad();
                    RedirectToIefApplication();
                }
            }
            else
            {
                // Single-threaded path: a failure in any step, including the view state and the
                // redirect, is captured for display below rather than propagated.
                try
                {
                    theWindowManger.ProcessEvent(GenEvents);
                    LoadThirdPartyViewState(Context);
                    UnLoad();
                    RedirectToIefApplication();
                }
                catch(Exception ex)
                {
                    exception = ex;
                }
            }
			// GenEvents is cleared whether or not processing failed, so the next request starts
			// empty.
			GenEvents.Clear();

			//  if there was an exception, display it here;
            if(exception != null)
            {
                theWindowManger.DisplayException(exception);
            }
        }

        /// <summary>
        /// Matches each NetControl child of the window to the session's third-party list by name
        /// and has the ASPXNetControl save that entry's view state. Nothing happens if the window
        /// is gone or the list is missing or empty.
        /// </summary>
        private void LoadThirdPartyViewState(HttpContext context)
        {
            Window window = theWindowManger.GetWindow(WindowId);
            if(window != null)
            {
                // The key is THIRDPARTYCONTROLS followed by the window data id, e.g. id 7 gives
                // THIRDPARTYCONTROLS7.
                ArrayList thirdPartyControls = (ArrayList)context.Session["THIRDPARTYCONTROLS" + window.WindowData.Id];
                if(thirdPartyControls != null && thirdPartyControls.Count > 0)
                {
                    bravavia.gen.aspx.browser.IASPXFormControl iASPXFormControl;
                    bravavia.gen.aspx.browser.ASPXNetControl aspxNet;

                    foreach(object item in window.ChildControls)
                    {
                        iASPXFormControl = item as bravavia.gen.aspx.browser.IASPXFormControl;
                        if(iASPXFormControl != null)
                        {
                            if(iASPXFormControl.Ctrl.ControlType.Equals("NetControl"))
                            {
                                foreach(ASPXThirdPartyControl aspxThird in thirdPartyControls)
                                {
                                    if(aspxThird.Name.Equals(iASPXFormControl.Ctrl.CtrlData.Name))
                                    {
                                        aspxNet = iASPXFormControl as bravavia.gen.aspx.browser.ASPXNetControl;
                                        if (aspxNet != null)
                                        {
                                            aspxNet.SaveViewState(aspxThird);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The fallback casts theWindowManger to WindowManager to reach ActiveWindow; if neither
        /// window exists, nothing is unloaded.
        /// </summary>
        void UnLoad()
        {
            Window window = theWindowManger.GetWindow(WindowId);

            // Get the active window in case the expected window is closed
            if (window == null)
            {
                window = ((WindowManager) theWindowManger).ActiveWindow;
            }

            if(window != null)
            {
                window.UnLoad();
            }
        }
        /// <summary>
        /// Redirects only when the current handler is not a Page, to the IefApplication URL plus
        /// UrlParms. Passing false lets the response continue rather than end.
        /// </summary>
        private void RedirectToIefApplication()
        {
            System.Web.UI.Page page = Context.Handler as System.Web.UI.Page;
            if(page == null)
                _Context.Response.Redirect(bravavia.gen.aspx.browser.Browser.IefApplication(_Context) + bravavia.gen.aspx.browser.Browser.UrlParms(_Context), false); 
        }

        /// <summary>
        /// When _ParametersMap has any entries, the raw string comes from the map by control name,
        /// and a name missing from the map gives null. Otherwise it is read from the client through
        /// IASPXFormControl. In both cases GetClientValue converts the result.
        /// </summary>
        public override object GetFormControlValue(Control control)
        {
            if(_ParametersMap.Count > 0)
            {
                return control.FormControl.GetClientValue(
                    (string) _ParametersMap[control.Name]);  
            }
            else
            {
                return control.FormControl.GetClientValue(
                    ((IASPXFormControl)  control.FormControl).GetValueFromClient());
            }
        }

        #region ILTHREAD
        /// <summary>
        /// Pool-thread body queued by ProcessRequest. It copies the request culture to both the
        /// culture and the UI culture so that formatting matches the request thread. It then
        /// processes GenEvents under the blocker, stores any exception on the handler, and pulses
        /// and exits even on failure.
        /// </summary>
        public void RunPooled(object rh)
        {
            RequestHandler rht = (RequestHandler)rh;

            Thread.CurrentThread.CurrentCulture = rht.CI;
            Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture;                

            try
            {
                rht.Blocker.Enter();
                rht.theWindowManger.ProcessEvent(rht.GenEvents);
            }
            catch(Exception ex)
            {
                rht.exception = ex;
            }
            finally
            {
                rht.Blocker.Pulse();
                rht.Blocker.Exit();
            }
        }
        #endregion ILTHREAD
        /// <summary>
        /// Each lookup also records the id, so the last window asked for becomes the one that later
        /// steps of ProcessRequest use.
        /// </summary>
        public override bravavia.gen.wmrt.Window GetWindow(int windowId)
        {
            _WindowId = windowId;
            return theWindowManger.GetWindow(windowId);
        }

        /// <summary>
        /// The current HttpContext is handed over first so that the refresh works against this
        /// request.
        /// </summary>
        public override void RefreshWindow(int windowId)
        {
            theWindowManger.SetContext(_Context);
            theWindowManger.RefreshWindow(windowId);
        }

        /// <summary>
        /// The invariant culture has an empty name, so in that case the extension table's culture
        /// is used instead.
        /// </summary>
        public override string GetCulture( ExtensionTable extensionTable )
        {
            return 
                Thread.CurrentThread.CurrentCulture.Name != null 
                        && Thread.CurrentThread.CurrentCulture.Name.Length > 0 ? 
                    Thread.CurrentThread.CurrentCulture.Name : extensionTable.Culture;
        }
    }
}
