using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using bravavia.gen.abrt;
using bravavia.gen.amrt;
using bravavia.gen.csu;
using bravavia.gen.fmrt;
using bravavia.gen.odc.coopflow.tcpip;
using bravavia.gen.wmrt;
using Xunit;

namespace Tests
{
    public class ServerTests
    {
        /// <summary>
        /// Calls a server procedure as an external step does, through ExternalLoader and the TCP/IP
        /// connector, with the stand-in transaction server answering at the port of commcfg.txt.
        /// </summary>
        static GlobData CallServer(BusinessSystemManager bsm, string procedure, string command, Action<TcpClient> serve = null)
        {
            // A fixed port that the TranData data in these tests also names. xUnit runs tests of
            // one class one after another, so this class's tests never hold it at the same time.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 19089);
            listener.Start();
            // AcceptTcpClient runs once, so each CallServer serves exactly one connection, by
            // default with TransactionServer.Serve.
            Thread server = new Thread(delegate () { (serve ?? TransactionServer.TransactionServer.Serve)(listener.AcceptTcpClient()); });
            server.Start();
            try
            {
                bsm.GlobData.GetStateData().SetCommand(command);
                // Exit state 5 is set beforehand so a test can see whether the reply changed it:
                // MainMenu leaves 5, while Example3 replaces it with 65763.
                bsm.GlobData.GetStateData().SetExitState(5);
                ExternalLoader.GetInstance().Execute(bsm, new ProcedureStepManager(bsm), procedure, "", bsm.GlobData, null, null, null);
                // Waits up to 30 seconds for the serving thread, and fails the test if it has not
                // finished.
                Assert.True(server.Join(30000));
            }
            finally
            {
                // In finally, so the port is released even when Execute or the Join assertion
                // throws.
                listener.Stop();
            }
            return bsm.GlobData;
        }

        static BusinessSystemManager NewBsm()
        {
            return new BusinessSystemManager(new WindowManager(null), new StartupInfo("lorrevex", "MAIN_MENU", "", false, null, null, null));
        }

        [Fact]
        public void ServerProceduresAnswerThroughExternalLoader()
        {
            StateData example3 = CallServer(NewBsm(), "Example3", "EXAMPLE3").GetStateData();
            Assert.Equal(65763, example3.GetExitState());
            Assert.Equal("PROCESSING OK", example3.GetExitInfoMsg());
            Assert.Equal('I', example3.GetExitMsgType());
            Assert.Equal("EXAMPLE3", example3.GetCommand());

            GlobData mainMenu = CallServer(NewBsm(), "MainMenu", "MAINMENU");
            Assert.Equal(5, mainMenu.GetStateData().GetExitState());
            Assert.Equal("MAINMENU", mainMenu.GetStateData().GetCommand());
            Assert.False(mainMenu.GetErrorData().isRollbackNeeded());
        }

        [Fact]
        public void ServerErrorReachesTheClientAsServerErrorStatus()
        {
            // The replacement load module has one TranData: it maps procedure Broken to source
            // EXAMPLE5 on localhost port 19089, through the TCP/IP entry class named in it.
            BusinessSystemManager bsm = NewBsm();
            // a server procedure whose block has no handler without views, found through the
            // TranData's own connector and service data
            bsm.LoadModule = (LoadModule)XmlBuilder.Build(typeof(LoadModule), new MemoryStream(Encoding.UTF8.GetBytes(
                "<LoadModule Id='2' Name='broken'><ExtensionTable><NameSpace>lorrevex</NameSpace><TranDataList>"
                + "<TranData ProcedureName='Broken' ProcedureNameAlt='Example3' ProcedureSourceName='EXAMPLE5' TranCode='BROKEN' ProgramID='lorrevex'"
                + " ProgramIDAlt='lorrevex' ModelName='' ModelShortName='' NETApplicationName='lorrevex' NETNamespace='lorrevex' NETAssemblyVersion=''"
                + " JavaContext='' JavaPackage='' TranEntryAssembly='ALROREN.AllFusionGen.odc.tcpip' TranEntryClass='bravavia.gen.odc.TCPIPTranEntry'>"
                + "<ServiceData><Data>localhost</Data><Data>19089</Data></ServiceData></TranData></TranDataList></ExtensionTable>"
                + "<PstepList LoadModuleName='broken'/></LoadModule>")), null);
            ErrorData error = CallServer(bsm, "Broken", "").GetErrorData();
            // The failure on the server comes back as error encountered Y, last status SE, and the
            // server's TIRM157E text.
            Assert.Equal('Y', error.GetErrorEncountered());
            Assert.Equal("SE", error.GetLastStatus());
            Assert.Contains("TIRM157E: An unexpected exception occurred:\nThe action block lorrevex.EXAMPLE5 could not be run", error.GetErrorMessage());

            // no server at the port: the caller keeps its command and exit state
            bsm = NewBsm();
            StateData unreached = bsm.GlobData.GetStateData();
            unreached.SetCommand("EXAMPLE3");
            unreached.SetExitState(5);
            // The listener from the call above is stopped and nothing listens on 19089, so the
            // call cannot connect.
            ExternalLoader.GetInstance().Execute(bsm, new ProcedureStepManager(bsm), "Example3", "", bsm.GlobData, null, null, null);
            Assert.Equal("EXAMPLE3", unreached.GetCommand());
            Assert.Equal(5, unreached.GetExitState());
        }

        [Fact]
        public void ServerErrorAndAbortReportTheServersActionBlock()
        {
            // The same reply is checked once with STATUS ERROR and once with STATUS ABORT.
            foreach (string status in new string[] { "ERROR", "ABORT" })
            {
                StringBuilder answer = new StringBuilder();
                // Name and value pairs in order. ABID and ABNAME are the fields the assertions
                // look for.
                string[] fields = { "STATUS", status, "MESSAGE", "failed", "MESSAGENUMBER", "0", "EXITSTATE", "0", "EXITSTATEMESSAGE", "failed",
                    "EXITSTATETYPE", "E", "ABID", "0000131093", "ABNAME", "EXAMPLE_3", "DBSTATEMENT", "0", "STATEMENT", "0000000012" };
                // Steps by two, so fields[i] is a name and fields[i + 1] is its value.
                for (int i = 0; i < fields.Length; i += 2)
                    TCPIPDynamicCoopFlow.Append(answer, fields[i], fields[i + 1]);
                // a server that reads the request to its end and gives that answer
                StateData state = CallServer(NewBsm(), "Example3", "EXAMPLE3", delegate (TcpClient client)
                {
                    using (client)
                    {
                        NetworkStream stream = client.GetStream();
                        // Drains the request until Read returns 0, that is until the client has
                        // finished sending, and only then writes the canned answer on the same
                        // stream.
                        while (stream.Read(new byte[4096], 0, 4096) > 0) { }
                        byte[] bytes = Encoding.UTF8.GetBytes(answer.ToString());
                        stream.Write(bytes, 0, bytes.Length);
                    }
                }).GetStateData();
                // Even an error or abort reply sets the caller's current action block to the
                // server's ABID and ABNAME.
                Assert.Equal("0000131093", state.GetCurrentABId());
                Assert.Equal("EXAMPLE_3", state.GetCurrentABName());
            }
        }
    }
}
