/*
 * Holds per-transaction runtime state and trace-connection settings in two classes, each keeping a
 * static pool of up to 20 reusable instances. Callers get objects with GetInstance and hand them
 * back with FreeInstance. A pooled StateData is cleared when it is taken out, while a TraceData is
 * cleared, closing its socket and stream, when it is handed back. StateData carries exit status,
 * user and terminal identifiers, the current and last action block and statement, and retry
 * counters, and serializes field by field through ISerializable. TraceData holds a tracing flag, a
 * host and port, an open socket with its stream, and a lazily created stack.
 */
using System;
using System.Collections;

namespace bravavia.gen.abrt
{
    /// <summary>
    /// Serializable state object whose public fields can be written directly or through Get/Set
    /// pairs. The setters apply rules that direct field writes skip: null becomes a default, values
    /// pass through StringAttr.ValueOf with a fixed number, or a related field is reset.
    /// </summary>
    [Serializable]
    public class StateData : System.Runtime.Serialization.ISerializable
    {
        /// <summary>
        /// Number of pooled instances stored in _FreeArray; slots 0 to countFree-1 are filled and
        /// it stays between 0 and 20. GetInstance reads it outside the lock as a quick check, then
        /// checks it again inside the lock before using it.
        /// </summary>
        private static int countFree = 0;

        /// <summary>
        /// Message-type codes for ExitMsgType; Reset sets NoneMsgtype, a single space.
        /// </summary>
        public const char NoneMsgtype = ' ';
        public const char InformationMsgtype = 'I';
        public const char WarningMsgtype = 'W';
        public const char ErrorMsgtype = 'E';

        /// <summary>
        /// Pool storage, also used as the lock object for every pool operation; its length of 20
        /// caps how many freed instances are kept.
        /// </summary>
        private static StateData[] _FreeArray = new StateData[20];

        public String Command = "";
        public String Trancode = "";
        public int ExitState = 0;
        public String ExitInfoMsg = "";
        /// <summary>
        /// No initializer; the constructor's call to Reset sets it to NoneMsgtype.
        /// </summary>
        public char ExitMsgType;

        public String UserId = "";
        public String TerminalId = "";
        public String PrinterId = "";
        public String RuntimeType = "";
        public String Dialect = "";
        public String Culture = "";
        public String ClientUserId = "";
        public String ClientPassword = "";

        public String CurrentABId = "";
        public String CurrentABName = "";
        public String CurrentEventType = "";

        public String LastABName = "";
        public String LastStatementNumber = "";
        /// <summary>
        /// Starts as "0" rather than empty; Reset and SetLastStatementNumber restore that value.
        /// </summary>
        public String LastSubStatementNumber = "0";

        public int CurrentDate = 0;
        public int CurrentTime = 0;

        public String NextLocation = "";
        public String NextTran = "";
        /// <summary>
        /// Has no initializer because Reset, called from the constructor, gives it 10.
        /// </summary>
        public int TransactionRetryLimit;
        public int TransactionRetryCount = 0;

        /// <summary>
        /// Private so outside code goes through GetInstance; the field initializers run first and
        /// Reset then sets the fields it covers, including the retry limit and message type.
        /// </summary>
        private StateData()
        {
            this.Reset();
        }

        /// <summary>
        /// Pops the most recently freed instance, or builds a new one when the pool is empty.
        /// Example: with countFree at 3, the instance at index 2 is returned, countFree drops to 2,
        /// and that slot is set to null so the pool no longer references it. The reused object
        /// passes through Reset, so it comes back with defaults and none of the previous caller's
        /// values.
        /// </summary>
        public static StateData GetInstance()
        {
            if (countFree > 0)
            {
                lock (_FreeArray)
                {
                    if (countFree > 0)
                    {
                        StateData result = _FreeArray[--countFree];
                        _FreeArray[countFree] = null;
                        result.Reset();
                        return result;
                    }
                }
            }
            return new StateData();
        }

        /// <summary>
        /// Pushes this instance onto the pool without clearing it, so its values, including
        /// ClientPassword, stay in place until the next GetInstance resets it. When 20 instances
        /// are already pooled the call does nothing and the pool keeps no reference to it. The
        /// caller must not keep using the object afterwards, since a later GetInstance may hand it
        /// to another caller.
        /// </summary>
        public void FreeInstance()
        {
            lock (_FreeArray)
            {
                if (countFree < _FreeArray.Length)
                {
                    _FreeArray[countFree++] = this;
                }
            }
        }

