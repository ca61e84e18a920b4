/*
 * Visitor for reading input: each SetValue callback is forwarded to the input adapter given at
 * construction, and a null viewable is skipped instead of visited.
 */
using bravavia.gen.vwrt;
namespace bravavia.gen.wmrt
{
	public class RequestVisitor : IViewableVisitor
	{
        private IInputAdapter _InputAdapter;
        
        public RequestVisitor(IInputAdapter inputAdapter)
        {
            _InputAdapter = inputAdapter;
        }
        
        public void VisitViewable(IViewable viewable)
        {
            if (viewable != null)
            {
                viewable.Accept(this);
            }
        }
        
        public void SetValue(Window activeWindow)
        {
            _InputAdapter.SetValue(activeWindow);
        }

        public void SetValue(Control control)
        {
            _InputAdapter.SetValue(control);
        }
    }
}
