// Stand-in for DevExpress.XtraBars.Ribbon.RibbonVisibility.
namespace DevExpress.XtraBars.Ribbon
{
    public enum RibbonVisibility { Auto, Visible, Hidden }
}
