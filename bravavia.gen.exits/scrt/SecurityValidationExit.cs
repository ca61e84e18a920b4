/*
 * Hands out pooled SecurityValidationExit objects that hold a client user id, a password and a
 * security object, and includes a check of the COM+ caller chain against a role. GetInstance
 * reuses a freed object or builds one, then runs Init to overwrite all three fields, so a reused
 * object carries only the new caller's values. FreeInstance returns the object to a pool of up to
 * 20, after which GetInstance may give that same object to another caller.
 */
using System;
using System.EnterpriseServices;
using System.Runtime.InteropServices;

namespace bravavia.gen.exits.scrt
{
    //============================================================================
    //  SecurityValidationExit SRVR-Exit
    //============================================================================
    public class SecurityValidationExit
    {
        string _clientUserId;
        string _clientPassword;
        object _securityObject;

        public static SecurityValidationExit GetInstance(string clientUserId, string clientPassword, object securityObject)
        {
            SecurityValidationExit instance;
            // This unlocked check lets an empty pool skip the lock; under the lock the count is
            // checked again because another thread may have taken the last free object in between.
            if (_CountFree <= 0)
            {
                instance = new SecurityValidationExit();
            }
            else
            {
                lock (_FreeArray)
                {
                    if (_CountFree <= 0)
                    {
                        instance = new SecurityValidationExit();
                    }
                    else
                    {
                        // Pops the last freed object and clears its slot, so the array no longer
                        // refers to an object now in use.
                        instance = _FreeArray[--_CountFree];
                        _FreeArray[_CountFree] = null;
                    }
                }
            }
            instance.Init(clientUserId, clientPassword, securityObject);
            return instance;
        }

        private static SecurityValidationExit[] _FreeArray = new SecurityValidationExit[20];

        private static int _CountFree = 0;

        public void FreeInstance()
        {
            lock (_FreeArray)
            {
                // A full pool keeps nothing more, and the extra object is left to the garbage
                // collector.
                if (_CountFree < _FreeArray.Length)
                    _FreeArray[_CountFree++] = this;
            }
        }

        private SecurityValidationExit()
        {
        }

        private void Init(string clientUserId, string clientPassword, object securityObject)
        {
            this._clientUserId = clientUserId;
            this._clientPassword = clientPassword;
            this._securityObject = securityObject;
        }

        /// <summary>
        /// Passes only if at least one account in the COM+ call chain is in aRole; otherwise it
        /// throws UnauthorizedAccessException.
        /// </summary>
        private void CheckCOMSecurityChain(string aRole)
        {
            try
            {
                bool roleFound = false;
                SecurityCallContext context = SecurityCallContext.CurrentCall;
                SecurityCallers callers = context.Callers;
                // Walks every caller in the chain, not just the direct one, and stops at the first
                // account found in the role.
                foreach (SecurityIdentity sid in callers)
                {
                    if (context.IsUserInRole(sid.AccountName, aRole))
                    {
                        roleFound = true;
                        break;
                    }
                }
                if (!roleFound) throw new System.UnauthorizedAccessException("no clients in " + aRole + " role found in call chain");
            }
            catch (COMException e)
            {
                throw new System.UnauthorizedAccessException("unable to verify " + aRole + " role in call chain", e);
            }
        }

        public void Validate()
        {
        }
    }
}
