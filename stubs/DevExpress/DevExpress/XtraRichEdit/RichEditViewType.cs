// Stand-in for DevExpress.XtraRichEdit.RichEditViewType.
namespace DevExpress.XtraRichEdit
{
    public enum RichEditViewType { PrintLayout, Draft, Simple }
}
