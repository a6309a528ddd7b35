// Stand-in for DevExpress.XtraGrid.Views.WinExplorer.WinExplorerView: shows each row as an item (text, description, check box) like Windows Explorer.
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Views.WinExplorer
{
    public class WinExplorerView : ColumnView
    {
        private bool groupsExpanded = true;
        private readonly System.Collections.Generic.Dictionary<string, bool> groupExpanded = new System.Collections.Generic.Dictionary<string, bool>();
        private int scrollY;

        public WinExplorerView() { }
        public WinExplorerView(GridControl ownerGrid) : base(ownerGrid) { }

        public WinExplorerViewColumns ColumnSet { get; } = new WinExplorerViewColumns();
        public new WinExplorerViewOptionsView OptionsView => (WinExplorerViewOptionsView)OptionsViewCore;
        internal override ColumnViewOptionsView OptionsViewCore { get; } = new WinExplorerViewOptionsView();
        public WinExplorerViewOptionsImageLoad OptionsImageLoad { get; } = new WinExplorerViewOptionsImageLoad();

        public event WinExplorerViewCustomDrawItemEventHandler CustomDrawItem;
        public event EventHandler Click;
        public event EventHandler DoubleClick;

        public event WinExplorerViewCustomDrawGroupItemEventHandler CustomDrawGroupItem;

        public bool GroupsExpanded => groupsExpanded;
        public void ExpandAllGroups() { groupsExpanded = true; groupExpanded.Clear(); Invalidate(); }
        public void CollapseAllGroups() { groupsExpanded = false; groupExpanded.Clear(); Invalidate(); }
        public bool IsGroupExpanded(string groupText) => groupExpanded.TryGetValue(groupText ?? string.Empty, out var x) ? x : groupsExpanded;
        public void SetGroupExpanded(string groupText, bool expanded) { groupExpanded[groupText ?? string.Empty] = expanded; Invalidate(); }
        public void ClearAsyncImageLoadCache() => Invalidate();
        public void ClearAsyncImageLoadCache(int rowHandle) => RefreshRow(rowHandle);

        public override void RefreshRow(int rowHandle) => Invalidate();

        private Size ItemSize
        {
            get
            {
                int h = (GridControl?.Font.Height ?? 13);
                switch (OptionsView.Style)
                {
                    case WinExplorerViewStyle.ExtraLarge: return new Size(256, 256 + 2 * h);
                    case WinExplorerViewStyle.Large: return new Size(160, 128 + 2 * h);
                    case WinExplorerViewStyle.Medium: return new Size(120, 64 + 2 * h);
                    case WinExplorerViewStyle.Small: case WinExplorerViewStyle.List: return new Size(200, h + 8);
                    default: return new Size(Math.Max(200, GridControl?.ClientSize.Width ?? 200), 3 * h + 8);
                }
            }
        }

        private int Columns_PerRow => Math.Max(1, (GridControl?.ClientSize.Width ?? 1) / ItemSize.Width);
        private int GroupHeaderHeight => (GridControl?.Font.Height ?? 13) + 10;

        /// <summary>Lays the rows out: a caption per group of GroupColumn's display text (items of collapsed groups hidden), items flowing in rows.</summary>
        private System.Collections.Generic.List<LayoutEntry> Layout()
        {
            var entries = new System.Collections.Generic.List<LayoutEntry>();
            var s = ItemSize;
            int perRow = Columns_PerRow, width = GridControl?.ClientSize.Width ?? s.Width, y = -scrollY;
            var groups = ColumnSet.GroupColumn == null
                ? new[] { new { Key = (string)null, Rows = Enumerable.Range(0, RowCount).ToList() } }.ToList()
                : Enumerable.Range(0, RowCount).GroupBy(h => GetRowCellDisplayText(h, ColumnSet.GroupColumn)).Select(gr => new { Key = gr.Key, Rows = gr.ToList() }).ToList();
            foreach (var group in groups)
            {
                if (group.Key != null)
                {
                    entries.Add(new LayoutEntry { GroupText = group.Key, RowHandle = group.Rows[0], Bounds = new Rectangle(0, y, width, GroupHeaderHeight) });
                    y += GroupHeaderHeight;
                    if (!IsGroupExpanded(group.Key)) continue;
                }
                for (int i = 0; i < group.Rows.Count; i++)
                    entries.Add(new LayoutEntry { RowHandle = group.Rows[i], Bounds = new Rectangle((i % perRow) * s.Width, y + (i / perRow) * s.Height, s.Width, s.Height) });
                y += (group.Rows.Count + perRow - 1) / perRow * s.Height;
            }
            return entries;
        }

        private sealed class LayoutEntry
        {
            public string GroupText;
            public int RowHandle;
            public Rectangle Bounds;
            public bool IsGroup => GroupText != null;
        }

        private Rectangle ItemBounds(int rowHandle) => Layout().FirstOrDefault(e => !e.IsGroup && e.RowHandle == rowHandle)?.Bounds ?? Rectangle.Empty;

        internal override void Draw(Graphics g, Rectangle bounds)
        {
            g.Clear(SystemColors.Window);
            foreach (var entry in Layout())
            {
                if (entry.Bounds.Bottom < 0) continue;
                if (entry.Bounds.Top > bounds.Bottom) break;
                if (entry.IsGroup)
                {
                    var ge = new WinExplorerViewCustomDrawGroupItemEventArgs(this, entry.RowHandle, entry.GroupText, IsGroupExpanded(entry.GroupText), g, entry.Bounds);
                    CustomDrawGroupItem?.Invoke(this, ge);
                    if (!ge.Handled) ge.Draw();
                    continue;
                }
                var e = new WinExplorerViewCustomDrawItemEventArgs(this, entry.RowHandle, g, entry.Bounds, IsRowSelected(entry.RowHandle));
                CustomDrawItem?.Invoke(this, e);
                if (!e.Handled) e.Draw();
            }
        }

        // parts of a group caption, used by WinExplorerViewCustomDrawGroupItemEventArgs
        internal void DrawGroupCaption(Graphics g, string text, Rectangle r, DevExpress.Utils.AppearanceObject appearance) =>
            TextRenderer.DrawText(g, text, appearance.Options.UseFont ? appearance.Font : new Font(GridControl.Font, FontStyle.Bold), new Rectangle(r.X + 20, r.Y, r.Width - 20, r.Height),
                appearance.Options.UseForeColor ? appearance.ForeColor : SystemColors.HotTrack, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
        internal void DrawGroupCaptionButton(Graphics g, bool expanded, Rectangle r) =>
            TextRenderer.DrawText(g, expanded ? "\u25BE" : "\u25B8", GridControl.Font, new Rectangle(r.X + 2, r.Y, 16, r.Height), SystemColors.ControlText, TextFormatFlags.VerticalCenter);
        internal void DrawGroupCaptionLine(Graphics g, Rectangle r) => g.DrawLine(SystemPens.ControlLight, r.X + 20, r.Bottom - 3, r.Right - 4, r.Bottom - 3);

        /// <summary>What lies under a point: a group caption (and its expand button), an item, its check box, image or text.</summary>
        public ViewInfo.WinExplorerViewHitInfo CalcHitInfo(Point pt)
        {
            var hi = new ViewInfo.WinExplorerViewHitInfo { HitPoint = pt, View = this };
            foreach (var entry in Layout())
            {
                if (!entry.Bounds.Contains(pt)) continue;
                hi.RowHandle = entry.RowHandle;
                if (entry.IsGroup)
                {
                    hi.HitTest = pt.X < entry.Bounds.X + 20 ? WinExplorerViewHitTest.GroupCaptionButton : WinExplorerViewHitTest.GroupCaption;
                    hi.GroupText = entry.GroupText;
                    return hi;
                }
                hi.ItemInfo = new ViewInfo.WinExplorerItemViewInfo(this, entry.RowHandle, entry.Bounds, IsRowSelected(entry.RowHandle));
                hi.HitTest = CheckBoxBounds(entry.Bounds).Contains(pt) ? WinExplorerViewHitTest.ItemCheck
                    : ImageBounds(entry.RowHandle, entry.Bounds).Contains(pt) ? WinExplorerViewHitTest.ItemImage
                    : IsRowSelected(entry.RowHandle) ? WinExplorerViewHitTest.SelectedItem : WinExplorerViewHitTest.Item;
                return hi;
            }
            return hi;
        }

        // parts of one item, used by Draw and by WinExplorerViewCustomDrawItemEventArgs
        internal void DrawItemBackground(Graphics g, int h, Rectangle r, bool selected)
        {
            if (selected) g.FillRectangle(SystemBrushes.Highlight, r);
        }

        internal Rectangle CheckBoxBounds(Rectangle r) => ColumnSet.CheckBoxColumn == null ? Rectangle.Empty : new Rectangle(r.X + 2, r.Y + 2, 14, 14);

        internal void DrawItemCheckBox(Graphics g, int h, Rectangle r)
        {
            if (ColumnSet.CheckBoxColumn == null) return;
            bool isChecked = GetRowCellValue(h, ColumnSet.CheckBoxColumn) is bool b && b;
            CheckBoxRenderer.DrawCheckBox(g, CheckBoxBounds(r).Location, isChecked ? System.Windows.Forms.VisualStyles.CheckBoxState.CheckedNormal : System.Windows.Forms.VisualStyles.CheckBoxState.UncheckedNormal);
        }

        internal Rectangle ImageBounds(int h, Rectangle r)
        {
            if (ImageOf(h) == null || OptionsView.Style == WinExplorerViewStyle.List || OptionsView.Style == WinExplorerViewStyle.Small) return Rectangle.Empty;
            int fh = GridControl?.Font.Height ?? 13;
            int side = Math.Min(r.Width - 4, r.Height - 2 * fh - 8);
            return side > 0 ? new Rectangle(r.X + (r.Width - side) / 2, r.Y + 2, side, side) : Rectangle.Empty;
        }

        internal void DrawItemImage(Graphics g, int h, Rectangle r)
        {
            var ib = ImageBounds(h, r);
            if (!ib.IsEmpty) g.DrawImage(ImageOf(h), ib);
        }

        internal void DrawItemText(Graphics g, int h, Rectangle r, bool selected, DevExpress.Utils.AppearanceObject appearance)
        {
            var font = appearance.Options.UseFont ? appearance.Font : GridControl.Font;
            var ib = ImageBounds(h, r);
            int textTop = ib.IsEmpty ? r.Y + 2 : ib.Bottom + 2;
            var color = selected ? SystemColors.HighlightText : appearance.Options.UseForeColor ? appearance.ForeColor : SystemColors.WindowText;
            var textCol = ColumnSet.TextColumn ?? Columns.FirstOrDefault(c => c.Visible);
            if (textCol != null) TextRenderer.DrawText(g, GetRowCellDisplayText(h, textCol), font, new Rectangle(r.X + 18, textTop, r.Width - 20, font.Height + 2), color, TextFormatFlags.EndEllipsis);
            if (ColumnSet.DescriptionColumn != null) TextRenderer.DrawText(g, GetRowCellDisplayText(h, ColumnSet.DescriptionColumn), font, new Rectangle(r.X + 18, textTop + font.Height + 2, r.Width - 20, font.Height + 2), SystemColors.GrayText, TextFormatFlags.EndEllipsis);
        }

        private Image ImageOf(int rowHandle)
        {
            var col = OptionsView.Style == WinExplorerViewStyle.ExtraLarge ? ColumnSet.ExtraLargeImageColumn
                : OptionsView.Style == WinExplorerViewStyle.Large ? ColumnSet.LargeImageColumn
                : OptionsView.Style == WinExplorerViewStyle.Medium ? ColumnSet.MediumImageColumn : ColumnSet.SmallImageColumn;
            return col == null ? null : GetRowCellValue(rowHandle, col) as Image;
        }

        internal override void OnMouseDown(MouseEventArgs e)
        {
            var hi = CalcHitInfo(e.Location);
            if (hi.InGroupCaption) { SetGroupExpanded(hi.GroupText, !IsGroupExpanded(hi.GroupText)); return; }
            int h = hi.RowHandle;
            if (!hi.InItem) return;
            if (OptionsSelection.MultiSelect && (Control.ModifierKeys & Keys.Control) != 0) { if (IsRowSelected(h)) UnselectRow(h); else SelectRow(h); }
            else if (OptionsSelection.MultiSelect) { ClearSelection(); SelectRow(h); }
            FocusedRowHandle = h;
            if (hi.HitTest == WinExplorerViewHitTest.ItemCheck)
                SetRowCellValue(h, ColumnSet.CheckBoxColumn, !(GetRowCellValue(h, ColumnSet.CheckBoxColumn) is bool b && b));
            Click?.Invoke(this, EventArgs.Empty);
            if (e.Clicks > 1) DoubleClick?.Invoke(this, EventArgs.Empty);
        }

        internal override void OnMouseWheel(MouseEventArgs e)
        {
            var all = Layout();
            int height = all.Count == 0 ? 0 : all.Max(x => x.Bounds.Bottom) + scrollY;
            scrollY = Math.Max(0, Math.Min(Math.Max(0, height - (GridControl?.ClientSize.Height ?? 0)), scrollY - Math.Sign(e.Delta) * ItemSize.Height));
            Invalidate();
        }
    }
}
