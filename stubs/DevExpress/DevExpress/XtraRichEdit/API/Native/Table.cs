// Stand-in for DevExpress.XtraRichEdit.API.Native.Table: a grid of cells in a document.
using System.Collections.Generic;

namespace DevExpress.XtraRichEdit.API.Native
{
    public class Table
    {
        internal readonly List<List<TableCell>> rows = new List<List<TableCell>>();

        internal Table(SubDocument document, int rowCount, int columnCount)
        {
            Document = document;
            for (int r = 0; r < rowCount; r++) InsertRow(r, columnCount);
        }

        internal SubDocument Document { get; }
        internal AutoFitBehaviorType AutoFitBehavior { get; set; }
        public int RowCount => rows.Count;
        public TableCell this[int row, int column] => rows[row][column];
        public TableCell Cell(int row, int column) => this[row, column];
        public TableRowCollection Rows => new TableRowCollection(this);
        public DocumentRange Range => new DocumentRange(Document, 0, 0) { Table = this };
        public TableStyle Style { get; set; }

        internal void InsertRow(int index, int columnCount)
        {
            var row = new List<TableCell>();
            for (int c = 0; c < columnCount; c++) row.Add(new TableCell(this));
            rows.Insert(index, row);
        }

        /// <summary>Merges the cells of one row from one cell to the other (either order) into the leftmost, which then spans their columns and holds their text.</summary>
        public void MergeCells(TableCell mergeFrom, TableCell mergeTo)
        {
            if (mergeFrom.RowIndex != mergeTo.RowIndex) throw new System.NotSupportedException("Only cells of one row are merged here.");
            var row = rows[mergeFrom.RowIndex];
            int first = System.Math.Min(mergeFrom.Index, mergeTo.Index), last = System.Math.Max(mergeFrom.Index, mergeTo.Index);
            var keep = row[first];
            for (int i = last; i > first; i--)
            {
                keep.ColumnSpan += row[i].ColumnSpan;
                if (row[i].Text.Length > 0) keep.Text = keep.Text.Length > 0 ? keep.Text + "\n" + row[i].Text : row[i].Text;
                row.RemoveAt(i);
            }
        }

        public void BeginUpdate() { }
        public void EndUpdate() { }
    }
}
