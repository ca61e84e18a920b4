/*
 * Presents one PermValue to dot-notation callers as read-only strings: its value, a fixed object
 * type of "PermValue" and a Visible of "True". It also keeps a Selected flag that the caller sets
 * and reads back, and holds the parent control only so Parent can return it.
 */
using System; 

using bravavia.gen.wmrt;
namespace bravavia.gen.wmrt
{
    [Serializable]
	public class DotNotationPermValue
	{
        private bravavia.gen.fmrt.PermValue _PermValue;
        private IDotNotationControl _Parent;
        
        public DotNotationPermValue(IDotNotationControl parent, bravavia.gen.fmrt.PermValue permValue)
        {
            _Parent = parent;
            _PermValue = permValue;
        }
        
        public string Value
        {
            get
            {
                // Converted to text on each read rather than cached at construction.
                return _PermValue.Value.ToString();
            }
        }
        
        public string EditedValue
        {
            get
            {
                return Value;
            }
        }
        
	    public object Parent
        {
            get
            {
                return _Parent;
            }
        }

        public string ObjectType
        {
            get
            {
                return "PermValue";
            }
        }

        public string Visible
        {
            get
            {
                return "True";
            }
        }

        private string _Selected;
        public string Selected
        {
            get
            {
                // Reads as "False" until something is assigned; any string that is set comes back
                // unchanged, with no check that it is "True" or "False".
                return _Selected == null ? "False" : _Selected;
            }
            set
            {
                _Selected = value;
            }
        }



    }
}
