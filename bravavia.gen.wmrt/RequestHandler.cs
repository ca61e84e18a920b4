/*
 * Abstract input adapter that turns queued raw events into generated events and copies posted form
 * values into a window. Callers fill RawEvents, then ProcessRequest gives the window manager the
 * request context and converts each raw event through ProcessRawEvent, appending the results to
 * GenEvents. MapViewableToImportView walks the window with a RequestVisitor, which calls back
 * SetValue(Control) here. Subclasses supply each control's raw value through GetFormControlValue.
 */
using System;
using System.Collections;
using bravavia.gen.fmrt;
using bravavia.gen.vwrt;
namespace bravavia.gen.wmrt
{
	public abstract class RequestHandler: IInputAdapter
	{
        [NonSerialized]
        private IViewableVisitor _RequestVisitor;
		private IViewableVisitor RequestVisitor
		{
			get
			{
                // Built on first use and then reused; while the field is null, as it is after
                // construction, the next access builds a new visitor around this handler.
                if (_RequestVisitor == null)
                    _RequestVisitor = new RequestVisitor(this);
                return _RequestVisitor;

			}
		}

        private IInputWindowManger _WindowManger;
		public IInputWindowManger theWindowManger
		{
			get
			{
				return _WindowManger;
			}
			set
			{
                _WindowManger = value;

			}
		}


		[NonSerialized]
        private IList _RawEvents;
        public IList RawEvents
        {
            get
            {
                if(_RawEvents == null)
                {
                    _RawEvents = new ArrayList();
                }
                return _RawEvents;
            }
        }

        [NonSerialized]
        private IList _GenEvents;
        public IList GenEvents
        {
            get
            {
                if(_GenEvents == null)
                {
                    _GenEvents = new  ArrayList();
                }
                return _GenEvents;
            }
        }

        public RequestHandler(IInputWindowManger wm)
        {
			_WindowManger = wm;
        }

        public  virtual void ProcessRequest(Object context)
        {
            _WindowManger.SetContext(context);
            
            foreach(RawEvent rawEvent in RawEvents)
            {
                GenEvents.Add(_WindowManger.ProcessRawEvent(rawEvent));
            }

            // Cleared only after the loop, because changing a list while foreach walks it throws;
            // GenEvents is never cleared here, so results from successive requests accumulate.
            RawEvents.Clear();
        }

        public void MapViewableToImportView(Window activeWindow)
        {
            this.RequestVisitor.VisitViewable(activeWindow);
        }

        abstract public Object GetFormControlValue(Control control);

        public void SetValue(Window activeWindow) //this is always empty
        {            
        }

        public void SetValue(Control control)
        {
            Object val = GetFormControlValue(control);
            // A null value leaves the control untouched; any other value goes through the
            // control's ValidateAndAssign.
            if (val != null)
            {
                control.ValidateAndAssign(val);
            }
        }

        virtual public Window GetWindow(int windowId)
        {
            return null;
        }

        virtual public void RefreshWindow(int windowId)
        {
        }
        
        virtual public string GetCulture(ExtensionTable extensionTable)
		{
			return extensionTable.Culture;
		}
	}
}
