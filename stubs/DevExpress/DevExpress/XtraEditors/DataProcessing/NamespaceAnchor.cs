// Stand-in anchor for the namespace DevExpress.XtraEditors.DataProcessing: callers import it but use none of its types,
// so it only needs to exist.
namespace DevExpress.XtraEditors.DataProcessing
{
    public static class NamespaceAnchor
    {
    }
}
