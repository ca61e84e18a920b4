/*
 * Reads model-wide runtime settings from the child elements of an XML node in one pass: model and
 * database names, DBMS type, number separators, dialect and culture, code page, namespace, message
 * file and version. It also builds a TranDataList from the TranDataList child. After construction
 * the settings are read-only.
 */
using System;
using System.Xml;

namespace bravavia.gen.fmrt
{
    [Serializable]
    public class ExtensionTable
    {
        private string _ModelName;
        private string _DatabaseName;
        private string _DbmsType;
        private char _DecimalSeperator;
        private char _ThousandsSeperator;
        private string _Dialect;
        private string _Culture;
        private bool _IsDefaultDialect;
        private string _IefVersion;
        private string _MessageFile;
        private string _CodePage;
        private TranDataList _TranDataList;
        private string _NameSpace;

        /// <summary>
        /// lmName is used only when constructing the TranDataList. Unknown children are ignored, a
        /// repeated child overwrites the earlier one, and missing children leave nulls, '\0' or
        /// false.
        /// </summary>
        public ExtensionTable(string lmName, XmlNode node)
        {
            XmlNode childNode;
            for (int i = 0; i < node.ChildNodes.Count; i++)
            {
                childNode = node.ChildNodes[i];
                // The separator children go through Convert.ToChar, which throws unless the text
                // is exactly one character. For example, "," works, but "" or " ," throws.
                if (childNode.Name == "ModelName")
                    _ModelName = childNode.InnerText;
                else if (childNode.Name == "DatabaseName")
                    _DatabaseName = childNode.InnerText;
                else if (childNode.Name == "DbmsType")
                    _DbmsType = childNode.InnerText;
                else if (childNode.Name == "DecimalSeperator")
                    _DecimalSeperator = Convert.ToChar(childNode.InnerText);
                else if (childNode.Name == "ThousandsSeperator")
                    _ThousandsSeperator = Convert.ToChar(childNode.InnerText);
                else if (childNode.Name == "Dialect")
                    _Dialect = childNode.InnerText;
                else if (childNode.Name == "Culture")
                    _Culture = childNode.InnerText;
                else if (childNode.Name == "CodePage")
                    _CodePage = childNode.InnerText;
                else if (childNode.Name == "NameSpace")
                    _NameSpace = childNode.InnerText;
                else if (childNode.Name == "IsDefaultDialect")
                {
                    // Only the exact text "1" sets the flag. "true", "Y" or " 1" all leave it
                    // false.
                    if ("1".Equals(childNode.InnerText))
                        _IsDefaultDialect = true;
                }
                else if (childNode.Name == "IefVersion")
                    _IefVersion = childNode.InnerText;
                else if (childNode.Name == "MessageFile")
                    _MessageFile = childNode.InnerText;
                else if (childNode.Name == "TranDataList")
                    _TranDataList = new TranDataList(lmName, childNode);
            }
        }

        public string ModelName
        {
            get { return (_ModelName); }
        }

        public string DatabaseName
        {
            get { return (_DatabaseName); }
        }

        public string DbmsType
        {
            get { return (_DbmsType); }
        }

        public char DecimalSeperator
        {
            get { return (_DecimalSeperator); }
        }

        public char ThousandsSeperator
        {
            get { return (_ThousandsSeperator); }
        }

        public string Dialect
        {
            get { return (_Dialect); }
        }

        public string Culture
        {
            get { return (_Culture); }
        }

        public bool IsDefaultDialect
        {
            get { return (_IsDefaultDialect); }
        }

        public string IefVersion
        {
            get { return (_IefVersion); }
        }

        public string MessageFile
        {
            get { return (_MessageFile); }
        }

        public string CodePage
        {
            get { return (_CodePage); }
        }

        public TranDataList TranDataList
        {
            get { return (_TranDataList); }
        }

        public string NameSpace
        {
            get { return (_NameSpace); }
        }
    }
}
