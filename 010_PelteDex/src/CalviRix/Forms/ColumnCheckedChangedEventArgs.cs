/*
 * Event data pairing a grid column with its new checked state. The column is fixed at construction
 * by a private setter, while Checked stays writable.
 */
using DevExpress.XtraGrid.Columns;
using System;

namespace CalviRix.Forms
{
    public class ColumnCheckedChangedEventArgs : EventArgs
    {
        public ColumnCheckedChangedEventArgs(DevExpress.XtraGrid.Columns.GridColumn _col, bool _checked)
        {
            this.SetColumn(_col);
            this.Checked = _checked;
        }

        bool _checked;
        public bool Checked
        {
            get { return this._checked; }
            set { this._checked = value; }
        }

        DevExpress.XtraGrid.Columns.GridColumn _Column;
        public DevExpress.XtraGrid.Columns.GridColumn Column
        {
            get { return this._Column; }
        }

        private void SetColumn(DevExpress.XtraGrid.Columns.GridColumn value)
        {
            this._Column = value;
        }
    }
}
