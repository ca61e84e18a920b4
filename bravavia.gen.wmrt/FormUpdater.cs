/*
 * Visitor that pushes window and control state out through an output adapter: SetValue, Update and
 * Refresh each forward directly to the adapter, and VisitViewable hands this visitor to the
 * viewable's Accept. The adapter can be replaced through OutputAdapter at any time.
 */
using bravavia.gen.fmrt;
using bravavia.gen.vwrt;
namespace bravavia.gen.wmrt
{
    public class FormUpdater : IViewableVisitor
    {
        private IOutputAdapter _OutputAdapter;

        public IOutputAdapter OutputAdapter
        {
            get
            {
                return _OutputAdapter;
            }
            set
            {
                _OutputAdapter = value;
            }
        }

        public void VisitViewable(IViewable viewable)
        {
            viewable.Accept(this);
        }

        public FormUpdater(IOutputAdapter outputAdapter)
        {
            OutputAdapter = outputAdapter;
        }

        public void SetValue(Control control)
        {
            _OutputAdapter.Update(control);
        }

        public void Update(Window window)
        {
            _OutputAdapter.Update(window);
        }

        public void Refresh(Window window)
        {
            _OutputAdapter.Refresh(window);
        }
    }
}
