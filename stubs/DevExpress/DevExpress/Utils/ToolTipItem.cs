// Stand-in for DevExpress.Utils.ToolTipItem (a text item of a SuperToolTip).
using System.Drawing;

namespace DevExpress.Utils
{
    public class ToolTipItem : BaseToolTipItem
    {
        public string Text { get; set; } = string.Empty;
        public bool AllowHtmlText { get; set; }
        public DefaultBoolean AllowHtmlTextDefault { get; set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public Image Image { get; set; }
        public Svg.SvgImage SvgImage { get; set; }
        public int LeftIndent { get; set; }
        public ToolTipItemImageOptions ImageOptions { get; } = new ToolTipItemImageOptions();

        public override string GetText() => Text;
    }
}
