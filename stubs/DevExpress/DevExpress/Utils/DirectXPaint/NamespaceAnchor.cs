// Stand-in anchor for the namespace DevExpress.Utils.DirectXPaint: callers import it but use none of its types,
// so it only needs to exist.
namespace DevExpress.Utils.DirectXPaint
{
    public static class NamespaceAnchor
    {
    }
}
