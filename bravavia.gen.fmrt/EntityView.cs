/*
 * Reads a Src/Dest pair of names from the attributes of an XML element and exposes them read-only.
 */
using System;
using System.Xml;

namespace bravavia.gen.fmrt
{
    [Serializable]
    public class EntityView
    {
        private string _Src;
        private string _Dest;

        /// <summary>
        /// Attributes other than Src and Dest are ignored, and a missing one leaves its value null.
        /// </summary>
        public EntityView(XmlNode node)
        {
            XmlAttribute attribute;
            for (int i = 0; i < node.Attributes.Count; i++)
            {
                attribute = node.Attributes[i];
                if (attribute.Name == "Src")
                    _Src = attribute.Value;
                else if (attribute.Name == "Dest")
                    _Dest = attribute.Value;
            }
        }

        public string Src
        {
            get { return (_Src); }
        }

        public string Dest
        {
            get { return (_Dest); }
        }
    }
}
