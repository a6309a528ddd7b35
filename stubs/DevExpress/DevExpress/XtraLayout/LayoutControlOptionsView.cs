// Stand-in for DevExpress.XtraLayout.LayoutControlOptionsView: display settings of a LayoutControl.
namespace DevExpress.XtraLayout
{
    public class LayoutControlOptionsView
    {
        public bool UseDefaultDragAndDropRendering { get; set; } = true;
        public bool AlwaysScrollActiveControlIntoView { get; set; } = true;
        public bool ShareLookAndFeelWithChildren { get; set; } = true;
        public bool UseParentAutoScaleFactor { get; set; }
    }
}