        /// <summary>
        /// Restores every field to its default; the retry limit becomes 10 and the message type a
        /// space.
        /// </summary>
        public void Reset()
        {
            Command = "";
            Trancode = "";
            NextLocation = "";
            ExitState = 0;
            ExitInfoMsg = "";
            ExitMsgType = NoneMsgtype;
            UserId = "";
            TerminalId = "";
            PrinterId = "";
            RuntimeType = "";
            Dialect = "";
            Culture = "";
            ClientUserId = "";
            ClientPassword = "";
            CurrentABId = "";
            CurrentABName = "";
            CurrentEventType = "";
            LastABName = "";
            LastStatementNumber = "";
            LastSubStatementNumber = "0";
            CurrentDate = 0;
            CurrentTime = 0;
            TransactionRetryLimit = 10;
            TransactionRetryCount = 0;
            NextTran = "";
        }

        /// <summary>
        /// Accepts null and ignores it.
        /// </summary>
        public static void Reset(StateData obj)
        {
            if (obj != null)
            {
                obj.Reset();
            }
        }

        /// <summary>
        /// Deserialization constructor; it reads the same names that GetObjectData writes. A name
        /// added or renamed on one side must change on the other, or GetValue throws for the
        /// missing entry.
        /// </summary>
        public StateData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            this.Command = (System.String) info.GetValue("Command", typeof (System.String));
            this.Trancode = (System.String) info.GetValue("Trancode", typeof (System.String));
            this.NextLocation = (System.String) info.GetValue("NextLocation", typeof (System.String));
            this.ExitState = (int) info.GetValue("ExitState", typeof (System.Int32));
            this.ExitInfoMsg = (System.String) info.GetValue("ExitInfoMsg", typeof (System.String));
            this.ExitMsgType = (char) info.GetValue("ExitMsgType", typeof (System.Char));
            this.UserId = (System.String) info.GetValue("UserId", typeof (System.String));
            this.TerminalId = (System.String) info.GetValue("TerminalId", typeof (System.String));
            this.PrinterId = (System.String) info.GetValue("PrinterId", typeof (System.String));
            this.RuntimeType = (System.String) info.GetValue("RuntimeType", typeof (System.String));
            this.Dialect = (System.String) info.GetValue("Dialect", typeof (System.String));
            this.Culture = (System.String) info.GetValue("Culture", typeof (System.String));
            this.ClientUserId = (System.String) info.GetValue("ClientUserId", typeof (System.String));
            this.ClientPassword = (System.String) info.GetValue("ClientPassword", typeof (System.String));
            this.CurrentABId = (System.String) info.GetValue("CurrentABId", typeof (System.String));
            this.CurrentABName = (System.String) info.GetValue("CurrentABName", typeof (System.String));
            this.CurrentEventType = (System.String) info.GetValue("CurrentEventType", typeof (System.String));
            this.LastABName = (System.String) info.GetValue("LastABName", typeof (System.String));
            this.LastStatementNumber = (System.String) info.GetValue("LastStatementNumber", typeof (System.String));
            this.LastSubStatementNumber = (System.String) info.GetValue("LastSubStatementNumber", typeof (System.String));
            this.CurrentDate = (int) info.GetValue("CurrentDate", typeof (System.Int32));
            this.CurrentTime = (int) info.GetValue("CurrentTime", typeof (System.Int32));
            this.TransactionRetryLimit = (int) info.GetValue("TransactionRetryLimit", typeof (System.Int32));
            this.TransactionRetryCount = (int) info.GetValue("TransactionRetryCount", typeof (System.Int32));
            this.NextTran = (System.String) info.GetValue("NextTran", typeof (System.String));
        }

