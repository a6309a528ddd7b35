// Stand-in for DevExpress.Utils.Svg.SvgPaletteKey (index + name of a skin's custom SVG palette).
using System;

namespace DevExpress.Utils.Svg
{
    public class SvgPaletteKey : IEquatable<SvgPaletteKey>
    {
        public SvgPaletteKey(int index, string name) { Index = index; Name = name; }
        public int Index { get; }
        public string Name { get; }

        public bool Equals(SvgPaletteKey other) => other != null && other.Index == Index && other.Name == Name;
        public override bool Equals(object obj) => Equals(obj as SvgPaletteKey);
        public override int GetHashCode() => Index ^ (Name?.GetHashCode() ?? 0);
        public override string ToString() => Name;
    }
}
