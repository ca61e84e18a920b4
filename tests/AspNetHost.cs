using System;
using System.IO;
using System.Web;
using System.Web.Hosting;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Runs test code in an ASP.NET application domain whose bin holds the test assembly and the
    /// runtime, so pages and controls go through the real ASP.NET pipeline.
    /// </summary>
    public static class AspNetHost
    {
        public static T Create<T>() where T : MarshalByRefObject
        {
            string dir = Path.Combine(Path.GetTempPath(), "aspnet-" + Guid.NewGuid().ToString("N"));
            string bin = Path.Combine(dir, "bin");
            Directory.CreateDirectory(bin);
            foreach (string file in Directory.GetFiles(Path.GetDirectoryName(typeof(AspNetHost).Assembly.Location), "*.dll"))
                File.Copy(file, Path.Combine(bin, Path.GetFileName(file)));
            File.WriteAllText(Path.Combine(dir, "web.config"), "<configuration/>");
            return (T)ApplicationHost.CreateApplicationHost(typeof(T), "/", dir + "/");
        }

        /// <summary>
        /// Processes one GET of the page with an MSIE 7 user agent and returns the response body, or the exception's text.
        /// </summary>
        public static string Render(System.Web.UI.Page page)
        {
            StringWriter output = new StringWriter();
            try
            {
                HttpContext context = new HttpContext(new Request("Default.aspx", output));
                HttpContext.Current = context;
                page.ProcessRequest(context);
                context.Response.Flush();
            }
            catch (Exception e)
            {
                // exceptions of the ASP.NET domain do not cross back: the text does
                output.Write(e);
            }
            return output.ToString();
        }

        class Request : SimpleWorkerRequest
        {
            public Request(string page, TextWriter output) : base(page, "", output) { }

            public override string GetKnownRequestHeader(int index)
            {
                return index == HeaderUserAgent ? "Mozilla/4.0 (compatible; MSIE 7.0; Windows NT 5.1)" : base.GetKnownRequestHeader(index);
            }
        }
    }
}
