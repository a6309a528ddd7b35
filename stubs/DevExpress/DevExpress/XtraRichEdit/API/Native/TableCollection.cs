// Stand-in for DevExpress.XtraRichEdit.API.Native.TableCollection: the tables of a document.
using System.Collections.ObjectModel;

namespace DevExpress.XtraRichEdit.API.Native
{
    public class TableCollection : ReadOnlyCollection<Table>
    {
        private readonly Document document;
        internal TableCollection(Document document) : base(new System.Collections.Generic.List<Table>()) { this.document = document; }

        public Table Create(DocumentPosition pos, int rowCount, int columnCount)
        {
            var t = new Table(document, rowCount, columnCount);
            Items.Add(t);
            return t;
        }
    }
}
