/*
 * Tests the web client's richer windows on the testapp module through the shared WebProgram
 * fixture. Some tests post forms with Open, Click, Post and Get and read the returned HTML with
 * regular expressions. Others run tests/entryfield.js under Node for behaviour that needs the
 * page's own script to run. Every test in the web program collection shares one running web
 * program, and xUnit does not run them in parallel.
 */
using System;
using System.Diagnostics;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The web client's windows beyond buttons, on the test load module testapp (tests/testapp):
    /// its step FIELDS with an entry field, a list box, a varying size table, commands and a tool bar,
    /// and the step SECOND it transfers to.
    /// </summary>
    [Collection("web program")]
    public class WindowTests
    {
        /// <summary>
        /// The one fixture instance shared across the collection. Open starts a new cookie session,
        /// so each test that opens a page begins its own session.
        /// </summary>
        readonly WebProgram program;

        public WindowTests(WebProgram program)
        {
            this.program = program;
        }

        static string Field(string page, string name)
        {
            // The value attribute is optional: when it is absent, or no input with that name
            // matches, the result is an empty string.
            return Regex.Match(page, "<input type=\"text\" (?:value=\"([^\"]*)\" )?[^>]*name=\"" + name + "\"").Groups[1].Value;
        }

        /// <summary>
        /// Runs tests/entryfield.js on the step FIELDS in Chromium for one job and returns what it
        /// printed.
        /// </summary>
        string Browse(string job)
        {
            // The FIELDS address comes from the fixture's start address by replacing MAIN_MENU.
            // The job is an empty string, table or scroll.
            ProcessStartInfo info = new ProcessStartInfo("node", "entryfield.js " + program.Url.Replace("MAIN_MENU", "FIELDS") + " " + job);
            // Run from tests/ so the relative script name entryfield.js resolves.
            info.WorkingDirectory = WebProgram.Root + "/tests";
            return WebProgram.Run(info);
        }

        [Fact]
        public void EntryFieldRefusesAnInvalidValueAndTakesAValidOneEditedForInput()
        {
            string output = Browse("");
            // An invalid entry shows the pattern message and posts nothing. The valid 1234.5 is
            // shown edited as 1,234.50, and the total shows 2,469.00, twice that amount.
            Assert.Contains("message: The field must match pattern: ZZZ,ZZ9.99\nposted: 0\n", output);
            Assert.Contains("edited: 1,234.50\nphone: 555-1234\ntotal: 2,469.00\n", output);
        }

        [Fact]
        public void VaryingSizeTableAfterAListBoxShowsAndPostsTheClickedRow()
        {
            Assert.EndsWith("result: GAMMA\n", Browse("table"));
        }

        [Fact]
        public void ListBoxScrolledToTheBottomAndTheTopPostsItsScrollEvents()
        {
            Assert.EndsWith("result: BOTTOM\nresult: TOP\n", Browse("scroll"));
        }

        [Fact]
        public void LinkButtonAndButtonInAToolBarPostTheirCommands()
        {
            string page = program.Open("FIELDS");
            // The postback target is read from the LINK control's onclick, where the quotes appear
            // HTML-encoded as &#39;.
            string target = Regex.Match(page, "id=\"LINK\"[^>]*__doPostBack\\(&#39;([^&]*)&#39;,&#39;Click&#39;\\)").Groups[1].Value;
            Assert.Equal("TOOLS$ctl00", target);
            // The target contains $, so it is escaped before it goes into the form body.
            Assert.Equal("LINK", Field(program.Click(page, Uri.EscapeDataString(target)), "RESULT"));
            // For TOOL the onclick comes before the id, so this pattern runs the other way round.
            target = Regex.Match(page, "__doPostBack\\(&#39;([^&]*)&#39;,&#39;Click&#39;\\)[^>]*id=\"TOOL\"").Groups[1].Value;
            Assert.Equal("TOOLS$ctl01", target);
            Assert.Equal("TOOL", Field(program.Click(page, Uri.EscapeDataString(target)), "RESULT"));
        }

        [Fact]
        public void ListBoxShowsTheGroupRowsAndPostsTheSelectedRow()
        {
            // Clicking DOUBLE fills the list's group rows, and the list shows rows such as BETA
            // and GAMMA.
            string page = program.Click(program.Open("FIELDS"), "DOUBLE");
            Assert.Contains("<td id=\"LIST_R1C0\" class=\"c11\" isprotected=\"false\"><p>BETA</p></td>", page);
            Assert.Contains("<td id=\"LIST_R2C0\" class=\"c11\" isprotected=\"false\"><p>GAMMA</p></td>", page);
            // Sends [1], URL-encoded, as the selected rows. Row 1 is the cell LIST_R1C0, so the
            // block receives BETA.
            page = program.Click(page, "PICK", "__LIST_SELECTEDROWS=%5B1%5D");
            Assert.Equal("BETA", Field(page, "RESULT"));
        }

        [Fact]
        public void MessageBoxAnswerReachesTheBlock()
        {
            string page = program.Click(program.Open("FIELDS"), "ASK");
            // The page waits for an answer in an empty hidden mbResult field and opens the message
            // box page in a modal dialog.
            Assert.Contains("<input type=\"hidden\" name=\"mbResult\" id=\"mbResult\" value=\"\" />", page);
            Assert.Contains("parent.showModalDialog('Ief_MessageBox.aspx',parent,", page);
            // Gets the box with the same session cookie, so it shows this session's question,
            // title and buttons.
            string box = program.Get("Ief_MessageBox.aspx");
            Assert.Contains("<title>Amount</title>", box);
            Assert.Contains("<IMG src=ief_question.gif></td><td>Keep the amount?</td>", box);
            Assert.Contains("VALUE=No OnClick=\"href=doClick('No');\"", box);
            // Posting mbResult=No hands the answer to the block, and the next page no longer
            // carries the field.
            page = program.Post(page, "mbResult=No");
            Assert.Equal("No", Field(page, "RESULT"));
            Assert.DoesNotContain("mbResult", page);
        }

        [Fact]
        public void DotNotationReadsAndSetsAButtonCaptionAndTheApplicationFindsAControlByItsName()
        {
            string page = program.Click(program.Open("FIELDS"), "DOT");
            Assert.Equal("Double at 10", Field(page, "RESULT"));
            Assert.Contains("<input type=\"submit\" name=\"DOUBLE\" value=\"Double again\"", page);
        }

        [Fact]
        public void TransferCarriesTheAmountAndHelpOpensTheHelpPage()
        {
            string page = program.Open("FIELDS");
            Assert.Contains("name=\"HELP\" value=\"Help\" onclick=\"javascript:window.open(&#39;html/testapp_help.html&#39;,", page);
            Assert.Contains("Help for the test load module testapp.", program.Get("html/testapp_help.html"));
            // AMOUNT is 1,234.5 with its comma URL-encoded. SECOND shows it edited as 1,234.50.
            page = program.Click(page, "NEXT", "AMOUNT=1%2C234.5");
            Assert.Contains("parent.document.title ='Second'", page);
            Assert.Equal("1,234.50", Field(page, "SHOWN"));
        }
    }
}
