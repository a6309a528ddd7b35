// Stand-in for DevExpress.XtraBars.BarBaseButtonItem: a bar button that may stay pressed (Down) in a group.
namespace DevExpress.XtraBars
{
    public abstract class BarBaseButtonItem : BarItem
    {
        public bool Down { get; set; }
        public bool AllowAllUp { get; set; }
        public int GroupIndex { get; set; }
    }
}
