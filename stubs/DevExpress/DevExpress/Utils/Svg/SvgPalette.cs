// Stand-in for DevExpress.Utils.Svg.SvgPalette (named colors of an SVG skin palette).
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace DevExpress.Utils.Svg
{
    public class SvgPalette
    {
        public List<SvgColor> Colors { get; } = new List<SvgColor>();

        public SvgColor this[string name] => Colors.LastOrDefault(c => c.Name == name);

        public Color GetColor(string name) => this[name]?.Value ?? Color.Empty;
    }
}
