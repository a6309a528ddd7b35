// Stand-in for DevExpress.Skins.Skin: a named skin with its custom SVG palettes.
using System.Collections.Generic;
using System.Linq;
using DevExpress.Utils.Svg;

namespace DevExpress.Skins
{
    public class Skin
    {
        public Skin(string name) { Name = name; }
        public string Name { get; }
        public Dictionary<SvgPaletteKey, SvgPalette> CustomSvgPalettes { get; } = new Dictionary<SvgPaletteKey, SvgPalette>();

        /// <summary>The custom palette registered last under the name, or null.</summary>
        public SvgPalette GetCustomPalette(string name) =>
            CustomSvgPalettes.Where(p => p.Key.Name == name).OrderBy(p => p.Key.Index).Select(p => p.Value).LastOrDefault();
    }
}
