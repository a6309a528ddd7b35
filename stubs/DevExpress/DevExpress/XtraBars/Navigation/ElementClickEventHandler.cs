// Stand-in for DevExpress.XtraBars.Navigation.ElementClickEventHandler.
namespace DevExpress.XtraBars.Navigation
{
    public delegate void ElementClickEventHandler(object sender, ElementClickEventArgs e);
}
