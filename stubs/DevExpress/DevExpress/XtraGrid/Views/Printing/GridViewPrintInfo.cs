// Stand-in for DevExpress.XtraGrid.Views.Printing.GridViewPrintInfo (how a grid view is printed); callers only import the namespace.
namespace DevExpress.XtraGrid.Views.Printing
{
    public class GridViewPrintInfo { }
}
