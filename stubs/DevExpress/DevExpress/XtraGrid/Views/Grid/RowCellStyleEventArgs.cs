// Stand-in for DevExpress.XtraGrid.Views.Grid.RowCellStyleEventArgs: lets a handler change one cell'\''s appearance.
using System;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
namespace DevExpress.XtraGrid.Views.Grid
{
    public class RowCellStyleEventArgs : EventArgs
    {
        public RowCellStyleEventArgs(int rowHandle, GridColumn column, object cellValue, AppearanceObject appearance) { RowHandle = rowHandle; Column = column; CellValue = cellValue; Appearance = appearance; }
        public int RowHandle { get; }
        public GridColumn Column { get; }
        public object CellValue { get; }
        public AppearanceObject Appearance { get; }
    }
}
