// Stand-in for DevExpress.XtraGrid.Views.Tile.TileView: shows each row as a tile with its visible columns' texts.
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Views.Tile
{
    public class TileView : ColumnView
    {
        public TileView() { }
        public TileView(GridControl ownerGrid) : base(ownerGrid) { }

        public TileViewOptionsTiles OptionsTiles { get; } = new TileViewOptionsTiles();

        public event EventHandler Click;

        public override void RefreshRow(int rowHandle) => Invalidate();

        private Rectangle TileBounds(int rowHandle)
        {
            var s = OptionsTiles.ItemSize;
            int perRow = OptionsTiles.Orientation == Orientation.Vertical ? 1 : Math.Max(1, (GridControl?.ClientSize.Width ?? 1) / (s.Width + 4));
            return new Rectangle((rowHandle % perRow) * (s.Width + 4) + 2, (rowHandle / perRow) * (s.Height + 4) + 2, s.Width, s.Height);
        }

        internal override void Draw(Graphics g, Rectangle bounds)
        {
            g.Clear(SystemColors.Window);
            var font = GridControl.Font;
            var cols = Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex).ToList();
            for (int h = 0; h < RowCount; h++)
            {
                var r = TileBounds(h);
                if (r.Top > bounds.Bottom) break;
                bool selected = IsRowSelected(h);
                g.FillRectangle(selected ? SystemBrushes.Highlight : SystemBrushes.Control, r);
                int y = r.Y + 4;
                foreach (var c in cols)
                {
                    TextRenderer.DrawText(g, GetRowCellDisplayText(h, c), font, new Rectangle(r.X + 4, y, r.Width - 8, font.Height + 2), selected ? SystemColors.HighlightText : SystemColors.ControlText, TextFormatFlags.EndEllipsis);
                    y += font.Height + 2;
                    if (y > r.Bottom) break;
                }
            }
        }

        internal override void OnMouseDown(MouseEventArgs e)
        {
            for (int h = 0; h < RowCount; h++)
            {
                if (!TileBounds(h).Contains(e.Location)) continue;
                FocusedRowHandle = h;
                Click?.Invoke(this, EventArgs.Empty);
                return;
            }
        }
    }
}
