// Stand-in for DevExpress.XtraRichEdit.DocumentSaveOptions: the file name a document is saved under.
namespace DevExpress.XtraRichEdit
{
    public class DocumentSaveOptions
    {
        public string CurrentFileName { get; set; } = string.Empty;
    }
}
