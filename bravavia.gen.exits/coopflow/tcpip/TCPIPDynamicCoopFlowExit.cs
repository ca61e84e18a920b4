/*
 * Keeps the routing details for a TCP/IP call in pooled instances (program, transaction,
 * procedure, model and application names, next location, host and port) and decides whether a
 * failed call should be retried. GetInstance takes a free instance from a shared stack of up to
 * twenty or builds one, and Init then overwrites every routing field. FreeInstance puts the
 * instance back.
 */
using System;
using bravavia.gen.csu.dispatcher;
using bravavia.gen.csu.exception;
using bravavia.gen.csu.trace;

namespace bravavia.gen.exits.coopflow.tcpip
{
	public class TCPIPDynamicCoopFlowExit
	{
        /// <summary>
        /// Negative codes for the buffer limit: -1 means the default size and -2 means no limit.
        /// </summary>
        public static int DefaultMessageSize = -1;
        public static int UnlimitedMessageSize = -2;

        private static TCPIPDynamicCoopFlowExit[] _FreeArray = new TCPIPDynamicCoopFlowExit[20];
        private static int _CountFree = 0;

        private string _hostName = "localhost";
        private int _port = 0;
        /// <summary>
        /// Nothing in this class changes this field after construction, so MaximumBufferSize
        /// reports DefaultMessageSize (-1).
        /// </summary>
        protected int MaximumBufferSizeFld = DefaultMessageSize;

        private string _ProgramID;
        private string _TranCode;
        private string _ProcedureName;
        private string _ProcedureSourceName;
        private string _ModelName;
        private string _ModelShortName;
        private string _NETApplicationName;
        private string _NETNamespace;
        private string _NETAssemblyVersion;
        private string _NextLocation;

        public string hostName
        {
            get
            {
                return _hostName;
            }
        }

		public int port
		{
			get
			{
                return _port;
			}
		}

        public int MaximumBufferSize
        {
            get
            {
                return MaximumBufferSizeFld;
            }
        }

        public static TCPIPDynamicCoopFlowExit GetInstance(string programID, string tranCode, string procedureName, string procedureSourceName, string modelName, string modelShortName, string netApplicationName, string netNamespace, string netAssemblyVersion, string nextLocation, string hostName, int port)
        {
            TCPIPDynamicCoopFlowExit temp;
            // The count is read without the lock and again under it, since another thread may
            // empty the pool in between. The taken slot is cleared.
            if (_CountFree > 0)
            {
                lock (_FreeArray)
                {
                    if (_CountFree > 0)
                    {
                        temp = _FreeArray[--_CountFree];
                        _FreeArray[_CountFree] = null;
                    }
                    else
                    {
                        temp = new TCPIPDynamicCoopFlowExit();
                    }
                }
            }
            else
            {
                temp = new TCPIPDynamicCoopFlowExit();
            }
            temp.Init(programID, tranCode, procedureName, procedureSourceName, modelName, modelShortName, netApplicationName, netNamespace, netAssemblyVersion, nextLocation, hostName, port);
            return temp;
        }

        /// <summary>
        /// Callers must stop using the instance after this call, because GetInstance may hand it
        /// out again. It is dropped if twenty are already free.
        /// </summary>
        public void FreeInstance()
        {
            lock (_FreeArray)
            {
                if (_CountFree < _FreeArray.Length)
                    _FreeArray[_CountFree++] = this;
            }
        }

        private TCPIPDynamicCoopFlowExit()
        {
        }

        private void Init(string programID, string tranCode, string procedureName, string procedureSourceName, string modelName, string modelShortName, string netApplicationName, string netNamespace, string netAssemblyVersion, string nextLocation, string hostName, int port)
        {
            this._ProgramID = programID;
            this._TranCode = tranCode;
            this._ProcedureName = procedureName;
            this._ProcedureSourceName = procedureSourceName;
            this._ModelName = modelName;
            this._ModelShortName = modelShortName;
            this._NETApplicationName = netApplicationName;
            this._NETNamespace = netNamespace;
            this._NETAssemblyVersion = netAssemblyVersion;
            this._NextLocation = nextLocation;
            this._hostName = hostName;
            this._port = port;
        }

        /// <summary>
        /// An attempts value above 2 returns false at once, before anything is traced. At 2 or
        /// below, the exception's full text decides.
        /// </summary>
        public bool ProcessException(int attempts, GenException e)
        {
            if (attempts > 2)
            {
                return false;
            }

            // e must not be null, since its text is read here. The text goes to the trace only
            // when coopflow tracing is on.
            string detailMessage = e.ToString();
            if (Trace.IsTracing(Trace.MaskCoopflow))
            {
                Trace.Record(Trace.MaskCoopflow, "TCPIP retry exit message: " + detailMessage);
            }

            // A retry is requested only when the text contains one of these two phrases, matched
            // case-sensitively as written. Any other failure returns false.
            if (detailMessage.IndexOf("Connection reset by peer")                != -1 ||
                detailMessage.IndexOf("Connection unexpectantly closed by server") != -1)
                return true;

            return false;
        }
    }
}
