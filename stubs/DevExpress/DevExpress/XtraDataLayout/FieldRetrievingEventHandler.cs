// Stand-in for DevExpress.XtraDataLayout.FieldRetrievingEventHandler.
namespace DevExpress.XtraDataLayout
{
    public delegate void FieldRetrievingEventHandler(object sender, FieldRetrievingEventArgs e);
}
