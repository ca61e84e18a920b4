/*
 * Groups radio buttons. The group holds no input of its own; its children are added through
 * AddChild into BrowserControl.ChildControls. Update decides which child is checked from the
 * control value, and Render first builds a disabling script string from its children.
 * TheBrowserControl exposes the group's state so each child can copy its event flags. GetGroupBox
 * and RadioButtons serve dot notation.
 */
namespace bravavia.gen.aspx.browser
{
	using System;
	using System.Text;

	using bravavia.gen.wmrt;
	using fmrt = bravavia.gen.fmrt;
	using System.Web.UI;
	using System.Web.UI.WebControls;

	[ParseChildren()]
	public class ASPXRadioButtonGroup : WebControl, IASPXFormControl, IDotNotationRadioButtonGroup
	{
		private BrowserControl bc = new BrowserControl();
		private bool _HasDisabling;
		private string _DisabledByChangeString;

		/// <summary>
		/// Read by ASPXRadioButton.SetEventFlags to copy the group's event flags.
		/// </summary>
		public BrowserControl TheBrowserControl
		{
			get
			{
				return bc;
			}
		}
		public IFormControl ParentControl
		{
			get
			{
				return bc.ParentControl;
			}
			set
			{
				bc.ParentControl = value;
			}
		}
		public IControl Ctrl
		{
			get
			{
				return bc.Ctrl;
			}
			set
			{
				bc.Ctrl = value;
			}
		}
		public System.Collections.IList ChildControls
		{
			get
			{
				return bc.ChildControls;
			}
		}
		public ASPXRadioButtonGroup(): base()
		{
		}
		public virtual void Initialize()
		{
			this.ID = Ctrl.Name;
			bc.SetEventType();
			SetDisablingFlag();
		}
		public string GetControlType()
		{
			return Ctrl.ControlType;
		}
		public object GetClientValue(string value)
		{
			return value;
		}
		public object GetValueForClient()
		{
			return null;
		}
		public string GetValueFromClient()
		{
			// The foreach cast throws if a child is not an ASPXRadioButton. Returns the first
			// checked button's value, or null when none is checked.
			foreach (ASPXRadioButton radioButton in ChildControls)
			{
				if (radioButton.Checked) return radioButton.GetValueFromClient();
			}
			return null;
		}
		public string GetControlMovingScript(string offset)
		{
			return "genGetElementById('"+this.ClientID+"').style.pixelTop += "+offset+";\n";
		}
		public void AddChild(IFormControl childFormControl)
		{
			bc.AddChild(childFormControl);
		}
		public void Update(IOutputAdapter oa)
		{
			bool controlNoValue = bc.ControlNoValue();
			// The same blank/zero rule as in the drop-down: such a value counts as a real choice.
			if (controlNoValue && ButtonContainsSpacesZero) controlNoValue = false;

			// With a value, exactly the buttons whose value matches are checked and all others are
			// cleared.
			if (!controlNoValue)
			{
				foreach (Object o in ChildControls) 
				{
					ASPXRadioButton rb = (ASPXRadioButton) o;
					if (bc.ControlValueEqualsPV(rb.Ctrl.Attributes.Value)) 
						rb.Checked = true;
					else
						rb.Checked = false;
				}
			}
			else
			{
				// With no value, the default buttons are checked and the others are left
				// unchanged, not cleared.
				foreach (Object o in ChildControls)
				{
					ASPXRadioButton rb = (ASPXRadioButton) o;
					if (rb.IsDefault) rb.Checked = true;
				}
			}
			bc.Update(oa);
		}

		private bool ButtonContainsSpacesZero
		{
			get
			{
				foreach (ASPXRadioButton rb in ChildControls)
				{
					if (rb.Ctrl.Attributes.Value.Trim().Length == 0 || rb.Ctrl.Attributes.Value.Equals("0.0") || rb.Ctrl.Attributes.Value.Equals("0")) return true;
				}
				return false;
			}
		}
		public bool HasDisabling 
		{
			get 
			{
				return _HasDisabling;
			}
			set 
			{
				_HasDisabling = value;
			}
		}
		/// <summary>
		/// Children are read at call time, and Initialize calls this, so children added after
		/// Initialize do not count. The flag is true if any child has disabled controls.
		/// </summary>
		protected void SetDisablingFlag()
		{
			_HasDisabling = false;
			if (ChildControls != null)
			{
				foreach (IFormControl childControl in ChildControls)
				{
					ASPXRadioButton aspxRadioButton = childControl as ASPXRadioButton;
					if (aspxRadioButton != null && aspxRadioButton.Ctrl.CtrlData.DisabledControls != null && aspxRadioButton.Ctrl.CtrlData.DisabledControls.Count > 0)
					{
						_HasDisabling = true;
						break;
					}
				}
			}
			if (_HasDisabling) bc.WindowHasDisabledBy = true;
		}
		public string DisabledByChangeString 
		{
			get 
			{
				return _DisabledByChangeString;
			}
			set 
			{
				_DisabledByChangeString = value;
			}
		}
		/// <summary>
		/// Rebuilt on every Render; it stays empty when no child disables other controls.
		/// </summary>
		protected void BuildDisabledByChange()
		{
			StringBuilder dbcBuilder = new StringBuilder();
			if (HasDisabling && ChildControls != null)
			{
				foreach (IFormControl childControl in ChildControls)
				{
					ASPXRadioButton aspxChildControl = childControl as ASPXRadioButton;
					if (aspxChildControl != null) dbcBuilder.Append(aspxChildControl.GetControlDisabling());
				}
			}
			_DisabledByChangeString = dbcBuilder.ToString(); 
		}
		protected override void Render(HtmlTextWriter output)
		{
			BuildDisabledByChange();
			base.Render(output);
			output.Write( "\n" );
		}
		public Object GetGroupBox()
		{
			if (Ctrl.Attributes.GroupBoxId != null) 
			{
				// Convert.ToInt32 throws if GroupBoxId is not numeric. The first window control
				// with that Id gives the result; if none matches, the result is null.
				int cId = Convert.ToInt32(Ctrl.Attributes.GroupBoxId);
				foreach (wmrt.Control control in Ctrl.ParentWindow.Controls)
				{
					if (cId == control.Id) 
					{
						return control.DotNotationControl;
					}
				}
			}
			return null;
		}
		public Object RadioButtons()
		{
			System.Collections.ArrayList array = new System.Collections.ArrayList();
			// Every child must be an IFormControl; its dot-notation control is added in child
			// order.
			foreach (IFormControl formControl in ChildControls)
			{
				array.Add(formControl.Ctrl.DotNotationControl);
			}
			return new DotNotationCollection(array);
		}
		CssStyleCollection IFormControl.Style
		{
			get
			{
				return this.Style;
			}
		}
	}
}
