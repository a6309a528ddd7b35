// Stand-in for DevExpress.XtraBars.Ribbon.RibbonQuickAccessToolbar: the ribbon's quick access toolbar settings.
namespace DevExpress.XtraBars.Ribbon
{
    public class RibbonQuickAccessToolbar
    {
        public bool ShowCustomizeItem { get; set; } = true;
    }
}
