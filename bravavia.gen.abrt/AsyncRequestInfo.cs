/*
 * Holds the settings and reported outcome of one asynchronous request as plain mutable properties:
 * an id, label, reason code, error message, notify event, scope code, blocking and no-response
 * switches, and six When flags. No property validates or cross-checks its value, so callers must
 * keep the fields consistent themselves. A fresh instance starts with an invalid id, no notify
 * event and no scope, with blocking on and every other flag off. ToString renders all fourteen
 * fields.
 */
namespace bravavia.gen.abrt
{
    using System;
    
    public class AsyncRequestInfo
    {
        /// <summary>
        /// Default of Id, so an instance whose Id was never assigned reads as -1.
        /// </summary>
        public const int InvalidRequestId = -1;
        public const string EventNone = "N/A";
        /// <summary>
        /// Scope codes run from 0 to 2, but the Scope setter accepts any int, not only these three.
        /// </summary>
        public const int ScopeNotApplicable = 0;
        public const int ScopePstep = 1;
        public const int ScopeGlobal = 2;
        private int _Id = InvalidRequestId;
        private String _Label = "";
        private String _ReasonCode = "";
        private String _ErrorMessage = "";
        private String _NotifyEvent = EventNone;
        private int _Scope = ScopeNotApplicable;//0 = not applicable
        /// <summary>
        /// Block is the only boolean that starts true; NoResponse and every When flag start false.
        /// </summary>
        private bool _Block = true;
        private bool _NoResponse = false;
        private bool _WhenSuccessful = false;
        private bool _WhenNotAccepted = false;
        private bool _WhenInvalidId = false;
        private bool _WhenPending = false;
        private bool _WhenServerError = false;
        private bool _WhenCommError = false;

        /// <summary>
        /// Empty constructor; all defaults come from field initializers, so new
        /// AsyncRequestInfo().Id is -1 and its NotifyEvent is "N/A".
        /// </summary>
        public AsyncRequestInfo()
        {
        }
        public int Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        /// <summary>
        /// Setters store null as given; ToString then prints nothing after the field's label,
        /// because concatenating a null string adds no text.
        /// </summary>
        public String Label
        {
            get { return _Label; }
            set { _Label = value; }
        }

        public String ReasonCode
        {
            get { return _ReasonCode; }
            set { _ReasonCode = value; }
        }

        public String ErrorMessage
        {
            get { return _ErrorMessage; }
            set { _ErrorMessage = value; }
        }

        public String NotifyEvent
        {
            get { return _NotifyEvent; }
            set { _NotifyEvent = value; }
        }

        public int Scope // 1 = pstep scope (out of main(), 2 = global (tcp/ip), 0 = not applicable
        {
            get { return _Scope; }
            set { _Scope = value; }
        }

        public Boolean Block
        {
            get { return _Block; }
            set { _Block = value; }
        }
        public bool NoResponse
        {
            get { return _NoResponse; }
            set { _NoResponse = value; }
        }

        public bool WhenSuccessful
        {
            get { return _WhenSuccessful; }
            set { _WhenSuccessful = value; }
        }

        public bool WhenNotAccepted
        {
            get { return _WhenNotAccepted; }
            set { _WhenNotAccepted = value; }
        }

        public bool WhenInvalidId
        {
            get { return _WhenInvalidId; }
            set { _WhenInvalidId = value; }
        }

        public bool WhenPending
        {
            get { return _WhenPending; }
            set { _WhenPending = value; }
        }

        public bool WhenServerError
        {
            get { return _WhenServerError; }
            set { _WhenServerError = value; }
        }

        public bool WhenCommError
        {
            get { return _WhenCommError; }
            set { _WhenCommError = value; }
        }

        /// <summary>
        /// Lines are joined with Environment.NewLine, with continuation lines aligned under the
        /// first field; booleans print as True or False.
        /// </summary>
        public override String ToString()
        {
            String ls = Environment.NewLine;
            return "AsyncRequestInfo: Id = " + _Id + ls +
                    "                  Label = " + _Label + ls +
                    "                  ReasonCode = " + _ReasonCode + ls +
                    "                  ErrorMessage = " + _ErrorMessage + ls +
                    "                  NotifyEvent = " + _NotifyEvent + ls +
                    "                  Scope = " + _Scope + ls +
                    "                  Block = " + _Block + ls +
                    "                  NoResponse = " + _NoResponse + ls +
                    "                  WhenSuccessful = " + _WhenSuccessful + ls +
                    "                  WhenNotAccepted = " + _WhenNotAccepted + ls +
                    "                  WhenInvalidId = " + _WhenInvalidId + ls +
                    "                  WhenPending = " + _WhenPending + ls +
                    "                  WhenServerError = " + _WhenServerError + ls +
                    "                  WhenCommError = " + _WhenCommError + ls;
        }
    }
}
