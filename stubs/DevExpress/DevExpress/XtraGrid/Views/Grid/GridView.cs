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
        public GridOptionsDetail OptionsDetail { get; } = new GridOptionsDetail();
        /// <summary>Field shown as each row's preview text (OptionsView.ShowPreview).</summary>
        public string PreviewFieldName { get; set; } = string.Empty;
        /// <summary>The in-place editor open in a cell; this stand-in edits cells through SetRowCellValue only, so none is open.</summary>
        public DevExpress.XtraEditors.BaseEdit ActiveEditor => null;
        public int DetailHeight { get; set; } = 350;

        /// <summary>True when this is its grid control's focused view (GridControl.FocusedView), whether or not the grid holds the keyboard focus.</summary>
        public bool IsFocusedView => GridControl != null && GridControl.FocusedView == this;

        public event RowClickEventHandler RowClick;
        public event RowCellStyleEventHandler RowCellStyle;
        public event RowStyleEventHandler RowStyle;
        public event PopupMenuShowingEventHandler PopupMenuShowing;
        public event RowCellCustomDrawEventHandler CustomDrawCell;
        public event CustomRowCellEditEventHandler CustomRowCellEdit;
        public event EventHandler Click;
        public event EventHandler ShownEditor;
        public event ColumnHeaderCustomDrawEventHandler CustomDrawColumnHeader;
        public event RowIndicatorCustomDrawEventHandler CustomDrawRowIndicator;
        public event FooterCellCustomDrawEventHandler CustomDrawRowFooterCell;
        public event FooterCellCustomDrawEventHandler CustomDrawFooterCell;
        public event RowObjectCustomDrawEventHandler CustomDrawRowPreview;
        public event RowObjectCustomDrawEventHandler CustomDrawGroupRow;
        public event RowGroupRowCellEventHandler CustomDrawGroupRowCell;
        public event RowObjectCustomDrawEventHandler CustomDrawRowFooter;
        public event RowObjectCustomDrawEventHandler CustomDrawFooter;
        public event CustomDrawEventHandler CustomDrawGroupPanel;
        public event CustomDrawEventHandler CustomDrawViewCaption;
        public event CustomDrawObjectEventHandler CustomDrawFilterPanel;
        public event InitNewRowEventHandler InitNewRow;

        /// <summary>Adds a row to the bound list, focuses it and raises InitNewRow for it.</summary>
        public override void AddNewRow()
        {
            int before = RowCount;
            base.AddNewRow();
            if (RowCount > before) InitNewRow?.Invoke(this, new InitNewRowEventArgs(FocusedRowHandle));
        }

        /// <summary>Sizes every visible column to its widest text (caption or cell display text).</summary>
        public void BestFitColumns(bool fitExistingRowsOnly) => BestFitColumns();

        public void BestFitColumns()
        {
            var font = GridControl?.Font ?? Control.DefaultFont;
            foreach (var c in VisibleColumns)
            {
                int w = TextRenderer.MeasureText(c.Caption ?? string.Empty, font).Width;
                for (int h = 0; h < RowCount; h++) w = Math.Max(w, TextRenderer.MeasureText(GetRowCellDisplayText(h, c) ?? string.Empty, font).Width);
                c.Width = Math.Max(c.MinWidth, w + 8);
            }
            Invalidate();
        }

        public void ExportToXlsx(string filePath) => ExportToXlsx(filePath, new DevExpress.XtraPrinting.XlsxExportOptionsEx());

        /// <summary>Writes the visible columns (captions, then one line per row of display texts) to an .xlsx workbook.</summary>
        public void ExportToXlsx(string filePath, DevExpress.XtraPrinting.XlsxExportOptionsEx options)
        {
            var cols = VisibleColumns;
            using (var document = DocumentFormat.OpenXml.Packaging.SpreadsheetDocument.Create(filePath, DocumentFormat.OpenXml.SpreadsheetDocumentType.Workbook))
            {
                var workbookPart = document.AddWorkbookPart();
                workbookPart.Workbook = new DocumentFormat.OpenXml.Spreadsheet.Workbook();
                var sheetPart = workbookPart.AddNewPart<DocumentFormat.OpenXml.Packaging.WorksheetPart>();
                var data = new DocumentFormat.OpenXml.Spreadsheet.SheetData();
                DocumentFormat.OpenXml.Spreadsheet.Row Line(System.Collections.Generic.IEnumerable<string> texts)
                {
                    var row = new DocumentFormat.OpenXml.Spreadsheet.Row();
                    foreach (var t in texts)
                        row.Append(new DocumentFormat.OpenXml.Spreadsheet.Cell { DataType = DocumentFormat.OpenXml.Spreadsheet.CellValues.InlineString, InlineString = new DocumentFormat.OpenXml.Spreadsheet.InlineString(new DocumentFormat.OpenXml.Spreadsheet.Text(t ?? string.Empty)) });
                    return row;
                }
                data.Append(Line(cols.Select(c => c.Caption)));
                for (int h = 0; h < RowCount; h++) { int handle = h; data.Append(Line(cols.Select(c => GetRowCellDisplayText(handle, c)))); }
                sheetPart.Worksheet = new DocumentFormat.OpenXml.Spreadsheet.Worksheet(data);
                var sheets = workbookPart.Workbook.AppendChild(new DocumentFormat.OpenXml.Spreadsheet.Sheets());
                sheets.Append(new DocumentFormat.OpenXml.Spreadsheet.Sheet { Id = workbookPart.GetIdOfPart(sheetPart), SheetId = 1, Name = string.IsNullOrEmpty(Name) ? "Sheet1" : Name });
                workbookPart.Workbook.Save();
            }
        }

        public void RefreshEditor(bool updateEditorValue) => Invalidate();
        public void RefreshRowCell(int rowHandle, GridColumn column) => Invalidate();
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
                    var header = new ColumnHeaderCustomDrawEventArgs(g, r, new DevExpress.Utils.AppearanceObject { Font = font }, c);
                    CustomDrawColumnHeader?.Invoke(this, header);
                    if (header.Handled) { x += r.Width; continue; }
                    g.FillRectangle(SystemBrushes.Control, r);
                    g.DrawRectangle(SystemPens.ControlDark, r);
                    TextRenderer.DrawText(g, c.Caption, header.Appearance.Font, r, SystemColors.ControlText, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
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
