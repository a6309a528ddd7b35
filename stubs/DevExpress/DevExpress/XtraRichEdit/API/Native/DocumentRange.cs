// Stand-in for DevExpress.XtraRichEdit.API.Native.DocumentRange: a span of a document (or a whole table: Table.Range).
namespace DevExpress.XtraRichEdit.API.Native
{
    public class DocumentRange
    {
        internal DocumentRange(SubDocument document, int start, int length, TableCell cell = null)
        {
            Start = new DocumentPosition(document, start, cell);
            End = new DocumentPosition(document, start + length, cell);
            Length = length;
        }
        public DocumentPosition Start { get; }
        public DocumentPosition End { get; }
        public int Length { get; }
        internal Table Table { get; set; }
    }
}
