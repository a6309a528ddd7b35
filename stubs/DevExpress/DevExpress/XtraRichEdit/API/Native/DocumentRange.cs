// Stand-in for DevExpress.XtraRichEdit.API.Native.DocumentRange: a span of a document.
namespace DevExpress.XtraRichEdit.API.Native
{
    public class DocumentRange
    {
        internal DocumentRange(Document document, int start, int length, TableCell cell = null)
        {
            Start = new DocumentPosition(document, start, cell);
            End = new DocumentPosition(document, start + length, cell);
            Length = length;
        }
        public DocumentPosition Start { get; }
        public DocumentPosition End { get; }
        public int Length { get; }
    }
}
