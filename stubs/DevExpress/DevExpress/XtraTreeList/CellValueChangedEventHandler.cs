// Stand-in for DevExpress.XtraTreeList.CellValueChangedEventHandler.
namespace DevExpress.XtraTreeList
{
    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);
}
