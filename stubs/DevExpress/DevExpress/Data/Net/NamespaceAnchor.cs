// Stand-in anchor for the namespace DevExpress.Data.Net: callers import it but use none of its types,
// so it only needs to exist.
namespace DevExpress.Data.Net
{
    public static class NamespaceAnchor
    {
    }
}
