// Stand-in anchor for the namespace DevExpress.Utils.ToolTipControllers: callers import it but use none of its types,
// so it only needs to exist.
namespace DevExpress.Utils.ToolTipControllers
{
    public static class NamespaceAnchor
    {
    }
}
