// Stand-in for DevExpress.XtraTab.TabPageEventHandler.
namespace DevExpress.XtraTab
{
    public delegate void TabPageEventHandler(object sender, TabPageEventArgs e);
}
