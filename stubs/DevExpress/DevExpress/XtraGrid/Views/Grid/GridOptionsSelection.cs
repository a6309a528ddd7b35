// Stand-in for DevExpress.XtraGrid.Views.Grid.GridOptionsSelection: selection settings of a GridView.
using System;
using DevExpress.XtraGrid.Views.Base;
namespace DevExpress.XtraGrid.Views.Grid
{
    public class GridOptionsSelection : ColumnViewOptionsSelection
    {
        public GridMultiSelectMode MultiSelectMode { get; set; } = GridMultiSelectMode.RowSelect;
        public bool InvertSelection { get; set; }
        /// <summary>Name of the bool data field the check-box selector column is bound to (kept as set).</summary>
        public string CheckBoxSelectorField { get; set; }
    }
}
