// Stand-in for DevExpress.XtraRichEdit.API.Native.TableCell: one cell of a document table.
using System.Linq;

namespace DevExpress.XtraRichEdit.API.Native
{
    public class TableCell
    {
        internal TableCell(Table table) { Table = table; }

        public Table Table { get; }
        internal string Text { get; set; } = string.Empty;
        /// <summary>The pictures put into the cell (after its text).</summary>
        internal System.Collections.Generic.List<System.Drawing.Image> Images { get; } = new System.Collections.Generic.List<System.Drawing.Image>();
        /// <summary>How many grid columns the cell covers (more than one after MergeCells).</summary>
        internal int ColumnSpan { get; set; } = 1;
        public int RowIndex => Table.rows.FindIndex(r => r.Contains(this));
        public int Index => Table.rows[RowIndex].IndexOf(this);
        public DocumentRange Range => new DocumentRange(Table.Document, 0, Text.Length, this);
        public WidthType PreferredWidthType { get; set; } = WidthType.Auto;
        /// <summary>In the document's units (1/300 inch, DevExpress's default document units).</summary>
        public float PreferredWidth { get; set; }

        /// <summary>Splits the cell: rows beyond the first are inserted below it (as whole rows), columns beyond the first after it.</summary>
        public void Split(int rows, int columns)
        {
            int r = RowIndex, width = Table.rows[r].Count;
            for (int i = 1; i < rows; i++) Table.InsertRow(r + i, width);
            for (int i = 1; i < columns; i++) Table.rows[r].Insert(Index + 1, new TableCell(Table));
        }

        /// <summary>Removes the cell from its row (the cells after it move left).</summary>
        public void Delete() { Table.rows[RowIndex].Remove(this); }
    }
}
