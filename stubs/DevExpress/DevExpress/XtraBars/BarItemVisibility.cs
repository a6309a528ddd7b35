// Stand-in for DevExpress.XtraBars.BarItemVisibility.
namespace DevExpress.XtraBars
{
    public enum BarItemVisibility { Always, Never, OnlyInCustomizing, OnlyInRuntime }
}
