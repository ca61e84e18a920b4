using System;
using System.Collections;
using System.Reflection;
using bravavia.gen.amrt;
using bravavia.gen.wmrt;


namespace bravavia.gen.amrt
{

	#region IDotNotationApplication

	[ Serializable() ]
	public class DotNotationApplication : IDotNotationApplication {

		public DotNotationApplication(IDotNotationWindowManager windowManager) 
		{
			SetWindowManager( windowManager );
		}

		private IDotNotationWindowManager  _WindowManager =null;

		public void SetWindowManager( IDotNotationWindowManager windowManager ) 
		{
			_WindowManager = windowManager;
		}

		public IDotNotationWindowManager GetWindowManager() 
		{
			return _WindowManager;
		}


		private Control ControlFromWindow( Window window, string controlName )
		{
			window.DotNotationWindow.Application = this;			
			foreach (Control ctrl in window.Controls) {
				if( ctrl.Name.Equals( controlName ) ) {
					return ctrl;
				}
			}
			return null;
		}


		private Control ControlFromChildWindow( Window win, string controlName )
		{
			Control ctrl = null;
			foreach (Window childWin in win.Children) {
				ctrl = ControlFromWindow( childWin, controlName );
				if( ctrl == null ) {
					ctrl = ControlFromChildWindow( childWin, controlName );
				}
				if( ctrl != null ) {
					break;
				}
			}
			return ctrl;
		}


		private IDotNotationControl FindControl( string controlName )
		{
			if( controlName != null )
			{
				int Start = controlName.IndexOf('.')+1;
				int End = controlName.IndexOf('(');
				
				if( Start > 0 && End > Start )
					controlName = controlName.Substring(Start,End-Start);
			
				foreach( Window win in _WindowManager.WindowList ) {
					Control ctrl = ControlFromWindow( win, controlName );
					if( ctrl == null ) {
						ctrl = ControlFromChildWindow( win, controlName );
					}
					if( ctrl != null ) {
						return ctrl.DotNotationControl;
					}
				}
			}
			return null;
		}


        #region IDotNotationApplication Members

        public object Parent
        {
            get
            {
                return this;
            }
           
        }

        public string ObjectType
        {
            get
            {
                return "Application";	// Always Return String
            }
           
        }

        public string Name
        {
            get
            {
                // This throws if there is no active window. The name comes from the active
                // window's load module, not from a fixed value.
                return _WindowManager.ActiveWindow.WindowData.LoadModuleName;
            }
           
        }

        public string FullName
        {
            get
            {
                return Name;
            }
           
        }

        #endregion

        #region IDotNotationApplication Members


        public object Application
        {
            get
            {
                return this;
            }
           
        }

        #endregion

        #region IDotNotationApplication Members

        /// <summary>
        /// Only top-level windows and their direct children are searched, unlike the control
        /// lookup, which recurses. A window's own name is checked before its children's names.
        /// </summary>
        public object Window(string name)
        {
            
            foreach (Window win in _WindowManager.WindowList)
            {
                if (win.Name.Equals(name))
                {
                    win.DotNotationWindow.Application = this;
                    return win.DotNotationWindow;
                }
               
                foreach (Window srwin in win.Children)
                {
                    if (srwin.Name.Equals(name))
                    {
                        srwin.DotNotationWindow.Application = this;
                        return srwin.DotNotationWindow;
                    }
                }
                
            }
            
            return null;
        }

        /// <summary>
        /// The list is flattened: each top-level window is followed by its direct children. Every
        /// entry gets its Application set to this application.
        /// </summary>
        public object Windows()
        {
            ArrayList al=new ArrayList();
            foreach (Window win in _WindowManager.WindowList)
            {
                win.DotNotationWindow.Application = this;
                al.Add(win.DotNotationWindow);
                foreach (Window srwin in win.Children)
                {
                    srwin.DotNotationWindow.Application = this;
                    al.Add(srwin.DotNotationWindow);
                }
            }
            return new DotNotationCollection(al);
        }

