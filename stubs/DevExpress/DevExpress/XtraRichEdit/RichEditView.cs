// Stand-in for DevExpress.XtraRichEdit.RichEditView: the active view of a RichEditControl.
namespace DevExpress.XtraRichEdit
{
    public class RichEditView
    {
        internal RichEditView(RichEditControl control) { Control = control; }
        public RichEditControl Control { get; }
        public bool AdjustColorsToSkins { get; set; } = true;
        public RichEditViewType Type => Control.ActiveViewType;
    }
}
