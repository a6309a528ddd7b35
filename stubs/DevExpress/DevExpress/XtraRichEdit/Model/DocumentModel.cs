// Stand-in for DevExpress.XtraRichEdit.Model.DocumentModel (a rich edit document's internal model); callers only import the namespace.
namespace DevExpress.XtraRichEdit.Model
{
    public class DocumentModel { }
}
