/*
 * Base output adapter whose hooks are mostly empty virtual methods for a concrete runtime to
 * override; subclasses must supply OpenForm, ExitApplication and DisplayException. ActiveRefresh
 * is only stored here, for overrides to read.
 */
using System;
using bravavia.gen.wmrt;
using bravavia.gen.vwrt.types;
using bravavia.gen.fmrt;
namespace bravavia.gen.wmrt
{
	public abstract class ResponseHandler : IOutputAdapter, IDestroyWindow
	{
		private IOutputWindowManager _WindowManager;
		private ResourceHandler _ResourceHandler;
		bool _ActiveRefresh = false;

		public ResponseHandler(IOutputWindowManager wm)
		{
			_WindowManager = wm;
		}

		public IOutputWindowManager WindowManager
		{
			get
			{
				return _WindowManager;
			}
		}

		public bool ActiveRefresh
		{
			get
			{
				return _ActiveRefresh;
			}
			set
			{
				_ActiveRefresh = value;
			}
		}

		virtual public void UpdateWindow(Window primaryWindow)
		{

		}

		virtual public void Update(Window window)
		{
		}

		virtual public void Refresh(Window window)
		{
		}

		virtual public void Update(Control control)
		{
			// Controls without a FormControl are skipped; otherwise the form control's Update is
			// called with this handler.
			if (control.FormControl != null)
			{
				control.FormControl.Update(this);
			}
		}

		virtual public void SetContext(object context)
		{
		}

		virtual public void ExecuteClientCommand(string ocxCommand)
		{

		}

		abstract public void OpenForm(Window window);

		abstract public void ExitApplication();

	    abstract public void DisplayException(System.Exception exception);

		virtual public object DoCommand(CommandParm cmd)
		{
			return null;
		}

		virtual public void DestroyWindow(Window closingWindow)
		{
		}

		virtual public object GetRequest()
		{
			return null;
		}

		virtual public object GetResponse()
		{
			return null;
		}

		virtual public void SetActiveWindow(Window activeWindow)
		{

		}

		virtual public ResourceHandler ResourceHandler
		{
			get
			{
				// Created on first read as a plain ResourceHandler and reused afterwards, unless a
				// subclass overrides the property.
				_ResourceHandler = (_ResourceHandler != null? _ResourceHandler: new ResourceHandler());
				return _ResourceHandler;
			}
		}

		virtual public IWindowMessageBox MessageBox
		{
			get
			{
				// No message box by default: callers get null unless a subclass overrides this.
				return null;
			}
		}

		virtual public void Focus(int windowId)
		{
		}

		virtual public void QueueDependencies(bravavia.gen.fmrt.Event e)
		{

		}
		
		virtual public void Alert(Alert alert)
		{

		}
	}
}
