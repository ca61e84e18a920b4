/*
 * Hands out pooled UserExit objects that each hold one runtime object. GetInstance takes a freed
 * object from a pool of up to 20 or builds one, then Init sets the held object; FreeInstance puts
 * the object back so a later GetInstance can give it to another caller.
 */
using System.EnterpriseServices;
using System.Security.Principal;

namespace bravavia.gen.exits.scrt
{
    public class UserExit
    {

        public static UserExit GetInstance(object userObject)
        {
            UserExit instance;
            // This unlocked check lets an empty pool skip the lock; the count is checked again
            // under the lock in case another thread took the last free object.
            if (_CountFree <= 0)
            {
                instance = new UserExit();
            }
            else
            {
                lock (_FreeArray)
                {
                    if (_CountFree <= 0)
                    {
                        instance = new UserExit();
                    }
                    else
                    {
                        instance = _FreeArray[--_CountFree];
                        _FreeArray[_CountFree] = null;
                    }
                }
            }
            instance.Init(userObject);
            return instance;
        }

        private UserExit()
        {
        }

        private void Init(object userObject)
        {
            // Init sets the only field, so a reused object holds just the new userObject.
            _userObject = userObject;
        }

        private static UserExit[] _FreeArray = new UserExit[20];

        private static int _CountFree = 0;

        public void FreeInstance()
        {
            lock (_FreeArray)
            {
                // Once 20 objects are pooled, more are not kept.
                if (_CountFree < _FreeArray.Length)
                    _FreeArray[_CountFree++] = this;
            }
        }

        object _userObject;

        public void UseRuntimeObject()
        {
        }
    }
}
