/*
 * Creates a Window from WindowData and turns each ControlData entry into a form control found by
 * reflection. CreateControls walks the top-level control list. A leaf becomes a form control with
 * no parent, and an entry with children goes to CreateChildControls, which creates the container
 * and recurses, linking each child to it. Each type name is this builder's namespace, then prefix,
 * then ControlType, loaded from the builder's own assembly.
 */
using System.Reflection;
using bravavia.gen.fmrt;
using System;

namespace bravavia.gen.wmrt
{
    public class WindowBuilder
    {
        private Assembly _Assembly;
        private string _Package;
        /// <summary>
        /// Inserted between the namespace and the control type name. It is empty by default.
        /// </summary>
        protected string prefix = "";

        /// <summary>
        /// GetType() gives the runtime type, so a subclass resolves control types from its own
        /// assembly and namespace.
        /// </summary>
        public WindowBuilder()
        {
            _Assembly = GetType().Assembly;
            _Package = GetType().Namespace;
        }

        public virtual Window CreateWindow(WindowData windowData)
        {
            return new Window(windowData);
        }
        public void CreateControls(WindowData windowData, Window parentWindow)
        {
            foreach (ControlData controlData in windowData.ControlList.Controls)
            {
                if (controlData.Children.Count == 0)
                {
                    CreateFormControl(new Control(controlData, parentWindow), null);
                }
                else
                {
                    CreateChildControls(controlData, parentWindow, null);
                }
            }
        }

        /// <summary>
        /// The container is created and attached to grandParentControl before its children, so
        /// every child can be attached to an existing parent.
        /// </summary>
        public void CreateChildControls(ControlData controlData, Window parentWindow, IFormControl grandParentControl)
        {
            IFormControl parentControl = CreateFormControl(new Control(controlData, parentWindow), grandParentControl);
            foreach (ControlData childControlData in controlData.Children)
            {
                if (childControlData.Children.Count == 0)
                {
                    CreateFormControl(new Control(childControlData, parentWindow), parentControl);
                }
                else
                {
                    CreateChildControls(childControlData, parentWindow, parentControl);
                }
            }
        }
        public virtual IFormControl CreateFormControl(Control control, IFormControl parentControl)
        {
            IFormControl fc = null;
            // For example, namespace "a.b", prefix "Web" and ControlType "Button" give
            // "a.b.WebButton". Assembly.CreateInstance returns null when no such type exists, and
            // the cast throws if the type is not an IFormControl.
            fc = (IFormControl)(_Assembly.CreateInstance(_Package + "." + prefix + control.ControlType));
            if (fc != null)
            {
                // The control and form control are linked both ways, and to the parent, before
                // Initialize runs, so Initialize can rely on those links.
                fc.Ctrl = control;
                control.FormControl = fc;
                if (parentControl != null)
                {
                    parentControl.AddChild(fc);
                    fc.ParentControl = parentControl;
                }
                Initialize(fc);
            }
            else
                throw new TypeLoadException("Could not load " + _Package + "." + prefix + control.ControlType);
            return fc;
        }
        public virtual void Initialize(IFormControl formControl)
        {
            formControl.Initialize();
        }
    }
}
