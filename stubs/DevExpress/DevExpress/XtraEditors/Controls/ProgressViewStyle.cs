// Stand-in for DevExpress.XtraEditors.Controls.ProgressViewStyle.
namespace DevExpress.XtraEditors.Controls
{
    public enum ProgressViewStyle { Broken, Solid }
}
