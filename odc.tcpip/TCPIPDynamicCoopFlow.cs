/*
 * Sends each procedure call as one request over a new TCP connection and turns the answer into the
 * export wrapper or an exception. Call builds the request, enforces the size limit and retries
 * through the exit; Exchange does one connection and parses the reply. FlowSync fills the export
 * at once, FlowAsync parks the parsed answer on the request token for RetrieveResults, and FlowFF
 * drops it.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Net.Sockets;
using System.Text;
using bravavia.gen.csu.exception;
using bravavia.gen.exits.coopflow.tcpip;
using bravavia.gen.vwrt;

namespace bravavia.gen.odc.coopflow.tcpip
{
	/// <summary>
	/// Calls a server procedure over TCP/IP: one connection a call, the request and the answer each
	/// a UTF-8 text of NAME=value lines (newlines and backslashes in a value escaped), the answer
	/// read until the server closes. Host, port, the largest message and the retries come from the
	/// TCP/IP exit.
	/// </summary>
	public class TCPIPDynamicCoopFlow : IDynamicCoopFlow
	{
		// The largest message when the exit asks for the default size.
		public const int DefaultMaximumBufferSize = 31900;
		/// <summary>
		/// Slot on the request token that FlowAsync fills and RetrieveResults reads.
		/// </summary>
		const int AnswerHook = 0;

		public void FlowSync(ITranEntry tran, RequestToken rt, IImportWrapper impWrapper, IExportWrapper expWrapper)
		{
			Fill(Call(tran, impWrapper), expWrapper);
		}

		public void FlowAsync(ITranEntry tran, RequestToken rt, IImportWrapper impWrapper)
		{
			// Server errors in the answer are raised only later, by RetrieveResults, while
			// connection failures throw here.
			rt.HookData(AnswerHook, Call(tran, impWrapper));
			rt.FinishProcessing();
		}

		public void FlowFF(ITranEntry tran, RequestToken rt, IImportWrapper impWrapper)
		{
			// The answer is discarded, but a failed connection or an answer without STATUS still
			// throws.
			Call(tran, impWrapper);
		}

		public void RetrieveResults(RequestToken rt, IExportWrapper expWrapper)
		{
			Fill((NameValueCollection)rt.UnhookData(AnswerHook), expWrapper);
		}

		NameValueCollection Call(ITranEntry tran, IImportWrapper impWrapper)
		{
			// The first two space-separated words are host and port, e.g. "server 5000"; any
			// further words are ignored.
			string[] commargs = tran.CommCfg.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (commargs.Length < 2)
				throw new OdcCommException("The TCP/IP commargs \"" + tran.CommCfg + "\" give no host and port.");
			TCPIPDynamicCoopFlowExit exit = TCPIPDynamicCoopFlowExit.GetInstance(tran.ProgramID, tran.TranCode,
				tran.ProcedureName, tran.ProcedureSourceName, tran.ModelName, tran.ModelShortName,
				tran.NETApplicationName, tran.NETNamespace, tran.NETAssemblyVersion, impWrapper.NextLocation,
				commargs[0], Convert.ToInt32(commargs[1]));
			// The exit instance is freed however the call ends.
			try
			{
				StringBuilder request = new StringBuilder();
				Append(request, "PROGRAMID", tran.ProgramID);
				Append(request, "TRANCODE", tran.TranCode);
				Append(request, "PROCEDURE", tran.ProcedureName);
				Append(request, "SOURCE", tran.ProcedureSourceName);
				Append(request, "NAMESPACE", tran.NETNamespace);
				Append(request, "COMMAND", impWrapper.Command);
				Append(request, "NEXTLOCATION", impWrapper.NextLocation);
				Append(request, "CLIENTID", impWrapper.ClientId);
				Append(request, "CLIENTPASSWORD", impWrapper.ClientPassword);
				Append(request, "DIALECT", impWrapper.Dialect);
				Append(request, "EXITSTATE", impWrapper.ExitState.ToString());
				byte[] message = Encoding.UTF8.GetBytes(request.ToString());
				// The exit's default-size marker maps to 31900 bytes; the unlimited marker turns
				// both size checks off.
				int limit = exit.MaximumBufferSize == TCPIPDynamicCoopFlowExit.DefaultMessageSize ? DefaultMaximumBufferSize : exit.MaximumBufferSize;
				// An oversize request throws before the loop, so it is never retried.
				if (limit != TCPIPDynamicCoopFlowExit.UnlimitedMessageSize && message.Length > limit)
					throw new OdcCommException("The request of " + message.Length + " bytes is larger than the buffer of " + limit + ".");
				// attempts counts failed tries from 0. Only OdcCommException is retried, and each
				// time the exit decides, until it returns false and the exception propagates.
				for (int attempts = 0; ; attempts++)
				{
					try
					{
						return Exchange(exit.hostName, exit.port, message, limit);
					}
					catch (OdcCommException e)
					{
						if (!exit.ProcessException(attempts, e)) throw;
					}
				}
			}
			finally
			{
				exit.FreeInstance();
			}
		}

		static NameValueCollection Exchange(string host, int port, byte[] message, int limit)
		{
			MemoryStream answer = new MemoryStream();
			try
			{
				using (TcpClient client = new TcpClient(host, port))
				{
					NetworkStream stream = client.GetStream();
					stream.Write(message, 0, message.Length);
					// Closing the send side tells the server the request is complete; the answer
					// is then read until the server closes.
					client.Client.Shutdown(SocketShutdown.Send);
					byte[] buffer = new byte[4096];
					for (int read; (read = stream.Read(buffer, 0, buffer.Length)) > 0; )
					{
						answer.Write(buffer, 0, read);
						// The limit is checked after each chunk of up to 4096 bytes.
						if (limit != TCPIPDynamicCoopFlowExit.UnlimitedMessageSize && answer.Length > limit)
							throw new OdcCommException("The answer is larger than the buffer of " + limit + ".");
					}
				}
			}
			catch (SocketException e)
			{
				throw new OdcCommException("Connection to " + host + ":" + port + " failed: " + e.Message);
			}
			catch (IOException e)
			{
				throw new OdcCommException("Connection unexpectantly closed by server " + host + ":" + port + ": " + e.Message);
			}
			NameValueCollection values = Parse(answer.ToArray());
			// An answer without STATUS is taken as a connection the server cut short.
			if (values["STATUS"] == null)
				throw new OdcCommException("Connection unexpectantly closed by server " + host + ":" + port + ".");
			return values;
		}

		/// <summary>
		/// The server's answer into the export wrapper, or the exception of a server error or abort.
		/// </summary>
		static void Fill(NameValueCollection answer, IExportWrapper expWrapper)
		{
			string status = answer["STATUS"];
			if (status == "ERROR")
				throw new OdcServerErrorException(answer["MESSAGE"], Convert.ToInt16(answer["MESSAGENUMBER"]),
					answer["ABNAME"], answer["ABID"], Convert.ToInt32(answer["DBSTATEMENT"]), answer["STATEMENT"]);
			if (status == "ABORT")
				throw new OdcServerAbortException(answer["EXITSTATEMESSAGE"], Convert.ToInt32(answer["EXITSTATE"]),
					answer["EXITSTATETYPE"][0], answer["ABNAME"], answer["ABID"], Convert.ToInt32(answer["DBSTATEMENT"]), answer["STATEMENT"]);
			if (status != "OK")
				throw new OdcServerException(answer["MESSAGE"]);
			expWrapper.Command = answer["COMMAND"];
			expWrapper.ExitState = Convert.ToInt32(answer["EXITSTATE"]);
			expWrapper.ExitStateMessage = answer["EXITSTATEMESSAGE"];
			switch (answer["EXITSTATETYPE"])
			{
				case "E": expWrapper.ExitStateType = ExitStateType.Error; break;
				case "W": expWrapper.ExitStateType = ExitStateType.Warning; break;
				case "I": expWrapper.ExitStateType = ExitStateType.Informational; break;
				default: expWrapper.ExitStateType = ExitStateType.Unknown; break;
			}
		}

		public static void Append(StringBuilder message, string name, string value)
		{
			// Backslashes are doubled before newlines become "\n", so "a\nb" is sent as a\\nb and
			// Unescape restores it exactly.
			message.Append(name).Append('=').Append((value == null ? "" : value).Replace("\\", "\\\\").Replace("\n", "\\n")).Append('\n');
		}

		/// <summary>
		/// The NAME=value lines of a request or an answer.
		/// </summary>
		public static NameValueCollection Parse(byte[] message)
		{
			NameValueCollection values = new NameValueCollection();
			foreach (string line in Encoding.UTF8.GetString(message).Split('\n'))
			{
				int equals = line.IndexOf('=');
				// Lines with no name before '=' are skipped, the value may itself contain '=', and
				// a repeated name keeps its last value.
				if (equals > 0) values[line.Substring(0, equals)] = Unescape(line.Substring(equals + 1));
			}
			return values;
		}

		static string Unescape(string value)
		{
			StringBuilder text = new StringBuilder();
			for (int i = 0; i < value.Length; i++)
			{
				// A trailing lone backslash is kept as is.
				if (value[i] == '\\' && i + 1 < value.Length)
					text.Append(value[++i] == 'n' ? '\n' : value[i]);
				else
					text.Append(value[i]);
			}
			return text.ToString();
		}
	}
}
