// Stand-in for DevExpress.XtraBars.Ribbon.BackstageViewControl: the application menu page of a ribbon.
using System.Windows.Forms;

namespace DevExpress.XtraBars.Ribbon
{
    public class BackstageViewControl : Control, System.ComponentModel.ISupportInitialize
    {
        public RibbonControl Ribbon { get; set; }
        public RibbonControl OwnerControl { get; set; }
        public int SelectedTabIndex { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
    }
}
