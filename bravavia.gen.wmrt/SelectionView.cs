/*
 * Keeps the selection state of a scrolling list control and maps it between the group views'
 * indicator arrays and a bracketed index string such as "[1,3]". Indicator attribute names come
 * from the import and export WindowGroupViews. When a name is missing, the state is kept in the
 * parent window's lists, keyed by control id. In the export array, "+", "*" and ">" mark selected
 * rows and "<" or ">" marks the top row.
 */
using System;
using bravavia.gen.vwrt;
using bravavia.gen.vwrt.types;
namespace bravavia.gen.wmrt
{
	/// <summary>
	/// Part of the GroupView for mapping Scroll Selection List indicator
	/// </summary>
	[Serializable]
	public class SelectionView{
		public const string CHAR_TYPE = "CharAttr";
		public const string OBJECT_TYPE = "ObjectAttr";
		public string ExportViewFieldName;
		public string ExportViewATFieldName;
		public string ImportViewFieldName;
		private string _VHScrollPositions;
		private string _SelectedRows;
		private string _TopRow;
		private string _ClickedRow;

		public string VHScrollPositions {
			get { return _VHScrollPositions;}
			set {_VHScrollPositions = value;}
		}

		public string SelectedRows {
			get { return _SelectedRows;}
			set {_SelectedRows = value;}
		}

		public string TopRow {
			get { return _TopRow;}
			set {_TopRow = value;}
		}

		public string ClickedRow {
			get { return _ClickedRow;}
			set {_ClickedRow = value;}
		}

		public SelectionView(Control self, bravavia.gen.fmrt.WindowGroupView wgvIn, bravavia.gen.fmrt.WindowGroupView wgvOut){
			_VHScrollPositions = null;
			// A value of "-1" in TopRow and ClickedRow means no row.
			_TopRow = "-1";
			_ClickedRow = "-1";
			
			if (wgvOut != null && wgvOut.SelectionIndicator != null && wgvOut.SelectionIndicator.ViewName != "")
			{
				ExportViewFieldName = wgvOut.SelectionIndicator.ViewName;
				// The row attribute array is named after the indicator plus "_AT", so "SEL" gives
				// "SEL_AT".
				ExportViewATFieldName = ExportViewFieldName + "_AT";
			}
			if (wgvIn != null && wgvIn.SelectionIndicator != null && wgvIn.SelectionIndicator.ViewName != "")
			{
				ImportViewFieldName = wgvIn.SelectionIndicator.ViewName;
			}
		}

		public string GetSelectionValue(Control self, int row)
		{
			if (ExportViewFieldName == null)
				return "";
			return self.GetViewValue(self.ParentExportView, ExportViewFieldName, CHAR_TYPE, 0, row);
		}

		public void SetVHScrollPositionsValue(Control self, string vhscrollPosition)
		{
			_VHScrollPositions = vhscrollPosition;
			// Remove before Add replaces any earlier entry for this control id.
			self.ParentWindow.VHScrollPositionsList.Remove(self.Id);
			self.ParentWindow.VHScrollPositionsList.Add(self.Id, _VHScrollPositions);
		}

		public void SetSelectionValue(Control self, string selectedRows, string clickedRow)
		{
			// Null, empty and "-1" are all stored as "[]", meaning no rows.
			if (selectedRows == null || selectedRows.Length == 0 || (selectedRows != null && selectedRows.Equals("-1")))
				_SelectedRows = "[]";
			else
				_SelectedRows = selectedRows;
			_ClickedRow = clickedRow;
			
			// Without an import indicator, the string is only kept in the window's
			// SelectedRowsList and no view is touched.
			if (ImportViewFieldName == null)
			{
				self.ParentWindow.SelectedRowsList.Remove(self.Id);
				self.ParentWindow.SelectedRowsList.Add(self.Id, _SelectedRows);
				return;
			}

			char [] seperator = new char[1];
			seperator[0] = ',';

			int topRowIdx = -1;

			string[] prompt = (string[]) self.GetViewObject(self.ParentImportView, ImportViewFieldName);
			
			// Every entry except "H" and " " is reset to " ", and any "<" or ">" found on the way
			// sets TopRow to its index. Example: [" ", ">", "*", "H"] becomes [" ", " ", " ", "H"]
			// with TopRow "1".
			for (int i = 0; i < prompt.Length; ++i)
			{
                if (!"H".Equals(prompt[i]) && !" ".Equals(prompt[i]))
                {
                    if ("<".Equals(prompt[i]) || ">".Equals(prompt[i]))
                    {
                        topRowIdx = i;
                        _TopRow = Convert.ToString(topRowIdx);
                    }
                    prompt.SetValue(" ", i);
                }
			}

			if (selectedRows == null || selectedRows.Equals("-1"))
                selectedRows = "";
			// This works on the raw argument, not _SelectedRows; a string containing "[" loses its
			// first and last characters, so "[2,4]" becomes "2,4".
			if (selectedRows.Length > 0 && selectedRows.IndexOf('[') != -1)
			{
				selectedRows = selectedRows.Substring(1, (selectedRows.Length -2)); //strip of the brackets
			}

			if (selectedRows.Length > 0)
			{
				string[] selectedRow = selectedRows.Split(seperator);
				for (int i = 0; i < selectedRow.Length; i++)
				{
					int curIdx;
					if (!"".Equals(selectedRow[i]))
					{
                        // Each index gets "*" and replaces the window's SelectionIndicator entry,
                        // so after "2,4" the entry holds 4; an index past the end of the array
                        // throws.
                        curIdx = Convert.ToInt32(selectedRow[i]);
                        prompt.SetValue("*", curIdx);
						self.ParentWindow.SelectionIndicator.Remove(self.Id);
						self.ParentWindow.SelectionIndicator.Add(self.Id, curIdx);
					}
				}
			}
			else
			{
                if (self.ParentWindow.SelectionIndicator.ContainsKey(self.Id))
                    self.ParentWindow.SelectionIndicator.Remove(self.Id);	
			}
			
			if (clickedRow != null && !clickedRow.Equals("-1"))
			{
				int clickedRowIdx = Convert.ToInt32(clickedRow);
				// The clicked row becomes "+" if it was just marked selected, otherwise "-": with
				// rows "2,4", a click on 4 gives "+" and a click on 3 gives "-".
				prompt.SetValue(("*".Equals(prompt[clickedRowIdx])?"+":"-"), clickedRowIdx);
			}

            try
            {
                IImportView block = self.ParentImportView;
                // Writes the array back through the public property named by ImportViewFieldName;
                // any failure is rethrown, wrapped with the attribute and view names.
                block.GetType().InvokeMember(ImportViewFieldName, System.Reflection.BindingFlags.Instance |
                        System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.SetProperty,
                        null, block, new object[] { prompt });
            }
            catch (Exception exception)
            {
                String message = "Could not set value='" + prompt +
                    "' for\nattributeName=" + ImportViewFieldName +
                    "\ntype=ObjectAttr\nlength=0" +
                    "\nview=" + self.ParentImportView.ToString() + "\n";

                throw new Exception(message, exception);
            }            
		}

