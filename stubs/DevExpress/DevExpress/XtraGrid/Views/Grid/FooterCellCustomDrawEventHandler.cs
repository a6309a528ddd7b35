// Stand-in for DevExpress.XtraGrid.Views.Grid.FooterCellCustomDrawEventHandler.
namespace DevExpress.XtraGrid.Views.Grid
{
    public delegate void FooterCellCustomDrawEventHandler(object sender, FooterCellCustomDrawEventArgs e);
}
