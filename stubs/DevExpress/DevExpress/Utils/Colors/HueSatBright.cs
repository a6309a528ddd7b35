// Stand-in for DevExpress.Utils.Colors.HueSatBright: a color as hue (0..1), saturation (0..1), brightness (0..1) and alpha.
using System;
using System.Drawing;

namespace DevExpress.Utils.Colors
{
    public class HueSatBright
    {
        public HueSatBright() { }
        public HueSatBright(double hue, double saturation, double brightness, int alpha = 255)
        {
            Hue = hue; Saturation = saturation; Brightness = brightness; Alpha = alpha;
        }

        public double Hue { get; set; }
        public double Saturation { get; set; }
        public double Brightness { get; set; }
        public int Alpha { get; set; } = 255;

        public static HueSatBright FromColor(Color color)
        {
            double r = color.R / 255.0, g = color.G / 255.0, b = color.B / 255.0;
            double max = Math.Max(r, Math.Max(g, b)), min = Math.Min(r, Math.Min(g, b)), d = max - min;
            double h = 0;
            if (d > 0)
            {
                if (max == r) h = ((g - b) / d) % 6;
                else if (max == g) h = (b - r) / d + 2;
                else h = (r - g) / d + 4;
                h /= 6; if (h < 0) h += 1;
            }
            return new HueSatBright(h, max == 0 ? 0 : d / max, max, color.A);
        }

        public Color AsRGB
        {
            get
            {
                double h = (Hue - Math.Floor(Hue)) * 6, s = Clamp(Saturation), v = Clamp(Brightness);
                double c = v * s, x = c * (1 - Math.Abs(h % 2 - 1)), m = v - c;
                double r, g, b;
                if (h < 1) { r = c; g = x; b = 0; }
                else if (h < 2) { r = x; g = c; b = 0; }
                else if (h < 3) { r = 0; g = c; b = x; }
                else if (h < 4) { r = 0; g = x; b = c; }
                else if (h < 5) { r = x; g = 0; b = c; }
                else { r = c; g = 0; b = x; }
                return Color.FromArgb(Math.Max(0, Math.Min(255, Alpha)), ToByte(r + m), ToByte(g + m), ToByte(b + m));
            }
        }

        private static double Clamp(double v) => Math.Max(0, Math.Min(1, v));
        private static int ToByte(double v) => (int)Math.Round(Clamp(v) * 255);
    }
}
