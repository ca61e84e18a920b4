/*
 * Builds a flat, serializable bag of control settings from the attributes of one XML element. The
 * XML constructor walks the element's attributes once and copies each recognized name into a field
 * through its property, so setter logic such as the derived read-only flag runs during parsing.
 * Most values stay as the raw attribute text. A few become bools by exact, case-sensitive
 * comparison, or become an int or a char. Attribute names it does not recognize are skipped
 * without error.
 */
using System;
using System.Xml;

namespace bravavia.gen.fmrt
{
    /// <summary>
    /// Marks the class for runtime serialization, which stores the private fields. That includes
    /// the derived _IsReadOnly, so a restored copy keeps it in step with _ReadOnly.
    /// </summary>
    [Serializable]
    public class Attributes
    {
        /// <summary>
        /// Leaves every field at its initializer or type default. For example, HyperLinkType is '
        /// ', SelectionType is '\0', ListSize is 0, every bool is false and every string is null.
        /// </summary>
        public Attributes()
        {
        }

        /// <summary>
        /// The node must have a non-null Attributes collection. XmlNode returns null there for
        /// non-element nodes, so passing one throws at the loop condition. An attribute that is
        /// absent leaves its field at the default shown by the parameterless constructor.
        /// </summary>
        public Attributes(XmlNode node)
        {

            // Attributes are applied in document order. Order matters only where two names write
            // the same field: with IsDefaultPushButton="Y" followed by IsDefault="0", IsDefault
            // ends up false, because the later "1" test overwrites the earlier "Y" test.
            for (int i = 0; i < node.Attributes.Count; ++i)
            {
                XmlAttribute a = node.Attributes[i];

                // Matching is exact and case-sensitive, so "id" or "ID" is ignored. Bool
                // attributes are true only for the exact text tested: "Y" for IsDefaultPushButton,
                // SysGenned, HScroll, VScroll, AdjustPosition and ShowBorder, and "1" for
                // IsDefault and HorizontalMenu. So "y" or "Yes" gives false. ListSize goes through
                // Convert.ToInt32, which throws FormatException for text such as "" or "ten" and
                // OverflowException past the int range. SelectionType takes only the first
                // character, so "AB" gives 'A' and an empty value throws IndexOutOfRangeException.
                // HyperLinkType goes through Convert.ToChar, which throws FormatException unless
                // the text is exactly one character.
                if (a.Name == "Id")
                    Id = a.Value;
                else if (a.Name == "String")
                    Str = a.Value;
                else if (a.Name == "AutoScroll")
                    AutoScroll = a.Value;
                else if (a.Name == "MarginBox")
                    MarginBox = a.Value;
                else if (a.Name == "ReadOnly")
                    ReadOnly = a.Value;
                else if (a.Name == "AutoTab")
                    AutoTab = a.Value;
                else if (a.Name == "PassWord")
                    PassWord = a.Value;
                else if (a.Name == "Caption")
                    Caption = a.Value;
                else if (a.Name == "MnemonicKey")
                    MnemonicKey = a.Value;
                else if (a.Name == "Value")
                    Value = a.Value;
                else if (a.Name == "IsDefaultPushButton")
                    _IsDefault = "Y".Equals(a.Value);
                else if (a.Name == "IsDefault")
                    _IsDefault = "1".Equals(a.Value);
                else if (a.Name == "Accelerator")
                    Accelerator = a.Value;
                else if (a.Name == "AccelKey")
                    AccelKey = a.Value;
                else if (a.Name == "HAlign")
                    HAlign = a.Value;
                else if (a.Name == "VAlign")
                    VAlign = a.Value;
                else if (a.Name == "StdMenu")
					StdMenu = a.Value;
				else if (a.Name == "SysGenned")
					SysGenned = "Y".Equals(a.Value);
				else if (a.Name == "HorizontalMenu")
					HorizontalMenu = a.Value.Equals("1");
				else if (a.Name == "DomDivId")
					DomDivId = a.Value;
				else if (a.Name == "Separator")
					Separator = a.Value;
				else if (a.Name == "OnValue")
					OnValue = a.Value;
                else if (a.Name == "OffValue")
					OffValue = a.Value;
				else if (a.Name == "EditAlign")
					EditAlign = a.Value;
				else if (a.Name == "WordWrap")
					WordWrap = a.Value;
				else if (a.Name == "HScroll")
					HorizontalScroll = a.Value.Equals("Y");
				else if (a.Name == "VScroll")
					VerticalScroll = a.Value.Equals("Y");
				else if (a.Name == "ListSize")
					ListSize = Convert.ToInt32(a.Value);
				else if(a.Name == "ListType")
					ListType = a.Value;
				else if(a.Name == "AdjustPosition")
					AdjustPosition = a.Value.Equals("Y");
				else if(a.Name == "ShowBorder")
					ShowBorder = a.Value.Equals("Y");
				else if (a.Name == "SelectionType")
					SelectionType = a.Value[0];
				else if (a.Name == "OleFileName")
					OleFileName = a.Value;
				else if (a.Name == "Location")
					Location = a.Value;
				else if (a.Name == "GroupBoxId")
					GroupBoxId = a.Value;
				else if (a.Name == "HyperLinkType")
					HyperLinkType = Convert.ToChar(a.Value);
				else if (a.Name == "TargetURL")
					TargetURL = a.Value;
    }
		}
		
