/*
 * Wraps one WindowData record and keeps the runtime tree built around it: child windows in
 * _Children, controls keyed by id in ControlMap, and per-window tables for selection, selected
 * rows and scroll positions. Most properties read and write straight through to WindowData, so any
 * holder of the same record sees the changes. Visitor objects drive traversal through the Accept
 * overloads. A FormUpdater updates the window, fills its controls and then visits child windows. A
 * WindowCloser handles children before this window, a WindowFinder searches depth-first, and a
 * RequestVisitor visits controls before the window's own value. The two control collections are
 * not serialized and UnLoad clears them, so code must not rely on them surviving either.
 */
using System;
using System.Collections;
using bravavia.gen.fmrt;
using bravavia.gen.exits.amrt;
using bravavia.gen.vwrt;
using bravavia.gen.csu.nls;
using bravavia.gen.abrt;

namespace bravavia.gen.wmrt
{
    [Serializable]
    public class Window : IViewable
    {
        /// <summary>
        /// Child windows in the order they were added. AddChildWindow skips a window already
        /// present, and unlike the control collections this list is serialized.
        /// </summary>
        private ArrayList _Children = new ArrayList(1);
        /// <summary>
        /// Filled only by AddFormChildControl. It is null until the first add, and again after
        /// deserialization or UnLoad.
        /// </summary>
        [NonSerialized]
        private ArrayList _ChildControls;
        /// <summary>
        /// Maps a control id to its IViewable. Always read it through ControlMap, which recreates
        /// an empty table whenever this field is null.
        /// </summary>
        [NonSerialized]
        private Hashtable _ControlMap;
        /// <summary>
        /// Created on first access through the matching property. Nothing in this class reads or
        /// writes their entries.
        /// </summary>
        private Hashtable _SelectionIndicator = null;
        private Hashtable _SelectedRowsList = null;
        private Hashtable _VHScrollPositionsList = null;
        private WindowData _WindowData;
        private bool _IsActiveWindow = false;
        private bool _IsOpen = false;
        /// <summary>
        /// Holds the result of ValidLabel.getValidLabel, so it can differ from Name. The
        /// constructor sets it once and it is not recomputed when WindowData is replaced.
        /// </summary>
        private string _ValidName;
        private Window _Parent = null;
        private UserExit _UserExit = null;
        private bool _HasClientValidation = false;
        private bool _HasDisabledBy = false;
        private bool _HasHeadHtmlText = false;
        private bool _HasDefaultButton = false;
        private string _DefaultButtonId = null;
        private bool _DelayImgClick = false;
        private string _CursorUniqueId = null;

        private string _InitialFocusName = null;
        private bool _HasErrmsgField = false;

        private ICloseWindow _ICloseWindow = null;
        private IDotNotationWindow _DotNotationWindow = null;
        /// <summary>
        /// windowData must not be null, because its Name is read at once to derive ValidName.
        /// </summary>
        public Window(WindowData windowData)
        {
            _WindowData = windowData;
            ValidName = _WindowData.Name;
        }

        /// <summary>
        /// The lazy creation means AddChild, GetControlData and the visitors never see a null map,
        /// even after UnLoad.
        /// </summary>
        public Hashtable ControlMap
        {
            get
            {
                if (_ControlMap == null)
                    _ControlMap = new Hashtable(10);
                return _ControlMap;
            }
        }
        public ArrayList Children
        {
            get
            {
                return _Children;
            }
        }

        /// <summary>
        /// Returns null until AddFormChildControl has run at least once.
        /// </summary>
        public IList ChildControls
        {
            get
            {
                return _ChildControls;
            }
        }

        /// <summary>
        /// The entries come in hashtable order, not in the order they were added.
        /// </summary>
        public ICollection Controls
        {
            get
            {
                return ControlMap.Values;
            }
        }

        public Hashtable SelectionIndicator
        {
            get
            {
                if (_SelectionIndicator == null)
                    _SelectionIndicator = new Hashtable();
                return _SelectionIndicator;
            }
        }

        public Hashtable SelectedRowsList
        {
            get
            {
                if (_SelectedRowsList == null)
                    _SelectedRowsList = new Hashtable();
                return _SelectedRowsList;
            }
        }

        public Hashtable VHScrollPositionsList
        {
            get
            {
                if (_VHScrollPositionsList == null)
                    _VHScrollPositionsList = new Hashtable();
                return _VHScrollPositionsList;
            }
        }
        /// <summary>
        /// Creates the list on first use and does not check for duplicates.
        /// </summary>
        public void AddFormChildControl(Object childControl)
        {
            if (_ChildControls == null)
            {
                _ChildControls = new ArrayList();
            }
            _ChildControls.Add(childControl);
        }

