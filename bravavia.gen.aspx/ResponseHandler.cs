/*
 * Carries out window-manager output for a browser session. Opening a form records its id in
 * session state and in the ActiveEmbeddableWindows set. Secondary dialogs in dialog mode go into a
 * per-parent Dialogs table instead, and Open or Activated events are then queued; destroying a
 * window undoes those records. Alerts are buffered in memory and become escaped JavaScript alert
 * calls in the session's ASPXAlerts list. SetContext must run before members that read the stored
 * HttpContext.
 */
using System;
using System.Collections;
using System.Text;
using System.Web;
using System.Web.UI;

using bravavia.gen.wmrt;
using bravavia.gen.fmrt;
using bravavia.gen.aspx.browser;

namespace bravavia.gen.aspx
{
	public class ResponseHandler : bravavia.gen.wmrt.ResponseHandler
	{
        /// <summary>
        /// Order matters: backslashes are doubled first, so the backslashes added for quotes and
        /// line breaks are not doubled again. For example, a'b becomes a\'b and a line feed becomes
        /// \n, which keeps the text valid inside a single-quoted script string.
        /// </summary>
        protected string[][] specialChars = new string[][]{new string []{"\\","\\\\"},new string[]{"'","\\'"},new string[]{"\r","\\r"},new string[]{"\n","\\n"}};

        /// <summary>
        /// Both commands target the parent frame's window and are written by ScriptCommand as
        /// command('url');.
        /// </summary>
        private const string REPLACE_COMMAND = "window.parent.location.replace"; 

        private const string LAUNCH_WINDOW_COMMAND = "window.parent.launchWindow"; 

        private ASPXSemaphore _Blocker;

        /// <summary>
        /// Built with this handler; UpdateWindow hands its visits to it.
        /// </summary>
        private bravavia.gen.wmrt.FormUpdater _FormUpdater;

        private bravavia.gen.aspx.browser.Browser _Browser = null;

        private System.Collections.IList _Alerts;

        /// <summary>
        /// The list is created on first use and emptied by AddToASPXAlerts.
        /// </summary>
        private IList Alerts
        {
            get
            {
                if(_Alerts == null)
                    _Alerts = new ArrayList();
                return _Alerts;
            }
        }

        private System.Web.HttpContext _Context;

        private Window _ActiveWindow;

        private ResourceHandler _ResourceHandler;

        public System.Web.HttpContext Context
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
        /// browser must be a Browser; the cast throws otherwise.
        /// </summary>
        public ResponseHandler(WindowManager wm, object browser, ASPXSemaphore blocker)
            :base(wm)
        {   
            _Browser = (bravavia.gen.aspx.browser.Browser) browser;
            _Blocker = blocker;
            _FormUpdater = new bravavia.gen.wmrt.FormUpdater(this);
        }

        /// <summary>
        /// Stores the id as text both under the session key WindowId and on ASPXSession. For a
        /// window not yet open, it queues Open if the window data has that event, else Activated.
        /// It also queues Deactivated on the parent when the parent has it.
        /// </summary>
        public override void OpenForm(Window window)
        {
            // Set window id in ASPXSession
            string windowIdText = Convert.ToString(window.Id);
            _Context.Session["WindowId"] = windowIdText;
            AddActiveEmbeddableWindowId(window);
            AddChildDialog(window);


            // set window id in asp session
            Application aspSession = ((Application) _Context.Session["ASPXSession"]);
            aspSession.WindowId = windowIdText;

            // Only push an open event if the window is not open.
            if(!window.IsOpen)
            {
                if(window.WindowData.HasEvent("Open"))
                   base.WindowManager.QueueEvent(window.WindowData, "Open");
                else
                   if(window.WindowData.HasEvent("Activated"))
                        base.WindowManager.QueueEvent(window.WindowData, "Activated");

               if(window.Parent != null && window.Parent.WindowData.HasEvent("Deactivated"))
                    base.WindowManager.QueueEvent(window.Parent.WindowData, "Deactivated");
            }
        }

