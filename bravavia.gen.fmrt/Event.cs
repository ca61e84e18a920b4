/*
 * Describes one UI or flow event read from an XML element: control id, event type, handler name,
 * command, map flag and OLE flag. It also carries a Command and WindowData attached later by
 * callers. The type predicates compare the stored type with the string constants using ordinal
 * equality. Flow and ReturnFlow are the only types not treated as window events. The parameterless
 * constructor makes a startup event with id -1. The copy constructor and Clone give an independent
 * Event whose strings and Command come from Clone calls. IsMapping decides from MapFlag and the
 * type whether mapping applies.
 */
using System;
using System.Xml;

namespace bravavia.gen.fmrt
{
    [Serializable]
    public class Event
    {
        public const string EVENT_DEFAULT = "Default";
        public const string EVENT_OPEN = "Open";
        public const string EVENT_CLOSE = "Close";
        public const string EVENT_CANCEL = "Cancel";
        public const string EVENT_OK = "Ok";
        public const string EVENT_ACTIVATE = "Activated";
        public const string EVENT_DEACTIVATE = "Deactivated";
        public const string EVENT_CLICK = "Click";
        public const string EVENT_DOUBLECLICK = "DoubleClick";
        public const string EVENT_CHANGED = "Changed";
        public const string EVENT_GAINFOCUS = "GainFocus";
        public const string EVENT_LOSEFOCUS = "LoseFocus";
        public const string EVENT_LEFTMOUSEBTNDOWN = "LeftMouseBtnDown";
        public const string EVENT_LEFTMOUSEBTNUP = "LeftMouseBtnUp";
        public const string EVENT_RIGHTMOUSEBTNDOWN = "RightMouseBtnDown";
        public const string EVENT_RIGHTMOUSEBTNUP = "RightMouseBtnUp";
        public const string EVENT_MOUSEENTER = "MouseEnter";
        public const string EVENT_MOUSEEXIT = "MouseExit";
        public const string EVENT_COMMAND = "Command";
        public const string EVENT_SCROLLTOP = "ScrollTop";
        public const string EVENT_SCROLLBOTTOM = "ScrollBottom";
        public const string EVENT_FLOW = "Flow";
        public const string EVENT_RETURNFLOW = "ReturnFlow";

        private int _Id;
        private string _Type;
        private string _Handler;
        private string _MapFlag;
        private int _OleFlag;
        private WindowData _WindowData;
        private string _Ecommand;
        private Command _Command;
        private bool _IsUDE;

        public bool IsEventDefault()
        {
            return (EVENT_DEFAULT.Equals(_Type));
        }

        public bool IsEventOpen()
        {
            return (EVENT_OPEN.Equals(_Type));
        }

        public bool IsEventClose()
        {
            return (EVENT_CLOSE.Equals(_Type));
        }

        public bool IsEventCancel()
        {
            return (EVENT_CANCEL.Equals(_Type));
        }

        public bool IsEventOk()
        {
            return (EVENT_OK.Equals(_Type));
        }

        public bool IsEventActivate()
        {
            return (EVENT_ACTIVATE.Equals(_Type));
        }

        public bool IsEventDeactivate()
        {
            return (EVENT_DEACTIVATE.Equals(_Type));
        }

        public bool IsEventClick()
        {
            return (EVENT_CLICK.Equals(_Type));
        }

        public bool IsEventDoubleClick()
        {
            return (EVENT_DOUBLECLICK.Equals(_Type));
        }

        public bool IsLeftMouseBtnDown()
        {
            return (EVENT_LEFTMOUSEBTNDOWN.Equals(_Type));
        }

        public bool IsLeftMouseBtnUp()
        {
            return (EVENT_LEFTMOUSEBTNUP.Equals(_Type));
        }

        public bool IsRightMouseBtnDown()
        {
            return (EVENT_RIGHTMOUSEBTNDOWN.Equals(_Type));
        }

        public bool IsRightMouseBtnUp()
        {
            return (EVENT_RIGHTMOUSEBTNUP.Equals(_Type));
        }

        public bool IsEventChanged()
        {
            return (EVENT_CHANGED.Equals(_Type));
        }

        public bool IsEventCommand()
        {
            return (EVENT_COMMAND.Equals(_Type));
        }

        public bool IsEventScrollTop()
        {
            return (EVENT_SCROLLTOP.Equals(_Type));
        }

        public bool IsEventScrollBottom()
        {
            return (EVENT_SCROLLBOTTOM.Equals(_Type));
        }

