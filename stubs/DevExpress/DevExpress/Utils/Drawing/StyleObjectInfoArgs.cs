// Stand-in for DevExpress.Utils.Drawing.StyleObjectInfoArgs: the bounds and appearance of an element being painted.
using System.Drawing;
using DevExpress.Utils;
namespace DevExpress.Utils.Drawing
{
    public class StyleObjectInfoArgs
    {
        public StyleObjectInfoArgs(Rectangle bounds, AppearanceObject appearance) { Bounds = bounds; Appearance = appearance; }
        public Rectangle Bounds { get; set; }
        public AppearanceObject Appearance { get; }
    }
}
