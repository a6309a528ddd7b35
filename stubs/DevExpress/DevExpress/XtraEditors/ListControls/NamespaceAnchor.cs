// Stand-in anchor for the namespace DevExpress.XtraEditors.ListControls: callers import it but use none of its types,
// so it only needs to exist.
namespace DevExpress.XtraEditors.ListControls
{
    public static class NamespaceAnchor
    {
    }
}