        public bool IsEventFlow()
        {
            return (EVENT_FLOW.Equals(_Type));
        }

        public bool IsEventReturnFlow()
        {
            return (EVENT_RETURNFLOW.Equals(_Type));
        }

        /// <summary>
        /// Id -1 is the value the parameterless constructor assigns. An XML ControlId of -1 also
        /// counts as a startup event.
        /// </summary>
        public bool IsStartupEvent()
        {
            return (_Id == -1);
        }

        /// <summary>
        /// Any type other than Flow or ReturnFlow counts as a window event. That includes an empty
        /// type and unknown strings.
        /// </summary>
        public bool IsWindowEvent()
        {
            return (!IsEventFlow() && !IsEventReturnFlow());
        }

        /// <summary>
        /// ControlId, EventType, EventHandler, MapFlag and OleFlag must all be present.
        /// GetNamedItem returns null for a missing attribute, and reading .Value then throws.
        /// ControlId and OleFlag must also parse as integers.
        /// </summary>
        public Event(XmlNode node)
        {
            _Id = Convert.ToInt32(node.Attributes.GetNamedItem("ControlId").Value);
            _Type = node.Attributes.GetNamedItem("EventType").Value;
            _Handler = node.Attributes.GetNamedItem("EventHandler").Value;
            // Command is the only optional attribute. A missing one becomes "", never null, so
            // Ecommand is always safe to compare.
            if (node.Attributes.GetNamedItem(EVENT_COMMAND) != null)
            {
                _Ecommand = node.Attributes.GetNamedItem(EVENT_COMMAND).Value;
            }
            else
            {
                _Ecommand = "";
            }
            _MapFlag = node.Attributes.GetNamedItem("MapFlag").Value;
            _OleFlag = Convert.ToInt32(node.Attributes.GetNamedItem("OleFlag").Value);
        }

        /// <summary>
        /// MapFlag is a single space rather than "Y" or "N", so IsMapping on a new default event
        /// returns true unless the type is later set to Changed.
        /// </summary>
        public Event()
        {
            _Id = -1;
            _Handler = "";
            _Type = "";
            _Ecommand = "";
            _MapFlag = " ";
            _OleFlag = 0;
        }

        /// <summary>
        /// Requires Type, Handler, Ecommand and MapFlag to be non-null, because Clone is called on
        /// each. The Command is cloned only when present. WindowData is assigned from the source as
        /// is, and IsUDE is not copied.
        /// </summary>
        public Event(Event e)
        {
            _Id = e.Id;
            _Type = (string)e.Type.Clone();
            _Handler = (string)e.Handler.Clone();
            _Ecommand = (string)e.Ecommand.Clone();
            _MapFlag = (string)e.MapFlag.Clone();
            _OleFlag = e.OleFlag;
            if (e.Command != null)
                _Command = (Command)e.Command.Clone();
            _WindowData = e.WindowData;
        }

        public int Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        public string Type
        {
            get { return _Type; }
            set { _Type = value; }
        }

        public string Handler
        {
            get { return _Handler; }
            set { _Handler = value; }
        }

        public string MapFlag
        {
            get { return _MapFlag; }
            set { _MapFlag = value; }
        }

        public int OleFlag
        {
            get { return _OleFlag; }
            set { _OleFlag = value; }
        }

        public WindowData WindowData
        {
            get { return _WindowData; }
            set { _WindowData = value; }
        }

        public string Ecommand
        {
            get { return _Ecommand; }
            set { _Ecommand = value; }
        }

        public Command Command
        {
            get { return _Command; }
            set { _Command = value; }
        }

        public Event Clone()
        {
            return new Event(this);
        }

        /// <summary>
        /// Not an override of object.Equals. It matches an id and type pair, with the type compared
        /// by string value. For example, Equals(5, "Click") is true only for control 5 with type
        /// "Click".
        /// </summary>
        public bool Equals(int controlId, string eventType)
        {
            return (_Id == controlId && _Type == eventType);
        }

        /// <summary>
        /// "Y" always maps. "N" never maps. Any other flag maps unless the type is Changed. So a
        /// flag of " " with type Click gives true, and with type Changed gives false.
        /// </summary>
        public bool IsMapping()
        {
            bool result = true;

            if (!"Y".Equals(MapFlag))
            {
                if ("N".Equals(MapFlag))
                {
                    result = false;
                }

                if (EVENT_CHANGED.Equals(Type))
                {
                    result = false;
                }
            }

            return (result);
        }

        public bool IsUDE
        {
            get { return (_IsUDE); }
            set { _IsUDE = value; }
        }
    }
}
