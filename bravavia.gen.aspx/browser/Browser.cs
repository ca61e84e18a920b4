/*
 * Creates a browser helper for the current request and answers browser and configuration
 * questions. getBrowserInstance picks the subclass from the user agent and stores the HttpContext,
 * which BeginScript and EndScript write to. The static checks read the request's user agent or the
 * application settings.
 */
using System;
using System.Web;
using System.Web.Configuration;
using System.Web.UI;
using System.Web.UI.WebControls;
using bravavia.gen.wmrt;
using bravavia.gen.aspx;

namespace bravavia.gen.aspx.browser
{
	[Serializable]
	public class Browser
	{
		public static string[] Colors = {"000000","0000FF","FF0000","FF00FF","00FF00","00FFFF","FFFF00","FFFFFF"};

		/// <summary>
		/// Not serialized, so a deserialized instance has no context until one is assigned.
		/// </summary>
		[NonSerialized] private HttpContext _Context = null;
		public HttpContext Context
		{
			get {return this._Context;} 
			set {this._Context = value;}
		}

		/// <summary>
		/// Tracks whether an opening SCRIPT tag has been written, so paired Begin/End calls write
		/// each tag once.
		/// </summary>
		[NonSerialized] private bool _InScript = false;

		public static Browser getBrowserInstance(object context)
		{
			HttpContext httpContext = (HttpContext)context;
			// Any user agent without "Netscape" (case-sensitive) gets an Explorer instance.
			Browser b = (GetUserAgent(httpContext).IndexOf("Netscape") == -1) ? (Browser)new Explorer() : new Netscape();
			b.Context = httpContext;
			return b;
		}

		public void DestroyWindow(Window closingWindow)
		{
			BeginScript();
			EndScript();
		}

		/// <summary>
		/// Calling this again before EndScript writes nothing; it needs Context to be set.
		/// </summary>
		public void BeginScript()
		{
			if (!_InScript)
			{
				_Context.Response.Write("<SCRIPT>\n");
				_InScript = true;
			}
		}

		public void EndScript()
		{
			if (_InScript)
			{
				_InScript = false;
				_Context.Response.Write("</SCRIPT>\n");
			}
		}


		public static string GetUserAgent(HttpContext context)
		{
			return context.Request.UserAgent;
		}

		/// <summary>
		/// Returns the application page only for browsers that pass IsIE; any other user agent
		/// throws, with the agent in the message.
		/// </summary>
		public static string IefApplication(HttpContext context)
		{
			if (IsIE(context))
			{
				return "IefIEApplication.aspx";
			}
			else
			{
				throw new Exception(context.Request.UserAgent + " Unsupported Browser Type");
			}
		}

		/// <summary>
		/// With session ID 42 and browser-controlled history on, the result is
		/// "?ID=42&amp;WINDOWID=" followed by the current window ID.
		/// </summary>
		public static string UrlParms(HttpContext context)
		{
			String urlString = "?ID=" + context.Session[ASPAdapter.ASPX_SESSIONID];
			ActiveEmbeddableWindows winIDs = context.Session["ActiveEmbeddableWindows"] as ActiveEmbeddableWindows;
			urlString += IsBrowserControlled() ? "&WINDOWID=" + winIDs.Current : "";
			return urlString;
		}

		public static Boolean IsMozilla(HttpContext context)
		{
			// The lower-cased agent must contain "mozilla" and none of spoofer, compatible, opera,
			// webtv or hotjava.
			String userAgent = context.Request.UserAgent.ToLower();
			return (userAgent.IndexOf("mozilla") != -1
				&& ((userAgent.IndexOf("spoofer") == -1) &&
				(userAgent.IndexOf("compatible") == -1) &&
				(userAgent.IndexOf("opera") == -1) &&
				(userAgent.IndexOf("webtv") == -1) &&
				(userAgent.IndexOf("hotjava") == -1)));
		}

		public static Boolean IsIE(HttpContext context)
		{
			String userAgent = context.Request.UserAgent.ToLower();
			// Only agents reporting "msie 6." or "msie 7." qualify, so "msie 8.0" returns false.
			return (userAgent.IndexOf("msie") != -1 &&  
				 (userAgent.IndexOf("opera") == -1)
				&& (userAgent.IndexOf("msie 6.") != -1 || userAgent.IndexOf("msie 7.") != -1));
		}

		/// <summary>
		/// True only when the BrowserControlledHistory setting exists and equals "true", ignoring
		/// case.
		/// </summary>
		public static Boolean IsBrowserControlled()
		{
			return ((WebConfigurationManager.AppSettings["BrowserControlledHistory"] != null)
				&& 	("true".Equals(WebConfigurationManager.AppSettings["BrowserControlledHistory"].ToLower())));
		}

		/// <summary>
		/// True only when the DisplayMode setting equals "dialogs", ignoring case.
		/// </summary>
		public static Boolean IsDialogMode()
		{
			return ((WebConfigurationManager.AppSettings["DisplayMode"] != null)
				&& 	("dialogs".Equals(WebConfigurationManager.AppSettings["DisplayMode"].ToLower())));
		}

	}
}
