// Stand-in for DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.
using System;
namespace DevExpress.XtraGrid.Views.Grid
{
    public enum GridMultiSelectMode { RowSelect, CellSelect, CheckBoxRowSelect }
}