        /// <summary>
        /// Writes each field under its own name; reading back depends only on the names, not on the
        /// order.
        /// </summary>
        public virtual void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            info.AddValue("Command", this.Command);
            info.AddValue("Trancode", this.Trancode);
            info.AddValue("NextLocation", this.NextLocation);
            info.AddValue("ExitState", this.ExitState);
            info.AddValue("ExitInfoMsg", this.ExitInfoMsg);
            info.AddValue("ExitMsgType", this.ExitMsgType);
            info.AddValue("UserId", this.UserId);
            info.AddValue("TerminalId", this.TerminalId);
            info.AddValue("PrinterId", this.PrinterId);
            info.AddValue("RuntimeType", this.RuntimeType);
            info.AddValue("Dialect", this.Dialect);
            info.AddValue("Culture", this.Culture);
            info.AddValue("ClientUserId", this.ClientUserId);
            info.AddValue("ClientPassword", this.ClientPassword);
            info.AddValue("CurrentABId", this.CurrentABId);
            info.AddValue("CurrentABName", this.CurrentABName);
            info.AddValue("CurrentEventType", this.CurrentEventType);
            info.AddValue("LastABName", this.LastABName);
            info.AddValue("LastStatementNumber", this.LastStatementNumber);
            info.AddValue("LastSubStatementNumber", this.LastSubStatementNumber);
            info.AddValue("CurrentDate", this.CurrentDate);
            info.AddValue("CurrentTime", this.CurrentTime);
            info.AddValue("TransactionRetryLimit", this.TransactionRetryLimit);
            info.AddValue("TransactionRetryCount", this.TransactionRetryCount);
            info.AddValue("NextTran", this.NextTran);
        }

        /// <summary>
        /// Multi-line dump for logs; ClientPassword is shown as asterisks and ExitMsgType is left
        /// out.
        /// </summary>
        public override System.String ToString()
        {
            String eol = Environment.NewLine;
            return "StateData: "
                 + "Command = " + this.Command + eol
                 + "           " + "Trancode = " + this.Trancode + eol
                 + "           " + "NextLocation = " + this.NextLocation + eol
                 + "           " + "ExitState = " + this.ExitState + eol
                 + "           " + "ExitInfoMsg = " + this.ExitInfoMsg + eol
                 + "           " + "UserId = " + this.UserId + eol
                 + "           " + "TerminalId = " + this.TerminalId + eol
                 + "           " + "PrinterId = " + this.PrinterId + eol
                 + "           " + "RuntimeType = " + this.RuntimeType + eol
                 + "           " + "Dialect = " + this.Dialect + eol
                 + "           " + "Culture = " + this.Culture + eol
                 + "           " + "ClientUserId = " + this.ClientUserId + eol
                 + "           " + "ClientPassword = ********" + eol
                 + "           " + "CurrentABId = " + this.CurrentABId + eol
                 + "           " + "CurrentABName = " + this.CurrentABName + eol
                 + "           " + "CurrentEventType = " + this.CurrentEventType + eol
                 + "           " + "LastABName = " + this.LastABName + eol
                 + "           " + "LastStatementNumber = " + this.LastStatementNumber + eol
                 + "           " + "LastSubStatementNumber = " + this.LastSubStatementNumber + eol
                 + "           " + "CurrentDate = " + this.CurrentDate + eol
                 + "           " + "CurrentTime = " + this.CurrentTime + eol
                 + "           " + "TransactionRetryLimit = " + this.TransactionRetryLimit + eol
                 + "           " + "TransactionRetryCount = " + this.TransactionRetryCount + eol
                 + "           " + "NextTran = " + this.NextTran + eol ;
        }

        public String GetCommand() { return Command; }
        /// <summary>
        /// Setters that go through StringAttr.ValueOf pass a fixed number per field: 80 here, 8 for
        /// the identifiers, and 4, 32, 64 or 1000 for others. Direct writes to the public fields
        /// bypass this.
        /// </summary>
        public void SetCommand(String newValue) { Command = bravavia.gen.vwrt.types.StringAttr.ValueOf(newValue, 80); }
        public String GetTranCode() { return Trancode; }
        public void SetTranCode(String newValue) { Trancode = bravavia.gen.vwrt.types.StringAttr.ValueOf(newValue, 8); }
        public int GetExitState() { return ExitState; }
        public void SetExitState(int newValue) { ExitState = newValue; }
        public String GetExitInfoMsg() { return ExitInfoMsg; }
        public void SetExitInfoMsg(String newValue) { ExitInfoMsg = bravavia.gen.vwrt.types.StringAttr.ValueOf(newValue, 80); }
        public char GetExitMsgType() { return ExitMsgType; }
        public void SetExitMsgType(char newValue) { ExitMsgType = newValue; }
        public String GetUserId() { return UserId; }
        public void SetUserId(String newValue) { UserId = bravavia.gen.vwrt.types.StringAttr.ValueOf(newValue, 8); }
        public String GetTerminalId() { return TerminalId; }
        public void SetTerminalId(String newValue) { TerminalId = bravavia.gen.vwrt.types.StringAttr.ValueOf(newValue, 8); }
        public String GetPrinterId() { return PrinterId; }
        public void SetPrinterId(String newValue) { PrinterId = bravavia.gen.vwrt.types.StringAttr.ValueOf(newValue, 8); }
        public String GetRuntimeType() { return RuntimeType; }
        public void SetRuntimeType(String newValue) { RuntimeType = bravavia.gen.vwrt.types.StringAttr.ValueOf(newValue, 4); }
        public String GetDialect() { return Dialect; }
        public void SetDialect(String newValue) { Dialect = bravavia.gen.vwrt.types.StringAttr.ValueOf(newValue, 8); }
        public String GetCulture() { return Culture; }
        /// <summary>
        /// Null becomes an empty string; any other value is stored unchanged, without
        /// StringAttr.ValueOf.
        /// </summary>
        public void SetCulture(String newValue) { if (newValue == null) Culture = ""; else Culture = newValue; }
        public String GetClientUserId() { return ClientUserId; }
        public void SetClientUserId(String newValue) { ClientUserId = bravavia.gen.vwrt.types.StringAttr.ValueOf(newValue, 64); }
        public String GetClientPassword() { return ClientPassword; }
        public void SetClientPassword(String newValue) { ClientPassword = bravavia.gen.vwrt.types.StringAttr.ValueOf(newValue, 64); }
        public String GetCurrentABId() { return CurrentABId; }
        public void SetCurrentABId(String newValue) { if (newValue == null) CurrentABId = ""; else CurrentABId = newValue; }
        public String GetCurrentABName() { return CurrentABName; }
        /// <summary>
        /// Also clears CurrentEventType, so a caller setting both must set the action block name
        /// first and the event type after it.
        /// </summary>
        public void SetCurrentABName(String newValue) { CurrentABName = bravavia.gen.vwrt.types.StringAttr.ValueOf(newValue, 32); CurrentEventType = ""; }
        public String GetCurrentEventType() { return CurrentEventType; }
        public void SetCurrentEventType(String newValue) { CurrentEventType = bravavia.gen.vwrt.types.StringAttr.ValueOf(newValue, 32); }
        public String GetLastABName() { return LastABName; }
        public void SetLastABName(String newValue) { LastABName = bravavia.gen.vwrt.types.StringAttr.ValueOf(newValue, 32); }
        public String GetLastStatementNumber() { return LastStatementNumber; }
        /// <summary>
        /// Also resets LastSubStatementNumber to "0", so the sub-statement number must be set after
        /// the statement number.
        /// </summary>
        public void SetLastStatementNumber(String newValue) { if (newValue == null) LastStatementNumber = ""; else LastStatementNumber = newValue; LastSubStatementNumber = "0"; }
        public String GetLastSubStatementNumber() { return LastSubStatementNumber; }
        /// <summary>
        /// Null maps to "0" rather than empty, matching the Reset default.
        /// </summary>
        public void SetLastSubStatementNumber(String newValue) { if (newValue == null) LastSubStatementNumber = "0"; else LastSubStatementNumber = newValue; }
        public int GetCurrentDate() { return CurrentDate; }
        public void SetCurrentDate(int newValue) { CurrentDate = newValue; }
        public int GetCurrentTime() { return CurrentTime; }
        public void SetCurrentTime(int newValue) { CurrentTime = newValue; }
        public String GetNextLocation() { return NextLocation; }
        public void SetNextLocation(String newValue) { NextLocation = bravavia.gen.vwrt.types.StringAttr.ValueOf(newValue, 1000); }
        public String GetNextTran() { return NextTran; }
        public void SetNextTran(String newValue) { NextTran = bravavia.gen.vwrt.types.StringAttr.ValueOf(newValue, 80); }
        public int GetTransactionRetryLimit() { return TransactionRetryLimit; }
        public void SetTransactionRetryLimit(int newValue) { TransactionRetryLimit = newValue; }
        public int GetTransactionRetryCount() { return TransactionRetryCount; }
        public void SetTransactionRetryCount(int newValue) { TransactionRetryCount = newValue; }
    }


    /// <summary>
    /// Unlike StateData it is not marked serializable, and it holds a live socket and stream. It is
    /// pooled the same way, but cleared on release rather than on acquisition.
    /// </summary>
    public class TraceData
    {
        /// <summary>
        /// Count of filled slots in _FreeArray, kept between 0 and 20.
        /// </summary>
        private static int _CountFree = 0;
        private bool _IsTracing;
        private String _TraceHost;
        private int _TracePort;
        private System.Net.Sockets.Socket _TraceConnection;
        private System.Net.Sockets.NetworkStream _NetworkStream;
        /// <summary>
        /// Created on the first GetStack call and dropped by Reset.
        /// </summary>
        private System.Collections.Stack _Stack = null;

        private static TraceData[] _FreeArray = new TraceData[20];

        private TraceData()
        {
            this.Reset();
        }

        /// <summary>
        /// Takes the last freed instance if there is one. There is no Reset here because
        /// FreeInstance already cleared it, so a pooled instance comes back with the default host
        /// and port, no connection and no stack.
        /// </summary>
        public static TraceData GetInstance()
        {
            if (_CountFree > 0)
            {
                lock (_FreeArray)
                {
                    if (_CountFree > 0)
                    {
                        TraceData result = _FreeArray[--_CountFree];
                        _FreeArray[_CountFree] = null;
                        return result;
                    }
                }
            }
            return new TraceData();
        }

        public void FreeInstance()
        {
            lock (_FreeArray)
            {
                // The instance is reset even when the pool is full, so its socket and stream are
                // closed whether or not it is kept.
                this.Reset();
                if (_CountFree < _FreeArray.Length)
                {
                    _FreeArray[_CountFree++] = this;
                }
            }
        }

        /// <summary>
        /// Restores the defaults: tracing off, host "localhost", port 4567. The stream is closed
        /// before the socket is shut down in both directions and closed. Exceptions from either are
        /// swallowed, so Reset always finishes and both references are always cleared. The stack is
        /// emptied before it is dropped.
        /// </summary>
        public void Reset()
        {
            this._IsTracing = false;
            this._TraceHost = "localhost";
            this._TracePort = 4567;
            if (_NetworkStream != null)
            {
                try
                {
                    _NetworkStream.Close();
                }
                catch(System.Exception)
                {
                }
                _NetworkStream = null;
            }
            if (_TraceConnection!= null)
            {
                try
                {
                    _TraceConnection.Shutdown(System.Net.Sockets.SocketShutdown.Both);
                    _TraceConnection.Close();
                }
                catch(System.Exception)
                {
                }
                _TraceConnection = null;
            }
            if (_Stack != null)
            {
                _Stack.Clear();
                _Stack = null;
            }
        }

        public static void Reset(TraceData obj)
        {
            if (obj != null)
            {
                obj.Reset();
            }
        }


        /// <summary>
        /// Shows "null" for an absent socket or stream; the stack is not included.
        /// </summary>
        public override System.String ToString()
        {
            String eol = Environment.NewLine;
            String tc = "null";
            if (_TraceConnection != null) tc = _TraceConnection.ToString();
            String ns = "null";
            if (_NetworkStream != null) ns = _NetworkStream.ToString();
            return "TraceData: "
                 + "IsTracing = " + this._IsTracing + eol
                 + "           " + "TraceHost = " + this._TraceHost + eol
                 + "           " + "TracePort = " + this._TracePort + eol
                 + "           " + "TraceConnection = " + tc + eol
                 + "           " + "NetworkStream = " + ns + eol ;
        }


        public bool GetIsTracing() { return _IsTracing; }
        public void SetIsTracing(bool newValue) { _IsTracing = newValue; }
        public String GetTraceHost() { return _TraceHost; }
        /// <summary>
        /// A null or empty host falls back to "localhost".
        /// </summary>
        public void SetTraceHost(String newValue) { if (newValue == null || newValue.Length == 0) _TraceHost = "localhost"; else _TraceHost = newValue; }
        public int GetTracePort() { return _TracePort; }
        /// <summary>
        /// Zero selects the default port 4567; any other value, including a negative one, is stored
        /// as given.
        /// </summary>
        public void SetTracePort(int newValue) { if (newValue == 0) _TracePort = 4567; else _TracePort = newValue; }
        /// <summary>
        /// Null, empty or non-numeric text falls back to 4567. Example: "5000" gives 5000, while
        /// "abc" makes int.Parse throw FormatException, which is caught here and gives 4567.
        /// </summary>
        public void SetTracePort(String newValue) { if (newValue == null || newValue.Length == 0) _TracePort = 4567; else { try { _TracePort = int.Parse(newValue); } catch (System.FormatException) { _TracePort = 4567; } } }
        public System.Net.Sockets.Socket GetTraceConnection() { return _TraceConnection; }
        /// <summary>
        /// Only stores the reference; Reset and FreeInstance later shut down and close whatever
        /// socket is held here.
        /// </summary>
        public void SetTraceConnection(System.Net.Sockets.Socket newValue) { _TraceConnection = newValue; }
        public System.Net.Sockets.NetworkStream GetNetworkStream() { return _NetworkStream; }
        public void SetNetworkStream(System.Net.Sockets.NetworkStream newValue) { _NetworkStream = newValue; }
        /// <summary>
        /// Creates the stack on demand, so callers always get a non-null stack until the next Reset
        /// discards it.
        /// </summary>
        public System.Collections.Stack GetStack() { if (_Stack == null) { _Stack = new System.Collections.Stack(); } return _Stack; }
    }
}
