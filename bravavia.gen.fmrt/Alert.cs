/*
 * Holds one alert's location, message, title and a single-character message type. Values are set
 * only by the constructor and are read-only afterwards.
 */
using System;

namespace bravavia.gen.fmrt
{
    [Serializable]
    public class Alert
    {
        private string _Location;
        private string _Message;
        private string _Title;
        private char _MsgType;

        public string Location
        {
            get { return (_Location); }
        }

        public string Message
        {
            get { return (_Message); }
        }

        public string Title
        {
            get { return (_Title); }
        }

        public char MsgType
        {
            get { return (_MsgType); }
        }

        /// <summary>
        /// Arguments are stored exactly as given. Null strings are kept as null, and msgtype is not
        /// checked against any set of values.
        /// </summary>
        public Alert(string location, string message, string title, char msgtype)
        {
            _Location = location;
            _Message = message;
            _Title = title;
            _MsgType = msgtype;
        }
    }
}
