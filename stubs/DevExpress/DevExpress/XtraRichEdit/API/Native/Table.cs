// Stand-in for DevExpress.XtraRichEdit.API.Native.Table: a grid of cells in a document.
using System.Collections.Generic;

namespace DevExpress.XtraRichEdit.API.Native
{
    public class Table
    {
        internal readonly List<List<TableCell>> rows = new List<List<TableCell>>();

        internal Table(Document document, int rowCount, int columnCount)
        {
            Document = document;
            for (int r = 0; r < rowCount; r++) InsertRow(r, columnCount);
        }

        internal Document Document { get; }
        public int RowCount => rows.Count;
        public TableCell this[int row, int column] => rows[row][column];
        public TableCell Cell(int row, int column) => this[row, column];

        internal void InsertRow(int index, int columnCount)
        {
            var row = new List<TableCell>();
            for (int c = 0; c < columnCount; c++) row.Add(new TableCell(this));
            rows.Insert(index, row);
        }

        public void BeginUpdate() { }
        public void EndUpdate() { }
    }
}
