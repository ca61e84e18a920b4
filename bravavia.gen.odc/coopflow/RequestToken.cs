using System;
using System.Collections;
using System.Threading;

using bravavia.gen.csu.exception;
using bravavia.gen.csu.trace;

namespace bravavia.gen.odc.coopflow {
	/// <summary>
	/// Used to manage asynchronous requests. When an asynchronous request to raise a 
	/// procedure name is made, an instance of this class is created, and it 'travels' with the 
	/// request, until the request completes. You may manage multiple asynchronous requests 
	/// using 'RequestToken' instances.
	/// </summary>
	public class RequestToken {

		//	!------ Constants & Variables start:

		static int _NextID = 1;

		private int _Id;
		private bool _Ignored = false;
		private GenException _Excp = null;
		private Mutex _InProcess;
		private bool _ReplyAvailFlag = false;
		private IDynamicCoopFlow _CoopFlow;
		private string _ProcedureName;
		private string _Label = null;

		public RequestToken() {
			Reset();
		}

		//	!------ Constants & Variables end.


		//	!------ Static Methods start:

		/// <summary>
		/// Adds the specified token to the tracking list.
		/// </summary>
		public static void AddToList(RequestToken rt) {
			// The id is assigned under the list lock so that two tokens added at the same time
			// never share an id; UniqueTokenID itself is not synchronized.
			lock(_RequestTokenList) {
				rt._Id = UniqueTokenID;
				_RequestTokenList.Add(rt);
			}
		}

		/// <summary>
		/// Finds the token whose id matches the specified token id.
		/// <p>This method also cleans the list by removing _Ignored tokens.</p>
		/// </summary>
		public static RequestToken FindToken(int id) {

			RequestToken rt = null;

			// Count is read before taking the lock, so a token added concurrently may be missed by
			// this call.
			if (_RequestTokenList.Count > 0) {
				lock(_RequestTokenList) {
					for (int i = 0; i < _RequestTokenList.Count; i++) {
						RequestToken crt = (RequestToken)_RequestTokenList[i];

						// remove _Ignored tokens whose reply is available:
						if (crt._Ignored && crt._ReplyAvailFlag) {
							// The index is decremented so the loop re-examines the element that
							// shifted into slot i after removal.
							_RequestTokenList.RemoveAt(i--);
							continue;
						}

						if (crt._Id == id) {
							rt = crt;
							break;
						}
					}
				}
			}

			return rt;
		}

		/// <summary>
		/// Returns the specified instance to the cached instances list.
		/// </summary>
		public static void FreeInstance(RequestToken rt) {

			if (rt == null)
				return;

			lock(_FreeRequestTokenList) {
				// The cache holds at most 256 tokens; once it is full, further freed tokens are
				// simply dropped for the garbage collector.
				if (_CountFree < _FreeRequestTokenList.Length) {
					_FreeRequestTokenList[_CountFree] = rt;
					++_CountFree;
				}
			}
		}

		/// <summary>
		/// Returns the next instance in the cached list. If no instance exists,
		/// creates a new instance.
		/// </summary>
		public static RequestToken GetInstance() {

			RequestToken rt = null;

			// The first check skips the lock when the cache looks empty; the second check under
			// the lock guards against another thread emptying it in between.
			if (_CountFree != 0) {
				lock(_FreeRequestTokenList) {
					if (_CountFree != 0) {
						rt = _FreeRequestTokenList[--_CountFree];
						// The slot is cleared so the cache does not keep a reference to a token
						// that is now in use.
						_FreeRequestTokenList[_CountFree] = null;
					}
				}
			}

			if (rt != null) {
				// A cached token is reset here, so its id is 0 and it needs AddToList before
				// FindToken can return it.
				rt.Reset();
			}
			else {
				rt = new RequestToken();
			}
			return rt;
		}

		/// <summary>
		/// Removes the specified token from the tracking list.
		/// </summary>
		public static void RemoveToken(RequestToken rt) {

			lock(_RequestTokenList) {
				_RequestTokenList.Remove(rt);
			}

			// The token goes back to the cache even if it was not in the list, so callers must not
			// use it after this call.
			FreeInstance(rt);
		}

