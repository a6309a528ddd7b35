// Stand-in for DevExpress.XtraGrid.Views.Base.RowObjectCustomDrawEventArgs: custom draw of a row element (group row, preview, row footer).
using System.Drawing;
using DevExpress.Utils;
namespace DevExpress.XtraGrid.Views.Base
{
    public class RowObjectCustomDrawEventArgs : CustomDrawObjectEventArgs
    {
        public RowObjectCustomDrawEventArgs(Graphics graphics, Rectangle bounds, AppearanceObject appearance, int rowHandle) : base(graphics, bounds, appearance) { RowHandle = rowHandle; }
        public int RowHandle { get; }
    }
}
