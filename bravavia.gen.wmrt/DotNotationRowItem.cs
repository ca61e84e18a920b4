using System; 
using System.Collections;

using bravavia.gen.wmrt;
namespace bravavia.gen.wmrt
{

    /// <summary>
    /// Serializable wrapper for one list row; the Control reference is not serialized, so the row
    /// keeps the id and window to find it again.
    /// </summary>
    [Serializable]
	public class DotNotationRowItem
	{
        [NonSerialized]
        private Control _Control;
        private int _ControlId = 0;
        private Window _ParentWindow = null;
        private IDotNotationControl _Parent = null;
        private string _DisplayAtTop;
        private string _Selected;

        public DotNotationRowItem(Control control)
        {
            _Control = control;
            _ControlId = control.Id;
            _ParentWindow = control.ParentWindow;
            _Parent = control.DotNotationControl;
        }

        public object ListColumnItems()
        {
            // After deserialization _Control is null and is looked up again by the saved id in the
            // parent window.
            if(_Control == null)
                _Control = FindControl(_ControlId);
            ArrayList array = new ArrayList();

            for(int i = 0; i < _Control.CtrlData.Children.Count; i++)
            {
                // Each child ControlData is a column; its Id is resolved to the live column
                // control in the same window.
                Control childColumn = FindControl(Convert.ToInt32((_Control.CtrlData.Children[i] as bravavia.gen.fmrt.ControlData).Id));
                DotNotationColumnItem rowColumn = new DotNotationColumnItem(_Parent, childColumn);
                array.Add(rowColumn);
            }

            return new DotNotationCollection(array);
        }
		//this is the per Item version of the above ListColumnItems.
		//It is not as efficient as the above when doing a looping iteration of all the columns...
		//This version is better for when you just want one column out of a list by index.
		public object ListColumnItem(int index)
		{
			// Looks up _Control again as ListColumnItems does, and an index
			// past the last column returns null rather than throwing.
			if(_Control == null)
				_Control = FindControl(_ControlId);
			if (index < _Control.CtrlData.Children.Count)
			{
				Control childColumn = FindControl(Convert.ToInt32((_Control.CtrlData.Children[index] as bravavia.gen.fmrt.ControlData).Id));
				return new DotNotationColumnItem(_Parent, childColumn);
			}
			return null;
		}

		public object Parent
        {
            get
            {
                return _Parent;
            }
            set
            {
                _Parent = value as IDotNotationControl;
            }
        }

        public string ObjectType
        {
            get
            {
                return "ListRowItem";
            }
        }

        public string Visible
        {
            get
            {
                return "True";
            }
        }

        public string DisplayAtTop
        {
            get
            {
                // Always reports "False"; the value set here is stored but never read back.
                return "False";
            }
            set
            {
                _DisplayAtTop = value;
            }
        }

        public string Selected
        {
            get
            {
                return _Selected;
            }
            set
            {
                _Selected = value;
            }
        }

        /// <summary>
        /// Linear search over the window's controls; returns null when no control has the id.
        /// </summary>
        private Control FindControl(int id)
        {            
            foreach (Control control in _ParentWindow.Controls)
            {
                if(control.Id == id)
                {
                    return control;
                }
            }

            return null;
        }
	}
}
