// Stand-in anchor for the namespace DevExpress.XtraPrinting.BarCode: callers import it but use none of its types,
// so it only needs to exist.
namespace DevExpress.XtraPrinting.BarCode
{
    public static class NamespaceAnchor
    {
    }
}
