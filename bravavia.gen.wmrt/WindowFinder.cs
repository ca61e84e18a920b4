/*
 * Searches a list of root windows for a window by id, by name or by WindowData. Each Find stores
 * its key in a field, then asks each root to Accept this finder, which calls Compare depth-first
 * on every window in its tree. The key is reset afterwards. Because the search key is instance
 * state, one instance should run only one search at a time.
 */
using System.Collections;
using bravavia.gen.fmrt;

namespace bravavia.gen.wmrt
{

    public class WindowFinder
    {
        private ArrayList _WindowList;
        private int _WindowId = 0;
        private WindowData _WindowData = null;
        private string _WindowName = null;
        public WindowFinder(ArrayList windowList)
        {
            _WindowList = windowList;
        }
        /// <summary>
        /// The first root whose tree holds a match ends the search, and _WindowId goes back to 0
        /// whether or not a match was found.
        /// </summary>
        public Window Find(int windowId)
        {
            Window window = null;
            _WindowId = windowId;
            foreach (Window windowToSearch in _WindowList)
            {
                window = windowToSearch.Accept(this);
                if (window != null)
                {
                    break;
                }
            }
            _WindowId = 0;
            return window;
        }
        public Window Find(string windowName)
        {
            Window window = null;
            _WindowName = windowName;
            foreach (Window myWin in _WindowList)
            {
                window = myWin.Accept(this);
                if (window != null)
                {
                    break;
                }
            }
            _WindowName = null;
            return window;
        }
        /// <summary>
        /// Only roots whose ProcedureStepName equals that of windowData are searched. The string
        /// comparison is by value.
        /// </summary>
        public Window Find(WindowData windowData)
        {
            Window window = null;
            _WindowData = windowData;
            foreach (Window windowToSearch in _WindowList)
            {
                if (windowData.ProcedureStepName == windowToSearch.WindowData.ProcedureStepName)
                {
                    window = windowToSearch.Accept(this);
                    if (window != null)
                    {
                        break;
                    }
                }
            }
            _WindowData = null;
            return window;
        }
        /// <summary>
        /// A set WindowData takes precedence, then a set name, and the id is used only when neither
        /// is set. Outside any Find that id is 0, so each comparison is left to the matching
        /// WindowData.Equals overload.
        /// </summary>
        public virtual bool Compare(Window window)
        {
            return _WindowData == null ?
                _WindowName == null ? 
                window.WindowData.Equals(_WindowId): window.WindowData.Equals(_WindowName) :
                window.WindowData.Equals(_WindowData);
        }
    }
}
