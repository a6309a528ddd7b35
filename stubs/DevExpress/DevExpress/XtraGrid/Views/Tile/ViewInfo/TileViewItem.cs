// Stand-in for DevExpress.XtraGrid.Views.Tile.ViewInfo.TileViewItem (a tile of a tile view); callers only import the namespace.
namespace DevExpress.XtraGrid.Views.Tile.ViewInfo
{
    public class TileViewItem { public int RowHandle { get; set; } }
}
