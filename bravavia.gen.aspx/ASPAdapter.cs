/*
 * Handles each request by emptying the session and storing a new Application in it along with a
 * per-session counter, then initializing that Application and having it process the request. The
 * counter is read before the clear, so it survives: a session holding 3 gets 3 under the session
 * id key and 4 as the next unique id. Errors are printed and added to the context's error list
 * instead of being rethrown.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Threading;

namespace bravavia.gen.aspx
{
    public class ASPAdapter : IHttpHandler, IRequiresSessionState
    {
        public static string ASPX_SESSION = "ASPXSession";

        public static string ASPX_SESSIONID = "ASPXSessionId";

        private static string ASPX_UNIQUEID = "ASPXUniqueId";

        public void ProcessRequest(HttpContext context)
        {
            try
            {
                // A session that has never stored the counter starts at 0.
                int i = context.Session[ASPX_UNIQUEID] != null ? (int)context.Session[ASPX_UNIQUEID]: 0;

                // remove all objects from the session 
                context.Session.Clear();

                if (Thread.CurrentThread.Name == null)
                    Thread.CurrentThread.Name = "SessionAdapter";

                // Build new Application object.
                // Place the existing session object and session id, unique id in the 
                // session object for later retrieval

                Application app = new Application();
                context.Session[ASPX_SESSION] = app;
                context.Session[ASPX_SESSIONID] = i;
                context.Session[ASPX_UNIQUEID] = i+1;

                app.InitializeApplication(context);

                app.ProcessRequest(context);
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
				context.AddError(e);
            }
        }

        /// <summary>
        /// Returning false makes ASP.NET create a new handler for every request.
        /// </summary>
        public bool IsReusable
        { get { return false; } }
    }
}