        public object CurrentWindow()
        {
            IDotNotationWindow currentWin= _WindowManager.ActiveWindow.DotNotationWindow;
            // An Application that is already set is kept, so a window owned by another application
            // object is not re-pointed.
            if(currentWin.Application == null)
            currentWin.Application = this;
            return currentWin;
           
        }

        #endregion

        #region IDotNotationApplication Members

        public object GetObject(string filename, string classname)
        {
            
           
            // A name containing a backslash is treated as a file path and loaded with LoadFrom.
            // Otherwise it is treated as an assembly name and loaded with Load.
            string[] str = filename.Split('\\');
            
            try
            {
                Assembly assem;
                if (str.Length > 1)
                {
                    assem = Assembly.LoadFrom(filename);
                }
                else
                {
                    assem = Assembly.Load(filename);
                }

                
                // Load failures, bad paths and constructor exceptions are all swallowed, and each
                // of them ends in a null return.
                object obj = assem.CreateInstance(classname);
                if (obj != null)
                { 
                    return obj;
                }
            }
            catch(Exception)
            {
            }
            
            return null;
           
        }



        public object CreateObject(string classname)
        {
            return null;
        }

        /// <summary>
        /// Assemblies already loaded in the domain are reused before anything is loaded. codebase
        /// and fullname must be non-null, because their Length is read. An empty string disables
        /// that criterion.
        /// </summary>
        public object CreateNetObject(string codebase, string fullname, string type,object arraylist)
        {
            AppDomain appDomain = AppDomain.CurrentDomain;
            Assembly[] assemblyList = appDomain.GetAssemblies();
            Assembly assembly = null;

            string[] codebaseParts;
            string codebaseName = null;

            if (codebase.Length != 0)
            {
                codebaseParts = codebase.Split('\\');
                // Only the file name part of codebase is compared, in lower case. For example,
                // "C:\\Lib\\My.dll" matches any loaded assembly whose file is named my.dll.
                codebaseName = codebaseParts[codebaseParts.Length-1].ToLower();
            }

            foreach (Assembly assem in assemblyList)
            {
                string assemblyName = null;
               
                
                if (codebase.Length > 0)
                {
                    // An assembly with no file location, or one emitted in memory, yields an empty
                    // name here, so it can only match by full name.
                    String[] assemblyParts = (assem.IsDynamic ? "" : assem.Location).Split('\\');
                    assemblyName= assemblyParts[assemblyParts.Length-1].ToLower();
                }

                // The full name is compared case-insensitively. Either criterion is enough, and
                // the first matching assembly in domain order is used.
                if ((fullname.Length > 0 && assem.FullName.ToLower().Equals(fullname.ToLower())) ||
                    (codebase.Length > 0 && assemblyName.Equals(codebaseName)))
                {
                    assembly = assem;
                    break;
                }
            }

            if (assembly == null)
            {
                try
                {
                    // Loading by full name is tried first. The codebase path is used only if that
                    // throws, and if both fail the result is null.
                    assembly = Assembly.Load(fullname);
                }
                catch (Exception)
                {
                    try
                    {
                        assembly = Assembly.LoadFrom(codebase);
                    }
                    catch (Exception)
                    {
                    }
                } 
            }

            if (assembly != null)
            {
                try
                {
                    /*create instance of the object. Without arguments the
                    object constructor without arguments is called.*/
                  
                    ArrayList args = null;
                    if (arraylist != null)
                        args = (ArrayList)arraylist;

                    Object obj = null;
                 
                    // With no arguments, the public parameterless constructor is used.
                    if ((args == null) || (args.Count == 0))
                        obj = assembly.CreateInstance(type);
                    else
                    {
                        object[] argTypes;
                        
                        argTypes = new object[args.Count];
                        int j = 0;

                        foreach (object element in args)
                            argTypes[j++] = element;

                        // The type name is matched ignoring case. The public constructor is chosen
                        // by the runtime types of the given arguments, in list order.
                        obj = assembly.CreateInstance(type, true, BindingFlags.Instance | BindingFlags.Public, null, argTypes, null, null);
                    }

                    if (obj != null)
                    {
                        return obj;
                    }
                }
                catch (Exception)
                {
                }
            }
            return null;
        }