		/// <summary>
		/// Returns the next unique _Id that would be assigned to a new _Token.
		/// </summary>
		public static int UniqueTokenID {
			get { 
				// Each read consumes an id: two reads return consecutive values, for example 5 and
				// then 6.
				return _NextID++;
			}
		}

		//	!------ Static Methods end.


		//	!------ Public Instance Properties and Methods start:

		/// <summary>
		/// Returns the _Token's unique Id.
		/// </summary>
		public int Id { 
			get {
				return _Id;
			}
		}

		/// <summary>
		/// Reset what this token is _Ignored
		/// </summary>
		public bool Ignored {
			set {
				_Ignored = value;
			}
			get {
				return _Ignored;
			}
		}

		/// <summary>
		/// Returns any exception detected during processing; otherwise returns null.
		/// </summary>
		public GenException ErrorCondition {
			get { 
				// Reading the error clears it, so a second read returns null; store the value if
				// it is needed twice.
				GenException temp = _Excp;
				_Excp = null;
				return temp;
			}
			set {
				_Excp = value;
			}
		}

		/// <summary>
		/// Returns whether the procedure call has completed.
		/// </summary>
		public bool ReplyAvailable {
			get { 
				return _ReplyAvailFlag;
			}
		}

		/// <summary>
		/// Gets and sets the coop flow surrounding this request token
		/// </summary>
		public IDynamicCoopFlow CoopFlow { 
			get {
				return _CoopFlow;
			}
			set {
				_CoopFlow = value;
			}
		}

		/// <summary>
		/// Gets and sets procedure name that is being run
		/// </summary>
		public String ProcedureName {
			get {
				return _ProcedureName;
			}
			set {
				_ProcedureName = value;
			}
		}

		/// <summary>
		/// Get/Set the current label within the flow used by the generator engine.
		/// </summary>
		public String Label {
			get {
				return _Label;
			}
			set {
				_Label = value;
			}
		}

		/// <summary>
		/// Hook data into hook table within request token to save pointers to
		/// objects created during execution of a flow.
		/// </summary>
		public void HookData(int index, Object data) {
			_Hook[index] = data;
		}

		/// <summary>
		/// Remove saved data and return it.
		/// </summary>
		public Object UnhookData(int index) {
			Object data = _Hook[index];
			_Hook[index] = null;
			return data;
		}

		//	!------ Public Instance Properties and Methods end.


		//	!------ Instance Methods start:

		/// <summary>
		/// Indicates the start of the asynchronous procedure call.
		/// </summary>
		public void StartProcessing() {
			try {
				if (Trace.IsTracing(Trace.MaskCoopflow))
					Trace.Record(Trace.MaskCoopflow, "entered request token id: " + Id);

				// The mutex is created owned by the thread that ran Reset, so only that thread can
				// release it here; any other thread gets an ApplicationException, which is
				// rethrown as GenException.
				_InProcess.ReleaseMutex();

			}
			catch (System.ApplicationException ex) {
				if (Trace.IsTracing(Trace.MaskCoopflow))
					Trace.Record(Trace.MaskCoopflow, "Received an ApplicationException (error: " + ex.ToString() + ")");

				throw new GenException("Received an ApplicationException (" + ex.ToString() + ")");
			}
		}

		/// <summary>
		/// Indicates the end of the asynchronous procedure call.
		/// </summary>
		public void FinishProcessing() {
			try {
				if (Trace.IsTracing(Trace.MaskCoopflow))
					Trace.Record(Trace.MaskCoopflow, "entered request token id: " + Id);

				_InProcess.ReleaseMutex();
				// The flag is set after the release, so a waiter that acquires the mutex in
				// between still sees false and keeps polling.
				_ReplyAvailFlag = true;
			}
			catch (System.ApplicationException ex) {
				if (Trace.IsTracing(Trace.MaskCoopflow))
					Trace.Record(Trace.MaskCoopflow, "Received an ApplicationException (error: " + ex.ToString() + ")");

				throw new GenException("Received an ApplicationException (" + ex.ToString() + ")");
			}
		}

