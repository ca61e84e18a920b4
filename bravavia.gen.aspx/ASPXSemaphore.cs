/*
 * Wraps a monitor object and keeps one shared instance per lookup string. Get creates an instance
 * on first use under the table's lock, so every caller passing the same string gets the same
 * monitor. Callers must Enter before Block, Pulse or PulseBlock and Exit afterwards, because
 * Monitor.Wait and Monitor.Pulse throw SynchronizationLockException when the lock is not held.
 */
using System;
using System.Collections;


namespace bravavia.gen.aspx
{
    [Serializable]
    public class ASPXSemaphore
    {
        private object _SessionMutex = new object();

        /// <summary>
        /// Static, so it is shared by all sessions in the process and is not part of serialized
        /// instances.
        /// </summary>
        private static Hashtable ASPXSemaphores = new Hashtable();

        private bool _IsBlocked;

        public object SessionMutex
        {
            get { return _SessionMutex; }
        }

        /// <summary>
        /// Wakes one waiting thread and then releases the lock and waits, so two threads can hand
        /// control back and forth.
        /// </summary>
        public void PulseBlock()
        {
            System.Threading.Monitor.Pulse(_SessionMutex);
            System.Threading.Monitor.Wait(_SessionMutex);
        }

        public void Block()
        {
            System.Threading.Monitor.Wait(_SessionMutex);
        }

        public void Pulse()
        {
            System.Threading.Monitor.Pulse(_SessionMutex);
        }

        public void Enter()
        {
            System.Threading.Monitor.Enter(_SessionMutex);
        }

        public void Exit()
        {
            System.Threading.Monitor.Exit(_SessionMutex);
        }

        public bool IsBlocked
        {
            get { return _IsBlocked; }
            set { _IsBlocked = value; }
        }

        public static ASPXSemaphore Get(string lookup)
        {
            lock (ASPXSemaphores.SyncRoot)
            {
                ASPXSemaphore sessionMutex = ASPXSemaphores[lookup] as ASPXSemaphore;

                if (sessionMutex == null)
                {
                    sessionMutex = new ASPXSemaphore();

                    ASPXSemaphores[lookup] = sessionMutex;
                }

                return sessionMutex;
            }
        }
}
}