        #endregion

        #region IDotNotationApplication Members

        public void RunClientOperation(Object unknown)
        {
            // Do Nothing
        }

        #endregion

        #region IDotNotationApplication Members

        public void Quit() 
        {
           
        }

        #endregion

        #region IDotNotationApplication Members
        private int GetColorFromUser()
		{
			return -1;
		}
		#endregion

		/// <summary>
		/// Background color of control with the specified name.
		/// </summary>
		/// <param name="controlName"> Name of control.</param>
		/// <param name="newColor"> New background color.</param>
		#region IDotNotationApplication Members

        public int BackgroundColor( string controlName, int newColor ) {
			IDotNotationControl ctrl = FindControl( controlName );
			if( ctrl != null ) {
				// -1 means "ask the user". Because GetColorFromUser always returns -1, such a call
				// leaves the colour unchanged and returns -1.
				if( newColor == -1 ) {
					newColor = GetColorFromUser();
				}
				if( newColor != -1 ) {
					ctrl.BackgroundColor = newColor;
				}
				// The value returned is the colour applied, or -1 when nothing was applied.
				return newColor;
			}
			else {
				// Only the background colour falls back to a window with this name when no control
				// matches.
				IDotNotationWindow win = Window(controlName) as IDotNotationWindow;
				if( win != null ) {
					if( newColor == -1 ) {
						newColor = GetColorFromUser();
					}
					if( newColor != -1 ) {
						win.BackgroundColor = newColor;
					}
					return newColor;
				}
				else {
					return -1;
				}
			}
		}

		#endregion

		#region IDotNotationApplication Members

		public int ForegroundColor( string controlName, int newColor )
		{
			IDotNotationControl ctrl = FindControl( controlName );
			if( ctrl != null ) {
				if( newColor == -1 ) {
					newColor = GetColorFromUser();
				}
				if( newColor != -1 ) {
					ctrl.ForegroundColor = newColor;
				}
				return newColor;
			}
			else {
				// The window lookup here has no effect. When no control is found, the result is
				// always -1.
				IDotNotationWindow win = Window(controlName) as IDotNotationWindow;
				if( win != null ) {
				}
				return -1;
			}
		}

		#endregion

		#region IDotNotationApplication Members

		#region IDotNotationApplication Members

        public int PromptBackgroundColor( string controlName, int newColor ) {
			IDotNotationControl ctrl = FindControl( controlName );
			if( ctrl != null ) {
				if( newColor == -1 ) {
					newColor = GetColorFromUser();
				}
				if( newColor != -1 ) {
					ctrl.PromptBackgroundColor = newColor;
				}
				return newColor;
			}
			else {
				IDotNotationWindow win = Window(controlName) as IDotNotationWindow;
				if( win != null ) {
				}
				return -1;
			}
		}

		public int PromptForegroundColor( string controlName, int newColor ) {
			IDotNotationControl ctrl = FindControl( controlName );
			if( ctrl != null ) {
				if( newColor == -1 ) {
					newColor = GetColorFromUser();
				}
				if( newColor != -1 ) {
					ctrl.PromptForegroundColor = newColor;
				}
				return newColor;
			}
			else {
				IDotNotationWindow win = Window(controlName) as IDotNotationWindow;
				if( win != null ) {
				}
				return -1;
			}
		}
		#endregion

		#endregion

		#region IDotNotationApplication Members

#region IDotNotationApplication Members

        /// <summary>
		/// Left property of control with specified name.
		/// </summary>
		/// <param name="controlName"> Control name.</param>
		/// <returns> Left property of control. 0 for a conrol that is not found.</returns>
        public int GetLeft(string controlName)
        {
            // The size and position getters return 0 when the control is not found, which cannot
            // be told apart from a real 0. The setters silently do nothing in that case.
            IDotNotationControl ctrl = FindControl(controlName);
            if (ctrl != null)
            {
                return ctrl.Left;
            }
            return 0;
        }

