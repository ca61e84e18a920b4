// Stand-in for the transaction server that hosts the server procedure steps the web client calls
// as external steps (001 ExternalLoader through the TCP/IP connector odc.tcpip). It listens on
// 127.0.0.1, takes one request a connection in the connector's NAME=value format, runs the
// requested procedure's generated action block through the project's own runtime (a procedure
// step executed by a BusinessSystemManager on the load module the request names), calls the
// server exits of 003 scrt where a server runtime would (security validation, authorization,
// server error), and answers with the command, exit state, message and its type, or the error.
using System;
using System.Collections;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security;
using System.Text;
using System.Threading;
using bravavia.gen.abrt;
using bravavia.gen.amrt;
using bravavia.gen.csu;
using bravavia.gen.exits.scrt;
using bravavia.gen.fmrt;
using bravavia.gen.odc.coopflow.tcpip;
using bravavia.gen.wmrt;

namespace TransactionServer
{
    public class TransactionServer
    {
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? Convert.ToInt32(args[0]) : 9089;
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("transaction server listening on 127.0.0.1:" + port);
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                new Thread(delegate () { Serve(client); }).Start();
            }
        }

        /// <summary>
        /// Reads the request until the client ends it, answers, and closes the connection.
        /// </summary>
        public static void Serve(TcpClient client)
        {
            using (client)
            {
                NetworkStream stream = client.GetStream();
                MemoryStream request = new MemoryStream();
                byte[] buffer = new byte[4096];
                for (int read; (read = stream.Read(buffer, 0, buffer.Length)) > 0; )
                    request.Write(buffer, 0, read);
                NameValueCollection values = TCPIPDynamicCoopFlow.Parse(request.ToArray());
                byte[] answer = Encoding.UTF8.GetBytes(Run(values));
                stream.Write(answer, 0, answer.Length);
                Console.WriteLine(values["PROCEDURE"] + ": " + answer.Length + " bytes answered");
            }
        }

        /// <summary>
        /// Runs the procedure step the request names and gives the answer.
        /// </summary>
        public static string Run(NameValueCollection request)
        {
            string loadModule = request["PROGRAMID"];
            string procedure = request["PROCEDURE"];
            BusinessSystemManager bsm = new BusinessSystemManager(new WindowManager(null),
                new StartupInfo(loadModule, "", "", false, null, null, null));
            GlobData globdata = bsm.GlobData;
            StateData state = globdata.GetStateData();
            state.SetCommand(request["COMMAND"]);
            state.SetNextLocation(request["NEXTLOCATION"]);
            state.SetClientUserId(request["CLIENTID"]);
            state.SetClientPassword(request["CLIENTPASSWORD"]);
            state.SetDialect(request["DIALECT"]);
            state.SetExitState(Convert.ToInt32(request["EXITSTATE"]));
            string step = "<ProcedureStep Id='1' Name='" + SecurityElement.Escape(procedure) + "'><Type>0</Type><ActionBlockName>"
                + SecurityElement.Escape(request["SOURCE"]) + "</ActionBlockName></ProcedureStep>";
            ProcedureStep procedureStep = (ProcedureStep)XmlBuilder.Build(typeof(ProcedureStep),
                new MemoryStream(Encoding.UTF8.GetBytes(step)), new ArrayList { loadModule, request["NAMESPACE"] });
            ProcedureStepManager psm = new ProcedureStepManager(bsm);
            psm.Add(procedureStep);

            string failure = null;
            try
            {
                SecurityValidationExit security = SecurityValidationExit.GetInstance(request["CLIENTID"], request["CLIENTPASSWORD"], null);
                security.Validate();
                security.FreeInstance();
                AuthorizationExit authorization = AuthorizationExit.GetInstance(loadModule, procedure);
                authorization.Authorize();
                authorization.FreeInstance();
                procedureStep.Execute(bsm, psm, "");
            }
            catch (Exception e)
            {
                failure = e.Message;
            }

            StringBuilder answer = new StringBuilder();
            if (failure != null && SrvrErrorExit.ServerError(procedure, request["TRANCODE"], failure, SrvrErrorExit.XFAL) == SrvrErrorExit.PROPAGATE_ERR)
            {
                TCPIPDynamicCoopFlow.Append(answer, "STATUS", "ERROR");
                TCPIPDynamicCoopFlow.Append(answer, "MESSAGE", failure);
                TCPIPDynamicCoopFlow.Append(answer, "MESSAGENUMBER", globdata.GetErrorData().GetErrorMessageNumber().ToString());
            }
            else
            {
                TCPIPDynamicCoopFlow.Append(answer, "STATUS", globdata.GetErrorData().GetStatus() == "AM" ? "ABORT" : "OK");
                TCPIPDynamicCoopFlow.Append(answer, "COMMAND", state.GetCommand());
                TCPIPDynamicCoopFlow.Append(answer, "EXITSTATE", state.GetExitState().ToString());
                TCPIPDynamicCoopFlow.Append(answer, "EXITSTATEMESSAGE", state.GetExitInfoMsg());
                TCPIPDynamicCoopFlow.Append(answer, "EXITSTATETYPE", state.GetExitMsgType().ToString());
            }
            TCPIPDynamicCoopFlow.Append(answer, "ABID", state.GetCurrentABId());
            TCPIPDynamicCoopFlow.Append(answer, "ABNAME", state.GetCurrentABName());
            TCPIPDynamicCoopFlow.Append(answer, "DBSTATEMENT", globdata.GetDBMSData().GetActionId().ToString());
            TCPIPDynamicCoopFlow.Append(answer, "STATEMENT", state.GetLastStatementNumber());
            return answer.ToString();
        }
    }
}
