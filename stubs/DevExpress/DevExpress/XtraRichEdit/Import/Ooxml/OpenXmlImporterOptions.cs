// Stand-in for the DevExpress.XtraRichEdit.Import.Ooxml namespace (Word OpenXML import); callers only import the namespace.
namespace DevExpress.XtraRichEdit.Import.Ooxml
{
    public class OpenXmlImporterOptions
    {
        public string SourceUri { get; set; }
    }
}
