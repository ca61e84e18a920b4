namespace bravavia.gen.abrt
{
    using System;
    
    /// <summary>
    /// Pooled error status for a processing step. The two-character status codes and
    /// single-character flags drive isRollbackNeeded.
    /// </summary>
    public class ErrorData
    {
        /// <summary>
        /// StatusNone is two spaces, not empty. Comparisons against it must keep both characters.
        /// </summary>
        public const string StatusNone = "  ";
        public const string StatusFatalError = "FE";//RI fatal error
        /// <summary>
        /// Status and LastStatus share codes such as "DB" and "FE", so the same text can appear in
        /// either field.
        /// </summary>
        public const string StatusDbError = "DB";//7-10-2001 db e.f.error
        public const string StatusAbortShowDbmsMsg = "AB";
        public const string StatusAbortShowUserMsg = "AM";
        public const string StatusRetryTranRequested = "RT";
        public const string StatusAsyncWhenNotAccepted = "NA";
        public const string StatusAsyncWhenInvalidId = "II";
        public const string StatusAsyncWhenPending = "PE";
        public const string StatusAsyncWhenServerError = "SS";//System error or Gen TCP support failure
        public const string StatusAsyncWhenCommError = "CE";//Communication failure with remote server
        public const string LastStatusNone = "  ";
        public const string LastStatusSucceeds = "OK";
        public const string LastStatusDbError = "DB";
        public const string LastStatusDbDeadlockTimeout = "DT";
        public const string LastStatusDuplicateFound = "DF";
        public const string LastStatusInvalidDataa = "IA";
        public const string LastStatusInvalidDatabType = "BT";
        public const string LastStatusInvalidDatabPerm = "BP";
        public const string LastStatusFatalError = "FE";
        public const string LastStatusNotFound = "NF";
        public const string LastStatusNotUnique = "NU";
        public const string LastStatusViewUnusable = "VU";
        public const string LastStatusObsoleteTrigger = "OT";
        public const string LastStatusIefFunctionError = "IE";
        public const string LastStatusIefDurationError = "DE";
        public const string LastStatusRestrictError = "RE";
        public const string LastStatusIefAllocationError = "AE";
        public const string LastStatusMuexcError = "ME";
        public const string LastStatusQuietdisError = "QD";
        public const string LastStatusOne2oneError = "OO";
        public const string LastStatusUnexpectedExceptionError = "UE";
        public const string LastStatusClientCommunicationError = "CC";
        public const string LastStatusServerCommunicationError = "SC";
        public const string LastStatusServerError = "SE";
        
        public const char ErrorEncounteredNoErrorFound = ' ';
        public const char ErrorEncounteredErrorFound = 'Y';
        public const char RollbackRequestedNone = ' ';
        public const char RollbackRequestedRollback = 'R';
        public const char RollbackRequestedAbend = 'A';
        public const char RollbackRequestedTerminate = 'T';
        static private int _CountFree;
        /// <summary>
        /// The pool holds at most 20 free objects; extras are left for the garbage collector.
        /// </summary>
        private static ErrorData[] _FreeArray = new ErrorData[20]; //3-19-2002 size is an arbitrary value

        public String Status;
        public String LastStatus;
        public String ErrorActionName;
        public Int16 ErrorMessageNumber;
        public String ErrorMessage;
        public char ErrorEncountered;
        /// <summary>
        /// ViewOverflow uses the ErrorEncountered values: a space means no overflow.
        /// </summary>
        public char ViewOverflow;
        public String FunctionName;
        public char RollbackRequested;

        /// <summary>
        /// private ctor will cause GetInstance() to be called
        /// </summary>
        private ErrorData()
        {
            Reset();
        }
        public static ErrorData GetInstance()
        {
            // The count is first read without the lock as a cheap test. It is checked again under
            // the lock because another thread may take the last object in between.
            if (_CountFree > 0)
            {
                lock (_FreeArray)
                {
                    if (_CountFree > 0)
                    {
                        ErrorData obj = _FreeArray[--_CountFree];
                        // Clears the slot so the pool does not keep a second reference to an
                        // object that is now in use.
                        _FreeArray[_CountFree] = null;
                        obj.Reset();
                        return obj;
                    }
                }
            }
            return new ErrorData();
        }
        /// <summary>
        /// Callers must not use the object after freeing it; a later GetInstance may reuse it.
        /// Freeing the same object twice would store it in two slots.
        /// </summary>
        public void FreeInstance()
        {
            lock (_FreeArray)
            {
                // When the pool is full the object is silently dropped.
                if (_CountFree < _FreeArray.Length) //3-31-2002 avoid exception
                {
                    _FreeArray[_CountFree++] = this;
                }
            }
        }
        /// <summary>
        /// Assign default values to all class members
        /// </summary>
        public void Reset()
        {
            // Every field returns to a "no error" value, so isRollbackNeeded returns false right
            // after Reset.
            Status = StatusNone;
            LastStatus = LastStatusNone;
            ErrorActionName = ABBase.Spaces;
            ErrorEncountered = ErrorEncounteredNoErrorFound;
            ViewOverflow = ErrorEncounteredNoErrorFound;
            ErrorMessage = ABBase.Spaces;
            ErrorMessageNumber = 0;
            FunctionName = ABBase.Spaces;
            RollbackRequested = RollbackRequestedNone;
        }
        public static void Reset(ErrorData obj)
        {
            if (obj != null)
            {
                obj.Reset();
            }
        }        /// <summary>
		/// Return string image of members of this class.
		/// </summary>
		override public System.String ToString()
        {

            String ls = Environment.NewLine;
            return "ErrorData: " +
                "Status = " + Status + ls + 
                "           LastStatus = " + LastStatus + ls +
                "           ErrorActionName = " + ErrorActionName + ls +
                "           ErrorEncountered = " + ErrorEncountered + ls + 
                "           ViewOverflow = " + ViewOverflow + ls +
                "           ErrorMessage = " + ErrorMessage + ls +
                "           ErrorMessageNumber = " + ErrorMessageNumber + ls +
                "           FunctionName = " + FunctionName + ls +
                "           RollbackRequested = " + RollbackRequested + ls ; 
        }
        /// <summary>
        /// Gets the value of member Status.
        /// Description: Indicates the status of the execution and is cleared when a new action
        ///              block begins and status indicates an error has occurred.
        /// Initial Value: "  "
        /// </summary>
        public String GetStatus() { return Status; }
        /// <summary>
        /// Sets the value of member Status.
        /// Description: Indicates the status of the execution and is cleared when a new action
        ///              block begins and status indicates an error has occurred.
        /// Initial Value: "  "
        /// </summary>
        public void SetStatus(String newValue) 
        { 
            // A null value becomes StatusNone (two spaces), so Status is never null and
            // isRollbackNeeded's comparison stays valid.
            if (newValue == null)
            {
                 Status = StatusNone;
            }
            else
            {
                 Status = newValue;
            }
        }
        /// <summary>
        /// Gets the value of member LastStatus.
        /// Description: This attrbute provides the capability to return a status from a lower
        ///              level component (for example Map Input View) which is not a fatal or
        ///              system error and therefore should be propagated through the Status
        ///              attribute to cause a rollback.
        /// Initial Value: "  "
        /// </summary>
        public String GetLastStatus() { return LastStatus; }
        /// <summary>
        /// Sets the value of member LastStatus.
        /// Description: This attrbute provides the capability to return a status from a lower
        ///              level component (for example Map Input View) which is not a fatal or
        ///              system error and therefore should be propagated through the Status
        ///              attribute to cause a rollback.
        /// Initial Value: "  "
        /// </summary>
        public void SetLastStatus(String newValue) 
        { 
            // A null value becomes LastStatusNone rather than null.
            if (newValue == null)
            {
                 LastStatus = LastStatusNone;
            }
            else
            {
                 LastStatus = newValue;
            }
        }
        /// <summary>
        /// Gets the value of member ErrorActionName.
        /// Description: Contains the all fusion generated name of the action block (entity
        ///              action) that was executing when an error was detected..
        /// Initial Value: ABBase.Spaces
        /// </summary>
        public String GetErrorActionName() { return ErrorActionName; }
        /// <summary>
        /// Sets the value of member ErrorActionName.
        /// Description: Contains the all fusion generated name of the action block (entity
        ///              action) that was executing when an error was detected..
        /// Initial Value: ABBase.Spaces
        /// </summary>
        public void SetErrorActionName(String newValue) 
        { 
            if (newValue == null)
            {
                 ErrorActionName = ABBase.Spaces;
            }
            else
            {
                 ErrorActionName = newValue;
            }
        }
        /// <summary>
        /// Gets the value of member ErrorMessageNumber.
        /// Description: Contains the all fusion generated number of the last error message to be
        ///              encountered.
        /// Initial Value: 0
        /// </summary>
        public Int16 GetErrorMessageNumber() { return ErrorMessageNumber; }
        /// <summary>
        /// Sets the value of member ErrorMessageNumber.
        /// Description: Contains the all fusion generated number of the last error message to be
        ///              encountered.
        /// Initial Value: 0
        /// </summary>
        public void SetErrorMessageNumber(Int16 newValue) { ErrorMessageNumber = newValue; }
        /// <summary>
        /// Gets the value of member ErrorMessage.
        /// Description: Contains the last rmi message returned from dbms (e.g. db2 sql msg,
        ///              uniface rmi msg)
        /// Initial Value: ABBase.Spaces
        /// </summary>
        public String GetErrorMessage() { return ErrorMessage; }
        /// <summary>
        /// Sets the value of member ErrorMessage.
        /// Description: Contains the last rmi message returned from dbms (e.g. db2 sql msg,
        ///              uniface rmi msg)
        /// Initial Value: ABBase.Spaces
        /// </summary>
        public void SetErrorMessage(String newValue) 
        { 
            if (newValue == null)
            {
                 ErrorMessage = ABBase.Spaces;
            }
            else
            {
                 ErrorMessage = newValue;
            }
        }
        /// <summary>
        /// Stores only the exception's Message. A null exception or a null message gives the empty
        /// default.
        /// </summary>
        public void SetErrorMessage(System.Exception newValue) 
        { 
            if (newValue == null)
            {
                 ErrorMessage = ABBase.Spaces;
            }
            else
            {
                if (newValue.Message != null)
                {
                    ErrorMessage = newValue.Message;
                }
                else
                {
                    ErrorMessage = ABBase.Spaces;
                }
            }
        }
        /// <summary>
        /// Gets the value of member ErrorEncountered.
        /// Description: Indicates whether any error has been detected during execution.
        /// Initial Value: ErrorData.ErrorEncounteredNoErrorFound
        /// </summary>
        public char GetErrorEncountered() { return ErrorEncountered; }
        /// <summary>
        /// Sets the value of member ErrorEncountered.
        /// Description: Indicates whether any error has been detected during execution.
        /// Initial Value: ErrorData.ErrorEncounteredNoErrorFound
        /// </summary>
        public void SetErrorEncountered(char newValue) { ErrorEncountered = newValue; }
        /// <summary>
        /// Gets the value of member ViewOverflow.
        /// Description: Indicates a view buffer length has been exceeded (during main or
        ///              pstep execution) and overflow logic is required.
        /// Initial Value: ErrorData.ErrorEncounteredNoErrorFound
        /// </summary>
        public char GetViewOverflow() { return ViewOverflow; }
        /// <summary>
        /// Sets the value of member ViewOverflow.
        /// Description: Indicates a view buffer length has been exceeded (during main or
        ///              pstep execution) and overflow logic is required.
        /// Initial Value: ErrorData.ErrorEncounteredNoErrorFound
        /// </summary>
        public void SetViewOverflow(char newValue) { ViewOverflow = newValue; }
        /// <summary>
        /// Gets the value of member FunctionName.
        /// Description: Name of function (servicing external action) being serviced when error
        ///              was encountered.
        /// Initial Value: ABBase.Spaces
        /// </summary>
        public String GetFunctionName() { return FunctionName; }
        /// <summary>
        /// Sets the value of member FunctionName.
        /// Description: Name of function (servicing external action) being serviced when error
        ///              was encountered.
        /// Initial Value: ABBase.Spaces
        /// </summary>
        public void SetFunctionName(String newValue) 
        { 
            if (newValue == null)
            {
                 FunctionName = ABBase.Spaces;
            }
            else
            {
                 FunctionName = newValue;
            }
        }
        /// <summary>
        /// Gets the value of member RollbackRequested.
        /// Description: Rollback requested indicator - set by spawned action block whenever a
        ///              rollback (abort) is requested by the parent action block. Rollback
        ///              processing is triggered upon returning to the parent's exit state.
        /// Initial Value: ErrorData.RollbackRequestedNone
        /// </summary>
        public char GetRollbackRequested() { return RollbackRequested; }
        /// <summary>
        /// Sets the value of member RollbackRequested.
        /// Description: Rollback requested indicator - set by spawned action block whenever a
        ///              rollback (abort) is requested by the parent action block. Rollback
        ///              processing is triggered upon returning to the parent's exit state.
        /// Initial Value: ErrorData.RollbackRequestedNone
        /// </summary>
        public void SetRollbackRequested(char newValue) { RollbackRequested = newValue; }
        /// <summary>
        /// Return true if rollback processing is requested either by user logic (Abort.Rollback)
        /// or because an error or last status is encountered
        /// Determines necessity of rollback in the application co-ordination module.
        /// </summary>
        public bool isRollbackNeeded()
        {
            // Rollback, abend and terminate requests each force a rollback. Any other value,
            // including an unknown character, falls through to the status checks.
            if (RollbackRequested == RollbackRequestedRollback ||
                RollbackRequested == RollbackRequestedAbend ||
                RollbackRequested == RollbackRequestedTerminate)
                return true;
            else if (Status != StatusNone || ErrorEncountered != ErrorEncounteredNoErrorFound ||
                     ViewOverflow != ErrorEncounteredNoErrorFound)
                return true;
            else
                return false;
        }
    }
}
