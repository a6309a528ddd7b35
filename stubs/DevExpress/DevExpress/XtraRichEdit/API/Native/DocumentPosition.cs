// Stand-in for DevExpress.XtraRichEdit.API.Native.DocumentPosition: a place in a document (or in a table cell).
namespace DevExpress.XtraRichEdit.API.Native
{
    public class DocumentPosition
    {
        private readonly int offset;
        internal DocumentPosition(SubDocument document, int offset, TableCell cell = null) { Document = document; this.offset = offset; Cell = cell; }
        internal SubDocument Document { get; }
        internal TableCell Cell { get; }
        public int ToInt() => offset;
        public override string ToString() => offset.ToString();
    }
}
