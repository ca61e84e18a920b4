/*
 * Holds an exit state's value, message and type, filled from the attributes of an XML element
 * through the public setters. Any field can be changed after construction.
 */
using System;
using System.Xml;

namespace bravavia.gen.fmrt
{
    [Serializable]
    public class ExitState
    {
        private string _Value;
        private string _Message;
        private string _Type;

        public ExitState(XmlNode node)
        {
            XmlAttribute attribute;
            for (int i = 0; i < node.Attributes.Count; i++)
            {
                attribute = node.Attributes[i];
                // Attribute names are matched exactly. Other attributes are ignored, and a missing
                // one leaves its property null.
                if (attribute.Name == "Value")
                    Value = attribute.Value;
                else if (attribute.Name == "Message")
                    Message = attribute.Value;
                else if (attribute.Name == "Type")
                    Type = attribute.Value;
            }
        }

        public string Value
        {
            get { return (_Value); }
            set { _Value = value; }
        }

        public string Message
        {
            get { return (_Message); }
            set { _Message = value; }
        }

        public string Type
        {
            get { return (_Type); }
            set { _Type = value; }
        }
    }
}
