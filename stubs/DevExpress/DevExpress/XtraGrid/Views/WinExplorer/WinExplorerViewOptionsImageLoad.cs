// Stand-in for DevExpress.XtraGrid.Views.WinExplorer.WinExplorerViewOptionsImageLoad: image loading settings of a WinExplorerView.
namespace DevExpress.XtraGrid.Views.WinExplorer
{
    public class WinExplorerViewOptionsImageLoad
    {
        public bool AsyncLoad { get; set; }
        public bool ClearCacheOnDataSourceUpdate { get; set; } = true;
        public bool CacheThumbnails { get; set; } = true;
    }
}
