// Stand-in for DevExpress.XtraRichEdit.RichEditDocumentServerOptions: settings of a RichEditDocumentServer.
namespace DevExpress.XtraRichEdit
{
    public class RichEditDocumentServerOptions
    {
        public DocumentSaveOptions DocumentSaveOptions { get; } = new DocumentSaveOptions();
    }
}
