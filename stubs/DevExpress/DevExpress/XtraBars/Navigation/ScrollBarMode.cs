// Stand-in for DevExpress.XtraBars.Navigation.ScrollBarMode.
namespace DevExpress.XtraBars.Navigation
{
    public enum ScrollBarMode { Default, Touch, Hidden, Fluent, Auto }
}
