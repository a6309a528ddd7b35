// Stand-in for DevExpress.XtraEditors.FormBorderEffect.
namespace DevExpress.XtraEditors
{
    public enum FormBorderEffect { Default, None, Shadow, Glow }
}
