// Stand-in for DevExpress.XtraDataLayout.FieldRetrievedEventHandler.
namespace DevExpress.XtraDataLayout
{
    public delegate void FieldRetrievedEventHandler(object sender, FieldRetrievedEventArgs e);
}
