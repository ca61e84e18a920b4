/*
 * Hands out pooled AuthorizationExit objects that hold a load module name and a procedure step
 * name, plus helpers that read the current Windows account name and the host name. A caller gets
 * an instance from GetInstance, which reuses a freed object or builds a new one and then runs
 * Init, and hands it back with FreeInstance so a later call can reuse it.
 */
using System.Security.Principal;
using System.Net;

namespace bravavia.gen.exits.scrt
{
    //============================================================================
    //	AuthorizationExit ProcStep
    //============================================================================
    public class AuthorizationExit
    {
        string _loadModuleName;
        string _procedureStepName;

        public static AuthorizationExit GetInstance(string loadModuleName, string procedureStepName)
        {
            AuthorizationExit instance;
            // This unlocked check lets an empty pool skip the lock; the count is checked again
            // under the lock because another thread may have taken the last free object in
            // between.
            if (_CountFree <= 0)
            {
                instance = new AuthorizationExit();
            }
            else
            {
                lock (_FreeArray)
                {
                    if (_CountFree <= 0)
                    {
                        instance = new AuthorizationExit();
                    }
                    else
                    {
                        // Pops from the top: with _CountFree at 3, this returns _FreeArray[2] and
                        // leaves the count at 2.
                        instance = _FreeArray[--_CountFree];
                        _FreeArray[_CountFree] = null;
                    }
                }
            }
            instance.Init(loadModuleName, procedureStepName);
            return instance;
        }

        private static AuthorizationExit[] _FreeArray = new AuthorizationExit[20];
        private static int _CountFree = 0;
        public void FreeInstance()
        {
            lock (_FreeArray)
            {
                // When all 20 slots are taken, the object is not stored and is left to the garbage
                // collector.
                if (_CountFree < _FreeArray.Length)
                    _FreeArray[_CountFree++] = this;
            }
        }

        private AuthorizationExit()
        {
        }

        private void Init(string loadModuleName, string procedureStepName)
        {
            this._loadModuleName = loadModuleName;
            this._procedureStepName = procedureStepName;
        }

        private string GetUserId()
        {
            WindowsPrincipal p = new WindowsPrincipal(WindowsIdentity.GetCurrent());
            return p.Identity.Name;
        }

        private string GetSystemId()
        {
            return Dns.GetHostName();
        }

        public void Authorize()
        {
        }
    }
}