        public bool IsActiveWindow
        {
            get
            {
                return _IsActiveWindow;
            }
            set
            {
                _IsActiveWindow = value;
            }
        }
        public bool IsOpen
        {
            get
            {
                return _IsOpen;
            }
            set
            {
                _IsOpen = value;
            }
        }
        public Window Parent
        {
            get
            {
                return _Parent;
            }
            set
            {
                _Parent = value;
            }
        }
        public WindowData WindowData
        {
            get
            {
                return _WindowData;
            }
            set
            {
                _WindowData = value;
            }
        }

        /// <summary>
        /// WindowData keeps the id as text. Convert.ToInt32 turns "42" into 42 and throws
        /// FormatException on non-numeric text, while the setter writes 42 back as "42".
        /// </summary>
        public int Id
        {
            get
            {
                return Convert.ToInt32(_WindowData.Id);
            }
            set
            {
                _WindowData.Id = Convert.ToString(value);
            }
        }

        public string Title
        {
            get
            {
                return _WindowData.Title;
            }
            set
            {
                _WindowData.Title = value;
            }
        }

        public string Name
        {
            get
            {
                return _WindowData.Name;
            }
        }

        /// <summary>
        /// The setter stores the value after getValidLabel converts it, so the value read back may
        /// not equal the value assigned.
        /// </summary>
        public string ValidName
        {
            get
            {
                return _ValidName;
            }
            set
            {
                _ValidName = ValidLabel.getValidLabel(value);
            }
        }


        public int Left
        {
            get
            {
                return _WindowData.Left;
            }
            set
            {
                _WindowData.Left = value;
            }
        }

        public int Top
        {
            get
            {
                return _WindowData.Top;
            }
            set
            {
                _WindowData.Top = value;
            }
        }

        public int Width
        {
            get
            {
                return _WindowData.Width;
            }
            set
            {
                _WindowData.Width = value;
            }
        }

        public int Height
        {
            get
            {
                return _WindowData.Height;
            }
            set
            {
                _WindowData.Height = value;
            }
        }

        public string ForegroundColor
        {
            get
            {
                return _WindowData.ForegroundColor;
            }
            set
            {
                _WindowData.ForegroundColor = value;
            }
        }

        public string BackgroundColor
        {
            get
            {
                return _WindowData.BackgroundColor;
            }
            set
            {
                _WindowData.BackgroundColor = value;
            }
        }

        public bool RightToLeft
        {
            get
            {
                return _WindowData.RightToLeft();
            }
        }

        /// <summary>
        /// Goes through WindowProperties.Presentation, so both must be non-null on the WindowData.
        /// </summary>
        public bool Visible
        {
            get
            {
                return _WindowData.WindowProperties.Presentation.Visible;
            }
            set
            {
                _WindowData.WindowProperties.Presentation.Visible = value;
            }
        }

        public bool IsModal
        {
            get
            {
                return _WindowData.IsModal();
            }
        }

        public bool IsModelessSingle
        {
            get
            {
                return _WindowData.IsModelessSingle;
            }
        }

        public bool IsModelessMultiple
        {
            get
            {
                return _WindowData.IsModelessMultiple();
            }
        }

        /// <summary>
        /// A primary dialog counts as a dialog even when WindowData.IsDialog() returns false.
        /// WindowCloser relies on this to pick which children to reparent.
        /// </summary>
        public bool IsDialog()
        {
            return _WindowData.IsDialog() || IsPrimaryDialog();
        }

        public bool HasSysMenu
        {
            get
            {
                return _WindowData.HasSysMenu();
            }
        }

        public bool HasMinimizeBox
        {
            get
            {
                return _WindowData.HasMinimizeBox();
            }
        }

        public bool HasMaximizeBox
        {
            get
            {
                return _WindowData.HasMaximizeBox();
            }
        }

        public bool IsMouseAligned
        {
            get
            {
                return _WindowData.IsMouseAligned();
            }
        }

        public bool IsSystemPlaced
        {
            get
            {
                return _WindowData.IsSystemPlaced();
            }
        }

        public string Font
        {
            get
            {
                return _WindowData.Font;
            }
            set
            {
                _WindowData.Font = value;
            }
        }

        public int FontSize
        {
            get
            {
                return _WindowData.FontSize;
            }
            set
            {
                _WindowData.FontSize = value;
            }
        }

        public string FontStyle
        {
            get
            {
                return _WindowData.FontStyle;
            }
            set
            {
                _WindowData.FontStyle = value;
            }
        }

        public IExportView ExportView
        {
            get
            {
                return _WindowData.ExportView;
            }
        }

        public UserExit UserExit
        {
            get
            {
                return _UserExit;
            }
            set
            {
                _UserExit = value;
            }
        }

