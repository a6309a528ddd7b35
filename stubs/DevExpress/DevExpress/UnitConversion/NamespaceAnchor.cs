// Stand-in anchor for the namespace DevExpress.UnitConversion: callers import it but use none of its types,
// so it only needs to exist.
namespace DevExpress.UnitConversion
{
    public static class NamespaceAnchor
    {
    }
}
