/*
 * Links one control to a named field of its window's export view and formats values read from that
 * field. The constructor copies the view name, type and length from a WindowEntityView and
 * resolves reflection handles on the window's export view. GetViewValue then reads a row through
 * the host Control and formats it with a child control's domain.
 */
using System;
using System.Reflection;
using bravavia.gen.vwrt;
using bravavia.gen.fmrt;

namespace bravavia.gen.wmrt
{
	[Serializable]
	public class ControlView
	{
		public string ExportViewFieldName;
		public string ExportViewFieldType;
		public int ExportViewFieldLength;
		public string ExportViewATFieldName;
		public string ImportViewFieldName;
		public string ImportViewFieldType;
		public int ImportViewFieldLength;

		public int ControlId;
		private FieldInfo _IV_FieldInfo;
		private FieldInfo _EV_FieldInfo;
		private FieldInfo _EV_Attr_FieldInfo;
		private string _GroupViewMA;
		public FieldInfo IV_FieldInfo { get { return _IV_FieldInfo; } set { _IV_FieldInfo = value; } }
		public FieldInfo EV_FieldInfo { get { return _EV_FieldInfo; } set { _EV_FieldInfo = value; } }
		public FieldInfo EV_Attr_FieldInfo { get { return _EV_Attr_FieldInfo; } set { _EV_Attr_FieldInfo = value; } }

		public string GroupViewMA { get { return _GroupViewMA; } }

		public ControlView(Control self, WindowEntityView wev, string groupViewMA)
		{
			this.ControlId = wev.ControlId;
			ExportViewFieldName = wev.ViewName;
			ExportViewFieldType = wev.ViewType;
			ExportViewFieldLength = wev.ViewLength;
			// The attribute field name is the view name plus "_AT", so a view named Cust pairs
			// with Cust_AT.
			ExportViewATFieldName = ExportViewFieldName + "_AT";
			WindowData windowData = self.ParentWindow.WindowData;
			IExportView ev = windowData.ExportView;
			// Export view fields are looked up with a leading underscore, so the two lookups are
			// for _Cust and _Cust_AT.
			_EV_FieldInfo = self.GetFieldInfo(ev, "_" + ExportViewFieldName);
			_EV_Attr_FieldInfo = self.GetFieldInfo(ev, "_" + ExportViewATFieldName);
			_GroupViewMA = groupViewMA;
		}

		public string GetViewValue(Control self, int row, int col)
		{
			string specifiedContent = self.GetViewValue((IView)self.ParentExportView, ExportViewFieldName, ExportViewFieldType, ExportViewFieldLength, row);
			IFormControl fc = self.FormControl;
			// col selects the child form control whose domain formats the raw value, so it must be
			// a valid index into ChildControls.
			ControlData specifiedControlData = ((IFormControl)fc.ChildControls[col]).Ctrl.CtrlData;
			return specifiedControlData.Domain.EditForOutput(specifiedContent, self.ParentWindow.UserExit);
		}
	}
}
