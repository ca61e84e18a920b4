using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The web program as the README's start command starts it, on ports of its own, with the
    /// test load module testapp installed beside the sample application, and a browser's requests
    /// to it: an MSIE 7 user agent, the session cookie, redirects followed.
    /// </summary>
    public class WebProgram : IDisposable
    {
        public static readonly string Root = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(WebProgram).Assembly.Location), "../../../.."));
        readonly string run = Path.Combine(Path.GetTempPath(), "lorrevex-" + Guid.NewGuid().ToString("N"));
        public readonly string Url;
        CookieContainer cookies = new CookieContainer();
        string language;

        public WebProgram()
        {
            Url = Start("--no-build").Trim();
            InstallTestModule();
        }

        /// <summary>
        /// Installs testapp as an application's setup does, before the first request: its
        /// assemblies in bin/, its settings merged into web.config, its help page in html/.
        /// </summary>
        void InstallTestModule()
        {
            string app = Path.Combine(run, "lorrevex");
            foreach (string file in Directory.GetFiles(Path.GetDirectoryName(typeof(WebProgram).Assembly.Location), "testapp*.dll"))
                File.Copy(file, Path.Combine(app, "bin", Path.GetFileName(file)), true);
            Directory.CreateDirectory(Path.Combine(app, "html"));
            File.Copy(Path.Combine(Root, "tests/testapp/html/testapp_help.html"), Path.Combine(app, "html/testapp_help.html"));
            Run(new ProcessStartInfo("mono", Path.Combine(Root, "stubs/WebconfigInstall/bin/Release/net48/WebconfigInstall.exe")
                + " install " + app + " " + Path.Combine(Root, "tests/testapp/testapp.config")));
        }

        string Start(string argument)
        {
            ProcessStartInfo info = new ProcessStartInfo("bash", Path.Combine(Root, "start.sh") + " " + argument);
            info.EnvironmentVariables["LORREVEX_PORT"] = "18088";
            info.EnvironmentVariables["LORREVEX_FASTCGI_PORT"] = "19088";
            info.EnvironmentVariables["LORREVEX_SERVER_PORT"] = "19090";
            info.EnvironmentVariables["LORREVEX_RUN"] = run;
            return Run(info);
        }

        /// <summary>
        /// Runs a command to its end and returns what it printed.
        /// </summary>
        public static string Run(ProcessStartInfo info)
        {
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            using (Process process = Process.Start(info))
            {
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return output;
            }
        }

        public void Dispose()
        {
            Start("stop");
        }

        /// <summary>
        /// Starts the application at its trancode's address, as a new browser session does, with
        /// the browser's language list when one is given.
        /// </summary>
        public string Open(string trancode, string language = null)
        {
            cookies = new CookieContainer();
            this.language = language;
            return Request(Url.Replace("MAIN_MENU", trancode), null);
        }

        /// <summary>
        /// Posts the page back as a click on the control does: __doPostBack(control, 'Click'),
        /// with the page's other fields given as name=value pairs.
        /// </summary>
        public string Click(string page, string control, string fields = "")
        {
            return Post(page, "__EVENTTARGET=" + control + "&__EVENTARGUMENT=Click&" + fields);
        }

        /// <summary>
        /// Posts the page's form with its view state and the given fields, as its script does.
        /// </summary>
        public string Post(string page, string fields)
        {
            string viewState = Regex.Match(page, "id=\"__VIEWSTATE\" value=\"([^\"]*)\"").Groups[1].Value;
            string action = Regex.Match(page, "<form method=\"post\" action=\"([^\"]*)\"").Groups[1].Value;
            return Request(new Uri(new Uri(Url), WebUtility.HtmlDecode(action)).ToString(), fields + "&__VIEWSTATE=" + Uri.EscapeDataString(viewState));
        }

        /// <summary>
        /// Gets a page of the application by its path relative to the main menu's.
        /// </summary>
        public string Get(string path)
        {
            return Request(new Uri(new Uri(Url), path).ToString(), null);
        }

        string Request(string url, string form)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.UserAgent = "Mozilla/4.0 (compatible; MSIE 7.0; Windows NT 5.1)";
            request.CookieContainer = cookies;
            if (language != null)
                request.Headers["Accept-Language"] = language;
            request.Timeout = 120000;
            if (form != null)
            {
                byte[] body = Encoding.ASCII.GetBytes(form);
                request.Method = "POST";
                request.ContentType = "application/x-www-form-urlencoded";
                using (Stream stream = request.GetRequestStream()) stream.Write(body, 0, body.Length);
            }
            using (WebResponse response = request.GetResponse())
            using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                return reader.ReadToEnd();
        }
    }

    [CollectionDefinition("web program")]
    public class WebProgramCollection : ICollectionFixture<WebProgram> { }

    [Collection("web program")]
    public class WebProgramTests
    {
        readonly WebProgram program;

        public WebProgramTests(WebProgram program)
        {
            this.program = program;
        }

        [Fact]
        public void StartShowsTheMainMenuWithItsButtons()
        {
            Assert.EndsWith("/lorrevex/MAIN_MENU.ashx", program.Url);
            string page = program.Open("MAIN_MENU");
            Assert.Contains("<form method=\"post\" action=\"IefIEApplication.aspx?ID=", page);
            Assert.Contains("parent.document.title ='Main Menu'", page);
            for (int n = 1; n <= 6; n++)
                Assert.Contains("<input type=\"submit\" name=\"EXAMPLE_" + n + "\" value=\"Example " + n + "\"", page);
            Assert.Contains("id=\"MESSAGE\"", page);
            // a first language with a quality value, or none named
            Assert.Contains("parent.document.title ='Main Menu'", program.Open("MAIN_MENU", "en;q=0.8"));
            Assert.Contains("parent.document.title ='Main Menu'", program.Open("MAIN_MENU", "*"));
        }

        [Fact]
        public void EachExampleButtonRunsItsStepAndTheMenuShowsItsMessage()
        {
            for (int n = 1; n <= 6; n++)
            {
                string menu = program.Open("MAIN_MENU");
                Assert.DoesNotContain("value=\"PROCESSING OK\"", menu);
                string answer = program.Click(menu, "EXAMPLE_" + n);
                Assert.Contains("parent.document.title ='Main Menu'", answer);
                Assert.Matches("<input type=\"text\" [^>]*value=\"PROCESSING OK\"[^>]*id=\"MESSAGE\"", answer);
            }
        }
    }
}
