// Stand-in for DevExpress.XtraBars.Ribbon.BackstageViewManager: links a backstage view to a form.
using System.ComponentModel;

namespace DevExpress.XtraBars.Ribbon
{
    public class BackstageViewManager : Component
    {
        public BackstageViewManager() { }
        public BackstageViewManager(IContainer container) : this() { container?.Add(this); }
        public BackstageViewControl BackstageView { get; set; }
    }
}
