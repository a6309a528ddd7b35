// Stand-in for DevExpress.XtraBars.Navigation.SelectedElementChangedEventHandler.
namespace DevExpress.XtraBars.Navigation
{
    public delegate void SelectedElementChangedEventHandler(object sender, SelectedElementChangedEventArgs e);
}