		/// <summary>
		/// Stays '\0' when the XML has no SelectionType attribute, because only the first character
		/// of a present value is stored.
		/// </summary>
		char _SelectionType;
		bool _AdjustPosition;
        bool _ShowBorder;
		string _ListType;
        /// <summary>
        /// Remains 0 when ListSize is absent. A present but non-numeric value never reaches this
        /// field, because the constructor throws first.
        /// </summary>
        int _ListSize;
        bool _HorizontalScroll;
        bool _VerticalScroll;
        string _Id;
		string _Str;
        string _AutoScroll;
        string _MarginBox;
        string _ReadOnly;
        /// <summary>
        /// Derived only by the ReadOnly setter and never assigned anywhere else, so it always
        /// matches the last string given to ReadOnly.
        /// </summary>
        bool _IsReadOnly;
        string _AutoTab;
        string _PassWord;
		string _Caption;
		string _MnemonicKey;
		string _Value;
        /// <summary>
        /// Written by two attribute names with different true markers, and also directly by the
        /// IsDefault setter.
        /// </summary>
        bool _IsDefault;
        string _Accelerator;
        string _AccelKey;
        string _HAlign;
        string _VAlign;
        string _Separator;
        string _StdMenu;
		/// <summary>
		/// The explicit false matches the bool default, so a missing SysGenned attribute reads as
		/// false either way.
		/// </summary>
		bool _SysGenned = false;
        string _OnValue;
        string _OffValue;
        string _EditAlign;
		string _WordWrap;
        bool _HorizontalMenu;
        string _DomDivId;
        string _OleFileName;
        string _Location;
        string _GroupBoxId = null;
        /// <summary>
        /// Starts as a space rather than '\0', so an element without HyperLinkType is
        /// distinguishable from one whose value failed to parse, which would have thrown instead.
        /// </summary>
        char _HyperLinkType = ' ';
        string _TargetURL = null;
        
        // Property Method
        public char SelectionType
        {
            get { return _SelectionType;  }
            set { _SelectionType = value ; }
        }

        // Property Method
        public bool AdjustPosition
        {
            get { return _AdjustPosition;  }
            set { _AdjustPosition = value ; }
        }

        // Property Method
        public bool ShowBorder
        {
            get { return _ShowBorder;  }
            set { _ShowBorder = value ; }
        }

        // Property Method
        public string ListType
        {
            get { return _ListType;  }
            set { _ListType = value ; }
        }

        // Property Method
        public int ListSize
        {
            get { return _ListSize;  }
            set { _ListSize = value ; }
        }

        // Property Method
        public bool HorizontalScroll
        {
            get { return _HorizontalScroll;  }
            set { _HorizontalScroll = value ; }
        }

        // Property Method
        public bool VerticalScroll
        {
            get { return _VerticalScroll;  }
            set { _VerticalScroll = value ; }
        }

        // Property Method
   		public string Id
        {
            get { return _Id; }
            set { _Id = value; }
        }
		
		// Property Method
        public string Str
        {
            get { return _Str;  }
            set { _Str = value ; }
        }

        // Property Method
        public string AutoScroll
        {
            get { return _AutoScroll; }
            set { _AutoScroll = value; }
        }