		/// <summary>
		/// Left property of control with specified name.
		/// </summary>
		/// <param name="controlName"> Control name.</param>
		/// <param name="newLeft"> Left position in the form to be set. </param>
        public void SetLeft(string controlName, int newLeft)
        {
			IDotNotationControl ctrl = FindControl( controlName );
			if( ctrl != null ) {
				ctrl.Left = newLeft;
			}
		}

		/// <summary>
		/// Top property of control with specified name.
		/// </summary>
		/// <param name="controlName"> Control name.</param>
		/// <returns> Top property of control. 0 for a conrol that is not found.</returns>
        public int GetTop(string controlName)
        {
            IDotNotationControl ctrl = FindControl(controlName);
            if (ctrl != null)
            {
                return ctrl.Top;
            }
            return 0;
        }


		/// <summary>
		/// Top property of control with specified name.
		/// </summary>
		/// <param name="controlName"> Control name.</param>
		/// <param name="newTop"> Top position in the form to be set. </param>
        public void SetTop(string controlName, int newTop)
        {
			IDotNotationControl ctrl = FindControl( controlName );
			if( ctrl != null ) {
				ctrl.Top = newTop;
			}
		}


		/// <summary>
		/// Width property of control with specified name.
		/// </summary>
		/// <param name="controlName"> Control name.</param>
		/// <returns> Width property of control. 0 for a conrol that is not found.</returns>
        public int GetWidth(string controlName)
        {
            IDotNotationControl ctrl = FindControl(controlName);
            if (ctrl != null)
            {
                return ctrl.Width;
            }
            return 0;
        }

		/// <summary>
		/// Width property of control with specified name.
		/// </summary>
		/// <param name="controlName"> Control name.</param>
		/// <param name="newWidth"> Width in the form to be set. </param>
        public void SetWidth(string controlName, int newWidth)
        {
			IDotNotationControl ctrl = FindControl( controlName );
			if( ctrl != null ) {
				ctrl.Width = newWidth;
			}
		}

		/// <summary>
		/// Height property of control with specified name.
		/// </summary>
		/// <param name="controlName"> Control name.</param>
		/// <returns> Height property of control. 0 for a conrol that is not found.</returns>
        public int GetHeight(string controlName)
        {
            IDotNotationControl ctrl = FindControl(controlName);
            if (ctrl != null)
            {
                return ctrl.Height;
            }
            return 0;
        }

		/// <summary>
		/// Height property of control with specified name.
		/// </summary>
		/// <param name="controlName"> Control name.</param>
		/// <param name="newHeight"> Height in the form to be set. </param>
        public void SetHeight(string controlName, int newHeight)
        {
			IDotNotationControl ctrl = FindControl( controlName );
			if( ctrl != null ) {
				ctrl.Height = newHeight;
			}
		}
        #endregion
		#endregion

		#region IDotNotationApplication Members
		/// <summary>
		/// Prompt Left property of control with specified name.
		/// </summary>
		/// <param name="controlName"> Control name.</param>
		/// <returns> Left property of control. 0 for a conrol without prompt or that is not found.</returns>
        public int GetPromptLeft(string controlName)
        {
            IDotNotationControl ctrl = FindControl(controlName);
            if (ctrl != null)
            {
                return ctrl.PromptLeft;
            }
            return 0;
        }

		/// <summary>
		/// Prompt Left property of control with specified name.
		/// </summary>
		/// <param name="controlName"> Control name.</param>
		/// <param name="newLeft"> Left position of prompt in the form to be set. </param>
        public void SetPromptLeft(string controlName, int newLeft)
        {
			IDotNotationControl ctrl = FindControl( controlName );
			if( ctrl != null ) {
				ctrl.PromptLeft = newLeft;
			}
		}

		/// <summary>
		/// Prompt Top property of control with specified name.
		/// </summary>
		/// <param name="controlName"> Control name.</param>
		/// <returns> Top property of control. 0 for a conrol without prompt or that is not found.</returns>
        public int GetPromptTop(string controlName)
        {
            IDotNotationControl ctrl = FindControl(controlName);
            if (ctrl != null)
            {
                return ctrl.PromptTop;
            }
            return 0;
        }


