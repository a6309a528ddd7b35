// Stand-in anchor for the namespace DevExpress.XtraDialogs: callers import it but use none of its types,
// so it only needs to exist.
namespace DevExpress.XtraDialogs
{
    public static class NamespaceAnchor
    {
    }
}
