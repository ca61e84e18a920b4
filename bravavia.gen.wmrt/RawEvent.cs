/*
 * Carries one raw input event for matching against generated events. It holds the ids of the
 * control, window and event window, plus the event type, handler name, command, parameters and
 * trancode. A new instance starts with type "Start".
 */
using System;
using bravavia.gen.fmrt;
namespace bravavia.gen.wmrt
{
    public class RawEvent
    {        
        public const string START_EVENT = "Start";  
        public const string SYSTEM_CLOSE = "SystemClose";
        public const string OPEN_EVENT = "Open";
        public const string CLOSE_EVENT = "Close";
        public const string ACTIVATE_EVENT = "Activated";
        public const string DEACTIVATE_EVENT = "Deactivated";


        public int ControlId
        {
            get
            {
                return _ControlId;
            }
            set
            {
                _ControlId = value;
            }
        }
        public Command Command
        {
            get
            {
                return _Command;
            }
            set
            {
                _Command = value;
            }
        }
        public string CommandParms
        {
            get
            {
                return _CommandParms;
            }
            set
            {
                _CommandParms = value;
            }
        }
        public string EventHandler
        {
            get
            {
                return _EventHandler;
            }
            set
            {
                _EventHandler = value;
            }
        }
        public string EventType
        {
            get
            {
                return _EventType;
            }
            set
            {
                _EventType = value;
            }
        }
        public string Trancode
        {
            get
            {
                return _Trancode;
            }
            set
            {
                _Trancode = value;
            }
        }
        public int WindowId
        {
            get
            {
                return _WindowId;
            }
            set
            {
                _WindowId = value;
            }
        }
        public int EventWindowId
        {
            get
            {
                return _EventWindowId;
            }
            set
            {
                _EventWindowId = value;
            }
        }
        public RawEvent()
        {
            _EventType = RawEvent.START_EVENT;
        }

        /// <summary>
        /// Matches when either ControlId or EventWindowId equals the event's Id and the type
        /// strings are equal by value, case-sensitively. Example: ControlId 5, EventWindowId 2 and
        /// EventType "Close" match an event with Id 2 and Type "Close", but not one with Id 2 and
        /// Type "Open". This is an overload, not an override of object.Equals.
        /// </summary>
        public bool Equals(Event genEvent)
        {
            return (ControlId == genEvent.Id || EventWindowId == genEvent.Id) && EventType == genEvent.Type;
        }
        
        /// <summary>
        /// This and the other string overloads parse with Convert.ToInt32: null gives 0 and
        /// non-numeric text throws FormatException.
        /// </summary>
        public void SetWindowId(string wId)
        {
            this.WindowId = Convert.ToInt32(wId);
        }

        public void SetWindowId(int wId)
        {
            this.WindowId = wId;
        }

        public void SetEventWindowId(string wId)
        {
            this.EventWindowId = Convert.ToInt32(wId);
        }

        public void SetEventWindowId(int wId)
        {
            this.EventWindowId = wId;
        }

        public void SetControlId(string wId)
        {
            this.ControlId = Convert.ToInt32(wId);
        }

        public void SetControlId(int wId)
        {
            this.ControlId = wId;
        }

        /// <summary>
        /// Shallow copy: the clone shares the same Command object, so changes made to that object
        /// show through both instances.
        /// </summary>
        public RawEvent Clone()
        {
            return (RawEvent)this.MemberwiseClone();
        }

        private int _ControlId;
        private Command _Command;
        private string _CommandParms;
        private string _EventHandler;
        private string _EventType;
        private string _Trancode;
        private int _WindowId;
        private int _EventWindowId;
}
}
