// Stand-in anchor for the namespace DevExpress.XtraEditors.Drawing: callers import it but use none of its types,
// so it only needs to exist.
namespace DevExpress.XtraEditors.Drawing
{
    public static class NamespaceAnchor
    {
    }
}
