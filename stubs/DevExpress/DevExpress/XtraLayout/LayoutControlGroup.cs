// Stand-in for DevExpress.XtraLayout.LayoutControlGroup: a group of layout items (also a LayoutControl's Root).
namespace DevExpress.XtraLayout
{
    public class LayoutControlGroup : LayoutGroup
    {
        public LayoutControlGroup() { }
        public LayoutControlGroup(LayoutControl owner) { ownerControl = owner; }
        public bool AllowDrawBackground { get; set; } = true;
    }
}
