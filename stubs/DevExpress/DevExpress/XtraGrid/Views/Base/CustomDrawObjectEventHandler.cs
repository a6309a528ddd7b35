// Stand-in for DevExpress.XtraGrid.Views.Base.CustomDrawObjectEventHandler.
namespace DevExpress.XtraGrid.Views.Base
{
    public delegate void CustomDrawObjectEventHandler(object sender, CustomDrawObjectEventArgs e);
}
