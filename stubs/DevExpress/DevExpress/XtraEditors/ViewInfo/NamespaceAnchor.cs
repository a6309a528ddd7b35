// Stand-in anchor for the namespace DevExpress.XtraEditors.ViewInfo: callers import it but use none of its types,
// so it only needs to exist.
namespace DevExpress.XtraEditors.ViewInfo
{
    public static class NamespaceAnchor
    {
    }
}