        /// <summary>
        /// Creates the session set on first use, choosing the browser-controlled variant when
        /// needed. A window is added unless it is a non-primary dialog in dialog mode, and the
        /// Contains check keeps ids unique.
        /// </summary>
        private void AddActiveEmbeddableWindowId(Window window)
        {
            ActiveEmbeddableWindows activeEmbeddableWindows = _Context.Session["ActiveEmbeddableWindows"] as
                ActiveEmbeddableWindows;
    		if (activeEmbeddableWindows == null)
            {
                if(Browser.IsBrowserControlled())
                    activeEmbeddableWindows = new ActiveEmbeddableBCWindows();
                else
                    activeEmbeddableWindows = new ActiveEmbeddableWindows();
                
                _Context.Session["ActiveEmbeddableWindows"] = activeEmbeddableWindows;
			}
            if((!window.IsDialog() || window.IsPrimaryDialog()) || 
                    !Browser.IsDialogMode())

            {
				if (!activeEmbeddableWindows.Contains(window.Id))
				{
                    activeEmbeddableWindows.Add(window.Id);
				}
            }
        }

        /// <summary>
        /// The session set is expected to exist, since OpenForm creates it.
        /// </summary>
        private void DestroyActiveEmbeddableWindowId(Window window)
        {
            ActiveEmbeddableWindows activeEmbeddableWindows = _Context.Session["ActiveEmbeddableWindows"] as
                ActiveEmbeddableWindows;
            activeEmbeddableWindows.Remove(window.Id);
        }

        /// <summary>
        /// Dialogs maps a parent window id to the ids of its non-primary dialogs; e.g. dialog 12
        /// opened over window 5 gives Dialogs[5] = [12]. The table and lists are created on demand.
        /// </summary>
        private void AddChildDialog(Window window)
        {
            if(window.IsDialog() && !window.IsPrimaryDialog() && Browser.IsDialogMode())
            {
                Hashtable dialogs = (Hashtable)_Context.Session["Dialogs"];
                if(dialogs == null)
                {
                    dialogs = new Hashtable();
                    _Context.Session["Dialogs"] = dialogs;
                }
                IList dialogList = (IList) dialogs[window.Parent.Id];
                if(dialogList == null)
                {
                    dialogList = new ArrayList();
                    dialogs.Add(window.Parent.Id,dialogList);
                }
                if(!dialogList.Contains(window.Id))
                    dialogList.Add(window.Id);
            }
        }

        /// <summary>
        /// Windows without a parent are skipped; the table and list are expected to exist from
        /// AddChildDialog.
        /// </summary>
        private void DestroyChildDialog(Window window)
        {
            if(window.IsDialog() && !window.IsPrimaryDialog() && Browser.IsDialogMode())
            {
                Hashtable dialogs = (Hashtable)_Context.Session["Dialogs"];
                if(window.Parent != null)
                {
                    IList dialogList = dialogs[window.Parent.Id] as IList;
                    dialogList.Remove(window.Id);
                }
            }
        }

        public override void UpdateWindow(Window primaryWindow)
        {
            _FormUpdater.VisitViewable(primaryWindow);
        }

        /// <summary>
        /// With displayErrorMsgOnly true, only alerts of type 'E' become script lines, but all are
        /// cleared either way, so the others are dropped. Title and message are joined by two
        /// escaped line breaks.
        /// </summary>
        private void AddToASPXAlerts(bool displayErrorMsgOnly)
        {
            if(Alerts.Count > 0)
            {
                IList aspxAlerts = Context.Session["ASPXAlerts"] as IList;
                if(aspxAlerts == null)
                {
                    aspxAlerts = new ArrayList();
                    Context.Session["ASPXAlerts"] = aspxAlerts;
                }
                foreach(Alert alert in Alerts)
                {
                    if((displayErrorMsgOnly && alert.MsgType == 'E') || !displayErrorMsgOnly)
                        aspxAlerts.Add(string.Format("alert('{0}\\n\\n{1}');",SpecialCharSubstitution(alert.Title),SpecialCharSubstitution(alert.Message)));
                }
                Alerts.Clear();
            }
        }

        /// <summary>
        /// Alerts are flushed only under a Page. A window with an error message field limits them
        /// to error alerts, and a null window keeps all of them.
        /// </summary>
        public override void Update(Window window)
        {
            Page page = Context.Handler as Page;
            if(page != null)
            {
                if(window != null)
                    AddToASPXAlerts(window.HasErrmsgField);
                else
                    AddToASPXAlerts(false);
            }
        }
        /// <summary>
        /// Applies each pair of specialChars in array order to the whole string.
        /// </summary>
        private string SpecialCharSubstitution(string value)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder(value);
            for(int i =0; i < specialChars.Length; i++)
            {
                sb.Replace(specialChars[i][0],specialChars[i][1]);
            }
            return sb.ToString();
        }

