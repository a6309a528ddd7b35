// Stand-in for DevExpress.XtraBars.Ribbon.RibbonPageGroup: a group of item links on a ribbon page.
using System.ComponentModel;
using DevExpress.Utils;

namespace DevExpress.XtraBars.Ribbon
{
    public class RibbonPageGroup : Component
    {
        public RibbonPageGroup() { ItemLinks = new RibbonPageGroupItemLinkCollection(); }
        public RibbonPageGroup(string text) : this() { Text = text; }

        public RibbonPageGroupItemLinkCollection ItemLinks { get; }
        public string Name { get; set; } = string.Empty;
        public string Text { get; set; } = string.Empty;
        public bool Visible { get; set; } = true;
        public bool AllowTextClipping { get; set; } = true;
        public DefaultBoolean CaptionButtonVisible { get; set; } = DefaultBoolean.Default;
        public bool ShowCaptionButton { get; set; } = true;
        public RibbonPageGroupState State { get; set; } = RibbonPageGroupState.Auto;
        public RibbonPage Page { get; internal set; }

        public override string ToString() => Text;
    }
}
