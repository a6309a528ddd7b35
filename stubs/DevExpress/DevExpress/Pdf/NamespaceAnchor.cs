// Stand-in anchor for the namespace DevExpress.Pdf: callers import it but use none of its types,
// so it only needs to exist.
namespace DevExpress.Pdf
{
    public static class NamespaceAnchor
    {
    }
}
