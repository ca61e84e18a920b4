namespace bravavia.gen.abrt.trace
{
    using System;
    using bravavia.gen.abrt.agent;
    using IntAttr = bravavia.gen.vwrt.types.IntAttr;
    using Trace = bravavia.gen.csu.trace.Trace;
    using IRuntimePStepContext = bravavia.gen.abrt.IRuntimePStepContext;

    /// <summary>
    /// Runs the breakpoint exchange with a trace server over one cached TCP socket. It sends a
    /// break message, then answers server requests until the acknowledgement arrives. Socket
    /// failures turn tracing off rather than throwing.
    /// </summary>
    public class TIRTRCE
	{
		
		/**
		 * Message passed to server containing information regarding whether or not a breakpoint
		 * should stop execution.  This message contains information regarding the following:
		 *   - drive view2;  the view the break point is in.
		 *   - statement1;   statement # on the non, PAD as displayed to user.
		 *   - PadText1;     actual PAD text the break point is on.
		 *   - PadText2;     2nd half of the PadText1 string.
		 *   - ABId;         ID of AB being tested.
		 *   - EventType;    Event Type ID.
		 *   - Statement;    Statement Number ID.
		 *   - SubStatement  Sub-Statement Number ID.
		 * Response for this message is BreakAckMsg.
		 */
		private const byte BreakMsg_V2 = 9;
		
		/**
		 * Message being send back from server regarding what to do when hitting a break point.
		 *   0 - Start back up immediately.
		 *   1 - Start in TEST DEBUG mode.
		 *   2 - Start in DEBUG mode.
		 */
		private const byte BreakAckMsg_V2 = 10;
		
		/**
		 * Message being sent by tracing agent in order to request PadText information
		 * from the server.  This method has been depricated and is no longer being
		 * used since newer versions of Gen now send PadText information with the BreakMsg
		 * and NextStatementMsg_V2.  It has been left in place for backwards compatibility
		 * when using older versions of gen.
		 * return    0 - server does not wish to process message.
		 *           1 - server has completed processing of message.
		 */
		private const byte RequestPadTextMsg_V2 = 11;
		
		/**
		 * Message being sent by the server requesting a description of the views currently
		 * in the PAD.
		 * return    0 - server does not wish to process message.
		 *           1 - server has completed processing of message.
		 */
		private const byte RequestPadViewMsg_V2 = 12;
		
		/**
		 * Message being sent by server requesting it's value for either a view or a domain.
		 * return    0 - server does not wish to process message.
		 *           1 - server has completed processing of message.
		 */
		private const byte GetViewDataMsg_V2 = 13;
		
		/**
		 * Message being sent from the server instructing it to log a value for a change
		 * in the value of a view on this transaction.
		 * return    0 - server does not wish to process message.
		 *           1 - server has completed processing of message.
		 */
		private const byte SetViewDataMsg_V2 = 14;
		
		/**
		 * Message being sent by server requesting it's value for either a view or a domain.
		 * ATTENTION!!!  This message differs from the GetViewDataMsg_V2 in that rather then
		 * sending over a single message each time for a certain view's value, there needs
		 * only be a single message sent from the inspector to plus-eyes that contains how
		 * many views the inspector is asking about.  This is a performance improvement over
		 * the older methodology of sending N messages for N views.
		 * return    0 - server does not wish to process message.
		 *           1 - server has completed processing of message.
		 */
		private const byte GetMultipleViewDataMsg_V2 = 15;
		
		/**
		 * Predicates that can be get/set by the server to aid the user in debugging applications
		 */
		private const int ExitStateNameIndex = -1;

		private const int NextLocationIndex = -2;

		private const int ExitStateIndex = -3;

		private const int CurrentDateIndex = -4;

		private const int CurrentTimeIndex = -5;

		private const int CommandIndex = -6;

		private const int TrancodeIndex = -7;

		private const int ExitInfoMsgIndex = -8;

		private const int UserIdIndex = -9;

		private const int TerminalIdIndex = -10;

		private const int PrinterIdIndex = -11;

		private const int RuntimeTypeIndex = -12;

		private const int DialectIndex = -13;

		private const int ClientUserIdIndex = -14;

		private const int NextTranIndex = -15;

		private const int TransactionRetryLimitIndex = -16;

		private const int TransactionRetryCountIndex = -17;

		private const int ClientPasswordIndex = -18;

		/// <summary>
		/// Negative indices select runtime state fields from -1 to -18, and non-negative ones
		/// select pad views. Any index at or below -19 is rejected before the switch.
		/// </summary>
		private const int LastIndex = -19;

		/// <summary>
		/// This level only gates the local Trace records; whether the server exchange runs is
		/// decided by traceData.GetIsTracing().
		/// </summary>
		private const int TraceLevel = 256;

		/// <summary>
		/// Returns 0 when tracing is off, no connection can be made, an unknown message arrives or
		/// the socket breaks. Otherwise it returns the action byte that follows BreakAckMsg_V2.
		/// </summary>
		public static int Execute(Object rp1, IRuntimePStepContext rp2, GlobData globdata, PadText[] padtext, PadView[] padview)
		{
			TraceData traceData = globdata.GetTraceData();
			if (!traceData.GetIsTracing())
			{
				return 0;
			}
			if (Trace.IsTracing(TraceLevel))
			{
				Trace.Record(TraceLevel, " LINE:" + globdata.GetStateData().GetLastStatementNumber());
			}
			if (GetConnection(traceData) == null)
			{
				if (Trace.IsTracing(TraceLevel))
				{
					Trace.Record(TraceLevel, "No connection established, exiting");
				}
				return 0;
			}
			// Statement "0000000000" opens a step, so this step's views are pushed before the
			// break. That makes them reachable as the top frame while the server is being
			// answered.
			if (globdata.GetStateData().GetLastStatementNumber() == "0000000000")
			{
				traceData.GetStack().Push(new StackFrame(padview));
			}
			int result = ProcessBreak(rp1, rp2, globdata, padtext, padview);
			// The pop comes after ProcessBreak so the closing statement can still be inspected.
			// Count > 0 is needed because DisableTrace clears the stack on any socket failure.
			if (globdata.GetStateData().GetLastStatementNumber() == "9999999999" && traceData.GetStack().Count > 0)
			{
				traceData.GetStack().Pop();
			}
			if (Trace.IsTracing(TraceLevel))
			{
				Trace.Record(TraceLevel, "exiting with result: " + result);
			}
			return result;
		}
		/// <summary>
		/// Connects lazily and caches both the socket and the stream in traceData. On any failure,
		/// tracing is disabled and null is returned, so later Execute calls stop at the
		/// GetIsTracing check and no retry happens.
		/// </summary>
		private static System.Net.Sockets.Socket GetConnection(TraceData traceData)
		{
			if (traceData.GetTraceConnection() == null)
			{
				if (Trace.IsTracing(TraceLevel))
				{
					Trace.Record(TraceLevel, "tracedata does not contain a connection, attempting to create one.");
				}
				System.Net.IPEndPoint endpoint = null;
				try
				{
					System.Net.IPHostEntry hostaddr = System.Net.Dns.Resolve(traceData.GetTraceHost());
					// Only the first resolved address is used. The socket below is IPv4, so a
					// non-IPv4 first address fails in Connect and lands in a catch that disables
					// tracing.
					System.Net.IPAddress ipaddr = hostaddr.AddressList[0];
					endpoint = new System.Net.IPEndPoint(ipaddr, traceData.GetTracePort());
				}
				catch (System.ArgumentNullException e)
				{
					if (Trace.IsTracing(TraceLevel))
					{
						Trace.Record(TraceLevel, "caught ArgumentNullException on (" + traceData.GetTraceHost() + ") error (" + e.Message + ")");
						Trace.Record(TraceLevel, "turning off tracing in globdata since no connection could be established.");
						Trace.Record(TraceLevel, "exited");
					}
					DisableTrace(traceData);
					return null;
				}
				catch (System.Net.Sockets.SocketException e)
				{
					if (Trace.IsTracing(TraceLevel))
					{
						Trace.Record(TraceLevel, "caught SocketException on (" + traceData.GetTraceHost() + ") error (" + e.Message + ")");
						Trace.Record(TraceLevel, "turning off tracing in globdata since no connection could be established.");
						Trace.Record(TraceLevel, "exited");
					}
					DisableTrace(traceData);
					return null;
				}
				// The handlers must keep ArgumentNullException before ArgumentException and
				// Exception last, or the compiler rejects the unreachable ones.
				try
				{
					System.Net.Sockets.Socket tcpSocket = new System.Net.Sockets.Socket(System.Net.Sockets.AddressFamily.InterNetwork, System.Net.Sockets.SocketType.Stream, System.Net.Sockets.ProtocolType.Tcp);
					tcpSocket.Connect(endpoint);
					traceData.SetTraceConnection(tcpSocket);
					traceData.SetNetworkStream(new System.Net.Sockets.NetworkStream(tcpSocket));
				}
				catch (System.ArgumentNullException e)
				{
					if (Trace.IsTracing(TraceLevel))
					{
						Trace.Record(TraceLevel, "caught " + e.GetType() + " trying to open Socket on (" + traceData.GetTraceHost() + ":" + traceData.GetTracePort() + ") error (" + e.Message + ")");
						Trace.Record(TraceLevel, "turning off tracing in globdata since no connection could be established.");
						Trace.Record(TraceLevel, "exited");
					}
					DisableTrace(traceData);
					return null;
				}
				catch (System.ArgumentException e)
				{
					if (Trace.IsTracing(TraceLevel))
					{
						Trace.Record(TraceLevel, "caught " + e.GetType() + " trying to open Socket on (" + traceData.GetTraceHost() + ":" + traceData.GetTracePort() + ") error (" + e.Message + ")");
						Trace.Record(TraceLevel, "turning off tracing in globdata since no connection could be established.");
						Trace.Record(TraceLevel, "exited");
					}
					DisableTrace(traceData);
					return null;
				}
				catch (System.IO.IOException e)
				{
					if (Trace.IsTracing(TraceLevel))
					{
						Trace.Record(TraceLevel, "caught " + e.GetType() + " trying to open Socket on (" + traceData.GetTraceHost() + ":" + traceData.GetTracePort() + ") error (" + e.Message + ")");
						Trace.Record(TraceLevel, "turning off tracing in globdata since no connection could be established.");
						Trace.Record(TraceLevel, "exited");
					}
					DisableTrace(traceData);
					return null;
				}
				catch (System.Net.Sockets.SocketException e)
				{
					if (Trace.IsTracing(TraceLevel))
					{
						Trace.Record(TraceLevel, "caught " + e.GetType() + " trying to open Socket on (" + traceData.GetTraceHost() + ":" + traceData.GetTracePort() + ") error (" + e.Message + ")");
						Trace.Record(TraceLevel, "turning off tracing in globdata since no connection could be established.");
						Trace.Record(TraceLevel, "exited");
					}
					DisableTrace(traceData);
					return null;
				}
				catch (System.Exception e)
				{
					if (Trace.IsTracing(TraceLevel))
					{
						Trace.Record(TraceLevel, "caught " + e.GetType() + " trying to open Socket on (" + traceData.GetTraceHost() + ":" + traceData.GetTracePort() + ") error (" + e.Message + ")");
						Trace.Record(TraceLevel, "turning off tracing in globdata since no connection could be established.");
						Trace.Record(TraceLevel, "exited");
					}
					DisableTrace(traceData);
					return null;
				}
				if (Trace.IsTracing(TraceLevel))
				{
					Trace.Record(TraceLevel, "socket successfully opened");
				}
			}
			return traceData.GetTraceConnection();
		}
		/// <summary>
		/// The break message is the code byte followed by six length-prefixed strings, flushed
		/// together.
		/// </summary>
		private static int ProcessBreak(Object rp1, IRuntimePStepContext rp2, GlobData globdata, PadText[] padtext, PadView[] padview)
		{
			TraceData traceData = globdata.GetTraceData();
			WriteByte(BreakMsg_V2, traceData);
			// padtext must be non-empty and its first line at least 40 characters, else Substring
			// throws. For an 80-character line, characters 6 to 39 (34 chars) go out trimmed and
			// characters 40 to 79 go out untrimmed.
			WriteString(padtext[0].GetLineText().Substring(6, (40) - (6)).Trim(), traceData);
			WriteString(padtext[0].GetLineText().Substring(40), traceData);
			WriteString(globdata.GetStateData().GetCurrentABName(), traceData);
			WriteString(globdata.GetStateData().GetCurrentEventType(), traceData);
			WriteString(globdata.GetStateData().GetLastStatementNumber(), traceData);
			WriteString(globdata.GetStateData().GetLastSubStatementNumber(), traceData);
			// One flush after the whole message makes sure the server has it before this side
			// blocks in ReadByte.
			WriteFlush(traceData);
			byte nextByte = ReadByte(traceData);
			// Requests are served one at a time, in arrival order. ReadByte yields 0 on a broken
			// socket, and 0 is no known code, so the default case ends the exchange with 0.
			while (nextByte != BreakAckMsg_V2)
			{
				switch (nextByte)
				{
					
					case RequestPadTextMsg_V2:  SendPadText(rp1, rp2, globdata, padtext); 
					break;
					
					case RequestPadViewMsg_V2:  SendPadView(rp1, rp2, globdata, padview); 
					break;
					
					case GetViewDataMsg_V2:  ProcessGetViewDataMsg_V2(rp1, rp2, globdata); 
					break;
					
					// The count arrives as a decimal string. If it fails to parse, or is zero or
					// negative, no views are served and no replies are written. Otherwise each of
					// the N iterations reads one triple and writes one reply.
					case GetMultipleViewDataMsg_V2:  int numViewsToGetValuesFor; int.TryParse(ReadString(traceData), out numViewsToGetValuesFor); 
						  for (int i = 0; i < numViewsToGetValuesFor; i++)
						  {
							  ProcessGetViewDataMsg_V2(rp1, rp2, globdata);
						  } 
						  break;

					case SetViewDataMsg_V2:  ProcessSetViewDataMsg_V2(rp1, rp2, globdata); 
					break;
					
					default: 
						return 0;

				}
				nextByte = ReadByte(traceData);
			}
			// This byte is the action code listed for BreakAckMsg_V2, and it becomes the result of
			// Execute.
			return ReadByte(traceData);
		}
		/// <summary>
		/// Reads frame, view and group index as decimal strings. It always writes exactly one reply
		/// string, empty on a parse failure or a bad frame, so the server's reads stay in step.
		/// </summary>
		private static void ProcessGetViewDataMsg_V2(Object rp1, IRuntimePStepContext rp2, GlobData globdata)
		{
			TraceData traceData = globdata.GetTraceData();
			int frameIndex, index, groupIndex;
			bool parsed = int.TryParse(ReadString(traceData), out frameIndex);
			// &= rather than && keeps every ReadString running after a failed parse.
			// Short-circuiting would leave fields unread and desynchronise the stream.
			parsed &= int.TryParse(ReadString(traceData), out index);
			parsed &= int.TryParse(ReadString(traceData), out groupIndex);
			if (!parsed)
			{
				WriteString("", traceData);
				return;
			}
			StackFrame stackFrame = GetStackFrame(traceData, frameIndex);
			if (stackFrame == null)
			{
				if (Trace.IsTracing(TraceLevel))
				{
					Trace.Record(TraceLevel, "Recieved an invalid get predicate stack frame index: " + frameIndex);
				}
				WriteString("", traceData);
			}
			else
			{
				WriteString(GetViewData(rp1, rp2, globdata, stackFrame.GetPadView(), index, groupIndex), traceData);
			}
		}
		
		private static void ProcessSetViewDataMsg_V2(Object rp1, IRuntimePStepContext rp2, GlobData globdata)
		{
			TraceData traceData = globdata.GetTraceData();
			int frameIndex, index, groupIndex;
			bool parsed = int.TryParse(ReadString(traceData), out frameIndex);
			parsed &= int.TryParse(ReadString(traceData), out index);
			parsed &= int.TryParse(ReadString(traceData), out groupIndex);
			// The payload is read before the parse check so that a rejected message is still fully
			// consumed. No reply is written in any case.
			string payload = ReadString(traceData);
			if (!parsed)
				return;
			StackFrame stackFrame = GetStackFrame(traceData, frameIndex);
			if (stackFrame == null)
			{
				if (Trace.IsTracing(TraceLevel))
				{
					Trace.Record(TraceLevel, "Recieved an invalid get predicate stack frame index: " + frameIndex);
				}
			}
			else
			{
				SetViewData(rp1, rp2, globdata, stackFrame.GetPadView(), index, groupIndex, payload);
			}
		}
		
		/// <summary>
		/// Sends the line count, then three strings per line: number, sub-number and text.
		/// </summary>
		private static void SendPadText(Object rp1, IRuntimePStepContext rp2, GlobData globdata, PadText[] padtext)
		{
			TraceData traceData = globdata.GetTraceData();
			WriteString("" + padtext.Length, traceData);
			for (int i = 0; i < padtext.Length; i++)
			{
				WriteString("" + padtext[i].GetLineNumber(), traceData);
				WriteString("" + padtext[i].GetLineSubNumber(), traceData);
				WriteString(padtext[i].GetLineText(), traceData);
			}
		}
		/// <summary>
		/// Any exception here, including from the view's GetValue, becomes an empty reply, so the
		/// server always receives a string.
		/// </summary>
		private static String GetViewData(Object rp1, IRuntimePStepContext rp2, GlobData globdata, PadView[] padview, int index, int grpIndex)
		{
			try
			{
				if ((index <= LastIndex) || (index > padview.Length))
				{
					if (Trace.IsTracing(TraceLevel))
					{
						Trace.Record(TraceLevel, "Recieved a get predicate index out of range: " + index);
					}
					return "";
				}
				if (index < 0)
				{
					switch (index)
					{
						
						// A null context sends the literal text "null" instead of a name.
						case ExitStateNameIndex:  if (rp2 == null)
						{
							return "null";
						} 
						else 
						{
							return rp2.GetExitStateName(globdata.GetStateData().GetExitState());
						} 

						case NextLocationIndex:  return globdata.GetStateData().GetNextLocation();

						case ExitStateIndex:  return "" + globdata.GetStateData().GetExitState();

						case CurrentDateIndex:  return "" + globdata.GetStateData().GetCurrentDate();

						case CurrentTimeIndex:  return "" + globdata.GetStateData().GetCurrentTime();

						case CommandIndex:  return globdata.GetStateData().GetCommand();

						case TrancodeIndex:  return globdata.GetStateData().GetTranCode();

						case ExitInfoMsgIndex:  return globdata.GetStateData().GetExitInfoMsg();

						case UserIdIndex:  return globdata.GetStateData().GetUserId();

						case TerminalIdIndex:  return globdata.GetStateData().GetTerminalId();

						case PrinterIdIndex:  return globdata.GetStateData().GetPrinterId();

						case RuntimeTypeIndex:  return globdata.GetStateData().GetRuntimeType();

						case DialectIndex:  return globdata.GetStateData().GetDialect();

						case ClientUserIdIndex:  return globdata.GetStateData().GetClientUserId();

						case NextTranIndex:  return globdata.GetStateData().GetNextTran();

						case TransactionRetryLimitIndex:  return globdata.GetStateData().GetTransactionRetryLimit().ToString();

						case TransactionRetryCountIndex:  return globdata.GetStateData().GetTransactionRetryCount().ToString();

						case ClientPasswordIndex:  return globdata.GetStateData().GetClientPassword();

						default: 
							if (Trace.IsTracing(TraceLevel))
							{
								Trace.Record(TraceLevel, "IGNORED Get Predicate on Unknown item");
							}
							return "";

					}
				}
				return padview[index].GetValue(grpIndex);
			}
			catch (Exception e)
			{
				if (Trace.IsTracing(TraceLevel))
				{
					Trace.Dump(TraceLevel, "Exception attempting to get a predicate value: ", e);
				}
				return "";
			}
		}
		
		/// <summary>
		/// ExitStateNameIndex has no case here, so setting it falls to the default and is ignored.
		/// Exceptions from conversions or setters are caught below and only recorded.
		/// </summary>
		private static void SetViewData(Object rp1, IRuntimePStepContext rp2, GlobData globdata, PadView[] padview, int index, int grpIndex, String value)
		{
			try
			{
				if ((index <= LastIndex) || (index > padview.Length))
				{
					if (Trace.IsTracing(TraceLevel))
					{
						Trace.Record(TraceLevel, "Received a set predicate index out of range: " + index);
					}
					return ;
				}
				if (index < 0)
				{
					switch (index)
					{
						
						case NextLocationIndex:  if (Trace.IsTracing(TraceLevel)) Trace.Record(TraceLevel, "Set Predicate on NextLocation to value: " + value); 
							globdata.GetStateData().SetNextLocation(value); 
							return ;
						
						case ExitStateIndex:  if (Trace.IsTracing(TraceLevel)) Trace.Record(TraceLevel, "Set Predicate on ExitState to value: " + value); 
							globdata.GetStateData().SetExitState(IntAttr.ValueOf(value)); 
							return ;
						
						case CurrentDateIndex:  if (Trace.IsTracing(TraceLevel)) Trace.Record(TraceLevel, "Set Predicate on CurrentDate to value: " + value); 
							globdata.GetStateData().SetCurrentDate(IntAttr.ValueOf(value)); 
							return ;
						
						case CurrentTimeIndex:  if (Trace.IsTracing(TraceLevel)) Trace.Record(TraceLevel, "Set Predicate on CurrentTime to value: " + value); 
							globdata.GetStateData().SetCurrentTime(IntAttr.ValueOf(value)); 
							return ;
						
						case CommandIndex:  if (Trace.IsTracing(TraceLevel)) Trace.Record(TraceLevel, "Set Predicate on Command to value: " + value); 
							globdata.GetStateData().SetCommand(value); 
							return ;
						
						case TrancodeIndex:  if (Trace.IsTracing(TraceLevel)) Trace.Record(TraceLevel, "Set Predicate on Trancode to value: " + value); 
							globdata.GetStateData().SetTranCode(value); 
							return ;
						
						case ExitInfoMsgIndex:  if (Trace.IsTracing(TraceLevel)) Trace.Record(TraceLevel, "Set Predicate on ExitInfoMsg to value: " + value); 
							globdata.GetStateData().SetExitInfoMsg(value); 
							return ;
						
						case UserIdIndex:  if (Trace.IsTracing(TraceLevel)) Trace.Record(TraceLevel, "Set Predicate on UserId to value: " + value); 
							globdata.GetStateData().SetUserId(value); 
							return ;
						
						case TerminalIdIndex:  if (Trace.IsTracing(TraceLevel)) Trace.Record(TraceLevel, "Set Predicate on TerminalId to value: " + value); 
							globdata.GetStateData().SetTerminalId(value); 
							return ;
						
						case PrinterIdIndex:  if (Trace.IsTracing(TraceLevel)) Trace.Record(TraceLevel, "Set Predicate on PrinterId to value: " + value); 
							globdata.GetStateData().SetPrinterId(value); 
							return ;
						
						case RuntimeTypeIndex:  if (Trace.IsTracing(TraceLevel)) Trace.Record(TraceLevel, "Set Predicate on RuntimeType to value: " + value); 
							globdata.GetStateData().SetRuntimeType(value); 
							return ;
						
						case DialectIndex:  if (Trace.IsTracing(TraceLevel)) Trace.Record(TraceLevel, "Set Predicate on Dialect to value: " + value); 
							globdata.GetStateData().SetDialect(value); 
							return ;
						
						case ClientUserIdIndex:  if (Trace.IsTracing(TraceLevel)) Trace.Record(TraceLevel, "Set Predicate on ClientUserId to value: " + value); 
							globdata.GetStateData().SetClientUserId(value); 
							return ;
						
						case NextTranIndex:  if (Trace.IsTracing(TraceLevel)) Trace.Record(TraceLevel, "Set Predicate on NextTran to value: " + value); 
							globdata.GetStateData().SetNextTran(value); 
							return ;
						
						case TransactionRetryLimitIndex:  if (Trace.IsTracing(TraceLevel)) Trace.Record(TraceLevel, "Set Predicate on TransactionRetryLimit to value: " + value); 
							globdata.GetStateData().SetTransactionRetryLimit(IntAttr.ValueOf(value)); 
							return ;
						
						case TransactionRetryCountIndex:  if (Trace.IsTracing(TraceLevel)) Trace.Record(TraceLevel, "Set Predicate on TransactionRetryCount to value: " + value); 
							globdata.GetStateData().SetTransactionRetryCount(IntAttr.ValueOf(value)); 
							return ;
						
						// Only the password case leaves the value out of the trace record.
						case ClientPasswordIndex:  if (Trace.IsTracing(TraceLevel)) Trace.Record(TraceLevel, "Set Predicate on ClientPassword"); 
							globdata.GetStateData().SetClientPassword(value); 
							return ;
						
						default: 
							if (Trace.IsTracing(TraceLevel)) Trace.Record(TraceLevel, "IGNORED Set Predicate on Unknown item to value: " + value); 
							return ;
					}
				}
				if (Trace.IsTracing(TraceLevel))
				{
					Trace.Record(TraceLevel, "Set Predicate on: " + padview[index].GetName() + " to value: " + value + " at group index: " + grpIndex);
				}
				padview[index].SetValue(value, grpIndex);
			}
			catch (Exception e)
			{
				if (Trace.IsTracing(TraceLevel))
				{
					Trace.Dump(TraceLevel, "Exception attempting to set a predicate value: ", e);
				}
			}
		}
		/// <summary>
		/// Sends the view count, then seven strings per view in this fixed order, which the server
		/// must read in the same order.
		/// </summary>
		private static void SendPadView(Object rp1, IRuntimePStepContext rp2, GlobData globdata, PadView[] padview)
		{
			TraceData traceData = globdata.GetTraceData();
			WriteString("" + padview.Length, traceData);
			for (int i = 0; i < padview.Length; i++)
			{
				WriteString(padview[i].GetName(), traceData);
				WriteString("" + padview[i].GetLength(), traceData);
				WriteString("" + padview[i].GetPrecision(), traceData);
				WriteString("" + padview[i].GetCardinality(), traceData);
				WriteString("" + padview[i].GetLevel(), traceData);
				WriteString("" + padview[i].GetViewtype(), traceData);
				WriteString("" + padview[i].GetDomain(), traceData);
			}
		}
		private static void WriteFlush(TraceData traceData)
		{
			if (traceData.GetTraceConnection() == null)
			{
				return ;
			}
			try
			{
				traceData.GetNetworkStream().Flush();
			}
			catch (System.IO.IOException e)
			{
				if (Trace.IsTracing(TraceLevel))
				{
					Trace.Record(TraceLevel, "caught IOException (" + e.Message + ") ignoring");
					Trace.Record(TraceLevel, "turning off tracing in globdata due to bad connection.");
				}
				/* Need this because an IRT has the issue of stale sockets.  Stale socket can occur from a transaction crash.  
				     Stale sockets need to be eventually detected and re-created and reconnected to the slave.  If not, you'll
				     end up sending messages over a stale connection to nowhere...and wasting time in the process of checking
				     for a slave that won't ever arrive since one already established its connection with the master. */
				DisableTrace(traceData);
			}
		}
		/// <summary>
		/// Every writer does nothing once the connection is null. An IOException disables tracing,
		/// so the rest of a message is silently dropped and later reads fail back to 0.
		/// </summary>
		private static void WriteByte(byte data, TraceData traceData)
		{
			if (traceData.GetTraceConnection() == null)
			{
				return ;
			}
			byte[] bdata = new byte[1];
			bdata[0] = data;
			try
			{
				traceData.GetNetworkStream().Write(bdata, 0, bdata.Length);
			}
			catch (System.IO.IOException e)
			{
				if (Trace.IsTracing(TraceLevel))
				{
					Trace.Record(TraceLevel, "caught IOException (" + e.Message + ") ignoring");
					Trace.Record(TraceLevel, "turning off tracing in globdata due to bad connection.");
				}
				/* Need this because an IRT has the issue of stale sockets.  Stale socket can occur from a transaction crash.  
				     Stale sockets need to be eventually detected and re-created and reconnected to the slave.  If not, you'll
				     end up sending messages over a stale connection to nowhere...and wasting time in the process of checking
				     for a slave that won't ever arrive since one already established its connection with the master. */
				DisableTrace(traceData);
			}
		}
		/// <summary>
		/// Length prefix rules: under 255 bytes, one length byte. From 255 to 65533, byte 255 then
		/// a 2-byte short. Larger, byte 255, short -1, then a 4-byte int. BitConverter uses machine
		/// byte order, so 300 bytes goes out as FF 2C 01 on a little-endian host.
		/// </summary>
		private static void WriteString(String data, TraceData traceData)
		{
			if (traceData.GetTraceConnection() == null)
			{
				return ;
			}
			byte[] bdata = System.Text.Encoding.UTF8.GetBytes(data);
			if (bdata.Length < 255)
			{
				WriteByte((byte) bdata.Length, traceData);
			}
			else if (bdata.Length < 65534)
			{
				WriteByte((byte) 255, traceData);
				// Lengths from 32768 up become negative shorts, for example 40000 becomes -25536.
				// ReadString masks them back to 40000.
				WriteShort((short) bdata.Length, traceData);
			}
			else
			{
				WriteByte((byte) 255, traceData);
				WriteShort((short) -1, traceData);
				WriteInteger(bdata.Length, traceData);
			}
			// Writing the prefix may already have disabled tracing and nulled the stream, so the
			// connection is checked again.
			if (traceData.GetTraceConnection() == null)
			{
				return ;
			}
			try
			{
				traceData.GetNetworkStream().Write(bdata, 0, bdata.Length);
			}
			catch (System.IO.IOException e)
			{
				if (Trace.IsTracing(TraceLevel))
				{
					Trace.Record(TraceLevel, "caught IOException (" + e.Message + ") ignoring");
					Trace.Record(TraceLevel, "turning off tracing in globdata due to bad connection.");
				}
				/* Need this because an IRT has the issue of stale sockets.  Stale socket can occur from a transaction crash.  
				     Stale sockets need to be eventually detected and re-created and reconnected to the slave.  If not, you'll
				     end up sending messages over a stale connection to nowhere...and wasting time in the process of checking
				     for a slave that won't ever arrive since one already established its connection with the master. */
				DisableTrace(traceData);
			}
		}
		private static void WriteInteger(int data, TraceData traceData)
		{
			if (traceData.GetTraceConnection() == null)
			{
				return ;
			}
			byte[] bdata = System.BitConverter.GetBytes(data);
			try
			{
				traceData.GetNetworkStream().Write(bdata, 0, bdata.Length);
			}
			catch (System.IO.IOException e)
			{
				if (Trace.IsTracing(TraceLevel))
				{
					Trace.Record(TraceLevel, "caught IOException (" + e.Message + ") ignoring");
					Trace.Record(TraceLevel, "turning off tracing in globdata due to bad connection.");
				}
				/* Need this because an IRT has the issue of stale sockets.  Stale socket can occur from a transaction crash.  
				     Stale sockets need to be eventually detected and re-created and reconnected to the slave.  If not, you'll
				     end up sending messages over a stale connection to nowhere...and wasting time in the process of checking
				     for a slave that won't ever arrive since one already established its connection with the master. */
				DisableTrace(traceData);
			}
		}
		private static void WriteShort(short data, TraceData traceData)
		{
			if (traceData.GetTraceConnection() == null)
			{
				return ;
			}
			byte[] bdata = System.BitConverter.GetBytes(data);
			try
			{
				traceData.GetNetworkStream().Write(bdata, 0, bdata.Length);
			}
			catch (System.IO.IOException e)
			{
				if (Trace.IsTracing(TraceLevel))
				{
					Trace.Record(TraceLevel, "caught IOException (" + e.Message + ") ignoring");
					Trace.Record(TraceLevel, "turning off tracing in globdata due to bad connection.");
				}
				/* Need this because an IRT has the issue of stale sockets.  Stale socket can occur from a transaction crash.  
				     Stale sockets need to be eventually detected and re-created and reconnected to the slave.  If not, you'll
				     end up sending messages over a stale connection to nowhere...and wasting time in the process of checking
				     for a slave that won't ever arrive since one already established its connection with the master. */
				DisableTrace(traceData);
			}
		}
		/// <summary>
		/// NetworkStream.Read may return fewer bytes than asked for, so this loops until the buffer
		/// is full. A read of 0 means the peer closed and is treated as an IOException.
		/// </summary>
		private static bool ReadData(TraceData traceData, byte[] data)
		{
			if (traceData.GetTraceConnection() == null)
			{
				return false;
			}
			int offset = 0;
			while (true)
            {
                try
                {
                    int bytesRead = traceData.GetNetworkStream().Read(data, offset, data.Length - offset);
                    offset += bytesRead;
                    // The fullness check comes before the EOF check, so a zero-length buffer
                    // succeeds at once. That is what lets an empty string be read.
                    if (offset == data.Length)
                    {
                        return true;
                    }
                    if (bytesRead <= 0)
                        throw new System.IO.IOException("EOF reached.");
                }
                catch (System.IO.IOException e)
                {
                    if (Trace.IsTracing(TraceLevel))
                    {
                        Trace.Record(TraceLevel, "caught IOException (" + e.Message + ") ignoring");
                        Trace.Record(TraceLevel, "turning off tracing in globdata due to bad connection.");
                    }
                    /* Need this because an IRT has the issue of stale sockets.  Stale socket can occur from a transaction crash.  
                         Stale sockets need to be eventually detected and re-created and reconnected to the slave.  If not, you'll
                         end up sending messages over a stale connection to nowhere...and wasting time in the process of checking
                         for a slave that won't ever arrive since one already established its connection with the master. */
                    DisableTrace(traceData);
                    return false;
                }
            }
        }
		/// <summary>
		/// Failure returns 0, a byte no message code uses.
		/// </summary>
		private static byte ReadByte(TraceData traceData)
		{
			byte[] bdata = new byte[1];
			if (!ReadData(traceData, bdata))
			{
				return 0;
			}
			return bdata[0];
		}
		private static short ReadShort(TraceData traceData)
		{
			byte[] bdata = new byte[2];
			if (!ReadData(traceData, bdata))
			{
				return 0;
			}
			return System.BitConverter.ToInt16(bdata, 0);
		}
		private static int ReadInteger(TraceData traceData)
		{
			byte[] bdata = new byte[4];
			if (!ReadData(traceData, bdata))
			{
				return 0;
			}
			return System.BitConverter.ToInt32(bdata, 0);
		}
		/// <summary>
		/// Mirrors WriteString's prefix: 255 announces a short, and a short of -1 announces an int.
		/// </summary>
		private static String ReadString(TraceData traceData)
		{
			byte byteSize = ReadByte(traceData);
			int stringSize = 0;
			if (byteSize == 255)
			{
				short shortSize = ReadShort(traceData);
				if (shortSize == -1)
				{
					stringSize = ReadInteger(traceData);
				}
				else
				{
					// The mask recovers sizes from 32768 to 65534 that were sent as negative
					// shorts.
					stringSize = shortSize & (65535);
				}
			}
			else
			{
				stringSize = byteSize & (255);
			}
			// Only the int form can produce a negative size.
			if (stringSize < 0)
			{
				if (Trace.IsTracing(TraceLevel))
				{
					Trace.Record(TraceLevel, "received an invalid string length (" + stringSize + ")");
					Trace.Record(TraceLevel, "turning off tracing in globdata due to bad connection.");
				}
				DisableTrace(traceData);
				return "";
			}
			byte[] bdata;
			// Sizes up to 65535 are read into one buffer. Larger ones arrive in 64 KiB parts, so
			// memory grows only as data arrives; 150000 reads as 65536, 65536 and 18928.
			if (stringSize <= 65535)
			{
				bdata = new byte[stringSize];
				if (!ReadData(traceData, bdata))
					return "";
			}
			else
			{
				System.IO.MemoryStream received = new System.IO.MemoryStream();
				byte[] chunk = new byte[65536];
				int remaining = stringSize;
				while (remaining > 0)
				{
					byte[] part = remaining < chunk.Length ? new byte[remaining] : chunk;
					if (!ReadData(traceData, part))
						return "";
					received.Write(part, 0, part.Length);
					remaining -= part.Length;
				}
				bdata = received.ToArray();
			}

            return System.Text.Encoding.UTF8.GetString(bdata);
		}
		/// <summary>
		/// Encodes with Encoding.Default and truncates or zero-pads to exactly length bytes. "AB"
		/// with length 4 gives two data bytes and two zeros.
		/// </summary>
		private static byte[] GetStringBytes(String data, int length)
		{
			byte[] sdata = System.Text.Encoding.Default.GetBytes(data);
			byte[] bdata = new byte[length];
			for (int i = 0; i < length; i++)
			{
				if (i < sdata.Length)
					bdata[i] = sdata[i];
				else
                    bdata[i] = (byte)0;
			}
			return bdata;
		}
		/// <summary>
		/// The flag, socket, stream and frames are reset together, so no stale stream or frame
		/// survives into a later connection.
		/// </summary>
		private static void DisableTrace(TraceData traceData)
		{
			traceData.SetIsTracing(false);
			traceData.SetTraceConnection(null);
			traceData.SetNetworkStream(null);
			traceData.GetStack().Clear();
		}
		/// <summary>
		/// Index 0 is the bottom frame and Count - 1 the top. The enumerator starts at the top, so
		/// count runs downward from Count - 1; with 3 frames, index 0 is the third item enumerated.
		/// </summary>
		private static StackFrame GetStackFrame(TraceData traceData, int index)
		{
			System.Collections.Stack stack = traceData.GetStack();
			if (stack == null || index < 0 || index >= stack.Count)
			{
				return null;
			}
			if (index == stack.Count - 1)
			{
				return (StackFrame)stack.Peek();
			}
			System.Collections.IEnumerator e = stack.GetEnumerator();
			int count = stack.Count - 1;
			while (e.MoveNext())
			{
				if (count == index)
				{
					return (StackFrame)e.Current;
				}
				count--;
			}
			return null;
		}
	}

    /**
	 * StackFrame is a collection of classes that make up what is
	 * considered to be a unique frame within the PAD call stack.
	 *   <p>
	 * Currently it is only comprised of PadViews, however,
	 * over time that will change to encapsulate more objects
	 * that are a part of the a "frame" within the call stack.
	 */
    class StackFrame
	{
		private PadView[] _PadView = null;
		public StackFrame(PadView[] padview)
		{
			_PadView = padview;
		}
		public PadView[] GetPadView()
		{
			return _PadView;
		}
	}
}
