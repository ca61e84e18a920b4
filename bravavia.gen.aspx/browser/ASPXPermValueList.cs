/*
 * Shows a list of permitted values as a drop-down whose items come from Ctrl.CtrlData.ValueList,
 * and keeps prompt, parent, child and event state in a private BrowserControl. Initialize reads
 * Ctrl.Name and Ctrl.Prompt, so Ctrl must be set before it runs. Each Update rebuilds the items
 * through UpdateSelectedIndex and then selects them from the control's current value. ListItem and
 * ListItems expose the values for dot notation and skip the blank first item that
 * UpdateSelectedIndex may insert.
 */
namespace bravavia.gen.aspx.browser
{
	using System;

	using bravavia.gen.wmrt;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using fmrt = bravavia.gen.fmrt;

	[ParseChildren()]
	public class ASPXPermValueList : DropDownList, IPostBackEventHandler, IDotNotationComboBox, IASPXFormControl
	{
		/// <summary>
		/// Holds the shared control state; the Prompt, ParentControl, Ctrl and ChildControls
		/// properties below all forward to it.
		/// </summary>
		private BrowserControl bc = new BrowserControl();
		public new Label Prompt
		{
			get
			{
				return bc.Prompt;
			}
			set
			{
				bc.Prompt = value;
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
		public ASPXPermValueList(): base()
		{
		}
		public virtual void Initialize()
		{
			this.ID = Ctrl.Name;
			this.CssClass = "bodyLayer";
			if (Ctrl.Prompt != null)
			{
				Prompt = bc.AddPrompt();
				// ID is assigned first, so ClientID here already reflects Ctrl.Name and the label
				// points at this drop-down.
				Prompt.AssociatedControlID = this.ClientID;
			}
			bc.GetDefaultColorsData();
			bc.Initialize();
			this.TabIndex = (short) Ctrl.TabIndex;
			bc.SetDisabledByFlag();
		}
		protected void AddOptions()
		{
			ListItem lItem;
			foreach (fmrt.PermValue pv in Ctrl.CtrlData.ValueList)
			{
				lItem = new ListItem(pv.Prompt, pv.Value);
				this.Items.Add(lItem);
			}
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
			return this.SelectedValue;
		}
		public string GetControlMovingScript(string offset)
		{
			if (Ctrl.Prompt != null)
			{
				return "genGetElementById('"+Ctrl.Name+"').style.pixelTop += "+offset+";\n" +
					"getAssociatedLabel('"+Ctrl.Name+"').style.pixelTop += "+offset+";\n";
			}
			else
			{
				return "genGetElementById('"+Ctrl.Name+"').style.pixelTop += "+offset+";\n";
			}
		}
		public void AddChild(IFormControl childFormControl)
		{
			//Empty
		}
		public void Update(IOutputAdapter oa)
		{
			// Visibility is changed only when the label and both prompt objects exist; otherwise
			// the label keeps its current style.
			if (Prompt != null && Ctrl.Prompt != null && Ctrl.Prompt.Presentation != null)
				Prompt.Style["visibility"] = Ctrl.Prompt.Presentation.Visible ? "show" : "hidden";

			Enabled = Ctrl.Enabled;
			UpdateSelectedIndex();
			bc.Update(oa);
		}
		protected void UpdateSelectedIndex()
		{
			bool controlNoValue = bc.ControlNoValue();
			// If any permitted value is blank, "0" or "0.0", an empty control value may stand for
			// that real value, so it is not treated as having no value.
			if (controlNoValue && PermValueContainsSpacesZero)		 controlNoValue = false;


			// Update calls this every time, so without the clear the options would be added again
			// on each call.
			Items.Clear();
			// With no value and no default, a blank first item is added so no real value shows as
			// chosen.
			if (controlNoValue && DefaultSequenceValue == 0)
			{
				ListItem listItem = new ListItem("","");
				this.Items.Add(listItem);
			}
			AddOptions();
			// SequenceValue is taken as a 1-based position: a default with sequence 3 selects
			// index 2. No blank item exists on this path, so the positions match.
			if (controlNoValue && DefaultSequenceValue != 0)	this.SelectedIndex = DefaultSequenceValue - 1;
			if (!controlNoValue)
			{
				foreach ( ListItem li in this.Items )
				{
					// Every item's Selected flag is set, so a stale selection from before cannot
					// remain.
					if (bc.ControlValueEqualsPV(li.Value))	li.Selected = true;
					else li.Selected = false;
				}
			}
		}
		/// <summary>
		/// Returns the SequenceValue of the first default value, or 0 when no value is default; a
		/// default whose SequenceValue is 0 looks the same as having none.
		/// </summary>
		private int DefaultSequenceValue
		{
			get
			{
				foreach ( fmrt.PermValue pv in Ctrl.CtrlData.ValueList )
				{
					if (pv.IsDefault) return pv.SequenceValue;
				}
				return 0;
			}
		}
		private bool PermValueContainsSpacesZero
		{
			get
			{
				foreach (fmrt.PermValue pv in Ctrl.CtrlData.ValueList)
				{
					// Trim makes a value of only spaces count as blank.
					if (pv.Value.Trim().Length == 0 || pv.Value.Equals("0.0") || pv.Value.Equals("0")) return true;
				}
				return false;
			}
		}

		protected override void Render(HtmlTextWriter output)
		{
			bc.GetEventsData();
			base.Render(output);
			output.Write( "\n" );
			bc.GenDisabledbyScript();
		}
		public void RaisePostBackEvent(string eventArgument)
		{
			bc.AnyEvent(this.Context, eventArgument);
		}
		/// <summary>
		/// itemNumber is 1-based. With a blank item, Items.Count is 4 and the list holds 3, so item
		/// 1 reads Items[1 - 1 + 1], that is Items[1].
		/// </summary>
		public object ListItem(int itemNumber)
		{
			System.Collections.IList list = Ctrl.CtrlData.ValueList;
			DotNotationPermValue dnpv = new DotNotationPermValue(Ctrl.DotNotationControl, list[itemNumber - 1] as fmrt.PermValue);
			// Dot notation numbers items from 1. The items are read past any leading blank item,
			// so both indexes name the same value.
			dnpv.Selected = this.Items[itemNumber - 1 + (this.Items.Count - list.Count)].Selected.ToString();
			return dnpv;
		}
		public object ListItems()
		{
			System.Collections.ArrayList dnpvs = new System.Collections.ArrayList();
			// The offset is 1 when the blank item is present and 0 otherwise.
			int itemNumber = this.Items.Count - Ctrl.CtrlData.ValueList.Count;
			foreach (fmrt.PermValue pv in Ctrl.CtrlData.ValueList)
			{
				DotNotationPermValue dnpv = new DotNotationPermValue(Ctrl.DotNotationControl, pv);
				// Starts past any leading blank item, so Items matches the value list one to one.
				dnpv.Selected = this.Items[itemNumber].Selected.ToString();
				dnpvs.Add(dnpv);
				itemNumber++;
			}
			return new DotNotationCollection(dnpvs);
		}
		/// <summary>
		/// Always the number of permitted values; the setter ignores what it is given.
		/// </summary>
		public int CurrentCount
		{
			get
			{
				return Ctrl.CtrlData.ValueList.Count;
			}
			set
			{
				// Empty
			}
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
