// Stand-in for DevExpress.XtraRichEdit.API.Native.TableCollection: the tables of a document, in order.
using System.Collections.ObjectModel;

namespace DevExpress.XtraRichEdit.API.Native
{
    public class TableCollection : ReadOnlyCollection<Table>
    {
        private readonly SubDocument document;
        internal TableCollection(SubDocument document) : base(new System.Collections.Generic.List<Table>()) { this.document = document; }

        /// <summary>Adds a table at the end of the document (after its last block).</summary>
        public Table Create(DocumentPosition pos, int rowCount, int columnCount)
        {
            var t = new Table(document, rowCount, columnCount);
            Items.Add(t);
            document.blocks.Add(t);
            return t;
        }

        public Table Create(DocumentPosition pos, int rowCount, int columnCount, AutoFitBehaviorType autoFitBehavior)
        {
            var t = Create(pos, rowCount, columnCount);
            t.AutoFitBehavior = autoFitBehavior;
            return t;
        }

        internal void Remove(Table table) => Items.Remove(table);
        internal void Add(Table table) => Items.Add(table);
    }
}
