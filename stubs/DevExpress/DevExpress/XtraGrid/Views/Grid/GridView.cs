// Stand-in for DevExpress.XtraGrid.Views.Grid.GridView: a table view (column headers, one line per row) over the grid's data.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Views.Grid
{
    public class GridView : ColumnView
    {
        private int topRowIndex;

        public GridView() { }
        public GridView(GridControl ownerGrid) : base(ownerGrid) { }

        public new GridOptionsView OptionsView => (GridOptionsView)OptionsViewCore;
        public new GridOptionsBehavior OptionsBehavior => (GridOptionsBehavior)OptionsBehaviorCore;
        public new GridOptionsSelection OptionsSelection => (GridOptionsSelection)OptionsSelectionCore;
        internal override ColumnViewOptionsView OptionsViewCore { get; } = new GridOptionsView();
        internal override ColumnViewOptionsBehavior OptionsBehaviorCore { get; } = new GridOptionsBehavior();
        internal override ColumnViewOptionsSelection OptionsSelectionCore { get; } = new GridOptionsSelection();

        public string NewItemRowText { get; set; } = string.Empty;
        public string GroupPanelText { get; set; } = string.Empty;
        public int RowHeight { get; set; } = -1;
        public int IndicatorWidth { get; set; } = -1;

        public int TopRowIndex
        {
            get => topRowIndex;
            set { topRowIndex = Math.Max(0, Math.Min(value, Math.Max(0, RowCount - 1))); Invalidate(); }
        }

        public GridOptionsEditForm OptionsEditForm { get; } = new GridOptionsEditForm();
        public int DetailHeight { get; set; } = 350;

        /// <summary>True when this is the grid's focused view and the grid holds the keyboard focus.</summary>
        public bool IsFocusedView => GridControl != null && GridControl.FocusedView == this && GridControl.ContainsFocus;

        public event RowClickEventHandler RowClick;
        public event RowCellStyleEventHandler RowCellStyle;
        public event RowStyleEventHandler RowStyle;
        public event PopupMenuShowingEventHandler PopupMenuShowing;
        public event RowCellCustomDrawEventHandler CustomDrawCell;
        public event CustomRowCellEditEventHandler CustomRowCellEdit;
        public event EventHandler Click;
        public event EventHandler DoubleClick;

        public virtual BaseView GetDetailView(int rowHandle, int relationIndex) => null;

        public void MakeRowVisible(int rowHandle)
        {
            if (!IsValidRowHandle(rowHandle)) return;
            int visible = Math.Max(1, VisibleRowsOnScreen());
            if (rowHandle < topRowIndex) TopRowIndex = rowHandle;
            else if (rowHandle >= topRowIndex + visible) TopRowIndex = rowHandle - visible + 1;
        }

        public override void RefreshRow(int rowHandle) => Invalidate();

        /// <summary>Asks handlers which repository item edits a cell (the CustomRowCellEdit event).</summary>
        public object GetRowCellEditor(int rowHandle, GridColumn column)
        {
            var e = new CustomRowCellEditEventArgs(rowHandle, column, null);
            CustomRowCellEdit?.Invoke(this, e);
            return e.RepositoryItem;
        }

        // layout + drawing
        private int LineHeight => RowHeight > 0 ? RowHeight : (GridControl?.Font.Height ?? 13) + 6;
        private int HeaderHeight => OptionsView.ShowColumnHeaders ? LineHeight : 0;
        private GridColumn[] VisibleColumns => Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex).ToArray();
        private int VisibleRowsOnScreen() => GridControl == null ? 1 : (GridControl.ClientSize.Height - HeaderHeight) / LineHeight;

        public GridHitInfo CalcHitInfo(Point pt)
        {
            var hi = new GridHitInfo { HitPoint = pt, View = this };
            if (GridControl == null || !GridControl.ClientRectangle.Contains(pt)) return hi;
            var cols = VisibleColumns;
            int x = 0;
            foreach (var c in cols) { if (pt.X >= x && pt.X < x + ColumnWidth(c, cols)) { hi.Column = c; break; } x += ColumnWidth(c, cols); }
            if (pt.Y < HeaderHeight) { hi.HitTest = hi.Column != null ? GridHitTest.Column : GridHitTest.ColumnPanel; return hi; }
            int row = topRowIndex + (pt.Y - HeaderHeight) / LineHeight;
            if (IsValidRowHandle(row)) { hi.RowHandle = row; hi.HitTest = hi.Column != null ? GridHitTest.RowCell : GridHitTest.Row; }
            else hi.HitTest = GridHitTest.EmptyRow;
            return hi;
        }

        private int ColumnWidth(GridColumn c, GridColumn[] cols)
        {
            if (GridControl != null && OptionsView.ColumnAutoWidth && cols.Length > 0) return Math.Max(1, GridControl.ClientSize.Width / cols.Length);
            return c.Width;
        }

        internal override void Draw(Graphics g, Rectangle bounds)
        {
            var font = GridControl.Font;
            var cols = VisibleColumns;
            g.Clear(SystemColors.Window);
            int x = 0;
            if (HeaderHeight > 0)
            {
                foreach (var c in cols)
                {
                    var r = new Rectangle(x, 0, ColumnWidth(c, cols), HeaderHeight);
                    g.FillRectangle(SystemBrushes.Control, r);
                    g.DrawRectangle(SystemPens.ControlDark, r);
                    TextRenderer.DrawText(g, c.Caption, font, r, SystemColors.ControlText, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
                    x += r.Width;
                }
            }
            int y = HeaderHeight;
            for (int h = topRowIndex; h < RowCount && y < bounds.Bottom; h++, y += LineHeight)
            {
                bool selected = IsRowSelected(h) || h == FocusedRowHandle;
                if (selected) g.FillRectangle(SystemBrushes.Highlight, 0, y, bounds.Width, LineHeight);
                x = 0;
                var rowAppearance = new DevExpress.Utils.AppearanceObject();
                RowStyle?.Invoke(this, new RowStyleEventArgs(h, rowAppearance));
                foreach (var c in cols)
                {
                    var r = new Rectangle(x, y, ColumnWidth(c, cols), LineHeight);
                    var appearance = new DevExpress.Utils.AppearanceObject();
                    appearance.Assign(c.AppearanceCell);
                    if (rowAppearance.Options.UseBackColor && !appearance.Options.UseBackColor) appearance.BackColor = rowAppearance.BackColor;
                    if (rowAppearance.Options.UseForeColor && !appearance.Options.UseForeColor) appearance.ForeColor = rowAppearance.ForeColor;
                    object value = GetRowCellValue(h, c);
                    RowCellStyle?.Invoke(this, new RowCellStyleEventArgs(h, c, value, appearance));
                    var draw = new RowCellCustomDrawEventArgs(g, r, appearance, h, c, value, GetRowCellDisplayText(h, c));
                    CustomDrawCell?.Invoke(this, draw);
                    if (draw.Handled) { x += r.Width; continue; }
                    if (appearance.Options.UseBackColor && !selected) using (var b = new SolidBrush(appearance.BackColor)) g.FillRectangle(b, r);
                    var fore = selected ? SystemColors.HighlightText : appearance.Options.UseForeColor ? appearance.ForeColor : SystemColors.WindowText;
                    TextRenderer.DrawText(g, draw.DisplayText, appearance.Options.UseFont ? appearance.Font : font, r, fore, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
                    if (OptionsView.ShowVerticalLines != DevExpress.Utils.DefaultBoolean.False) g.DrawLine(SystemPens.ControlLight, r.Right - 1, r.Top, r.Right - 1, r.Bottom);
                    x += r.Width;
                }
                if (OptionsView.ShowHorizontalLines != DevExpress.Utils.DefaultBoolean.False) g.DrawLine(SystemPens.ControlLight, 0, y + LineHeight - 1, bounds.Width, y + LineHeight - 1);
            }
        }

        internal override void OnMouseDown(MouseEventArgs e)
        {
            var hi = CalcHitInfo(e.Location);
            if (!hi.InRow) return;
            if (e.Button == MouseButtons.Right)
            {
                FocusedRowHandle = hi.RowHandle;
                var menuArgs = new PopupMenuShowingEventArgs(GridMenuType.Row, new DevExpress.XtraGrid.Menu.GridViewMenu(this), hi, e.Location);
                PopupMenuShowing?.Invoke(this, menuArgs);
                if (menuArgs.Allow && menuArgs.Menu != null) menuArgs.Menu.ShowPopup(GridControl, e.Location);
                return;
            }
            if (OptionsSelection.MultiSelect && (Control.ModifierKeys & Keys.Control) != 0)
            {
                if (IsRowSelected(hi.RowHandle)) UnselectRow(hi.RowHandle); else SelectRow(hi.RowHandle);
            }
            else if (OptionsSelection.MultiSelect)
            {
                ClearSelection();
                SelectRow(hi.RowHandle);
            }
            FocusedRowHandle = hi.RowHandle;
            if (hi.Column != null) FocusedColumn = hi.Column;
            var args = new RowClickEventArgs(e, hi.RowHandle);
            RowClick?.Invoke(this, args);
            Click?.Invoke(this, EventArgs.Empty);
            if (e.Clicks > 1) DoubleClick?.Invoke(this, EventArgs.Empty);
        }

        internal override void OnMouseWheel(MouseEventArgs e) => TopRowIndex = topRowIndex - Math.Sign(e.Delta) * 3;

        internal override void OnKeyDown(KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Down: MoveNext(); break;
                case Keys.Up: MovePrev(); break;
                case Keys.Home: MoveFirst(); break;
                case Keys.End: MoveLast(); break;
                default: return;
            }
            MakeRowVisible(FocusedRowHandle);
        }
    }
}
