namespace bravavia.gen.abrt
{
    using System;
    using System.Runtime.Serialization;
    
    /// <summary>
    /// This class implements the State Data which is passed from one State Block to the
    /// next and also around the Entity Actions within a State Block. This class is also used
    /// to implement the GROUP VIEWs since they are really just the State VIEWs.
    /// </summary>
    [Serializable()]
    public class GlobData : ISerializable
    {
        /// <summary>
        /// Pooled container for the state, error, trace and DBMS data shared across steps. Each
        /// part is created lazily on first Get.
        /// </summary>
        static private int _CountFree;
        /// <summary>
        /// The pool holds at most 20 free objects; extras are left for the garbage collector.
        /// </summary>
        private static GlobData[] _FreeArray = new GlobData[20]; //3-19-2002 size is an arbitrary value

        private StateData _StateData;
        private ErrorData _ErrorData;
        private TraceData _TraceData;
        private DBMSData  _DbmsData;
        
        public GlobData()
        {
            Reset();
        }
        public static GlobData GetInstance()
        {
            // The count is first read without the lock as a cheap test. It is checked again under
            // the lock because another thread may take the last object in between.
            if (_CountFree > 0)
            {
                lock (_FreeArray)
                {
                    if (_CountFree > 0)
                    {
                        GlobData obj = _FreeArray[--_CountFree];
                        _FreeArray[_CountFree] = null;
                        obj.Reset();
                        return obj;
                    }
                }
            }
            return new GlobData();
        }
        /// <summary>
        /// Only the container goes back to the pool. Its parts stay attached until GetInstance
        /// calls Reset, which frees them.
        /// </summary>
        public void FreeInstance()
        {
            lock (_FreeArray)
            {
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
            // Each part is returned to its own pool and then nulled, so the next Get creates or
            // reuses a fresh one. This GlobData owns its parts; other holders must not keep
            // references to them.
            if (_StateData != null) _StateData.FreeInstance();
            _StateData = null;
            if (_ErrorData != null) _ErrorData.FreeInstance();
            _ErrorData = null;
            if (_TraceData != null) _TraceData.FreeInstance();
            _TraceData = null;
            if (_DbmsData != null) _DbmsData.FreeInstance();
            _DbmsData = null;
        }
        public static void Reset(GlobData obj)
        {
            if (obj != null)
            {
                obj.Reset();
            }
        }

        #region Deserialization
        // The special constructor is used to deserialize values.
        protected GlobData(SerializationInfo info, StreamingContext context)
        {
            // Only StateData is restored. The error, trace and DBMS parts start as null and are
            // rebuilt lazily.
            _StateData = new StateData(info, context);
        }
        #endregion

        #region Serialization
        // Implement this method to serialize data. The method is called
        // on serialization.
        public virtual void GetObjectData(SerializationInfo info, 
            StreamingContext context)
        {
            // Only StateData is written. If it was never created, GetStateData supplies a
            // default one.
            GetStateData().GetObjectData(info, context);
        }
        #endregion

        /// <summary>
		/// Return string image of members of this class.
		/// </summary>
		override public System.String ToString()
        {

            String ls = Environment.NewLine;
            return "GlobData: " + ls +
                "          StateData = " + (_StateData == null ? "null" : _StateData.ToString()) + ls +
                "          ErrorData = " + (_ErrorData == null ? "null" : _ErrorData.ToString()) + ls +
                "          TraceData = " + (_TraceData == null ? "null" : _TraceData.ToString()) + ls +
                "          DbmsData = " + (_DbmsData == null ? "null" : _DbmsData.ToString()) + ls ;
        }
        /// <summary>
        /// Lazily takes an instance from the StateData pool; the getter never returns null.
        /// </summary>
        public StateData GetStateData()
        {
            if (_StateData == null)
            {
                _StateData = StateData.GetInstance();
            }
            return _StateData;
        }
        public ErrorData GetErrorData()
        {
            if (_ErrorData == null)
            {
                _ErrorData = ErrorData.GetInstance();
            }
            return _ErrorData;
        }
        public TraceData GetTraceData()
        {
            if (_TraceData == null)
            {
                _TraceData = TraceData.GetInstance();
            }
            return _TraceData;
        }
        public DBMSData GetDBMSData()
        {
            if (_DbmsData == null)
            {
                _DbmsData = DBMSData.GetInstance();
            }
            return _DbmsData;
        }
    }
}
