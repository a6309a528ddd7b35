// Stand-in for DevExpress.XtraGrid.Views.WinExplorer.WinExplorerViewCustomDrawItemEventHandler.
namespace DevExpress.XtraGrid.Views.WinExplorer
{
    public delegate void WinExplorerViewCustomDrawItemEventHandler(object sender, WinExplorerViewCustomDrawItemEventArgs e);
}
