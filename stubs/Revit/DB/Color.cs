// Stand-in for Autodesk.Revit.DB.Color: an RGB color.
namespace Autodesk.Revit.DB
{
    public class Color
    {
        private readonly bool valid;

        public Color(byte red, byte green, byte blue) { Red = red; Green = green; Blue = blue; valid = true; }
        private Color() { }

        public static Color InvalidColorValue { get { return new Color(); } }
        public byte Red { get; }
        public byte Green { get; }
        public byte Blue { get; }
        public bool IsValid { get { return valid; } }

        public override bool Equals(object obj) { return obj is Color c && c.valid == valid && c.Red == Red && c.Green == Green && c.Blue == Blue; }
        public override int GetHashCode() { return (Red << 16) | (Green << 8) | Blue; }
    }
}
