// Stand-in for DevExpress.XtraBars.Ribbon.RibbonPage: a tab of a ribbon, holding groups.
using System.ComponentModel;

namespace DevExpress.XtraBars.Ribbon
{
    public class RibbonPage : Component
    {
        public RibbonPage() { Groups = new RibbonPageGroupCollection(this); }
        public RibbonPage(string text) : this() { Text = text; }

        public RibbonPageGroupCollection Groups { get; }
        public string Name { get; set; } = string.Empty;
        public string Text { get; set; } = string.Empty;
        public bool Visible { get; set; } = true;
        public object Tag { get; set; }
        public RibbonControl Ribbon { get; internal set; }

        public override string ToString() => Text;
    }
}
