/*
 * Keeps the routing details for a call to a .NET server in pooled instances: program, transaction,
 * procedure, model and application names, next location, host, port and protocol code. GetInstance
 * takes a free instance from a shared stack of up to twenty, or builds one. Init then overwrites
 * every field, so nothing from an earlier use survives, and FreeInstance returns the instance to
 * the stack. The exception hook decides whether a failed call is retried.
 */
using System;
using bravavia.gen.csu.dispatcher;
using bravavia.gen.csu.exception;
using bravavia.gen.csu.trace;

namespace bravavia.gen.exits.coopflow.net
{
	public class NETDynamicCoopFlowExit
	{
        private static NETDynamicCoopFlowExit[] _FreeArray = new NETDynamicCoopFlowExit[20];
        private static int _CountFree = 0;

        /// <summary>
        /// Init overwrites these defaults before any caller sees an instance, because the
        /// constructor is private and GetInstance always calls Init.
        /// </summary>
        private string _hostName = "localhost";
        private int _port = 80;
        private char _protocolCode = 'B';
        private int MAX_RETRY_ATTEMPTS = 2;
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

		public virtual string hostName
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

		public char protocolCode
		{
			get
			{
                return _protocolCode;
			}
		}

        /// <summary>
        /// Returns false for every attempt count and exception, so this hook never asks for a
        /// failed call to be retried.
        /// </summary>
        public bool ProcessException(int attempts, System.Exception e)
        {
            if (attempts > MAX_RETRY_ATTEMPTS)
            {
                return false;
            }
            return false;
        }

        public static NETDynamicCoopFlowExit GetInstance(string programID, string tranCode, string procedureName,
                                                   string procedureSourceName, string modelName,
                                                   string modelShortName, string netApplicationName, string netNamespace,
                                                   string netAssemblyVersion,
                                                   string nextLocation, string hostName, int port, char protocolCode)
        {
            NETDynamicCoopFlowExit temp;
            // The count is read without the lock and checked again under it, since another thread
            // may empty the pool in between. The taken slot is cleared so the pool holds no
            // reference to an instance in use.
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
                        temp = new NETDynamicCoopFlowExit();
                    }
                }
            }
            else
            {
                temp = new NETDynamicCoopFlowExit();
            }
            temp.Init(programID, tranCode, procedureName, procedureSourceName, modelName, modelShortName,
                      netApplicationName, netNamespace, netAssemblyVersion, nextLocation, hostName, port, protocolCode);
            return temp;
        }

        /// <summary>
        /// Once it is released, the caller must stop using this instance, because the next
        /// GetInstance may hand it out again. If twenty are already free, it is simply dropped.
        /// </summary>
        public void FreeInstance()
        {
            lock (_FreeArray)
            {
                if (_CountFree < _FreeArray.Length)
                    _FreeArray[_CountFree++] = this;
            }
        }

        private NETDynamicCoopFlowExit()
        {
        }

        private void Init(string programID, string tranCode, string procedureName, string procedureSourceName,
                          string modelName, string modelShortName, string netApplicationName, string netNamespace,
                          string netAssemblyVersion,
                          string nextLocation, string hostName, int port, char protocolCode)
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
            this._protocolCode = protocolCode;
        }
    }
}
