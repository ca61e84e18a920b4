/*
 * Runs a generated step with tracing on and checks what a trace utility, served over a loopback
 * TCP socket, prints; it also checks how the TraceData pool treats a connection. RunTraced starts
 * the listener and a thread running TraceUtility before the step runs, and points the session's
 * TraceData at the listener's port. After the step it closes the trace connection so the utility's
 * Serve ends and the thread can be joined.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using bravavia.gen.abrt;
using bravavia.gen.amrt;
using bravavia.gen.fmrt;
using bravavia.gen.wmrt;
using Xunit;

namespace Tests
{
    public class TraceTests
    {
        /// <summary>
        /// Runs a step with tracing on against the stand-in trace utility and returns what it
        /// printed.
        /// </summary>
        static string RunTraced(string stepName)
        {
            // Port 0 lets the system choose a free port, read back from LocalEndpoint below.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            StringWriter output = new StringWriter();
            Thread utility = new Thread(delegate ()
            {
                using (TcpClient client = listener.AcceptTcpClient())
                    new TraceUtility.TraceUtility(client.GetStream(), output).Serve();
            });
            utility.Start();
            BusinessSystemManager bsm = new BusinessSystemManager(new WindowManager(null),
                new StartupInfo("lorrevex", stepName, "", false, null, null, null));
            TraceData trace = bsm.GlobData.GetTraceData();
            trace.SetIsTracing(true);
            trace.SetTraceHost("127.0.0.1");
            trace.SetTracePort(((IPEndPoint)listener.LocalEndpoint).Port.ToString());
            ProcedureStepManager psm = new ProcedureStepManager(bsm);
            ProcedureStep step = bsm.LoadModule.PstepList[stepName, "lorrevex"];
            psm.Add(step);
            step.Execute(bsm, psm, "");
            // Closing the connection ends the utility's reading; Join waits at most ten seconds
            // for it.
            trace.GetTraceConnection().Close();
            utility.Join(10000);
            listener.Stop();
            // The error data is the failure message, so a failed step shows why.
            Assert.False(bsm.GlobData.GetErrorData().isRollbackNeeded(), bsm.GlobData.GetErrorData().ToString());
            return output.ToString();
        }

        [Fact]
        public void TraceUtilityReceivesEachStatementOfExample1()
        {
            string printed = RunTraced("EXAMPLE_1");
            // Each statement from 2 to 6 prints the SET NEXTTRAN with the number before it;
            // carriage returns are removed so line endings do not matter.
            foreach (int statement in new int[] { 2, 3, 4, 5, 6 })
                Assert.Contains("EXAMPLE_1  statement " + statement + ".0\n  !  SET NEXTTRAN TO \"STMT " + (statement - 1) + "\"", printed.Replace("\r", ""));
            Assert.Contains("EXAMPLE_1  statement 8.0\n  !  EXIT STATE IS processing_ok", printed.Replace("\r", ""));
            Assert.EndsWith("EXAMPLE_1  ends\n", printed.Replace("\r", ""));
        }

        [Fact]
        public void FreedTraceDataLetsGoOfItsConnectionWhenThePoolIsFull()
        {
            // The twenty instances freed before it fill the pool, so trace is not kept when freed
            // and must let go of its connection.
            TraceData trace = TraceData.GetInstance();
            TraceData[] full = new TraceData[20];
            for (int i = 0; i < full.Length; i++)
                full[i] = TraceData.GetInstance();
            foreach (TraceData freed in full)
                freed.FreeInstance();
            trace.SetTraceConnection(new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp));
            trace.FreeInstance();
            Assert.Null(trace.GetTraceConnection());
        }
    }
}