        public bool HasErrmsgField
        {
            get
            {
                return _HasErrmsgField;
            }
            set
            {
                _HasErrmsgField = value;
            }
        }

        /// <summary>
        /// The order matters. The updater first handles the window, then MapExportViewToWindow
        /// pushes data into every control, and Refresh runs only after that. Child windows are
        /// visited last, so each child is refreshed after its parent.
        /// </summary>
        public void Accept(FormUpdater updater)
        {
            updater.Update(this);
            MapExportViewToWindow(updater);
            updater.Refresh(this);
            IEnumerator children = _Children.GetEnumerator();
            while (children.MoveNext())
            {
                updater.VisitViewable((IViewable)children.Current);
            }
        }

        /// <summary>
        /// Each child that is both a dialog and modal is handed to closer.Reparent, which moves it
        /// under this window's parent instead of closing it. Every other child is visited, which
        /// recursively closes its own subtree. This window is queued with closer.Close only after
        /// all its children have been handled.
        /// </summary>
        public void Accept(WindowCloser closer)
        {
            foreach (Window window in _Children)
            {
                if (window.IsDialog() && window.IsModal)
                    closer.Reparent(window);
                else closer.VisitWindow(window);
            }
            closer.Close(this);
        }
        /// <summary>
        /// Every control takes the visitor before SetValue runs for the window itself.
        /// </summary>
        public void Accept(RequestVisitor requestVisitor)
        {
            foreach (Control control in ControlMap.Values)
            {
                control.Accept(requestVisitor);
            }
            requestVisitor.SetValue(this);
        }
        /// <summary>
        /// The first control added with a given id is kept. A later control with the same id is
        /// silently ignored.
        /// </summary>
        public void AddChild(IViewable control)
        {
            if (!ControlMap.Contains(control.Id))
                ControlMap.Add(control.Id, control);
        }

        /// <summary>
        /// Adding the same window twice leaves one entry, which stops Accept from visiting a child
        /// twice.
        /// </summary>
        public void AddChildWindow(Window window)
        {
            if (!_Children.Contains(window))
                _Children.Add(window);
        }
        /// <summary>
        /// Searches depth-first in pre-order. This window is tested before its children, the
        /// children in list order, and the first match is returned. It returns null when nothing in
        /// the subtree matches.
        /// </summary>
        public Window Accept(WindowFinder finder)
        {
            if (finder.Compare(this))
                return this;
            foreach (Window window in _Children)
            {
                Window foundWindow = window.Accept(finder);
                if (foundWindow != null)
                    return foundWindow;
            }
            return null;
        }
        /// <summary>
        /// Looks for a match in three steps. First it looks for a window-level event equal to
        /// rawEvent, and the first match wins. Otherwise, if the control named by rawEvent has
        /// events, it returns the first of them. If neither applies, it builds a new Event from the
        /// control data and the raw event.
        /// </summary>
        public Event FindEvent(RawEvent rawEvent)
        {
            Event myEvent = null;

            foreach (Event tmpEvent in _WindowData.EventList)
            {
                if (rawEvent.Equals(tmpEvent))
                {
                    myEvent = tmpEvent;
                    break;
                }
            }

            // This branch runs only when no window-level event matched.
            if (myEvent == null)
            {
                ControlData controlData = GetControlData(rawEvent.ControlId);
                if (controlData != null)
                {
                    // Only the first control event is returned. The as cast yields null if that
                    // entry is not an Event.
                    if (controlData.EventList != null && controlData.EventList.Count > 0)
                    {
                        return controlData.EventList[0] as Event;
                    }
                }
                // The Command comes from the control's data when there is a control, and from the
                // raw event when there is none or the control's command is null.
                myEvent = new Event();
                if( controlData != null )
                    myEvent.Command = controlData.Command;
                if (myEvent.Command == null)
                    myEvent.Command = rawEvent.Command;
                // A new Event's Type is filled from the raw event whenever it is null or empty.
                if (myEvent.Type == null || myEvent.Type.Length == 0)
                    myEvent.Type = rawEvent.EventType;
                // A ControlId of 0 means the event belongs to the window. For example, ControlId 0
                // and WindowId 7 give Id 7, while ControlId 12 gives Id 12.
                myEvent.Id = (rawEvent.ControlId == 0) ? rawEvent.WindowId : rawEvent.ControlId;
                myEvent.WindowData = _WindowData;
            }
            return myEvent;
        }

