// Stand-in for DevExpress.XtraTreeList.CustomColumnDataEventHandler.
namespace DevExpress.XtraTreeList
{
    public delegate void CustomColumnDataEventHandler(object sender, TreeListCustomColumnDataEventArgs e);
}
