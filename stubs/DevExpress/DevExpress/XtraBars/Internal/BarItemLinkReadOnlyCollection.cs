// Stand-in for the DevExpress.XtraBars.Internal namespace (internal bar helpers); callers only import the namespace.
namespace DevExpress.XtraBars.Internal
{
    public class BarItemLinkReadOnlyCollection : System.Collections.ObjectModel.ReadOnlyCollection<BarItemLink>
    {
        public BarItemLinkReadOnlyCollection(System.Collections.Generic.IList<BarItemLink> links) : base(links) { }
    }
}
