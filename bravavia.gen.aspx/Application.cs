using System;
using System.Web;
using System.Web.Configuration;
using System.Threading;
using System.Globalization;

using bravavia.gen.fmrt;
using bravavia.gen.wmrt;
using bravavia.gen.amrt;

namespace bravavia.gen.aspx 
{
    /// <summary>
    /// ASPX application for one session; every request entry point refreshes Context and the
    /// culture before it does any work.
    /// </summary>
    [Serializable]
    public class Application : bravavia.gen.amrt.Application
    {
    	private string _WindowId;
        
        /// <summary>
        /// Public field that is always true; nothing in this class reads it.
        /// </summary>
        public bool NEW_ARCHITECTURE = true;
                
    	public string WindowId 
    	{
    		get { return _WindowId; }
    		set { _WindowId = value; }
    	}
        
    	public Application()
		{
		}

		#region Initialization and Cleanup methods

		// Create a FormBuilder which constructs objects of the aspx "flavor"
        public override IFormBuilder CreateFormBuilder()
        {
			return new FormBuilder(Context);
		}

        public void InitializeApplication(HttpContext context)
        {
        	Context = context;
			SetLocale();
        	StartupInfo	si;

			// Takes the trancode from the last path segment before ".ashx". Example:
			// "/app/abc.ashx?x" gives start 5 and end 8, so "ABC". A URL without ".ashx" makes
			// IndexOf return -1, and the call throws.
			string url = context.Request.RawUrl;
			int start = url.LastIndexOf("/", url.IndexOf(".ashx")) + 1;
			int end = url.IndexOf(".ashx");
			string trancode = url.Substring(start, end-start).ToUpper();			

			// check web.config for alternative trancode
			string alt = ((System.Collections.Specialized.NameValueCollection)WebConfigurationManager.GetSection("Trancodes"))[trancode];
			// With no mapping in web.config, a trancode ending "_LM" is stripped of that suffix,
			// and trancode itself becomes empty. Example: "MENU_LM" gives alt "MENU" and trancode
			// "".
			if (alt == null || alt.Length == 0) {
				alt = trancode;

				if (trancode.EndsWith("_LM")) {
					alt = trancode.Substring(0, trancode.LastIndexOf("_LM"));
					trancode = "";
				}
			}
        	
			string clearScreenInputs = context.Request["clearScreenInputs"] != null
				? context.Request["clearScreenInputs"]
				: "";

			//  Get tracing configuration info from web.config 
			bool tracing = WebConfigurationManager.AppSettings["Tracing"] != null 
				? WebConfigurationManager.AppSettings["Tracing"].ToLower().Equals("true")
				: false;
			
			string traceHost = WebConfigurationManager.AppSettings["TraceHost"];	//Tracing IP address setting, us null to ignore
			string tracePort = WebConfigurationManager.AppSettings["TracePort"];	//Tracing Port setting,  use null to ignore

			//  cmidebug allows us to step thru Reactors from the MPsiWinForm window (GenIDE debugging)
			//  this apparently doesn't work w/ ASPX, but we need to use this value when we createa a new StartupInfo
			//  for the FormBuilder object
			string	cmidebug = WebConfigurationManager.AppSettings["cmidebug"];

			si = new StartupInfo(alt, trancode, clearScreenInputs,tracing, traceHost, tracePort, cmidebug);
			
			InitializeApplication(si);
        }

        public void ProcessRequest (HttpContext context)
        {
            Context = context;
			SetLocale();

            InputAdapter.ProcessRequest(Context);
        }

        /// <summary>
        /// Processing of the relaunchThirdPartyControls posted request
        /// </summary>
        /// <param name="context"></param>
        public void ProcessThirdPartyInitializeEvents(HttpContext context)
        {
            Context = context;
            SetLocale();

            ((RequestHandler)InputAdapter).ProcessThirdPartyInitializeEvents(context);
        }

        /// <summary>
        /// Processing of the systemclose posted request
        /// </summary>
        /// <param name="context"></param>
        /// <param name="id"></param>
        public void ProcessSystemClose (HttpContext context, int id)
        {
            Context = context;
            SetLocale();

            ((RequestHandler)InputAdapter).ProcessSystemClose(Context, id);
        }

        // Get window given a window ID
        public Window GetWindow(int windowId)
        {
            // Pass-thru to wmrt.InputAdapter
            return InputAdapter.GetWindow(windowId);

        }

        /// <summary>
        /// (re)render a window based on its unique id.  passthrough to RequestHandler and OutputAdapter
        /// </summary>
        /// <param name="windowId"></param>
        public void RefreshWindow(int windowId)
        {
            ((RequestHandler)InputAdapter).Context = (HttpContext)Context;

            // Pass-thru to wmrt.InputAdapter
            InputAdapter.RefreshWindow(windowId);
        }

        public void CleanUpApplication () {}
		#endregion

        #region Getter/Setters
        public static bool IsThreaded()
        {
            return WebConfigurationManager.AppSettings["Threaded"] != null && WebConfigurationManager.AppSettings["Threaded"].ToLower().Equals("true");
        }
        #endregion
 
        /// <summary>
        /// overrides Locale settings based on IIS settings; checks to see if this
        /// is a subapplication (like the arms handler for a pdf) and doesn't set the
        /// locale if so
        /// </summary>
        private void SetLocale()
        {
            HttpRequest request = ((HttpContext)Context).Request;

            // Example: "/app/sub/x.ashx" gives "/app/sub", which differs from ApplicationPath
            // "/app", so the culture is left alone.
            string p = request.CurrentExecutionFilePath.Substring(0, request.CurrentExecutionFilePath.LastIndexOf('/'));

            if (request.ApplicationPath != p) return;

            string[] languages = request.UserLanguages;

            if (languages != null && languages.Length > 0)
            {
                // Only the first browser language is used, without its quality value. A name that
                // is no culture, such as "*", leaves the culture as it is.
                try
                {
                    Thread.CurrentThread.CurrentCulture = CultureInfo.CreateSpecificCulture(languages[0].Split(';')[0]);
                    Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture;
                }
                catch (ArgumentException)
                {
                }
            }

        }

    }
}
