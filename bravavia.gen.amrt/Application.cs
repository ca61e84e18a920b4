/*
 * Sets up tracing and creates the window and business-system managers. InitializeApplication opens
 * a trace file for the current process and optionally sets the trace mask from the startup debug
 * string. It then builds the WindowManager with this application and hands that manager to the
 * BusinessSystemManager. The input adapter is built lazily from the window manager's form builder,
 * so the window manager must be set before InputAdapter is first read. Context and the input
 * adapter are excluded from serialization.
 */
using System;
using bravavia.gen.csu.trace;
using bravavia.gen.wmrt;

namespace bravavia.gen.amrt
{
	/// <summary>
	/// A application representation.
	/// Encapsulates a GUI application.
	/// It uses the Flyweight GOF Pattern.
	/// The IFormBuilder creates all necessary form classes used in the application construct.
	/// The Application class hierarchy defines application behavior.
	/// </summary>
	[Serializable]
	abstract public class Application : IApplication
    {
        /// <summary>
        /// After deserialization _Context and _InputAdapter are null; the adapter is rebuilt on the
        /// next InputAdapter read.
        /// </summary>
        [NonSerialized]
        private Object _Context = null;
        [NonSerialized]
        private IInputAdapter _InputAdapter = null;

		private WindowManager _WindowManager = null;
		private BusinessSystemManager _Bsm = null;

		/**
		 * Create the IFormBuilder object.
		 * @see IApplication#createFormBuilder()
		 */
		abstract public IFormBuilder CreateFormBuilder();

        public Object Context
        {
            get
            {
                return _Context;
            }
            set
            {
                this._Context = value;
            }
        }
         
        protected IInputAdapter InputAdapter
		{
			get
			{
				// Created once and cached; if _WindowManager is still null here the read throws a
				// NullReferenceException.
				if (_InputAdapter == null)
                {
                    _InputAdapter = _WindowManager.FormBuilder.CreateInputAdapter(_WindowManager);  
				}
				return _InputAdapter; 

			}

		}

		public WindowManager WindowManager
		{
			get
			{
				return _WindowManager;
			}
			set
			{
				this._WindowManager = value;
			}
		}

		public BusinessSystemManager Bsm
		{
			get
			{
				return _Bsm;
			}
			set
			{
				this._Bsm = value;
			}
		}

		public void InitializeApplication(StartupInfo startupInfo)
		{
			int processID = System.Diagnostics.Process.GetCurrentProcess().Id;
			// For process id 1234 this yields BaseDirectory + "\log\trace1234.out", giving each
			// process its own trace file.
			string fileName = AppDomain.CurrentDomain.BaseDirectory + "\\log\\trace" + processID + ".out";
			Trace.Initialize(SingletonFileTraceWriter.GetInstance(fileName));

			if (startupInfo.cmidebug != null && startupInfo.cmidebug.Length > 0)
			{
				try
				{
					int mask = 0;

					// "0x1F" or "0X1F" is parsed as hex to 31, and "16" is parsed as decimal 16. A
					// result of 0 leaves the existing mask unchanged. A FormatException is
					// swallowed, so a malformed string leaves the mask unchanged as well.
					if (startupInfo.cmidebug.ToUpper().StartsWith("0X"))
					{
						mask = int.Parse(startupInfo.cmidebug.Substring(2), System.Globalization.NumberStyles.HexNumber);
					}
					else
					{
						mask = int.Parse(startupInfo.cmidebug, System.Globalization.NumberStyles.Any);
					}
					if (mask != 0)
					{
						Trace.Mask = mask;
					}
				}
				catch (FormatException)
				{
				}
			}
			// The window manager must exist before the business system manager, which receives it
			// in its constructor.
			_WindowManager = new WindowManager(this);
			Bsm = new BusinessSystemManager(_WindowManager, startupInfo);
		}

	}
}
