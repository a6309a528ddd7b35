// Stand-in for DevExpress.XtraTreeList.CustomColumnDisplayTextEventHandler.
namespace DevExpress.XtraTreeList
{
    public delegate void CustomColumnDisplayTextEventHandler(object sender, CustomColumnDisplayTextEventArgs e);
}
