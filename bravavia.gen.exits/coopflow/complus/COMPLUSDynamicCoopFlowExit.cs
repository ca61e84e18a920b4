/*
 * Pools retry-hook objects for COM+ cooperative flows and decides whether a failed call is
 * retried. GetInstance pops a free instance from the shared static array, or builds a new one when
 * the pool is empty, and then overwrites all of its stored fields. Callers hand the object back
 * with FreeInstance once they are done with it. Both pool operations lock the array itself, so the
 * array and its count act as one shared state.
 */
using System;
using bravavia.gen.csu.dispatcher;
using bravavia.gen.csu.exception;
using bravavia.gen.csu.trace;

namespace bravavia.gen.exits.coopflow.complus
{
    /// <summary>
    /// Retry hook for COM+ flows, pooled with up to 20 free instances.
    /// </summary>
    public class COMPLUSDynamicCoopFlowExit
    {
        /// <summary>
        /// Free instances sit in slots 0 to _CountFree-1, and the array also serves as the lock
        /// object for every change to the pool.
        /// </summary>
        private static COMPLUSDynamicCoopFlowExit[] _FreeArray = new COMPLUSDynamicCoopFlowExit[20];
        /// <summary>
        /// GetInstance reads this without the lock only as a shortcut, and it is changed only while
        /// the lock is held.
        /// </summary>
        private static int _CountFree = 0;

        /// <summary>
        /// This is set to 2 on every instance and is not touched by Init, so pooled instances keep
        /// the same limit.
        /// </summary>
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

        /// <summary>
        /// The exception is traced when level 16 is on, but false is always returned, so COM+ calls
        /// are never retried.
        /// </summary>
        public bool ProcessException(int attempts, System.Exception e)
        {
            // Attempt 3 onwards returns here before tracing, so those exceptions are not recorded
            // at all.
            if (attempts > MAX_RETRY_ATTEMPTS)
            {
                return false;
            }

            if (Trace.IsTracing(Trace.MaskCoopflow))
            {
                string detailMessage = e.ToString();
                Trace.Record(Trace.MaskCoopflow, "COMPLUS retry exit message: " + detailMessage);
            }

            return false;
        }

        public static COMPLUSDynamicCoopFlowExit GetInstance(string programID, string tranCode, string procedureName,
                                                             string procedureSourceName, string modelName,
                                                             string modelShortName, string netApplicationName,
                                                             string netNamespace, string netAssemblyVersion,
                                                             string nextLocation)
        {
            COMPLUSDynamicCoopFlowExit temp;
            // The count is checked again under the lock because another thread may take the last
            // free instance first.
            if (_CountFree > 0)
            {
                lock (_FreeArray)
                {
                    if (_CountFree > 0)
                    {
                        // Pops from the top of the pool: with _CountFree at 3, slot 2 is taken and
                        // the count drops to 2.
                        temp = _FreeArray[--_CountFree];
                        // Clearing the slot stops the pool from holding a reference to an instance
                        // that is now in use.
                        _FreeArray[_CountFree] = null;
                    }
                    else
                    {
                        temp = new COMPLUSDynamicCoopFlowExit();
                    }
                }
            }
            else
            {
                temp = new COMPLUSDynamicCoopFlowExit();
            }
            // All fields are reassigned because a pooled instance keeps the previous caller's
            // values.
            temp.Init(programID, tranCode, procedureName, procedureSourceName, modelName, modelShortName,
                      netApplicationName, netNamespace, netAssemblyVersion, nextLocation);
            return temp;
        }

        public void FreeInstance()
        {
            lock (_FreeArray)
            {
                // When all 20 slots are full, the instance is not stored and is left for garbage
                // collection. Freeing the same instance twice would place it in two slots.
                if (_CountFree < _FreeArray.Length)
                    _FreeArray[_CountFree++] = this;
            }
        }

        /// <summary>
        /// The constructor is private, so instances come only from GetInstance.
        /// </summary>
        private COMPLUSDynamicCoopFlowExit()
        {
        }

        private void Init(string programID, string tranCode, string procedureName, string procedureSourceName,
            string modelName, string modelShortName, string netApplicationName, string netNamespace,
            string netAssemblyVersion,
            string nextLocation)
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
        }
    }
}