        /// <summary>
        /// Only removes this window from its parent's child list. Its controls, children and Parent
        /// reference stay as they were.
        /// </summary>
        public void Close()
        {
            if (_Parent != null)
            {
                _Parent.RemoveChild(this);
            }
        }
        public bool IsPrimary()
        {
            return _WindowData.IsPrimary();
        }
        public bool IsPrimaryDialog()
        {
            return _WindowData.IsPrimaryDialog();
        }
        /// <summary>
        /// Controls receive the updater in hashtable order, and Accept(FormUpdater) calls this
        /// between Update and Refresh.
        /// </summary>
        public void MapExportViewToWindow(FormUpdater updater)
        {
            foreach (Control control in ControlMap.Values)
            {
                control.Accept(updater);
            }
        }

        public void RemoveChild(Window window)
        {
            _Children.Remove(window);
        }
        public void SetParent(Window activeWindow)
        {
            Parent = activeWindow;
        }
        /// <summary>
        /// Returns null for an unknown id. An entry that exists but is not a Control makes the cast
        /// throw InvalidCastException.
        /// </summary>
        public ControlData GetControlData(int controlId)
        {
            if (ControlMap.Contains(controlId))
                return ((Control)ControlMap[controlId]).CtrlData;
            return null;
        }

        public bool HasClientValidation
        {
            get
            {
                return _HasClientValidation;
            }
            set
            {
                _HasClientValidation = value;
            }
        }

        public bool HasDisabledBy
        {
            get
            {
                return _HasDisabledBy;
            }
            set
            {
                _HasDisabledBy = value;
            }
        }

        public bool HasHeadHtmlText
        {
            get
            {
                return _HasHeadHtmlText;
            }
            set
            {
                _HasHeadHtmlText = value;
            }
        }

        public bool HasDefaultButton
        {
            get
            {
                return _HasDefaultButton;
            }
            set
            {
                _HasDefaultButton = value;
            }
        }

        public string DefaultButtonId
        {
            get
            {
                return _DefaultButtonId;
            }
            set
            {
                _DefaultButtonId = value;
            }
        }

        public bool DelayImgClick
        {
            get
            {
                return _DelayImgClick;
            }
            set
            {
                _DelayImgClick = value;
            }
        }

        public string CursorUniqueId
        {
            get
            {
                return _CursorUniqueId;
            }
            set
            {
                _CursorUniqueId = value;
            }
        }

        public string InitialFocusName
        {
            get
            {
                return _InitialFocusName;
            }
            set
            {
                _InitialFocusName = value;
            }
        }

        /// <summary>
        /// True whenever WindowData carries any BackgroundBitmap object, whatever its contents.
        /// </summary>
        public bool HasBackgroundBitmap
        {
            get
            {
                if (_WindowData.BackgroundBitmap != null)
                    return true;
                else
                    return false;
            }            
        }

        /// <summary>
        /// Returns null when there is no bitmap, so callers need not check HasBackgroundBitmap
        /// first.
        /// </summary>
        public string BackgroundBitmapName
        {
            get
            {
                if (HasBackgroundBitmap)
                    return _WindowData.BackgroundBitmap.BitmapName;
                else
                    return null;
            }
        }

        /// <summary>
        /// Returns a space character when there is no bitmap.
        /// </summary>
        public char BackgroundBitmapUsage
        {
            get
            {
                if (HasBackgroundBitmap)
                    return _WindowData.BackgroundBitmap.Usage;
                else
                    return ' ';
            }
        }

        public ICloseWindow ICloseWindow
        {
            get
            {
                return _ICloseWindow;
            }
            set
            {
                _ICloseWindow = value;
            }
        }

        /// <summary>
        /// Created on first access with this window and reused for every later call.
        /// </summary>
        public IDotNotationWindow DotNotationWindow
        {
            get
            {
                if (_DotNotationWindow == null)
                {
                    _DotNotationWindow = new DotNotationWindow( this );
                }
                return _DotNotationWindow;
            }
        }

        /// <summary>
        /// Matches on WindowData.EventWindowId, not Id. If this window does not match, each child
        /// subtree is searched recursively in order, and the first non-null result is returned. It
        /// returns null when no window in the tree matches.
        /// </summary>
        public Window this[int id]
        {
            get
            {
                if (id == WindowData.EventWindowId)
                {
                    return this;
                }
                else
                {
                    Window foundWindow;
                    Window windowFound = null;
                    foreach (Window window in Children)
                    {
                        foundWindow = window[id];
                        if (foundWindow != null)
                        {
                            windowFound = foundWindow;
                            break;
                        }
                    }
                    return windowFound;
                }
            }
        }
        /// <summary>
        /// Drops both control collections while keeping WindowData and the child windows.
        /// Afterwards ControlMap returns a fresh empty table and ChildControls returns null.
        /// </summary>
        public void UnLoad()
        {
            _ChildControls = null;
            _ControlMap = null;
        }
    }
}
