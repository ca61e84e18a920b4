namespace bravavia.gen.abrt
{
    using bravavia.gen.abrt.manager;
    using bravavia.gen.csu.exception;
    using bravavia.gen.csu.trace;
    using System;
    using System.Collections;
    
    /// <summary>
    /// Per-call database context, pooled through GetInstance and FreeInstance. It carries the
    /// chosen managers, referential-integrity flags and the disassociate queue.
    /// </summary>
    public class DBMSData
    {
        public const int DbmgrTypeNodbms = 0; //no database management component used
        public const int DbmgrTypeStandard = 1; //template based database manager
        
        public const int TxmgrTypeNodbms = 0; //no transaction component used
        public const int TxmgrTypeStandard = 1; //standard non-distributed transaction manager
        public const int TxmgrTypeComPlus = 2; //distributed transaction manager using COM+ services
        static private int _CountFree;
        /// <summary>
        /// The pool holds at most 20 free objects; extras are left for the garbage collector.
        /// </summary>
        private static DBMSData[] _FreeArray = new DBMSData[20]; //3-19-2002 size is an arbitrary value

        private int _ActionId;
        private int _AttributeId;
        private IDBMSManager _DbmsManager;
        private ITransactionManager _TransactionManager;
        private bool _ProcessQueue;
        private bool _V1Present;
        private bool _V2Present;
        private bool _Cascade1;
        private bool _Cascade2;
        private Queue _DisassociateQueue;
        private System.Exception _SaveDataException;

        /// <summary>
        /// private ctor will cause GetInstance() to be called
        /// </summary>
        private DBMSData()
        {
            Reset();
        }
        public static DBMSData GetInstance()
        {
            // The count is first read without the lock as a cheap test. It is checked again under
            // the lock because another thread may take the last object in between.
            if (_CountFree > 0)
            {
                lock (_FreeArray)
                {
                    if (_CountFree > 0)
                    {
                        DBMSData obj = _FreeArray[--_CountFree];
                        // Clears the slot so the pool does not keep a second reference to an
                        // object that is now in use.
                        _FreeArray[_CountFree] = null;
                        // Reset again because the object may have been freed without being
                        // cleared.
                        obj.Reset();
                        return obj;
                    }
                }
            }
            return new DBMSData();
        }
        /// <summary>
        /// Callers must not use the object after freeing it; a later GetInstance may hand it to
        /// another caller. Freeing the same object twice would store it in two slots.
        /// </summary>
        public void FreeInstance()
        {
            lock (_FreeArray)
            {
                // When the pool is full the object is silently dropped instead of overflowing the
                // array.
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
            _ActionId = 0;
            _AttributeId = 0;
            _DbmsManager = null;
            _TransactionManager = null;
            _ProcessQueue = false;
            _V1Present = false;
            _V2Present = false;
            _Cascade1 = false;
            _Cascade2 = false;
            // The queue object is cleared and kept rather than replaced, so a pooled instance
            // reuses its allocation.
            if (_DisassociateQueue != null) _DisassociateQueue.Clear();
            _SaveDataException = null;
        }
        public static void Reset(DBMSData obj)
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
            return "DBMSData: " +
                "ActionId = " + _ActionId + ls +
                "          AttributeId = " + _AttributeId + ls +
                "          DbmsManager = " + (_DbmsManager == null ? "null" : _DbmsManager.ToString()) + ls +
                "          TransactionManager = " + (_TransactionManager == null ? "null" : _TransactionManager.ToString()) + ls +
                "          ProcessQueue = " + _ProcessQueue + ls +
                "          V1Present = " + _V1Present + ls +
                "          V2Present = " + _V2Present + ls +
                "          Cascade1 = " + _Cascade1 + ls +
                "          Cascade2 = " + _Cascade2 + ls +
                "          DisassociateQueue = " + (_DisassociateQueue == null ? "null" : _DisassociateQueue.ToString()) +  ls +
                "          SaveDataException = " + (_SaveDataException == null ? "null" : _SaveDataException.ToString()) + ls;
        }
        /// <summary>
        /// Gets the value of member ActionId.
        /// Description: Used to pass All Fusion action id through dbmgr function calls
        /// Initial Value: 0
        /// </summary>
        public int GetActionId() { return _ActionId; }
        /// <summary>
        /// Sets the value of member ActionId.
        /// Description: Used to pass All Fusion action id through dbmgr function calls
        /// Initial Value: 0
        /// </summary>
        public void SetActionId(int newValue) { _ActionId = newValue; }
        /// <summary>
        /// Gets the value of member AttributeId.
        /// Description: Used to pass All Fusion attribute id (model technology id) through dbmgr function calls
        /// Initial Value: 0
        /// </summary>
        public int GetAttributeId() { return _AttributeId; }
        /// <summary>
        /// Sets the value of member AttributeId.
        /// Description: Used to pass All Fusion attribute id (model technology id) through dbmgr function calls
        /// Initial Value: 0
        /// </summary>
        public void SetAttributeId(int newValue) { _AttributeId = newValue; }
        /// <summary>
        /// Gets the value of member DbmsManager.
        /// Description: Used to pass either an standard or a custom DBMS Manager (e.g. ODBC, OO Access)
        /// </summary>
        public IDBMSManager GetDBMSManager() { return _DbmsManager; }
        /// <summary>
        /// Sets the value of member DbmsManager.
        /// Description: Used to pass either an standard or a custom DBMS Manager (e.g. ODBC, OO Access)
        /// </summary>
        public void SetDBMSManager(int type) 
        {
            // Only types 0 and 1 are accepted; any other value is traced and raises an
            // ABException.
            System.Type mgrClass;
            switch (type)
            {
                case DbmgrTypeNodbms:
                    mgrClass = typeof(bravavia.gen.abrt.manager.NoDBMSStandardManager);
                    break;
                case DbmgrTypeStandard:
                    mgrClass = typeof(bravavia.gen.abrt.manager.StandardDBMSManager); 
                    break;
                default:
                    if (Trace.IsTracing(Trace.PREP))
                    {
                        Trace.Record(Trace.PREP, "Invalid database manager type passed in: " + type);
                    }
                    throw new ABException("Invalid database manager type passed in: " + type);
            }
            try
            {       
                // Only a GenException from the constructor is wrapped. Other exceptions from
                // CreateInstance pass through unchanged.
                _DbmsManager = (IDBMSManager)Activator.CreateInstance(mgrClass);
            }
            catch (GenException genEx)
            {
                if (Trace.IsTracing(Trace.PREP))
                {
                    Trace.Dump(Trace.PREP, "Caught GenException: ", genEx);
                }
                throw new ABException("Caught GenException: " + genEx);
            }
            // The current transaction manager is passed in, so call SetTransactionManager first;
            // otherwise Init receives null.
            _DbmsManager.Init(_TransactionManager);
        }
        /// <summary>
        /// Gets the value of member TransactionManager.
        /// Description: Used to pass either an standard or a custom transaction manager, distributed or not
        /// </summary>
        public ITransactionManager GetTransactionManager() { return _TransactionManager; }
        /// <summary>
        /// Sets the value of member TransactionManager.
        /// Description: Used to pass either an standard or a custom transaction manager, distributed or not
        /// </summary>
        public void SetTransactionManager(int type, Object[] parms)
        {
            // Types 0, 1 and 2 map to the no-op, standard and COM+ managers; any other value
            // raises an ABException.
            System.Type mgrClass;
            switch (type)
            {
                case TxmgrTypeNodbms:
                    mgrClass = typeof(bravavia.gen.abrt.manager.NoTransactionManager);
                    break;
                case TxmgrTypeStandard:
                    mgrClass = typeof(bravavia.gen.abrt.manager.StandardTransactionManager); 
                    break;
                case TxmgrTypeComPlus:
                    mgrClass = typeof(bravavia.gen.abrt.manager.ComPlusTransactionManager); 
                    break;
                default:
                    if (Trace.IsTracing(Trace.PREP))
                    {
                        Trace.Record(Trace.PREP, "Invalid transaction manager type passed in: " + type);
                    }
                    throw new ABException("Invalid transaction manager type passed in: " + type);
            }
            try
            {       
                _TransactionManager = (ITransactionManager)Activator.CreateInstance(mgrClass);
            }
            catch (GenException genEx)
            {
                if (Trace.IsTracing(Trace.PREP))
                {
                    Trace.Dump(Trace.PREP, "Caught GenException: ", genEx);
                }
                throw new ABException("Caught GenException: " + genEx);
            }
            // parms go unchanged to the chosen manager's Init, which defines what it needs.
            _TransactionManager.Init(parms);
        }
        /// <summary>
        /// Gets the value of member ProcessQueue.
        /// Description: Indicates whether the disassociate queue should be processed
        /// Initial Value: false
        /// </summary>
        public bool GetProcessQueue() { return _ProcessQueue; }
        /// <summary>
        /// Sets the value of member ProcessQueue.
        /// Description: Indicates whether the disassociate queue should be processed
        /// Initial Value: false
        /// </summary>
        public void SetProcessQueue(bool newValue) { _ProcessQueue = newValue; }
        /// <summary>
        /// Gets the value of member V1Present.
        /// Description: Indicates a member was found via RI #1
        /// Initial Value: false
        /// </summary>
        public bool GetV1Present() { return _V1Present; }
        /// <summary>
        /// Sets the value of member V1Present.
        /// Description: Indicates a member was found via RI #1
        /// Initial Value: false
        /// </summary>
        public void SetV1Present(bool newValue) { _V1Present = newValue; }
        /// <summary>
        /// Gets the value of member V2Present.
        /// Description: Indicates a member was found via RI #2
        /// Initial Value: false
        /// </summary>
        public bool GetV2Present() { return _V2Present; }
        /// <summary>
        /// Sets the value of member V2Present.
        /// Description: Indicates a member was found via RI #2
        /// Initial Value: false
        /// </summary>
        public void SetV2Present(bool newValue) { _V2Present = newValue; }
        /// <summary>
        /// Gets the value of member Cascade1.
        /// Description: Indicates a member was found via cascade reference and its DA was included
        /// Initial Value: false
        /// </summary>
        public bool GetCascade1() { return _Cascade1; }
        /// <summary>
        /// Sets the value of member Cascade1.
        /// Description: Indicates a member was found via cascade reference and its DA was included
        /// Initial Value: false
        /// </summary>
        public void SetCascade1(bool newValue) { _Cascade1 = newValue; }
        /// <summary>
        /// Gets the value of member Cascade2.
        /// Description: Indicates a cascade table data was found and its DA was included
        /// Initial Value: false
        /// </summary>
        public bool GetCascade2() { return _Cascade2; }
        /// <summary>
        /// Sets the value of member Cascade2.
        /// Description: Indicates a cascade table data was found and its DA was included
        /// Initial Value: false
        /// </summary>
        public void SetCascade2(bool newValue) { _Cascade2 = newValue; }
        /// <summary>
        /// Gets the value of member DisassociateQueue.
        /// Description: Return list of first level members to disassociate after finding member
        /// via RI #1 or #2 or de-cascading cascade table data.
        /// Initial Value: null
        /// </summary>
        public Queue GetDisassociateQueue()
        {
            // Created on first use so that unused instances never allocate a queue; the getter
            // never returns null.
            if (_DisassociateQueue == null) _DisassociateQueue = new Queue();
            return _DisassociateQueue;
        }

        /// <summary>
        /// Gets the value of member SaveDataException.
        /// Description: Set by exclusive view SAVE data method when a GenException is thrown
        /// Initial Value: null
        /// </summary>
        public System.Exception GetSaveDataException() { return _SaveDataException;}
        /// <summary>
        /// Sets the value of member SaveDataException.
        /// Description: Set by exclusive view SAVE data method when a GenException is thrown
        /// Initial Value: null
        /// </summary>
        public void SetSaveDataException(System.Exception newValue) { _SaveDataException = newValue; }

    }
}
