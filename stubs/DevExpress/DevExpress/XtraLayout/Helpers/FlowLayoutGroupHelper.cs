// Stand-in for the DevExpress.XtraLayout.Helpers namespace (layout helpers); callers only import the namespace.
namespace DevExpress.XtraLayout.Helpers
{
    public static class FlowLayoutGroupHelper
    {
    }
}
