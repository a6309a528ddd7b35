// Stand-in anchor for the namespace DevExpress.Data.Helpers: callers import it but use none of its types,
// so it only needs to exist.
namespace DevExpress.Data.Helpers
{
    public static class NamespaceAnchor
    {
    }
}
