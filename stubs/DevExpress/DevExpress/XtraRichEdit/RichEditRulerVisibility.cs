// Stand-in for DevExpress.XtraRichEdit.RichEditRulerVisibility.
namespace DevExpress.XtraRichEdit
{
    public enum RichEditRulerVisibility { Auto, Visible, Hidden }
}