		/// <summary>
		/// Prompt Top property of control with specified name.
		/// </summary>
		/// <param name="controlName"> Control name.</param>
		/// <param name="newTop"> Top position of prompt in the form to be set. </param>
        public void SetPromptTop(string controlName, int newTop)
        {
			IDotNotationControl ctrl = FindControl( controlName );
			if( ctrl != null ) {
				ctrl.PromptTop = newTop;
			}
		}


		/// <summary>
		/// Prompt Width property of control with specified name.
		/// </summary>
		/// <param name="controlName"> Control name.</param>
		/// <returns> Width property of control. 0 for a conrol without prompt or that is not found.</returns>
        public int GetPromptWidth(string controlName)
        {
            IDotNotationControl ctrl = FindControl(controlName);
            if (ctrl != null)
            {
                return ctrl.PromptWidth;
            }
            return 0;
        }

		/// <summary>
		/// Prompt Width property of control with specified name.
		/// </summary>
		/// <param name="controlName"> Control name.</param>
		/// <param name="newWidth"> Width of prompt in the form to be set. </param>
        public void SetPromptWidth(string controlName, int newWidth)
        {
			IDotNotationControl ctrl = FindControl( controlName );
			if( ctrl != null ) {
				ctrl.PromptWidth = newWidth;
			}
		}

		/// <summary>
		/// Prompt Height property of control with specified name.
		/// </summary>
		/// <param name="controlName"> Control name.</param>
        /// <returns> Height property of control. 0 for a conrol without prompt or that is not found.</returns>
        public int GetPromptHeight(string controlName)
        {
            IDotNotationControl ctrl = FindControl(controlName);
            if (ctrl != null)
            {
                return ctrl.PromptHeight;
            }
            return 0;
        }

		/// <summary>
		/// Prompt Height property of control with specified name.
		/// </summary>
		/// <param name="controlName"> Control name.</param>
		/// <param name="newHeight"> Height of prompt in the form to be set. </param>
        public void SetPromptHeight(string controlName, int newHeight)
        {
			IDotNotationControl ctrl = FindControl( controlName );
			if( ctrl != null ) {
				ctrl.PromptHeight = newHeight;
			}
		}

		#endregion

		#region IDotNotationApplication Members

		/// <summary>
		/// Visible property of control with specified name.
		/// </summary>
		/// <param name="controlName"> Control name.</param>
        /// <returns> Visible property of control. null for a conrol that is not found.</returns>
        public String GetVisible(string controlName)
        {
            // A missing control gives null, not an empty string.
            IDotNotationControl ctrl = FindControl(controlName);
            if (ctrl != null)
            {
                return ctrl.Visible;
            }
            return null;
        }

		/// <summary>
		/// Visible property of control with specified name.
		/// </summary>
		/// <param name="controlName"> Control name.</param>
		/// <param name="newVisible"> Visibility in the form to be set. </param>
        public void SetVisible(string controlName, String newVisible)
        {
			IDotNotationControl ctrl = FindControl( controlName );
			if( ctrl != null ) {
				ctrl.Visible = newVisible;
			}
		}

		#endregion

		#region IDotNotationApplication Members

		#region IDotNotationApplication Members
		/// <summary>
		/// Caption property of control with specified name.
		/// </summary>
		/// <param name="controlName"> Control name.</param>
        /// <returns> Caption property of control. null for a conrol that is not found.</returns>
        public String GetCaption(string controlName)
        {
            IDotNotationControl ctrl = FindControl(controlName);
            if (ctrl != null)
            {
                return ctrl.Caption;
            }
            return null;
        }

		/// <summary>
		/// Caption property of control with specified name.
		/// </summary>
		/// <param name="controlName"> Control name.</param>
		/// <param name="newCaption"> New caption to be set. </param>
        public void SetCaption(string controlName, String newCaption)
        {
			IDotNotationControl ctrl = FindControl( controlName );
			if( ctrl != null ) {
				ctrl.Caption = newCaption;
			}
		}
		#endregion
		#endregion

