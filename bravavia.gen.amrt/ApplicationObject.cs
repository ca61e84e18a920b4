/*
 * Resolves dotted names such as "Window.Control(Type)" to runtime objects and reads, writes and
 * invokes their members through reflection. Results go onto a stack supplied by the caller.
 * GUIObject splits the name into window, control and type parts and keeps them in fields exposed
 * by WindowName, ControlName and ControlType. It then looks the window up through the dot-notation
 * window manager. All application-level members forward to one DotNotationApplication that is
 * created lazily and re-bound to the current window manager on every access. The reflection
 * helpers try looser fallbacks and swallow most failures, so they return true unless the target
 * object is null.
 */
using System;
using bravavia.gen.wmrt;
using System.Collections;
using bravavia.gen.abrt;
using System.Reflection;
using bravavia.gen.fmrt;

namespace bravavia.gen.amrt
{

	/// <summary>
	/// A GUI application object representation sitting on top of Windows Form.
	/// It uses the Bridge GOF Pattern.
	/// </summary>
	[Serializable]
    public class ApplicationObject : IApplicationObject
    {
        /// <summary>
        /// Supplied at construction and used for window lookup and for the dot-notation
        /// application. If it is null, GUIObject returns null.
        /// </summary>
        private IDotNotationWindowManager _WindowManager;
        /// <summary>
        /// These three fields hold the parts of the most recent GUIObject name. Each call resets
        /// them to null first, so they never mix results from two calls.
        /// </summary>
        private String _WindowName = null;
        private String _ControlName = null;
        private String _ControlType = null;
        /// <summary>
        /// Created on the first DotNotationApplication read and then reused.
        /// </summary>
        private IDotNotationApplication _DotNotationApplication = null;

        public ApplicationObject(IDotNotationWindowManager WindowManager)
        {
            this._WindowManager = WindowManager;
        }
        public String WindowName
        {
            get
            {
                return _WindowName;
            }
        }
        public String ControlName
        {
            get
            {
                return _ControlName;
            }
        }
        public String ControlType
        {
            get
            {
                return _ControlType;
            }
        }
        /// <summary>
        /// The name argument is ignored; both overloads return the same dot-notation application.
        /// </summary>
        public Object Application(String name)
        {
            return DotNotationApplication;
        }
        public Object Application()
        {
            return DotNotationApplication;
        }

        public Object GUIObject(String nameString)
        {
            // Example: "Main.OkButton(Button)" gives window "Main", control "OkButton" and type
            // "Button". Only the first two dot-separated segments are used, so "A.B.C" gives
            // control "B". The control name is trimmed but the window name is not. A null or empty
            // name leaves all three parts null.
            _WindowName = _ControlName = _ControlType = null;
            if ((nameString != null) && (nameString.Length > 0))
            {
                String[] parts;
                parts = nameString.Split('.');
                _WindowName = parts[0];
                if (parts.Length >= 2)
                {
                    String[] subparts;
                    subparts = parts[1].Split('(');
                    _ControlName = subparts[0].Trim();
                    if (subparts.Length >= 2)
                    {
                        String[] subsubparts;
                        subsubparts = subparts[1].Split(')');
                        _ControlType = subsubparts[0];
                    }
                }
            }

            // The result narrows step by step. It is null without a window manager or window name.
            // It is the application when the window is not found. It is the window's dot-notation
            // object when there is no control name or no control matches. It is a control object
            // when a match is found.
            Object returnObject = null;
            if (_WindowManager != null)
            {
                if (_WindowName != null)
                {
                    returnObject = this.DotNotationApplication;
                    bravavia.gen.wmrt.Window window = _WindowManager.GetWindow(_WindowName);
                    if (window != null)
                    {
                        // Attaches the dot-notation application to the window's dot-notation
                        // object before that object can be returned.
                        window.DotNotationWindow.Application = this.DotNotationApplication;
                        returnObject = window.DotNotationWindow;
                        if ((_ControlName != null) && (_ControlName.Length > 0))
                        {
                            // The first control whose Name equals the parsed name exactly
                            // (case-sensitive) wins. A "NetControl" yields its contained control
                            // rather than its dot-notation wrapper.
                            foreach (bravavia.gen.wmrt.Control child in window.Controls)
                            {
                                if (child.Name.Equals(_ControlName))
                                {
                                    if (child.ControlType.Equals("NetControl"))
                                    {
                                        returnObject = child.ContainedControl;
                                    }
                                    else
                                    {
                                        returnObject = child.DotNotationControl;
                                    }
                                    break;
                                }
                            }
                        }
                    }
                }

            }

            return returnObject;
        }


