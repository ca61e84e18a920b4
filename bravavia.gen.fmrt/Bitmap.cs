/*
 * Holds the image file names and two typed settings for one bitmap, read from the attributes of a
 * single XML element. The XML constructor copies each recognized attribute through its property in
 * document order and ignores unknown names. The parameterless constructor leaves strings null,
 * NumberSegments 0 and Usage '\0'.
 */
using System;
using System.Xml;

namespace bravavia.gen.fmrt 
{
    [Serializable]
    public class Bitmap {
        public Bitmap() {
        }

        /// <summary>
        /// The node must be an element, because XmlNode.Attributes is null for other node types and
        /// the loop would throw.
        /// </summary>
        public Bitmap(XmlNode node)
        {

            for (int i = 0; i < node.Attributes.Count; ++i)
            {
                XmlAttribute a = node.Attributes[i];

                // Names match case-sensitively. Usage must be exactly one character or
                // Convert.ToChar throws FormatException. NumberSegments uses Convert.ToInt32, so
                // "3" gives 3, while "" or "x" throw FormatException and values past the int range
                // throw OverflowException.
                if (a.Name == "BitmapName")
                    BitmapName = a.Value;
                else if (a.Name == "Usage")
                    Usage = Convert.ToChar(a.Value);
                else if (a.Name == "NumberSegments")
                    NumberSegments = Convert.ToInt32(a.Value);
                else if (a.Name == "DisabledBitmapName")
                    DisabledBitmapName = a.Value;
                else if (a.Name == "PushedBitmapName")
                    PushedBitmapName = a.Value;
                else if (a.Name == "FocusedBitmapName")
                    FocusedBitmapName = a.Value;
            }
        }

        /// <summary>
        /// The name strings are kept exactly as written in the XML. They are not checked for
        /// existence or resolved to a path here.
        /// </summary>
        private string _BitmapName;
        private int _NumberSegments;
        private char _Usage;
        private string _DisabledBitmapName;
        private string _PushedBitmapName;
        private string _FocusedBitmapName;

        // Property Method
        public string BitmapName
        {
            get { return _BitmapName; }
            set { _BitmapName = value; }
        }

        // Property Method
        public int NumberSegments
        {
            get { return _NumberSegments; }
            set { _NumberSegments = value; }
        }

        // Property Method
        public char Usage
        {
            get { return _Usage; }
            set { _Usage = value; }
        }

        // Property Method
        public string DisabledBitmapName
        {
            get { return _DisabledBitmapName; }
            set { _DisabledBitmapName = value; }
        }

        // Property Method
        public string PushedBitmapName
        {
            get { return _PushedBitmapName; }
            set { _PushedBitmapName = value; }
        }

        // Property Method
        public string FocusedBitmapName
        {
            get { return _FocusedBitmapName; }
            set { _FocusedBitmapName = value; }
        }
    }
}
