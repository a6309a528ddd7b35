// Stand-in for DevExpress.XtraGrid.Views.Tile.TileViewHtmlElementMouseEventArgs: a mouse action on an element of a tile's HTML template, with the tile's row.
using System;
using System.Windows.Forms;

namespace DevExpress.XtraGrid.Views.Tile
{
    public class TileViewHtmlElementMouseEventArgs : EventArgs
    {
        public TileViewHtmlElementMouseEventArgs(TileView view, int rowHandle, string elementId, MouseEventArgs mouseArgs)
        {
            View = view; RowHandle = rowHandle; ElementId = elementId; MouseArgs = mouseArgs;
        }
        public TileView View { get; }
        public int RowHandle { get; }
        public object Row => View?.GetRow(RowHandle);
        public string ElementId { get; }
        public MouseEventArgs MouseArgs { get; }
        public bool Handled { get; set; }
    }
}
