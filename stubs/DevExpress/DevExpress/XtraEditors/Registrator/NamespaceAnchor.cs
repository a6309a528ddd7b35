// Stand-in anchor for the namespace DevExpress.XtraEditors.Registrator: callers import it but use none of its types,
// so it only needs to exist.
namespace DevExpress.XtraEditors.Registrator
{
    public static class NamespaceAnchor
    {
    }
}
