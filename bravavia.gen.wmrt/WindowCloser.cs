/*
 * Closes a window tree in two phases. During traversal, Window.Accept(WindowCloser) sends modal
 * dialog children to Reparent, visits other children recursively and finally calls Close, so each
 * window is queued after all of its children. Close also removes the window's data from the window
 * manager immediately. destroyWindows must run afterwards: it destroys the queued windows through
 * the output adapter, detaches them, and then resets the queue and last-active state so the
 * instance can be reused.
 */
using System.Collections;
using bravavia.gen.abrt;

namespace bravavia.gen.wmrt
{

    public class WindowCloser
    {
        private IList _ClosingWindowList;
        private Window _LastActiveWindow;
        private IInputWindowManger _WindowManger;

        public WindowCloser(IInputWindowManger wm)
        {
            _WindowManger = wm;
        }

        /// <summary>
        /// Created on first access, holding windows in the order Close queued them.
        /// </summary>
        protected IList ClosingWindowList
        {
            get
            {
                if (_ClosingWindowList == null)
                    _ClosingWindowList = new ArrayList(3);
                return _ClosingWindowList;
            }
            set
            {
                _ClosingWindowList = value;
            }
        }

        /// <summary>
        /// True once some closed window was active and had a parent to fall back to.
        /// </summary>
        public bool IsNewActiveWindow
        {
            get
            {
                return _LastActiveWindow == null ? false : true;
            }
        }

        protected Window LastActiveWindow
        {
            get
            {
                return _LastActiveWindow;
            }
            set
            {
                _LastActiveWindow = value;
            }
        }

        public IInputWindowManger WindowManger
        {
            get
            {
                return _WindowManger;
            }
        }

        /// <summary>
        /// If the window being closed was active, its parent becomes the candidate to be active
        /// next. A null parent clears the candidate, and a later active window overrides it.
        /// </summary>
        public void VisitWindow(Window window)
        {
            if (window != null)
            {
                window.Accept(this);
                if (window.IsActiveWindow)
                {
                    _LastActiveWindow = window.Parent;
                }
            }
        }
        public virtual void Close(Window window)
        {
            ClosingWindowList.Add(window);
            _WindowManger.RemoveWindow(window.WindowData);
        }
        /// <summary>
        /// ActiveRefresh is set before any window is destroyed. Only primary windows and primary
        /// dialogs are removed from the manager's children, while every queued window is detached
        /// from its parent.
        /// </summary>
        public virtual void destroyWindows(IDestroyWindow outputAdapter)
        {
            outputAdapter.ActiveRefresh = IsNewActiveWindow;
            foreach (Window window in ClosingWindowList)
            {
                outputAdapter.DestroyWindow(window);
                if (window.IsPrimary() || window.IsPrimaryDialog())
                {
                    _WindowManger.RemoveChild(window);
                }
                window.Close();
            }
            ClosingWindowList.Clear();
            _LastActiveWindow = null;
        }
        /// <summary>
        /// Matches by numeric Id among the queued windows, and always returns false once
        /// destroyWindows has cleared the queue.
        /// </summary>
        public virtual bool IsClosing(int id)
        {
            foreach (Window window in ClosingWindowList)
            {
                if (window.Id == id)
                    return true;
            }
            return false;
        }
        /// <summary>
        /// Moves the window up one level, making its grandparent its parent and adding it to that
        /// window's children. The old parent's child list is left alone. A window with no
        /// grandparent ends up with a null Parent.
        /// </summary>
        public virtual void Reparent(Window window)
        {
            if (window.Parent != null)
            {
                window.SetParent(window.Parent.Parent);
                if (window.Parent != null)
                    window.Parent.AddChildWindow(window) ;
            }
        }
    }
}
