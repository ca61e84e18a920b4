/*
 * Contract for reading a control's window, name and type, looking up a GUI object by name, and
 * getting or setting properties and invoking methods on objects. ProcedureStepManager forwards its
 * own property and method calls to this object.
 */
using System;
using System.Collections;

using bravavia.gen.abrt;

namespace bravavia.gen.fmrt
{
	public interface IApplicationObject
	{
		String WindowName { get; }
		String ControlName { get; }
		String ControlType { get; }
		Object GUIObject(String nameString);
		/// <summary>
		/// The bool result tells the caller whether the property was set; indices hold any index
		/// arguments for indexed properties.
		/// </summary>
		bool SetProperty(Object obj, String propertyName, GlobData globdata,
			Object value, Object[] indices);
		bool GetProperty(Object obj, String propertyName, GlobData globdata,
			Object[] indices, Type retObjectType, bool isComplete, Stack stack);
		bool InvokeMethod(Object obj, String methodName, GlobData globdata, Type[] parmClasses,
			Object[] parmObjects, Type retObjectType, bool isComplete, Stack stack);
	}
}