		/// <summary>
		/// Sets this _Token to its inital state. All data is erased in preparation
		/// for a new call. One token may be reused after calling Reset, provided
		/// the previous call has completed.
		/// </summary>
		public void Reset() {
			_Excp = null;
			_ProcedureName = null;
			_Id = 0;
			for (int i = 0; i < _Hook.Length; i++) {
				_Hook[i] = null;
			}
			_ReplyAvailFlag = false;
			_InProcess = null;
			// Creating the mutex owned makes WaitForStart and WaitForFinish block until the owning
			// thread releases it.
			_InProcess = new Mutex(true, null);
			_Label = null;
		}

		/// <summary>
		/// Waits until the asynchronous call is completed. At that point, the reply
		/// data can be accessed.
		/// </summary>
		public void WaitForFinish() {

			if (Trace.IsTracing(Trace.MaskCoopflow))
				Trace.Record(Trace.MaskCoopflow, "entered request token id: " + Id);
			try {
				// Slot 3 of the hook table is expected to hold the connection thread; it is
				// removed here, so a second wait sees null.
				Thread connectThread = (Thread)UnhookData(3);

				// 1200 rounds of roughly 100 ms bound the wait to about two minutes plus the time
				// spent blocking in WaitOne.
				int totalWaitTime = 1200;
				int totalTime = 0;
				int waitTime = 0;
				for (totalTime = 0; totalTime < totalWaitTime; totalTime++) {
					_InProcess.WaitOne();
					// On success the loop exits still holding the mutex, which is not released in
					// this method.
					if (_ReplyAvailFlag) {
						break;
					}
					_InProcess.ReleaseMutex();
					Thread.Sleep(100);
					// With 100 ms sleeps, a trace line is written about every 20 seconds.
					if (waitTime == 200) {
						if (Trace.IsTracing(Trace.MaskCoopflow)) {
							String connectState = "Unavailable";
							if (connectThread != null)
								connectState = connectThread.ThreadState.ToString();
							Trace.Record(Trace.MaskCoopflow, "Waiting for Async connection thread to complete. Thread status: " + connectState);
						}
						waitTime = 0;
					}
					waitTime++;
				}
				// The timeout is an error only when the connection thread is known and still
				// running; otherwise the method returns without a reply.
				if (totalTime >= totalWaitTime && connectThread != null && !connectThread.ThreadState.Equals(ThreadState.Stopped)) {
					throw new GenException("Async connection thread apparently is stalled prior to starting execution.");
				}
			}
			catch (System.ApplicationException ex) {
				if (Trace.IsTracing(Trace.MaskCoopflow))
					Trace.Record(Trace.MaskCoopflow, "Received an ApplicationException (error: " + ex.ToString() + ")");

				throw new GenException("Received an ApplicationException (" + ex.ToString() + ")");
			}

			if (Trace.IsTracing(Trace.MaskCoopflow))
				Trace.Record(Trace.MaskCoopflow, "exiting request token id: " + Id);
		}

		/// <summary>
		/// Waits until the asynchronous call has started.
		/// </summary>
		public void WaitForStart() {

			if (Trace.IsTracing(Trace.MaskCoopflow))
				Trace.Record(Trace.MaskCoopflow, "entered request token id: " + Id);
			try {
				_InProcess.WaitOne();
			}
			catch (System.ApplicationException ex) {
				if (Trace.IsTracing(Trace.MaskCoopflow))
					Trace.Record(Trace.MaskCoopflow, "Received an ApplicationException (error: " + ex.ToString() + ")");

				throw new GenException("Received an ApplicationException (" + ex.ToString() + ")");
			}

			if (Trace.IsTracing(Trace.MaskCoopflow))
				Trace.Record(Trace.MaskCoopflow, "exiting request token id: " + Id);
		}

		//	!------ Instance Methods end.


		//	!------ RequestToken Reuse Code:

		private static RequestToken[] _FreeRequestTokenList = new RequestToken[256];
		private static int _CountFree = 0;

		private static ArrayList _RequestTokenList = new ArrayList();

		/// <summary>
		/// Ten slots, so HookData and UnhookData accept indexes 0 to 9 and throw for anything else.
		/// </summary>
		private object[] _Hook = new Object[10];

	} // End class
} // End package
