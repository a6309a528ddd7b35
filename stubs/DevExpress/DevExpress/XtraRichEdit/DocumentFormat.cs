// Stand-in for DevExpress.XtraRichEdit.DocumentFormat: the file formats a rich edit document loads and saves.
namespace DevExpress.XtraRichEdit
{
    public enum DocumentFormat { Undefined = 0, PlainText = 1, Rtf = 2, Html = 3, OpenXml = 4, Doc = 6, Dotx = 13 }
}
