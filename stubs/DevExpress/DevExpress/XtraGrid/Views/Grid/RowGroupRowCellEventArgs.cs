// Stand-in for DevExpress.XtraGrid.Views.Grid.RowGroupRowCellEventArgs: custom draw of a cell of a group row.
using System.Drawing;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
namespace DevExpress.XtraGrid.Views.Grid
{
    public class RowGroupRowCellEventArgs : RowCellCustomDrawEventArgs
    {
        public RowGroupRowCellEventArgs(Graphics graphics, Rectangle bounds, AppearanceObject appearance, int rowHandle, GridColumn column, object cellValue, string displayText) : base(graphics, bounds, appearance, rowHandle, column, cellValue, displayText) { }
    }
}
