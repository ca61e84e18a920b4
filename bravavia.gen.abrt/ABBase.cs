/*
 * Provides an abstract base class that gathers shared status codes and per-instance state: build
 * identification strings, a GlobData reference, two runtime parameters, date and time attributes,
 * error-check flags, a queue and an SQL text buffer. ToString renders most of that state as an
 * indented multi-line dump. FreeInstance releases the date, time and queue objects and then drops
 * its references so the instance holds none of them afterwards.
 */
namespace bravavia.gen.abrt
{
    using bravavia.gen.abrt.cascade;
    using bravavia.gen.csu.exception;
    using bravavia.gen.vwrt.types;
    using System;
    using System.Text;

    [Serializable()]
    public abstract class ABBase
    {
        /// <summary>
        /// The constructor sets only IsCopyright; every other field takes its declared initializer.
        /// </summary>
        public ABBase()
        {
            IsCopyright = "";
        }
        public const string Spaces = "";
        /// <summary>
        /// TableFull and TableNotFull, like the GroupReferenced pair below, are plain aliases for
        /// true and false.
        /// </summary>
        public const bool TableFull = true;
        public const bool TableNotFull = false;
        public const bool GroupReferenced = true;
        public const bool GroupNotReferenced = false;
        public const char DataPresent = 'Y';
        public const char DataMissing = 'N';
        /// <summary>
        /// Two-letter status codes; EvUsable and CtvUsable share the value "OK", so the value alone
        /// cannot tell which family it came from.
        /// </summary>
        public const string EvwLocked = "LK";
        public const string EvwUnlocked = "UL";
        public const string EvUsable = "OK";
        public const string EvUnusable = "DU";
        public const string CtvCreated = "CT";
        public const string CtvUsable = "OK";
        public const string PvSelectEach = "SE";
        public const string PvSelect = "SL";
        public const string PvCreate = "CR";
        public const string PvUpdate = "UP";
        public const string PvDelete = "DL";
        public const string PvAssociate = "AS";
        public const string PvDisassociate = "DA";
        public const string PvTransfer = "XF";
        /// <summary>
        /// MfNotMatched is a blank character rather than 'N', unlike DataMissing.
        /// </summary>
        public const char MfMatched = 'Y';
        public const char MfNotMatched = ' ';
        protected string IsCopyright; //date/time copyright msg was written to listing
        public string IefCGenRlse = "";
        protected string IefCGenDate = ""; //date of generation (cyymmdd)
        protected string IefCGenTime = ""; //time of generation (hhmmss)
        protected string IefCGenEncy = ""; //user defined encryption string
        protected string IefCGenUserId = ""; //user id gen was running under
        protected string IefCGenModel = ""; //model name
        protected string IefCGenSubset = ""; //subset name
        protected string IefCGenName = ""; //entity action name
        /// <summary>
        /// Starts as null and is set back to null by FreeInstance; ToString checks for null before
        /// printing it.
        /// </summary>
        protected GlobData Globdata = null;
        protected object IefRuntimeParm1 = null;//passed by service wrapper for stub programs
        protected IRuntimePStepContext IefRuntimeParm2 = null;//passed by service wrapper for stub programs
        protected AsyncRequestInfo AsyRequest = null;
        protected int NestingLevel = 0;
        protected IntAttr TodaysDate = null;
        protected IntAttr TodaysTime = null;
        protected StringAttr TodaysTimestamp = null;
        protected bool ValChkDeadlockTimeout = false;
        protected bool ValChkDBError = false;
        protected DAQueue PdaQueueCMCB = null;
        protected int RelmmCGValue = 0;
        protected int Adim1 = 0;
        protected int Adim2 = 0;
        protected int Adim3 = 0;
        protected StringBuilder SQLStatement = new StringBuilder();
        protected System.Exception DataException = null;
        /// <summary>
        /// Each reference-typed member prints as "null" when unset, so the dump does not throw on a
        /// partly filled instance. RelmmCGValue, the Adim fields, SQLStatement and DataException
        /// are not included. Lines are joined with Environment.NewLine, and each continuation line
        /// is indented under the header.
        /// </summary>
        override public String ToString()
        {
            String ls = Environment.NewLine;
            return "ABBase: " +
                    "IefCGenRlse = " + IefCGenRlse + ls +
                    "        IsCopyright = " + IsCopyright + ls +
                    "        IefCGenDate = " + IefCGenDate + ls +
                    "        IefCGenTime = " + IefCGenTime + ls +
                    "        IefCGenEncy = " + IefCGenEncy + ls +
                    "        IefCGenUserId = " + IefCGenUserId + ls +
                    "        IefCGenModel = " + IefCGenModel + ls +
                    "        IefCGenSubset = " + IefCGenSubset + ls +
                    "        IefCGenName = " + IefCGenName + ls +
                    "        NestingLevel = " + NestingLevel + ls +
                    "        TodaysDate = " + (TodaysDate == null ? "null" : TodaysDate.ToString()) + ls +
                    "        TodaysTime = " + (TodaysTime == null ? "null" : TodaysTime.ToString()) + ls +
                    "        TodaysTimestamp = " + (TodaysTimestamp == null ? "null" : TodaysTimestamp.ToString()) + ls +
                    "        ValChkDeadlockTimeout = " + ValChkDeadlockTimeout + ls +
                    "        ValChkDBError = " + ValChkDBError + ls +
                    "        IefRuntimeParm1 = " + (IefRuntimeParm1 == null ? "null" : IefRuntimeParm1.ToString()) + ls +
                    "        IefRuntimeParm2 = " + (IefRuntimeParm2 == null ? "null" : IefRuntimeParm2.ToString()) + ls +
                    "        Globdata = " + (Globdata == null ? "null" : Globdata.ToString()) + ls +
                    "        AsyRequest = " + (AsyRequest == null ? "null" : AsyRequest.ToString()) + ls +
                    "        PdaQueueCMCB = " + (PdaQueueCMCB == null ? "null" : PdaQueueCMCB.ToString()) + ls;
        }
        /// <summary>
        /// Calls FreeInstance on the date, time, timestamp and queue objects only when they are
        /// set. It then clears those references along with Globdata, AsyRequest and both runtime
        /// parameters; no FreeInstance call is made on Globdata or AsyRequest here. Scalar fields,
        /// SQLStatement and DataException are left unchanged.
        /// </summary>
        protected void FreeInstance()
        {
            if(TodaysDate != null) TodaysDate.FreeInstance();
            if(TodaysTime != null) TodaysTime.FreeInstance();
            if(TodaysTimestamp != null) TodaysTimestamp.FreeInstance();
            if(PdaQueueCMCB != null) PdaQueueCMCB.FreeInstance();
            // The references are nulled after the FreeInstance calls, so a second call skips the
            // null checks above rather than freeing the same objects twice.
            IefRuntimeParm1 = null;
            IefRuntimeParm2 = null;
            Globdata = null;
            AsyRequest = null;
            TodaysDate = null;
            TodaysTime = null;
            TodaysTimestamp = null;
            PdaQueueCMCB = null;
        }
    }
}
