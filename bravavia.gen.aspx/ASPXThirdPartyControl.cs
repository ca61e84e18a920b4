/*
 * Holds the state of one third-party web control between requests: its name, serialized bytes,
 * assembly location and namespace, control state and view state. It is marked serializable, so it
 * can be stored wherever serialized objects are kept, provided the object held in ViewState is
 * serializable too.
 */
using System;

namespace bravavia.gen.aspx
{
    [Serializable]
    public class ASPXThirdPartyControl
    {
        #region data member

        private string _Name;

        /// <summary>
        /// The getter returns the stored array itself, so changes a caller makes to it show up
        /// here.
        /// </summary>
        private byte[] _WebControlStream;

        private string _AssemblyPath;

        private string _AssemblyName;

        private string _Namespace;

        private string _ControlState;

        private object _ViewState;

         /// <summary>
         /// Starts false, and nothing in this class sets it to true.
         /// </summary>
         private bool _Initialized = false;

        #endregion

        public ASPXThirdPartyControl() {}

        #region accessor

        public bool Initialized
        {
            get { return _Initialized; }
            set { _Initialized = value; }
        }

        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        public byte[] WebControlStream
        {
            get { return _WebControlStream; }
            set { _WebControlStream = value; }
        }

        public string AssemblyPath
        {
            get { return _AssemblyPath; }
            set { _AssemblyPath = value; }
        }

        public string AssemblyName
        {
            get { return _AssemblyName; }
            set { _AssemblyName = value; }
        }

        public string Namespace
        {
            get { return _Namespace; }
            set { _Namespace = value; }
        }

        public string ControlState
        {
            get { return _ControlState; }
            set { _ControlState = value; }
        }
        public object ViewState
        {
            get { return _ViewState; }
            set { _ViewState = value; }
        }

        #endregion
    }
}