		public DynamicAttr[] GetRowAttributes(Control self)
		{
			// A view without the indicator's attribute array has no row attributes.
			if (ExportViewATFieldName == null || self.ParentExportView.GetType().GetProperty(ExportViewATFieldName) == null)
			{
				return new DynamicAttr[0];
			}
			return (DynamicAttr[]) self.GetViewObject(self.ParentExportView, ExportViewATFieldName);
		}

		public string[] GetSelectionIndicators(Control self)
		{
			if (ExportViewFieldName == null)
			{
				return new string[0];
			}
			return (string[]) self.GetViewObject(self.ParentExportView, ExportViewFieldName);
		}

		public string GetTopRow(Control self)
		{
			// Without an export indicator, the last stored TopRow is returned, for example one set
			// by SetSelectionValue.
			if (ExportViewFieldName == null)
				return TopRow;
			string[] prompt = (string[]) self.GetViewObject(self.ParentExportView, ExportViewFieldName);
			
			int topRowIdx = 0;
			// The first "<" or ">" gives the top row and is cached in TopRow; if there is none,
			// the result is "-1". Example: [" ", "<", ">"] gives "1".
			foreach (string rowIndicator in prompt)
			{
				if ("<".Equals(rowIndicator) || ">".Equals(rowIndicator))
				{
					TopRow = Convert.ToString(topRowIdx);
					return TopRow;
				}
				topRowIdx++;
			}
			TopRow = "-1";
			return TopRow;
		}

		public string GetVHScrollPositions(Control self)
		{
			_VHScrollPositions = (string) self.ParentWindow.VHScrollPositionsList[self.Id];
			return _VHScrollPositions;
		}

		public string GetSelectedRows(Control self)
		{
			if (ExportViewFieldName == null)
			{
				_SelectedRows = (string) self.ParentWindow.SelectedRowsList[self.Id];
				// A missing or empty value becomes "[]", and a bare list gains brackets, so "3"
				// becomes "[3]".
				if (_SelectedRows == null || _SelectedRows.Length == 0)
					_SelectedRows = "[]";
				else if (_SelectedRows != null && _SelectedRows.Length > 0 && _SelectedRows.IndexOf("[") == -1)
				{
					System.Text.StringBuilder selRows = new System.Text.StringBuilder();
					selRows.Append("[");
					selRows.Append(_SelectedRows);
					selRows.Append("]");
					_SelectedRows = selRows.ToString();
				}
				return _SelectedRows;
			}

			// Single selection means neither multi nor extended selection, and then only the first
			// marked row is reported.
			bool single = ((!self.IsMultiSelection) && (!self.IsExtendedSelection));

			string[] prompt = (string[]) self.GetViewObject(self.ParentExportView, ExportViewFieldName);

			System.Text.StringBuilder selectedRows = new System.Text.StringBuilder();
			selectedRows.Append("[");

			int rowIdx = 0;
			foreach (string rowIndicator in prompt)
			{
				if ("+".Equals(rowIndicator) || "*".Equals(rowIndicator) || ">".Equals(rowIndicator))
				{
					// A length above 1 means an index already follows the opening bracket, so a
					// comma is needed. Example: ["*", " ", "+"] gives "[0,2]", or "[0]" under
					// single selection.
					if (selectedRows.Length > 1)
					{
						selectedRows.Append(',');
					}
					selectedRows.Append(Convert.ToString(rowIdx));
					if (single)
						break;
				}
				rowIdx++;
			}
			selectedRows.Append("]");
	
			_SelectedRows = selectedRows.ToString();
			return _SelectedRows;
		}
	}
}
