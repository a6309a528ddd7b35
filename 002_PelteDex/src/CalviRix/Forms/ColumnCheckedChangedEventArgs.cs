/*
 * Carries a grid column and its check state to event handlers. The column is fixed at
 * construction, while Checked can still be changed.
 */
using System;
using DevExpress.XtraGrid.Columns;

namespace CalviRix.Forms
{
	public class ColumnCheckedChangedEventArgs : EventArgs
	{
		private bool _checked;

		private GridColumn _col;

		public bool Checked
		{
			get
			{
				return _checked;
			}
			set
			{
				_checked = value;
			}
		}

		public GridColumn Column => _col;

		public ColumnCheckedChangedEventArgs(GridColumn _col, bool _checked)
		{
			this._col = _col;
			Checked = _checked;
		}
	}
}
