/*
 * Captures the position, size and on/off options for a browser window from the attributes of one
 * XML element. The XML constructor reads attributes in document order and routes each recognized
 * name to its property. Position and size stay as the raw attribute text. The six option flags
 * each keep a single character. Unknown attribute names are ignored, and absent ones leave strings
 * null and chars '\0'.
 */
using System;
using System.Xml;

namespace bravavia.gen.fmrt
{
    [Serializable]
    public class BrowserWinProperty
    {
        public BrowserWinProperty()
        {
        }

        /// <summary>
        /// Requires an element node, since XmlNode.Attributes is null for other node types and the
        /// loop condition would throw.
        /// </summary>
        public BrowserWinProperty(XmlNode node)
        {

            for (int i = 0; i < node.Attributes.Count; ++i)
            {
                XmlAttribute a = node.Attributes[i];

                // The four anchor and size values are copied verbatim, so "100", "50%" or "" are
                // all accepted unchanged. Every flag attribute goes through Convert.ToChar, which
                // succeeds only for exactly one character. For example, "Y" gives 'Y', while "Yes"
                // or "" throw FormatException and stop the whole construction.
                if (a.Name == "BWinAnchorX")
                    BWinAnchorX = a.Value;
                else if (a.Name == "BWinAnchorY")
                    BWinAnchorY = a.Value;
                else if (a.Name == "BWinWidth")
                    BWinWidth = a.Value;
                else if (a.Name == "BWinHeight")
                    BWinHeight = a.Value;
                else if (a.Name == "BWinResizable")
                    BWinResizable = Convert.ToChar(a.Value);
                else if (a.Name == "BWinLocation")
                    BWinLocation = Convert.ToChar(a.Value);
                else if (a.Name == "BWinStatusbar")
                    BWinStatusbar = Convert.ToChar(a.Value);
                else if (a.Name == "BWinToolbar")
                    BWinToolbar = Convert.ToChar(a.Value);
                else if (a.Name == "BWinMenubar")
                    BWinMenubar = Convert.ToChar(a.Value);
                else if (a.Name == "BWinScrollbar")
                    BWinScrollbar = Convert.ToChar(a.Value);

            }
        }

        /// <summary>
        /// Kept as strings, so no numeric check happens here. Any parsing of these values falls to
        /// whatever code reads them.
        /// </summary>
        private string _BWinAnchorX;
        private string _BWinAnchorY;
        private string _BWinWidth;
        private string _BWinHeight;
        /// <summary>
        /// Each flag stores the raw character, with case preserved. A flag whose attribute was
        /// absent reads '\0', not a space.
        /// </summary>
        private char _BWinResizable;
        private char _BWinLocation;
        private char _BWinStatusbar;
        private char _BWinToolbar;
        private char _BWinMenubar;
        private char _BWinScrollbar;

        // Property Method
        public string BWinAnchorX
        {
            get { return _BWinAnchorX; }
            set { _BWinAnchorX = value; }
        }

        // Property Method
        public string BWinAnchorY
        {
            get { return _BWinAnchorY; }
            set { _BWinAnchorY = value; }
        }

        // Property Method
        public string BWinWidth
        {
            get { return _BWinWidth; }
            set { _BWinWidth = value; }
        }

        // Property Method
        public string BWinHeight
        {
            get { return _BWinHeight; }
            set { _BWinHeight = value; }
        }

        // Property Method
        public char BWinResizable
        {
            get { return _BWinResizable; }
            set { _BWinResizable = value; }
        }

        // Property Method
        public char BWinLocation
        {
            get { return _BWinLocation; }
            set { _BWinLocation = value; }
        }

        // Property Method
        public char BWinStatusbar
        {
            get { return _BWinStatusbar; }
            set { _BWinStatusbar = value; }
        }

        // Property Method
        public char BWinToolbar
        {
            get { return _BWinToolbar; }
            set { _BWinToolbar = value; }
        }

        // Property Method
        public char BWinMenubar
        {
            get { return _BWinMenubar; }
            set { _BWinMenubar = value; }
        }

        // Property Method
        public char BWinScrollbar
        {
            get { return _BWinScrollbar; }
            set { _BWinScrollbar = value; }
        }
    }
}
