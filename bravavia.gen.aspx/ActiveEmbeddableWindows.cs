/*
 * Tracks embedded windows as a tree keyed by integer id and holds the id of the current window,
 * with -1 for none. Add makes each new window a child of the current one and then makes it
 * current. Remove moves the current id up to the parent before handing the removed window's
 * children to that parent. The BC subclass never deletes entries: it marks them closed and reopens
 * a window and its ancestors when it is made current again.
 */
using System;
using System.Collections;

namespace bravavia.gen.aspx
{
    [Serializable]
    public class ActiveEmbeddableWindows
    {
        public System.Collections.Hashtable ActiveWindows
        {
            get { return _ActiveWindows; }
        }

        protected int Index
        {
            get { return _Index; }
            set { _Index = value;  }
        }

        public virtual  int Current
        {
            // Keys are window ids, so this returns Index itself whenever Index is not -1.
            get { return Index == -1 ? Index : ((ActiveEmbeddableWindow)ActiveWindows[Index]).Id; }
            set { Index = value; }
        }

        public bool Contains(int id)
        {
            return ActiveWindows.ContainsKey(id);
        }

        /// <summary>
        /// Example: with no current window, Add(5) creates a root 5 and makes it current, and
        /// Add(7) then creates 7 as a child of 5. Hashtable.Add throws ArgumentException if the id
        /// is already present.
        /// </summary>
        public void Add(int id)
        {
            // With _Index at -1, the lookup yields null, so the new window becomes a root.
            ActiveWindows.Add(id,new ActiveEmbeddableWindow(id,(ActiveEmbeddableWindow)ActiveWindows[_Index]));
            _Index = id;
        }

        public virtual void Remove(int id)
        {
            ActiveEmbeddableWindow aew = (ActiveEmbeddableWindow)ActiveWindows[id];

            if (aew != null)
            {
                if (id == Index)
                {
                    // After removing 7 in the example above, the current id becomes 5. A removed
                    // root leaves -1.
                    Index = aew.Parent != null ? aew.Parent.Id : -1;
                }
                // Clears the children's parent links first. Reparent then reattaches them to the
                // grandparent when there is one, so children of a removed root become roots.
                aew.Remove();
                aew.Reparent();
                ActiveWindows.Remove(id);
            }
        }

        /// <summary>
        /// Only marks the windows as closed. It keeps them in the table and leaves Current
        /// unchanged.
        /// </summary>
        public void CloseAll()
        {
            System.Collections.IDictionaryEnumerator en = ActiveWindows.GetEnumerator();

            while (en.MoveNext())
            {
                ((ActiveEmbeddableWindow)en.Value).IsClosed = true;
            }
        }

        private System.Collections.Hashtable _ActiveWindows = new System.Collections.Hashtable();

        private int _Index = -1;
    }

    [Serializable]
    public class ActiveEmbeddableBCWindows : ActiveEmbeddableWindows
    { 
        public override int Current
        {
            set
            {
                // The value must be a key already added. Otherwise w is null and the IsClosed
                // check throws.
                Index = value;
                ActiveEmbeddableWindow w = (ActiveEmbeddableWindow)ActiveWindows[Index];
                if (w.IsClosed)
                {
                    w.IsClosed = false;
                    // Reopens every ancestor up to the root, so a reopened window never has a
                    // closed ancestor.
                    while (w.Parent != null)
                    {
                        w = w.Parent;
                        w.IsClosed = false;
                    }
                }
            }
        }

        public override void Remove (int id)
        {
            ActiveEmbeddableWindow aew = (ActiveEmbeddableWindow)ActiveWindows[id];

            if (aew != null)
            {
                if (id == Index)
                {
                    // Falls back to -1 when the parent is missing or closed, so the current id
                    // never points to a closed window.
                    Index = aew.Parent != null && !aew.Parent.IsClosed ? aew.Parent.Id : -1;
                }                
                // The entry stays in the table, so Contains still returns true and the window can
                // be reopened through Current.
                aew.IsClosed = true;
                aew.Reparent();

            }
        }
    }

    /// <summary>
    /// keep track of the last rendered dialog for each window.  Used to reparent dialog windows relative to
    /// the last rendered dialog
    /// </summary>
    [Serializable]
    public class ActiveEmbeddableWindow
    {
        private System.Collections.IList  _Children;

        private ActiveEmbeddableWindow _Parent;

        private int _Id;

        private bool _IsClosed;

        public ActiveEmbeddableWindow Parent
        {
            get { return _Parent; }
            set { _Parent = value; }
        }

        public int Id
        { get { return _Id; } }

        public bool IsClosed
        {
            get { return _IsClosed; }
            set { _IsClosed = value; }
        }

        public ActiveEmbeddableWindow(int id, ActiveEmbeddableWindow parent)
        {
            _Children = new System.Collections.ArrayList();
            _Id = id;
            _Parent = parent;
            if (parent != null)
            {
                parent._Children.Add(this);
            }
        }

        public void Remove()
        {
            foreach (ActiveEmbeddableWindow aew in _Children)
            {
                aew.Parent = null;
            }
        }

        /// <summary>
        /// Moves every child under this window's parent, adding each one to the parent's child
        /// list. If there is no parent, the children are left as they are.
        /// </summary>
        public void Reparent()
        {
            if (Parent != null)
            {
                foreach (ActiveEmbeddableWindow aew in _Children)
                {
                    aew.Parent = Parent;
                    Parent._Children.Add(aew);
                }
            }
        }
    }
}
