// Stand-in for DevExpress.Utils.Svg.SvgColor (a named palette color).
using System.Drawing;

namespace DevExpress.Utils.Svg
{
    public class SvgColor
    {
        public SvgColor(string name, Color value) { Name = name; Value = value; }
        public string Name { get; set; }
        public Color Value { get; set; }
    }
}
