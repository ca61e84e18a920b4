/*
 * Closes windows for the aspx runtime. Before the base close runs, it queues the window's
 * Deactivated and Close events and its parent's Activated event, each only if the window defines
 * it. Reparent keeps the session's pending-dialog table in step with the window tree. The
 * browser-controlled variant collects windows to close and destroys them later in one batch
 * through the output adapter. It keeps a copy of that batch so IsClosing can answer for the most
 * recent pass.
 */
using System;
using System.Collections;
using System.Web;

using bravavia.gen.wmrt;

namespace bravavia.gen.aspx
{
    public class WindowCloser : bravavia.gen.wmrt.WindowCloser
    {
        private HttpContext _Context;
        private HttpContext Context
        {
            get { return _Context; }
            set { _Context = value; }
        }
        
        public WindowCloser(IInputWindowManger wm, HttpContext context) : base(wm)
        {
            Context = context;
        }

        public override void Close(Window window)
        {
			if (window.WindowData.HasEvent("Deactivated"))
			{
                WindowManger.QueueEvent(window.WindowData, "Deactivated");
			}

			// Queue Close event if defined on window
			if (window.WindowData.HasEvent("Close"))
			{
				WindowManger.QueueEvent(window.WindowData, "Close");
			}

			// Queue Activated event if defined on window's parent
			if (window.Parent != null && window.Parent.WindowData.HasEvent("Activated"))
			{
				WindowManger.QueueEvent(window.Parent.WindowData, "Activated");
			}

        	base.Close(window);
        }

        // moves the window's pending dialog entry from its parent to its grandparent
        public override void Reparent(bravavia.gen.wmrt.Window window)
        {
            // Maps a parent window id to a list of pending child dialog ids. The table is absent
            // until something stores it under "Dialogs".
            Hashtable pendingDialogs = (Hashtable)Context.Session["Dialogs"];

            if (pendingDialogs != null)
            {
                // Requires window.Parent to be non-null whenever the table exists.
                IList childrenOfParent = (IList)pendingDialogs[window.Parent.Id];
                if (childrenOfParent != null && childrenOfParent.Contains(window.Id))
                {
                    childrenOfParent.Remove(window.Id);
                    // Example: with {1: [4]}, window 4 under parent 1, and 1 under 0, the result
                    // is {1: [], 0: [4]}. Without a grandparent, the id is just dropped.
                    if (window.Parent.Parent != null)
                    {
                        IList childrenOfParentOfParent = (IList)pendingDialogs[window.Parent.Parent.Id];
                        if (childrenOfParentOfParent == null)
                        {
                            childrenOfParentOfParent = new ArrayList();
                            pendingDialogs.Add(window.Parent.Parent.Id, childrenOfParentOfParent);
                        }

                        // Keeps each id at most once per list.
                        if (!childrenOfParentOfParent.Contains(window.Id))
                            childrenOfParentOfParent.Add(window.Id);
                    }

                }
            }

            base.Reparent(window);
        }
    }

   public class BrowserControlledWindowCloser : WindowCloser
    {
        /// <summary>
        /// Not serialized, so after deserialization the getter recreates an empty list.
        /// </summary>
        [NonSerialized]
        private IList _BCClosingWindowList;

        public BrowserControlledWindowCloser(IInputWindowManger wm, HttpContext context) : base(wm, context)
        {
        }

        private IList BCClosingWindowList
        {
            get
            {
                if (_BCClosingWindowList == null)
                    _BCClosingWindowList = new ArrayList(3);
                return _BCClosingWindowList;
            }
            set
            {
                try
                {
                    // Copies the list because destroyWindows clears ClosingWindowList right after
                    // assigning it. A null or non-ArrayList value makes the cast fail, and the
                    // value itself is stored.
                    _BCClosingWindowList = (IList)((ArrayList)value).Clone();
                }
                catch (Exception)
                {
                    _BCClosingWindowList = value;
                }
            }
        }

        public override void Close(Window window)
        {
            // Non-primary dialogs close at once through the base class. All other windows only
            // queue their events and wait for destroyWindows.
            if (window.IsDialog() && !window.IsPrimaryDialog())
            {
                base.Close(window);
            }
            else
            {
                if (window.WindowData.HasEvent("Deactivated"))
                {
                    WindowManger.QueueEvent(window.WindowData, "Deactivated");
                }

                // Queue Close event if defined on window
                if (window.WindowData.HasEvent("Close"))
                {
                    WindowManger.QueueEvent(window.WindowData, "Close");
                }

                // Queue Activated event if defined on window's parent
                if (window.Parent != null && window.Parent.WindowData.HasEvent("Activated"))
                {
                    WindowManger.QueueEvent(window.Parent.WindowData, "Activated");
                }

                ClosingWindowList.Add(window);
            }
        }

        public override void destroyWindows (bravavia.gen.wmrt.IDestroyWindow outputAdapter)
        {
            outputAdapter.ActiveRefresh = IsNewActiveWindow;            
            System.Collections.IEnumerator en = ClosingWindowList.GetEnumerator();
            while (en.MoveNext())
            {
                Window w = (Window)en.Current;
                outputAdapter.DestroyWindow(w);
                // Only primary windows and in-page dialogs are also closed and removed from the
                // window manager. Other windows are only destroyed on the client.
                if (IsPrimary(w) || IsDialog(w))
                {
                    w.Close();
                    WindowManger.RemoveChild(w);
                }
            }
            // Keeps a copy of this batch so IsClosing can answer for these windows after the list
            // is cleared.
            BCClosingWindowList = ClosingWindowList;

            ClosingWindowList.Clear();
            ClosingWindowList = null;
            LastActiveWindow = null;
        }

        private bool IsDialog(Window window)
        {
            return window.IsDialog() && !window.IsPrimaryDialog() && aspx.browser.Browser.IsDialogMode();
        }

        private bool IsPrimary(Window window)
        {
            return window.IsPrimary() || (window.IsPrimaryDialog() && !aspx.browser.Browser.IsDialogMode());
        }

        /// <summary>
        /// Checks only the windows destroyed in the latest destroyWindows pass, not the ones still
        /// waiting in ClosingWindowList.
        /// </summary>
        public override bool IsClosing(int id)
        {
            System.Collections.IEnumerator en = BCClosingWindowList.GetEnumerator();
            while (en.MoveNext())
                if (((Window)en.Current).Id == id)
                    return true;
            return false;
        }

        /// <summary>
        /// Pending dialogs are only reparented in dialog mode.
        /// </summary>
        public override void Reparent(Window window)
        {
            if (aspx.browser.Browser.IsDialogMode())
                base.Reparent(window);
        }
    }
}
