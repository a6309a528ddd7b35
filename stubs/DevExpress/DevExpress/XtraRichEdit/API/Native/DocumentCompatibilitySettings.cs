// Stand-in for DevExpress.XtraRichEdit.API.Native.DocumentCompatibilitySettings.
namespace DevExpress.XtraRichEdit.API.Native
{
    public class DocumentCompatibilitySettings
    {
        public CompatibilityMode CompatibilityMode { get; set; } = CompatibilityMode.Word2013;
    }
}
