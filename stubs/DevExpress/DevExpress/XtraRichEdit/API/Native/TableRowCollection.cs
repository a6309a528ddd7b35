// Stand-in for DevExpress.XtraRichEdit.API.Native.TableRowCollection: the rows of a document table.
namespace DevExpress.XtraRichEdit.API.Native
{
    public class TableRowCollection
    {
        private readonly Table table;

        internal TableRowCollection(Table table) { this.table = table; }

        public int Count => table.rows.Count;
        public TableRow this[int index] => new TableRow(table, index);

        /// <summary>Inserts a row below the given one, with as many cells as it has.</summary>
        public TableRow InsertAfter(int rowIndex)
        {
            table.InsertRow(rowIndex + 1, table.rows[rowIndex].Count);
            return this[rowIndex + 1];
        }
    }
}
