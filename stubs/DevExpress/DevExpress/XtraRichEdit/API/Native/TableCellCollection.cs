// Stand-in for DevExpress.XtraRichEdit.API.Native.TableCellCollection: the cells of a table row.
using System.Collections.Generic;

namespace DevExpress.XtraRichEdit.API.Native
{
    public class TableCellCollection
    {
        private readonly List<TableCell> cells;

        internal TableCellCollection(List<TableCell> cells) { this.cells = cells; }

        public int Count => cells.Count;
        public TableCell this[int index] => cells[index];
    }
}
