/*
 * Hands out instances from a shared pool of at most twenty. A released instance is stacked for
 * reuse, and is dropped once the pool is full. Init keeps nothing from the transaction arguments,
 * and each getSecurityObject call returns a new empty object.
 */
using System;

namespace bravavia.gen.exits.coopflow.complus
{
	public class COMPLUSDynamicCoopFlowSecurityExit
	{
        private static COMPLUSDynamicCoopFlowSecurityExit[] freeArray = new COMPLUSDynamicCoopFlowSecurityExit[20];
        private static int countFree = 0;

        public static COMPLUSDynamicCoopFlowSecurityExit GetInstance(string tranCode, string nextLocation)
        {
            COMPLUSDynamicCoopFlowSecurityExit temp;
            // The count is checked outside the lock and again inside it, since another thread may
            // take the last free instance in between. A zero count skips the lock and builds a new
            // instance.
            if (countFree > 0)
            {
                lock (freeArray)
                {
                    if (countFree > 0)
                    {
                        temp = freeArray[--countFree];
                        freeArray[countFree] = null;
                    }
                    else
                    {
                        temp = new COMPLUSDynamicCoopFlowSecurityExit();
                    }
                }
            }
            else
            {
                temp = new COMPLUSDynamicCoopFlowSecurityExit();
            }
            temp.Init(tranCode, nextLocation);
            return temp;
        }

        public void FreeInstance()
        {
            lock (freeArray)
            {
                if (countFree < freeArray.Length)
                    freeArray[countFree++] = this;
            }
        }

        private COMPLUSDynamicCoopFlowSecurityExit()
        {
        }

        private void Init(string tranCode, string nextLocation)
        {
        }

        public object getSecurityObject()
        {
            return new Object();
        }
    }
}
