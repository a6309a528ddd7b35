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
        public DevExpress.Utils.AppearanceObject Appearance { get; } = new DevExpress.Utils.AppearanceObject();
        public DevExpress.Utils.AppearanceObject AppearanceHovered { get; } = new DevExpress.Utils.AppearanceObject();
        public DevExpress.Utils.AppearanceObject AppearanceSelected { get; } = new DevExpress.Utils.AppearanceObject();

        public override string ToString() => Text;
    }
}
