// Stand-in for DevExpress.XtraGrid.Views.WinExplorer.WinExplorerViewStyle.
namespace DevExpress.XtraGrid.Views.WinExplorer
{
    public enum WinExplorerViewStyle { Default, ExtraLarge, Large, Medium, Small, Tiles, List, Content }
}