        /// <summary>
        /// The flag is cleared before OpenForm runs, so one refresh resets the session ids and the
        /// embeddable set once.
        /// </summary>
        public override void Refresh(Window window)
        {
            // reset the active embeddable window id
            if(ActiveRefresh)
            {
                ActiveRefresh = false;
                OpenForm(window);
            }
        }

        public override void Update(bravavia.gen.wmrt.Control control)
        {
            base.Update(control);
        }


        /// <summary>
        /// Passes the same context on to the Browser so that both use this request.
        /// </summary>
        public override void SetContext(Object context)
		{
            Context = (System.Web.HttpContext) context;
            _Browser.Context = Context;
        }

        public override void ExecuteClientCommand(string ocxCommand)
        {
            Context.Response.Write(ocxCommand);
        }

        public override Object DoCommand(CommandParm cmd)
        {
          return null;
        }

        /// <summary>
        /// Undoes the bookkeeping done by OpenForm for the closing window.
        /// </summary>
        public override void DestroyWindow(Window closingWindow)
        {
            DestroyActiveEmbeddableWindowId(closingWindow);
            DestroyChildDialog(closingWindow);
        }

        public override Object GetRequest()
        {
            return Context.Request;
        }

        public override Object GetResponse()
        {
            return Context.Response;
        }

        public override void SetActiveWindow(Window activeWindow)
        {
            _ActiveWindow = activeWindow;
        }

        public override void ExitApplication()
        {
            AddToASPXAlerts(false);
        }

        /// <summary>
        /// A RuntimeException only leaves its message in the session under TIRError; any other
        /// exception is wrapped and rethrown, so it leaves the request.
        /// </summary>
        public override void DisplayException(System.Exception exception)
        {
            if(exception is RuntimeException)
            {
                Context.Session["TIRError"] = exception.Message;
            }
            else
            {
                throw new System.Exception("BraraRio Gen ", exception);
            }
        }

        private void ReplaceURL(string url)
    	{
            ScriptCommand(REPLACE_COMMAND, url);
    	}

        private void LaunchURL(string url)
    	{
            ScriptCommand(LAUNCH_WINDOW_COMMAND, url);
    	}

        /// <summary>
        /// Wraps command('url'); in the Browser's script block and flushes it to the client at
        /// once.
        /// </summary>
        private void ScriptCommand(string command, string url)
    	{
            _Browser.BeginScript();
            _Context.Response.Output.WriteLine(command
                + "('" + url + "');");
            _Browser.EndScript();
            _Context.Response.Flush();
    	}	

        /// <summary>
        /// Created once per handler on first access, with a ResourceHelper that reads this
        /// handler's context.
        /// </summary>
        public override bravavia.gen.wmrt.ResourceHandler ResourceHandler
        {
            get
            {             
                if(_ResourceHandler == null)
                {
                    _ResourceHandler = new bravavia.gen.aspx.ResourceHandler(this, new bravavia.gen.aspx.ResourceHelper(this));
                }
                return _ResourceHandler;
            }
        }

        /// <summary>
        /// A new ASPXMessageBox is created on every access.
        /// </summary>
        public override IWindowMessageBox MessageBox
        {
            get
            {                
                return new bravavia.gen.aspx.browser.ASPXMessageBox(this);
            }
        }
        /// <summary>
        /// After Open, it queues Activated for the same window; after Close, it queues Activated
        /// for the window the manager now reports as active. Other event types queue nothing.
        /// </summary>
        public override void QueueDependencies(Event e)
        {
            if("Open" == e.Type)
            {
                if(e.WindowData.HasEvent("Activated"))
                    base.WindowManager.QueueEvent(e.WindowData, "Activated"); 
            }
            else if("Close" == e.Type)
            {
                if(base.WindowManager.ActiveWindow.WindowData.HasEvent("Activated"))
                    base.WindowManager.QueueEvent(base.WindowManager.ActiveWindow.WindowData, "Activated"); 
            }
        }

        /// <summary>
        /// Only buffers the alert; nothing reaches the client until AddToASPXAlerts runs.
        /// </summary>
        public override void Alert(Alert alert)
        {
            Alerts.Add(alert);
        }
	}
}
