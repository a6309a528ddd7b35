// Stand-in anchor for the namespace DevExpress.Data.ExpressionEditor: callers import it but use none of its types,
// so it only needs to exist.
namespace DevExpress.Data.ExpressionEditor
{
    public static class NamespaceAnchor
    {
    }
}
