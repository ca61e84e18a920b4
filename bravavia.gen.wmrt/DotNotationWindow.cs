/*
 * Exposes a runtime Window to dot-notation scripting. Position, size, caption, visibility and
 * background color read and write through to the wrapped Window, while most other properties
 * return fixed values and drop writes. Controls are found by scanning the window's Controls list,
 * either singly through FindControl or in groups through FindControls, which widens some type
 * names to related control types and filters some buttons and menu items. Group results are
 * wrapped in a DotNotationCollection, and single results are the control's own DotNotationControl
 * object. Colors pass through ConvertColor, which swaps the byte order between the script's
 * integer form and the window's hex string.
 */
using System; 
using System.Collections;

using bravavia.gen.wmrt;
namespace bravavia.gen.wmrt
{

    [Serializable]
	public class DotNotationWindow : IDotNotationWindow
	{
        /// <summary>
        /// The wrapped window; SetWindow can swap it after construction, and every pass-through
        /// property reads whichever window is current.
        /// </summary>
        private Window _Window;
        /// <summary>
        /// Used only by the Application property; nothing else in this class reads or sets it.
        /// </summary>
        private object _Application;

        public DotNotationWindow(Window window)
        {
            SetWindow(window);
        }

        public void SetWindow(Window window)
        {
            _Window = window;
        }

        /// <summary>
        /// Swaps the lowest and third-lowest bytes and drops the top byte, so 0xRRGGBB becomes
        /// 0xBBGGRR and back again. Example: 0x112233 gives 0x11 + 0x22 * 256 + 0x33 * 65536 =
        /// 0x332211, and converting that again returns 0x112233.
        /// </summary>
        public int ConvertColor(int color)
        {
            return ((color >> 16) & 0xFF) + ((color >> 8) & 0xFF) * 256 + (color & 0xFF) * 65536;
        }

