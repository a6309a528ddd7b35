// Stand-in for DevExpress.XtraEditors.DXErrorProvider.ValidationMode.
namespace DevExpress.XtraEditors.DXErrorProvider
{
    public enum ValidationMode { Manual, Auto }
}
