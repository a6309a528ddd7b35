// Stand-in for DevExpress.XtraGrid.Views.Base.CustomDrawEventHandler.
namespace DevExpress.XtraGrid.Views.Base
{
    public delegate void CustomDrawEventHandler(object sender, CustomDrawEventArgs e);
}