        /// <summary>
        /// Returns the DotNotationControl of the first matching control in list order, or null if
        /// none matches. A null name matches on ControlType alone; any other name matches on Name
        /// with a case-sensitive comparison and ignores type entirely.
        /// </summary>
        public IDotNotationControl FindControl(string name, string type)
        {
            foreach (Control control in _Window.Controls)
            {
                if (name == null)
                {
                    if (control.ControlType.Equals(type))
                    {
                        return control.DotNotationControl;
                    }
                }
                else
                {
                    if (control.Name.Equals(name))
                    {
                        return control.DotNotationControl;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Collects, in list order, the DotNotationControl of every control whose ControlType
        /// equals type, plus related types for some requested names; an unmatched type yields an
        /// empty list, never null.
        /// </summary>
        public ArrayList FindControls(string type)
        {
            ArrayList array = new ArrayList();

            foreach (Control control in _Window.Controls)
            {
                if (control.ControlType.Equals(type))
                {
                    // Buttons are left out when their Id equals the window data's EventWindowId or
                    // is 60; every other control of the requested type is kept.
                    if (control.ControlType.Equals("Button") &&
                       control.Id != _Window.WindowData.EventWindowId &&
                       control.Id != 60)
                    {
                        array.Add(control.DotNotationControl);
                    }
                    else
                        if (!control.ControlType.Equals("Button"))
                    {
                        array.Add(control.DotNotationControl);
                    }
                }
                else
                    if (type.Equals("SingleLineEdit"))
                    {
                        // A "SingleLineEdit" request also collects MultiLineEdit controls, so
                        // Fields returns both kinds.
                        if (control.ControlType.Equals("MultiLineEdit"))
                        {
                            array.Add(control.DotNotationControl);
                        }
                    }
                else
                    if (type.Equals("Button"))
                    {
                        // A "Button" request also collects BitmapButton controls, and these skip
                        // the Id filter applied to plain buttons.
                        if (control.ControlType.Equals("BitmapButton"))
                        {
                            array.Add(control.DotNotationControl);
                        }
                    }
                else
                    if (type.Equals("DropDownNoEntry"))
                    {
                        // A "DropDownNoEntry" request also collects PermValueList controls.
                        if (control.ControlType.Equals("PermValueList"))
                        {
                            array.Add(control.DotNotationControl);
                        }
                    }
                else
                    if (type.Equals("Menu"))
                    {
                        if (control.ControlType.Equals("MenuItem"))
                        {
                            // A "Menu" request collects MenuItem controls unless their attributes
                            // mark them system-generated; controls typed "Menu" itself are taken
                            // by the first branch.
                            if (!control.CtrlData.Attributes.SysGenned)
                                array.Add(control.DotNotationControl);
                        }
                    }     
            }
            return array;
        }
        
        public string ObjectType
        {
            get
            {
                return "Window";
            }
            // This setter and the setters of several later properties are empty, so scripts may
            // assign them, but the value is discarded and the getter's fixed or wrapped result
            // stands.
            set
            {
            }
        }


        public object Application
        {
            get
            {
                return _Application;
            }
            set
            {
                _Application = value;
            }
        }

        public string Name
        {
            get
            {
                return _Window.Name;
            }
            set
            {
            }
        }

        public object Parent
        {
            get
            {
                // Gives the parent window's own dot-notation wrapper, or null for a window with no
                // parent.
                return (_Window.Parent == null ? null : _Window.Parent.DotNotationWindow);
            }
            set
            {
            }
        }

        public int Handle
        {
            get
            {
                return 0;
            }
            set
            {
            }
        }

        public string BitmapBackground
        {
            get
            {
                return "";
            }
            set
            {
            }
        }

        public int Left
        {
            get
            {
                return _Window.Left;
            }
            set
            {
                _Window.Left = value;
            }
        }
        
        public int Top
        {
            get
            {
                return _Window.Top;
            }
            set
            {
                _Window.Top = value; 
            }
        }

        public int Width
        {
            get
            {
                return _Window.Width;
            }
            set
            {
                _Window.Width = value;
            }
        }
        
        public int Height
        {
            get
            {
                return _Window.Height;
            }
            set
            {
                _Window.Height = value;
            }
        }

        public int BackgroundColor
        {
            get
            {
                // The stored color is a hex string that is parsed base 16 and then byte-swapped,
                // so "ff0000" reads back as 0x0000FF, which is 255.
                return ConvertColor(Convert.ToInt32(_Window.BackgroundColor, 16));
            }
            set
            {
                // Swapped back and written as at least six lowercase hex digits, so 255 is stored
                // as "ff0000".
                _Window.BackgroundColor = ConvertColor(value).ToString("x6");
            }
        }

        public string Enabled
        {
            get
            {
                return "True";
            }
            set
            {
            }
        }
        
        public string Visible
        {
            get
            {
                return (_Window.Visible ? "True" : "False");
            }
            set
            {
                // Any casing of "true" makes the window visible and every other string hides it; a
                // null value throws from ToUpper.
                _Window.Visible = ("TRUE".Equals(value.ToUpper())?true:false);
            }
        }

        public string Focus
        {
            get
            {
                return "";
            }
            set
            {
            }
        }

        public string Maximized
        {
            get
            {
                return "";
            }            
            set
            {
            }
        }
        
        public string Minimized
        {
            get
            {
                return "";
            }            
            set
            {
            }
        }

        public string BitmapDisplayMode
        {
            get
            {
                return "";
            }
            set
            {
            }
        }

        public string Caption
        {
            get
            {                
                return _Window.Title;
            }     
            set
            {
                _Window.Title = value;
            }
        }


        public void SetBitmapBackground(string bitmapName, string fileName, string drawingMode)
        {
        }

        public void Redraw()
        {
        }

        public void Close()
        {
            // Closing is handed to the window's ICloseWindow together with its WindowData.
            _Window.ICloseWindow.CloseWindow(_Window.WindowData);
        }

        /// <summary>
        /// This and every other single-control lookup below passes a null type, so it matches by
        /// name alone: Button("x") returns whatever control is named "x", even a list box.
        /// </summary>
        public object Field(string name)
        {
            return this.FindControl(name, null);
        }

        /// <summary>
        /// The plural lookups pass a ControlType name to FindControls, so each one gets the
        /// widening and button or menu filtering applied there.
        /// </summary>
        public object Fields()
        {
            return new DotNotationCollection(this.FindControls("SingleLineEdit"));
        }

        public object Menu(string name)
        {
            return this.FindControl(name, null);
        }

        public object Menus()
        {
            return new DotNotationCollection(this.FindControls("Menu"));
        }
        
        public object Button(string name)
        {
            return this.FindControl(name, null);
        }

        public object Buttons()
        {
            return new DotNotationCollection(this.FindControls("Button"));
        }

        public object ListBox(string name)
        {
            return this.FindControl(name, null);
        }

        public object ListBoxes()
        {
            return new DotNotationCollection(this.FindControls("ListBox"));
        }


        public object EnterableListBox(string name)
        {
            return this.FindControl(name, null);
        }

        public object EnterableListBoxes()
        {
            return new DotNotationCollection(this.FindControls("EnterableListBox"));
        }

        public object DropDownList(string name)
        {
            return this.FindControl(name, null);
        }

        public object DropDownLists()
        {
            return new DotNotationCollection(this.FindControls("DropDownNoEntry"));
        }

        public object EnterableDropDownList(string name)
        {
            return this.FindControl(name, null);
        }

        public object EnterableDropDownLists()
        {
            return new DotNotationCollection(this.FindControls("DropDownEntry"));
        }

        public object RadioButtonGroup(string name)
        {
            return this.FindControl(name, null);
        }

        public object RadioButtonGroups()
        {
            return new DotNotationCollection(this.FindControls("RadioButtonGroup"));
        }

        public object CheckBox(string name)
        {
            return this.FindControl(name, null);
        }

        public object CheckBoxes()
        {
            return new DotNotationCollection(this.FindControls("CheckBox"));
        }

        public object Picture(string name)
        {
            return this.FindControl(name, null);
        }

        public object Pictures()
        {
            return new DotNotationCollection(this.FindControls("Bitmap"));
        }

        public object Literal(string name)
        {
            return this.FindControl(name, null);
        }

        public object Literals()
        {
            return new DotNotationCollection(this.FindControls("StaticLiteral"));
        }

        public object GroupBox(string name)
        {
            return this.FindControl(name, null);
        }

        public object GroupBoxes()
        {
            return new DotNotationCollection(this.FindControls("GroupBoxLiteral"));
        }

        public object OleArea(string name)
        {
            return this.FindControl(name, null);
        }

        public object OleAreas()
        {
            return new DotNotationCollection(this.FindControls("OleArea"));
        }

        public object OleControl(string name)
        {
            return this.FindControl(name, null);
        }

        public object OleControls()
        {
            return new DotNotationCollection(this.FindControls("OleControl"));
        }

        public object ToolBar()
        {
            // ToolBar and StatusBar match on type only and return the first such control, or null
            // if the window has none.
            return this.FindControl(null, "ToolBar");
        }

        public object StatusBar()
        {
            return this.FindControl(null, "StatusBar");
        }

        public object PermValueList(string name)
        {
            return this.FindControl(name, null);
        }

        public object PermValueLists()
        {
            return new DotNotationCollection(this.FindControls("PermValueList"));
        }

    }
}
