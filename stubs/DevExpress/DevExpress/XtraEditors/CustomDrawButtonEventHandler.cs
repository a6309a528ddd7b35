// Stand-in for DevExpress.XtraEditors.CustomDrawButtonEventHandler.
namespace DevExpress.XtraEditors
{
    public delegate void CustomDrawButtonEventHandler(object sender, CustomDrawButtonEventArgs e);
}
