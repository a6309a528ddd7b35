// Stand-in for DevExpress.XtraEditors.Controls.PaintStyles.
namespace DevExpress.XtraEditors.Controls
{
    public enum PaintStyles { Default, Light }
}
