// Stand-in for DevExpress.XtraRichEdit.API.Native.SectionPage: the page settings of a section.
using DevExpress.Drawing.Printing;

namespace DevExpress.XtraRichEdit.API.Native
{
    public class SectionPage
    {
        internal SectionPage() { }

        public DXPaperKind PaperKind { get; set; } = DXPaperKind.Letter;
        public bool Landscape { get; set; }
    }
}