        public Boolean SetProperty(Object obj, String propertyName, GlobData globdata, Object value, Object[] indices)
        {
            // Every helper below throws for a null target before any reflection is attempted.
            if (obj == null)
            {
                throw new Exception("SetProperty: Invalid object");
            }

            // handle indices
            if (indices != null && indices.Length > 0)
            {
                // set property
                Object[] args = new Object[indices.Length + 1];
                // With indices {2, "x"} and value 5, args becomes {2, "x", 5}: indices first,
                // value last, as an indexed setter expects.
                indices.CopyTo(args, 0);
                args[indices.Length] = value;
                try
                {
                    // With indices, the argument list is the indices followed by the value.
                    obj.GetType().InvokeMember(propertyName, BindingFlags.SetProperty, null, obj, args);
                }
                catch (Exception)
                {
                    // If the indexed setter fails, the same argument list is tried as a field set.
                    // An exception from this attempt is not caught and reaches the caller.
                    obj.GetType().InvokeMember(propertyName, BindingFlags.SetField, null, obj, args);
                }

            }
            else
            {
                // Four attempts run in order: the property with the value converted to the
                // property's type, the property with the raw value, the field with the converted
                // value, and the field with the raw value. Example: the string "42" for an int
                // property is converted to 42 on the first attempt. A missing property makes
                // propertymeta null, and the resulting exception moves on to the next attempt. If
                // all four fail, nothing is set and true is still returned.
                try
                {
                    PropertyInfo propertymeta = obj.GetType().GetProperty(propertyName);
                    Object convertedValue = Convert.ChangeType(value, propertymeta.PropertyType);
                    obj.GetType().InvokeMember(propertyName, BindingFlags.SetProperty, null, obj, new Object[] { convertedValue });
                }
                catch (Exception)
                {
                    try
                    {
                        obj.GetType().InvokeMember(propertyName, BindingFlags.SetProperty, null, obj, new Object[] { value });
                    }
                    catch (Exception)
                    {
                        try
                        {
                            FieldInfo fieldmeta = obj.GetType().GetField(propertyName);
                            Object convertedValue = Convert.ChangeType(value, fieldmeta.FieldType);
                            obj.GetType().InvokeMember(propertyName, BindingFlags.SetField, null, obj, new Object[] { convertedValue });
                        }
                        catch (Exception)
                        {
                            try
                            {
                                obj.GetType().InvokeMember(propertyName, BindingFlags.SetField, null, obj, new Object[] { value });
                            }
                            catch (Exception)
                            {
                                // ignore exception
                            }
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Pushes exactly one value in every non-throwing path: the converted result, the raw
        /// result if conversion fails, or null if neither the property nor the field could be read.
        /// </summary>
        public Boolean GetProperty(Object obj, String propertyName, GlobData globdata, Object[] indices, Type retObjectType, Boolean isComplete, Stack stack)
        {
            if (obj == null)
            {
                throw new Exception("GetProperty: Invalid object");
            }
            Object retObject = null;

            // handle indices
            if (indices != null && indices.Length > 0)
            {
                // get property
                try
                {
                    // With indices the property getter is called with the indices as arguments,
                    // and a field read is tried if that fails.
                    retObject = obj.GetType().InvokeMember(propertyName, BindingFlags.GetProperty, null, obj, indices);
                }
                catch (Exception)
                {
                    try
                    {
                        retObject = obj.GetType().InvokeMember(propertyName, BindingFlags.GetField, null, obj, indices);
                    }
                    catch (Exception)
                    {
                        // ignore exception
                    }
                }

            }
            else
            {
                try
                {
                    retObject = obj.GetType().InvokeMember(propertyName, BindingFlags.GetProperty, null, obj, null);
                }
                catch (Exception)
                {
                    try
                    {
                        retObject = obj.GetType().InvokeMember(propertyName, BindingFlags.GetField, null, obj, null);
                    }
                    catch (Exception)
                    {
                        // ignore exception
                    }
                }
            }

            if (retObject != null)
            {
                try
                {
                    // Conversion to retObjectType is best effort. If it fails, for example for a
                    // type that is not IConvertible or a null retObjectType, the unconverted
                    // object is pushed instead.
                    Object convertedValue = Convert.ChangeType(retObject, retObjectType);
                    stack.Push(convertedValue);
                }
                catch (Exception)
                {
                    stack.Push(retObject);
                }
            }
            else
            {
                stack.Push(retObject);
            }

            return true;
        }

        /// <summary>
        /// Unlike GetProperty, this pushes only a non-null result. A void method or a failed call
        /// leaves the stack unchanged, so callers must not assume one push per call.
        /// </summary>
        public Boolean InvokeMethod(Object obj, String methodName, GlobData globdata,
            Type[] parmClasses, Object[] parmObjects, Type retObjectType, Boolean isComplete, Stack stack)
        {
            if (obj == null)
            {
                throw new Exception("InvokeMethod: Invalid object");
            }
            Object retObject = null;
            Type[] types = null;
            // Parameter types come from FindMethod only when exactly one overload matches by
            // argument count. Otherwise the raw arguments go to the default binder further down.
            types = FindMethod(obj, methodName, parmClasses);
            if (types != null)
            {
                Object[] new_parmObjects = new Object[types.Length];
                int i = 0;
                foreach (Type type in types)
                {
                    // parmObjects must have at least as many entries as the matched method has
                    // parameters. Nulls pass through unchanged and IConvertible values are
                    // converted to the declared type; for example "5" becomes 5 for an int
                    // parameter. A failed conversion here is not caught.
                    if (parmObjects[i] == null)
                        new_parmObjects[i] = null;
                    else
                    {
                        if (parmObjects[i] is IConvertible)
                        {
                            new_parmObjects[i] = Convert.ChangeType(parmObjects[i], type);
                        }
                        else
                        {
                            new_parmObjects[i] = parmObjects[i];
                        }
                    }
                    i++;
                }
                try
                {
                    retObject = obj.GetType().InvokeMember(methodName, BindingFlags.InvokeMethod, null, obj, new_parmObjects);
                }
                catch (Exception e)
                {
                    // The fallback looks the method up by the exact runtime types of the converted
                    // arguments and calls it. It skips this when the first failure was a
                    // TargetInvocationException, meaning the method ran and threw, so the method
                    // is not run a second time. A null argument makes GetType throw, which
                    // abandons the fallback.
                    string msg = e.Message;
                    try
                    {
                        Type[] types2 = new Type[new_parmObjects.Length];
                        int j = 0;
                        foreach (Object cparm in new_parmObjects)
                        {
                            types2[j] = cparm.GetType();
                            j++;
                        }
                        System.Reflection.MethodInfo methodInfo = obj.GetType().GetMethod(methodName, types2);
                        if (methodInfo != null && !(e is TargetInvocationException))
                            retObject = methodInfo.Invoke(obj, new_parmObjects);
                    }
                    catch (Exception)
                    {
                        // ignore exception
                    }
                }
            }
            else
            {
                try
                {
                    // Used when parmClasses is null or overloads are ambiguous. Failures are
                    // swallowed, leaving retObject null so nothing is pushed.
                    retObject = obj.GetType().InvokeMember(methodName, BindingFlags.InvokeMethod, null, obj, parmObjects);
                }
                catch (Exception)
                {
                    // ignore exception
                }
            }

            if (retObject != null)
            {
                try
                {
                    Object convertedValue = Convert.ChangeType(retObject, retObjectType);
                    stack.Push(convertedValue);
                }
                catch (Exception)
                {
                    stack.Push(retObject);
                }
            }
            return true;
        }

        /// <summary>
        /// Counts the public methods with the given name and the same number of parameters; the
        /// parameter types themselves are not compared. Parameter types are returned only when the
        /// count is exactly 1. For example, Foo(int) plus Foo(string) gives a count of 2, which
        /// returns null, as do zero matches and null parmTypes.
        /// </summary>
        private Type[] FindMethod(Object obj, String methodName, Type[] parmTypes)
        {
            // custom implementation to find correct method
            if (parmTypes == null)
            {
                return null;
            }
            else
            {
                // get methodinfo
                Type type = obj.GetType();
                MethodInfo[] infos = type.GetMethods();
                int count = 0;
                MethodInfo containerMethodInfo = null;
                ParameterInfo[] metaInfo = null;
                foreach (MethodInfo cinfo in infos)
                {
                    if (cinfo.Name.Equals(methodName))
                    {
                        metaInfo = cinfo.GetParameters();
                        if (metaInfo.Length == parmTypes.Length)
                        {
                            containerMethodInfo = cinfo;
                            count++;
                        }
                    }
                }

                if (count == 1)
                {
                    // get types
                    Type[] types = new Type[containerMethodInfo.GetParameters().Length];
                    int i = 0;
                    foreach (ParameterInfo pinfo in containerMethodInfo.GetParameters())
                    {
                        types[i++] = pinfo.ParameterType;
                    }
                    return types;
                }
                else
                    return null;
            }

        }

        public IDotNotationApplication DotNotationApplication
        {
            get
            {
                // The first read creates the object. Later reads re-bind it to _WindowManager, so
                // it always uses the manager this object currently holds.
                if (_DotNotationApplication == null)
                {
                    _DotNotationApplication = new DotNotationApplication(_WindowManager);
                }
                else
                {
                    _DotNotationApplication.SetWindowManager(_WindowManager);
                }
                return _DotNotationApplication;
            }
        }



        // from fmrt.IApplicationObject
        public Object Parent
        {
            // From here on, every member forwards to DotNotationApplication, so each call also
            // re-binds that object's window manager before the call runs.
            get
            {
                return DotNotationApplication.Parent;
            }
        }
        public String ObjectType
        {
            get
            {
                return DotNotationApplication.ObjectType;
            }
        }
        public String Name
        {
            get
            {
                return DotNotationApplication.Name;
            }
        }
        public String FullName
        {
            get
            {
                return DotNotationApplication.FullName;
            }
        }
        /// <summary>
        /// Window, Windows and CurrentWindow return whatever the dot-notation application returns,
        /// typed only as Object.
        /// </summary>
        public Object Window(String name)
        {
            return DotNotationApplication.Window(name);
        }
        public Object Windows()
        {
            return DotNotationApplication.Windows();
        }
        public Object CurrentWindow()
        {
            return DotNotationApplication.CurrentWindow();
        }
        public Object GetObject(String filename, String classname)
        {
            return DotNotationApplication.GetObject(filename, classname);
        }
        public Object CreateObject(String classname)
        {
            return DotNotationApplication.CreateObject(classname);
        }
        /// <summary>
        /// All four arguments are passed through without checking; arraylist keeps its Object type.
        /// </summary>
        public Object CreateNetObject(string codebase, string fullname, string type, object arraylist)
        {
            return DotNotationApplication.CreateNetObject(codebase, fullname, type, arraylist);
        }
        public void RunClientOperation(Object unknown)
        {
            DotNotationApplication.RunClientOperation(unknown);
        }
        public void Quit()
        {
            DotNotationApplication.Quit();
        }
        /// <summary>
        /// The colour members take a control name and a new colour and return the int the
        /// dot-notation application gives back.
        /// </summary>
        public int BackgroundColor(String controlName, int newColor)
        {
            return DotNotationApplication.BackgroundColor(controlName, newColor);
        }
        public int ForegroundColor(String controlName, int newColor)
        {
            return DotNotationApplication.ForegroundColor(controlName, newColor);
        }
        public int PromptBackgroundColor(String controlName, int newColor)
        {
            return DotNotationApplication.PromptBackgroundColor(controlName, newColor);
        }
        public int PromptForegroundColor(String controlName, int newColor)
        {
            return DotNotationApplication.PromptForegroundColor(controlName, newColor);
        }
        /// <summary>
        /// Each geometry value has a getter and a setter keyed by control name. The Prompt variants
        /// below follow the same pattern through their own methods.
        /// </summary>
        public int GetLeft(String controlName)
        {
            return DotNotationApplication.GetLeft(controlName);
        }
        public void SetLeft(String controlName, int newLeft)
        {
            DotNotationApplication.SetLeft(controlName, newLeft);
        }
        public int GetTop(String controlName)
        {
            return DotNotationApplication.GetTop(controlName);
        }
        public void SetTop(String controlName, int newTop)
        {
            DotNotationApplication.SetTop(controlName, newTop);
        }
        public int GetWidth(String controlName)
        {
            return DotNotationApplication.GetWidth(controlName);
        }
        public void SetWidth(String controlName, int newWidth)
        {
            DotNotationApplication.SetWidth(controlName, newWidth);
        }
        public int GetHeight(String controlName)
        {
            return DotNotationApplication.GetHeight(controlName);
        }
        public void SetHeight(String controlName, int newHeight)
        {
            DotNotationApplication.SetHeight(controlName, newHeight);
        }
        public int GetPromptLeft(String controlName)
        {
            return DotNotationApplication.GetPromptLeft(controlName);
        }
        public void SetPromptLeft(String controlName, int newLeft)
        {
            DotNotationApplication.SetPromptLeft(controlName, newLeft);
        }
        public int GetPromptTop(String controlName)
        {
            return DotNotationApplication.GetPromptTop(controlName);
        }
        public void SetPromptTop(String controlName, int newTop)
        {
            DotNotationApplication.SetPromptTop(controlName, newTop);
        }
        public int GetPromptWidth(String controlName)
        {
            return DotNotationApplication.GetPromptWidth(controlName);
        }
        public void SetPromptWidth(String controlName, int newWidth)
        {
            DotNotationApplication.SetPromptWidth(controlName, newWidth);
        }
        public int GetPromptHeight(String controlName)
        {
            return DotNotationApplication.GetPromptHeight(controlName);
        }
        public void SetPromptHeight(String controlName, int newHeight)
        {
            DotNotationApplication.SetPromptHeight(controlName, newHeight);
        }
        /// <summary>
        /// Visibility and caption are exchanged as strings; no parsing or validation happens here.
        /// </summary>
        public String GetVisible(String controlName)
        {
            return DotNotationApplication.GetVisible(controlName);
        }
        public void SetVisible(String controlName, String newVisible)
        {
            DotNotationApplication.SetVisible(controlName, newVisible);
        }
        public String GetCaption(String controlName)
        {
            return DotNotationApplication.GetCaption(controlName);
        }
        public void SetCaption(String controlName, String newCaption)
        {
            DotNotationApplication.SetCaption(controlName, newCaption);
        }
        public int GetHandle(String controlName)
        {
            return DotNotationApplication.GetHandle(controlName);
        }
        public void SetFont(String controlName, String fontName, String fontStyle, int fontSize)
        {
            DotNotationApplication.SetFont(controlName, fontName, fontStyle, fontSize);
        }
        public void SetFontDynamically(String controlName)
        {
            DotNotationApplication.SetFontDynamically(controlName);
        }
        /// <summary>
        /// The Excel and Word members pass workbook, sheet, row, column and document arguments
        /// through unchanged.
        /// </summary>
        public void UpdateExcelCell(String workbookName, String sheetName, int row, int column, Object value)
        {
            DotNotationApplication.UpdateExcelCell(workbookName, sheetName, row, column, value);
        }
        public Object ValueFromExcelCell(String workbookName, String sheetName, int row, int column)
        {
            return DotNotationApplication.ValueFromExcelCell(workbookName, sheetName, row, column);
        }
        public Object OpenExcelDocument(String workbookName, String sheetName)
        {
            return DotNotationApplication.OpenExcelDocument(workbookName, sheetName);
        }
        public Object OpenWordDocument(String documentName)
        {
            return DotNotationApplication.OpenWordDocument(documentName);
        }
        /// <summary>
        /// Clearing, saving and restoring display properties are forwarded by control name. The
        /// saveAll string is passed through as given.
        /// </summary>
        public void ClearDisplayProperties(String controlName)
        {
            DotNotationApplication.ClearDisplayProperties(controlName);
        }
        public void SaveDisplayProperties(String controlName, String saveAll)
        {
            DotNotationApplication.SaveDisplayProperties(controlName, saveAll);
        }
        public void RestoreDisplayProperties(String controlName)
        {
            DotNotationApplication.RestoreDisplayProperties(controlName);
        }
    }
}
