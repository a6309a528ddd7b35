// Stand-in for DevExpress.XtraRichEdit.DocumentCapability.
namespace DevExpress.XtraRichEdit
{
    public enum DocumentCapability { Default, Disabled, Enabled, Hidden }
}
