// Stand-in for DevExpress.XtraLayout.LayoutControlOptionsFocus: focus settings of a LayoutControl.
namespace DevExpress.XtraLayout
{
    public class LayoutControlOptionsFocus
    {
        public bool EnableAutoTabOrder { get; set; } = true;
        public bool AllowFocusGroups { get; set; } = true;
    }
}
