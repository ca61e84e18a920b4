/*
 * Supplies the aspx versions of the runtime's adapters, invoker, window builder and window closer.
 * It creates one Browser for the context passed in and gives it to the output adapter and window
 * builder. The request and response handlers receive the ASPXSemaphore looked up by the session
 * id, so both handlers of one session share one monitor.
 */
using bravavia.gen.aspx.browser;
using bravavia.gen.fmrt;
using bravavia.gen.wmrt;

namespace bravavia.gen.aspx 
{
    public class FormBuilder : IFormBuilder
    {
		private Browser _Browser;
		
		private ASPXSemaphore Blocker
		{
			get 
			{
				// Looked up again on each use. Repeated calls return the same instance for a
				// session because Get keys on the session id.
				return ASPXSemaphore.Get(_Browser.Context.Session.SessionID);
			}
		}

        public FormBuilder(object context)
        {
		    _Browser = Browser.getBrowserInstance(context);
        }

        public IInputAdapter CreateInputAdapter(WindowManager windowManager)
        {
			return new RequestHandler(windowManager, Blocker);
		}

        public IInvoker CreateInvoker()
        {
			return new Invoker();
		}

        public IOutputAdapter CreateOutputAdapter(WindowManager windowManager)
        {
			return new ResponseHandler(windowManager, _Browser, Blocker);
		}

        public bravavia.gen.wmrt.WindowBuilder CreateWindowBuilder()
        {
			browser.WindowBuilder wb = new browser.WindowBuilder();
			wb.theBrowser = _Browser;
			return wb;
		}

        public bravavia.gen.wmrt.WindowCloser CreateWindowCloser(WindowManager windowManager)
        {
            // Browser-controlled mode gets a closer that defers destroying windows to
            // destroyWindows.
            if (Browser.IsBrowserControlled())
            {
                return new BrowserControlledWindowCloser(windowManager, _Browser.Context);
            }
            else
            {
                return new WindowCloser(windowManager, _Browser.Context);
            }
        }
    }
}
