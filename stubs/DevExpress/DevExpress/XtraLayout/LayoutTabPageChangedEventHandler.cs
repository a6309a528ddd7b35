// Stand-in for DevExpress.XtraLayout.LayoutTabPageChangedEventHandler.
namespace DevExpress.XtraLayout
{
    public delegate void LayoutTabPageChangedEventHandler(object sender, LayoutTabPageChangedEventArgs e);
}
