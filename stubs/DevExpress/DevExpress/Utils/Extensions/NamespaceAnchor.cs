// Stand-in anchor for the namespace DevExpress.Utils.Extensions: callers import it but use none of its types,
// so it only needs to exist.
namespace DevExpress.Utils.Extensions
{
    public static class NamespaceAnchor
    {
    }
}