        // Property Method
        public string MarginBox
        {
            get { return _MarginBox; }
            set { _MarginBox = value; }
        }

        // Property Method
        public string ReadOnly
        {
            get
            {
                return _ReadOnly;
            }
            // Setting the raw string also recomputes _IsReadOnly: "Y" gives true, while "N", "y",
            // "" or null give false. Both fields change together, so they cannot drift apart.
            set
            {
                _ReadOnly = value;
                _IsReadOnly = "Y".Equals(value);
            }
        }

        /// <summary>
        /// Has no setter. Changing the flag means assigning ReadOnly, which keeps the raw text and
        /// the bool consistent.
        /// </summary>
        public bool IsReadOnly
        {
            get { return _IsReadOnly;  }
        }
        
        // Property Method
        public string AutoTab
        {
            get { return _AutoTab; }
            set { _AutoTab = value; }
        }

        // Property Method
        public string PassWord
        {
            get { return _PassWord; }
            set { _PassWord = value; }
        }

        // Property Method
		public string Caption
        {
            get
            {
                return _Caption;
            }
            set
            {
                _Caption = value;
            }
		}
		
		// Property Method
		public string MnemonicKey
        {
           get
            {
                return _MnemonicKey;
            }
            set
            {
				_MnemonicKey = value;
            }
		}
		
		// Property Method
        public string Value
        {
            get
            {
                return _Value;
            }
            set
            {
                _Value = value;
            }
        }

        // Property Method
        public bool IsDefault
        {
            get { return _IsDefault; }
            // Writing here bypasses both XML spellings and sets the flag directly, without keeping
            // any of the original text.
            set { _IsDefault = value; }
        }

        // Property Method
        public string Accelerator
        {
            get { return _Accelerator; }
            set { _Accelerator = value; }
        }

        // Property Method
        public string AccelKey
        {
            get { return _AccelKey; }
            set { _AccelKey = value; }
        }

        // Property Method
        public string HAlign
        {
            get { return _HAlign; }
            set { _HAlign = value; }
        }

        // Property Method
        public string VAlign
        {
            get { return _VAlign; }
            set { _VAlign = value; }
        }

        // Property Method
        public string Separator
        {
            get { return _Separator; }
            set { _Separator = value; }
        }

        // Property Method
        public string StdMenu
        {
            get { return _StdMenu; }
            set { _StdMenu = value; }
        }

		// Property Method
		public bool SysGenned
        {
            get
            {
                return _SysGenned;
            }
            set
            {
				_SysGenned = value;
            }
		}
		
		// Property Method
        public string OnValue
        {
            get
            {
                return _OnValue;
            }
            set
            {
                _OnValue = value;
            }
        }

        // Property Method
        public string OffValue
        {
            get
            {
                return _OffValue;
            }
            set
            {
                _OffValue = value;
            }
        }
        
		// Property Method
        public string EditAlign
        {
            get
            {
                return _EditAlign;
            }
            set
            {
                _EditAlign = value;
            }
        }
       
		// Property Method
        public string WordWrap
        {
            get
            {
                return _WordWrap;
            }
            set
            {
                _WordWrap = value;
            }
		}
		
        // Property Method
		public bool HorizontalMenu
        {
            get
            {
                return _HorizontalMenu;
            }
            set
            {
				_HorizontalMenu = value;
            }
        }

        // Property Method
        public string DomDivId
        {
            get
            {
                return _DomDivId;
            }
            set
            {
				_DomDivId = value;
            }
        }

        // Property Method
        public string OleFileName
        {
            get { return _OleFileName;  }
            set { _OleFileName = value ; }
        }

        // Property Method
        public string Location
        {
            get { return _Location;  }
            set { _Location = value ; }
        }

        // Property Method
        public string GroupBoxId
        {
            get { return _GroupBoxId; }
            set { _GroupBoxId = value; }
        }

        // Property Method
        public char HyperLinkType
        {
            // Holds the single character parsed by Convert.ToChar, or the initial space when the
            // attribute was not present.
            get { return _HyperLinkType; }
            set { _HyperLinkType = value; }
        }

        // Property Method
        public string TargetURL
        {
            get { return _TargetURL; }
            set { _TargetURL = value; }
        }
    }
}
