// Stand-in for DevExpress.XtraGrid.Views.Tile.TileViewOptionsTiles: tile size and arrangement of a TileView.
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraGrid.Views.Tile
{
    public class TileViewOptionsTiles
    {
        public Size ItemSize { get; set; } = new Size(248, 80);
        public Orientation Orientation { get; set; } = Orientation.Horizontal;
        public int RowCount { get; set; }
        public int ColumnCount { get; set; }
    }
}
