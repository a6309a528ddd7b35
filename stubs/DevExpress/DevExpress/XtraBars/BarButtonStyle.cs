// Stand-in for DevExpress.XtraBars.BarButtonStyle.
namespace DevExpress.XtraBars
{
    public enum BarButtonStyle { Default, Check, DropDown, CheckDropDown }
}
