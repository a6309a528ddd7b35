// Stand-in for DevExpress.Utils.ToolTipItemImageOptions: Image settings of a tool tip item.
using System.Drawing;

namespace DevExpress.Utils
{
    public class ToolTipItemImageOptions
    {
        public Image Image { get; set; }
        public Svg.SvgImage SvgImage { get; set; }
        public Size SvgImageSize { get; set; }
    }
}
