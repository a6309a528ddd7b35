// Stand-in for DevExpress.XtraGrid.Views.Base.RowFilterEventHandler.
namespace DevExpress.XtraGrid.Views.Base
{
    public delegate void RowFilterEventHandler(object sender, RowFilterEventArgs e);
}
