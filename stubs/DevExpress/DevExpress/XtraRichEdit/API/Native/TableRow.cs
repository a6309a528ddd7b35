// Stand-in for DevExpress.XtraRichEdit.API.Native.TableRow: a row of a document table.
namespace DevExpress.XtraRichEdit.API.Native
{
    public class TableRow
    {
        private readonly Table table;
        private readonly int index;

        internal TableRow(Table table, int index) { this.table = table; this.index = index; }

        public TableCellCollection Cells => new TableCellCollection(table.rows[index]);
        public TableCell FirstCell => table.rows[index][0];
        public TableCell LastCell => table.rows[index][table.rows[index].Count - 1];
    }
}
