// Stand-in for DevExpress.Skins.SkinImageColorizer: recolors skin image pixels toward a mask color's hue.
using System.Drawing;
using DevExpress.Utils.Colors;

namespace DevExpress.Skins
{
    public class SkinImageColorizer
    {
        public static SkinImageColorizer Default { get; set; } = new SkinImageColorizer();

        /// <summary>The color a pixel takes under the mask color.</summary>
        public Color ConvertColorByHue(Color color, Color maskColor) => ConvertColorByHueCore(color, maskColor);

        /// <summary>Keeps the pixel's saturation/brightness/alpha and takes the mask's hue.</summary>
        protected virtual Color ConvertColorByHueCore(Color color, Color maskColor)
        {
            if (maskColor.IsEmpty) return color;
            var px = HueSatBright.FromColor(color);
            var mask = HueSatBright.FromColor(maskColor);
            px.Hue = mask.Hue;
            px.Saturation = px.Saturation * mask.Saturation;
            return px.AsRGB;
        }

        /// <summary>A copy of the image with every pixel converted.</summary>
        public Bitmap Colorize(Image image, Color maskColor)
        {
            var bmp = new Bitmap(image);
            for (int y = 0; y < bmp.Height; y++)
                for (int x = 0; x < bmp.Width; x++)
                    bmp.SetPixel(x, y, ConvertColorByHue(bmp.GetPixel(x, y), maskColor));
            return bmp;
        }
    }
}
