// Stand-in for DevExpress.XtraGrid.Controls.FindControl (a grid's find panel); callers only import the namespace.
namespace DevExpress.XtraGrid.Controls
{
    public class FindControl : System.Windows.Forms.Control { }
}
