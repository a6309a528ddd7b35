// Stand-in for DevExpress.XtraRichEdit.DocumentCapabilitiesOptions: which document features an editor allows.
namespace DevExpress.XtraRichEdit
{
    public class DocumentCapabilitiesOptions
    {
        public DocumentCapability CharacterFormatting { get; set; }
        public DocumentCapability ParagraphFormatting { get; set; }
        public DocumentCapability Sections { get; set; }
        public DocumentCapability Tables { get; set; }
        public DocumentCapability Hyperlinks { get; set; }
        public DocumentCapability InlinePictures { get; set; }
    }
}