		#region IDotNotationApplication Members

		/// <summary>
		/// Paramaterless handle of control with the specified name.
		/// </summary>
		/// <param name="controlName"> Name of control.</param>
		/// <returns> Handle to the control.</returns>
        public int GetHandle(string controlName)
        {
            IDotNotationControl ctrl = FindControl(controlName);
            if (ctrl != null)
            {
                return ctrl.Handle;
            }
            return 0;
        }

		#endregion

		#region IDotNotationApplication Members

		#region IDotNotationApplication Members
		/// <summary>
		/// Set the font for a control with the specified name.
		/// </summary>
		/// <param name="controlName"> Control name.</param>
		/// <param name="fontName"> Name of new font.</param>
		/// <param name="fontStyle"> Style of new font.</param>
		/// <param name="fontSize"> Size of new font.</param>
        public void SetFont(string controlName,
            String fontName,
            String fontStyle,
			int fontSize)
		{
			// The three font properties are set in this order and are not applied as a single
			// unit.
			IDotNotationControl ctrl = FindControl( controlName );
			if( ctrl != null ) {
				ctrl.FontType = fontName;
				ctrl.FontStyle = fontStyle;
				ctrl.FontSize = fontSize;
			}
		}


		/// <summary>
		/// Set the font for the specified control at runtime. Controll must have fonttype equal to "yes".
		/// </summary>
		/// <param name="controlName"> Control name.</param>
        public void SetFontDynamically(string controlName)
        {
			IDotNotationControl ctrl = FindControl( controlName );
			if( ctrl != null ) {
			}
		}

		#endregion

		#endregion

		#region IDotNotationApplication Members

		/// <summary>
		/// Insert a value into the specified cell in Excel.
		/// </summary>
		/// <param name="workbookName">Excel workbook name.</param>
		/// <param name="sheetName">Excel sheet name.</param>
		/// <param name="row">Excel row.</param>
		/// <param name="column">Excel column.</param>
		/// <param name="value">Value to set in spreadsheet.</param>
		public void UpdateExcelCell(string workbookName, string sheetName, int row, int column, object value)
		{
		}

		#endregion

		#region IDotNotationApplication Members

		/// <summary>
		/// Gets a value from the specified cell in Excel.
		/// </summary>
		/// <param name="workbookName">Excel workbook name.</param>
		/// <param name="sheetName">Excel sheet name.</param>
		/// <param name="row">Excel row.</param>
		/// <param name="column">Excel column.</param>
		/// <returns> Value strored in Excel Spreadsheet.</returns>
		public object ValueFromExcelCell(string workbookName, string sheetName, int row, int column)
		{
			return null;
		}
		#endregion

		#region IDotNotationApplication Members

		public object OpenExcelDocument(string workbookName, string sheetName)
		{
			return null;
		}
		#endregion

		#region IDotNotationApplication Members

		/// <summary>
		/// Open the MS Word document with the specified name.
		/// </summary>
		/// <param name="documentName">Name of MS Word document.</param>
		public object OpenWordDocument(string documentName)
		{
			return null;
		}
		#endregion

		#region IDotNotationApplication Members

		/// <summary>
		/// Clear the display properties of a control.
		/// </summary>
		/// <param name="controlName">Control name.</param>
		public void ClearDisplayProperties(string controlName)
		{
		}
		#endregion

		#region IDotNotationApplication Members
		/// <summary>
		/// Save the display properties of a control.
		/// </summary>
		/// <param name="controlName">Control name.</param>
		public void SaveDisplayProperties(string controlName, string saveAll)
		{
		}
#endregion

		#region IDotNotationApplication Members
		/// <summary>
		/// Restore the display properties of a control.
		/// </summary>
		/// <param name="controlName">Control name.</param>
		public void RestoreDisplayProperties(string controlName)
		{
		}
		#endregion
	}
}
#endregion
