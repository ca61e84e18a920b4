/*
 * Pools security-exit instances for .NET calls in a shared stack of up to twenty, reusing a free
 * one or building a new one. Init keeps none of its arguments, and each getSecurityObject call
 * returns a new empty object.
 */
using System;

namespace bravavia.gen.exits.coopflow.net
{
	public class NETDynamicCoopFlowSecurityExit
	{
        private static NETDynamicCoopFlowSecurityExit[] freeArray = new NETDynamicCoopFlowSecurityExit[20];
        private static int countFree = 0;

        public static NETDynamicCoopFlowSecurityExit GetInstance(string tranCode, string nextLocation, string hostName,
                                                           int port)
        {
            NETDynamicCoopFlowSecurityExit temp;
            // The count is checked without the lock and again inside it, since another thread may
            // take the last free instance in between. The freed slot is set to null.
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
                        temp = new NETDynamicCoopFlowSecurityExit();
                    }
                }
            }
            else
            {
                temp = new NETDynamicCoopFlowSecurityExit();
            }
            temp.Init(tranCode, nextLocation, hostName, port);
            return temp;
        }

        /// <summary>
        /// Drops the instance when twenty are already free.
        /// </summary>
        public void FreeInstance()
        {
            lock (freeArray)
            {
                if (countFree < freeArray.Length)
                    freeArray[countFree++] = this;
            }
        }

        private NETDynamicCoopFlowSecurityExit()
        {
        }

        private void Init(string tranCode, string nextLocation, string hostName, int port)
        {
        }

        public object getSecurityObject()
        {
            return new Object();
        }
    }
}
