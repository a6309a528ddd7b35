// Stand-in anchor for the namespace DevExpress.Utils.Controls: callers import it but use none of its types,
// so it only needs to exist.
namespace DevExpress.Utils.Controls
{
    public static class NamespaceAnchor
    {
    }
}
