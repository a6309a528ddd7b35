// Stand-in for DevExpress.XtraBars.Helpers.SkinHelper (skin gallery helpers); callers only import the namespace.
namespace DevExpress.XtraBars.Helpers
{
    public static class SkinHelper
    {
    }
}
