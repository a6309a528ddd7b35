// Stand-in anchor for the namespace DevExpress.Docs: callers import it but use none of its types,
// so it only needs to exist.
namespace DevExpress.Docs
{
    public static class NamespaceAnchor
    {
    }
}
