/*
 * Recolors skin images for the current skin, as a DevExpress SkinImageColorizer. The constructor
 * fills a table that maps skin names to one color each. During hue conversion a source pixel that
 * equals the current skin's table color is replaced by the mask color unchanged. Every other pixel
 * is passed to the base conversion with a mask that keeps the mask's hue but has full saturation
 * and brightness. That vivid mask is cached per input mask color, so repeated conversions reuse
 * it.
 */
using System.Collections.Generic;
using System.Drawing;

using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.Utils.Colors;

namespace PelteDex.RenraBex
{
    public class MainThemeColorizer : SkinImageColorizer
    {
        /// <summary>
        /// Skin name to the color that is passed through as-is. Keys are case-sensitive, because
        /// the dictionary uses the default comparer.
        /// </summary>
        private readonly Dictionary<string, Color> colorizationColors;
        /// <summary>
        /// Keyed by the original mask color, not by hue. Entries are added and never removed.
        /// </summary>
        private readonly Dictionary<Color, Color> cachedConvertedColorsByHue;

        public MainThemeColorizer()
        {
            this.colorizationColors = new Dictionary<string, Color>();
            this.cachedConvertedColorsByHue = new Dictionary<Color, Color>();
            Initialize();
        }

        private Color GetColorizationColor()
        {
            // The skin name is read on every call, so switching skins takes effect on the next
            // conversion. A skin missing from the table yields Color.Empty.
            return colorizationColors.ContainsKey(UserLookAndFeel.Default.SkinName) ?
                colorizationColors[UserLookAndFeel.Default.SkinName] : Color.Empty;
        }
        /// <summary>
        /// The mask conversion is only worked out for pixels that go to the base conversion.
        /// Base-colored pixels take the raw mask.
        /// </summary>
        protected override Color ConvertColorByHueCore(Color color, Color maskColor)
        {
            return IsBaseColor(color) ? maskColor :
                base.ConvertColorByHueCore(color, ColorizeSkinImageColorCached(maskColor));
        }

        private bool IsBaseColor(Color color)
        {
            return GetColorizationColor() == color;
        }

        /// <summary>
        /// Keeps only the hue: saturation and brightness are both forced to 1. So any two masks
        /// with the same hue, for example a dark and a pale shade, give the same result.
        /// </summary>
        private static Color ColorizeSkinImageColor(Color color)
        {
            HueSatBright hsb = HueSatBright.FromColor(color);
            hsb.Brightness = 1;
            hsb.Saturation = 1;
            return hsb.AsRGB;
        }

        private Color ColorizeSkinImageColorCached(Color color)
        {
            Color result = Color.Empty;
            // The lookup runs before CacheResult, so its Add never sees a key that is already
            // present within a single call.
            return this.cachedConvertedColorsByHue.TryGetValue(color, out result)
                ? result
                : CacheResult(color, ColorizeSkinImageColor(color));
        }

        private Color CacheResult(Color color, Color result)
        {
            this.cachedConvertedColorsByHue.Add(color, result);
            return result;
        }

        private void Initialize()
        {
            CreateColor("Blue", Color.FromArgb(1, 115, 199));
            CreateColor("Darkblue", Color.FromArgb(0, 114, 198));
            CreateColor("Darkblue(Gradient)", Color.FromArgb(25, 71, 138));
            CreateColor("Darkblue(Gradient)2", Color.FromArgb(207, 221, 238));
            CreateColor("Darkblue(Gradient)3", Color.FromArgb(41, 57, 85));
            CreateColor("Darkblue(Gradient)4", Color.FromArgb(0, 122, 204));
            CreateColor("Darkblue(Gradient)5", Color.FromArgb(0, 122, 204));
            CreateColor("Darkblue(Gradient)6", Color.FromArgb(43, 59, 88));
            CreateColor("Purple", Color.FromArgb(128, 0, 128));
            CreateColor("Green", Color.FromArgb(222, 239, 229));
            CreateColor("Brown", Color.FromArgb(219, 187, 196));
            CreateColor("Blue(Alt)", Color.FromArgb(209, 215, 226));
            CreateColor("Blue(Alt2)", Color.FromArgb(86, 119, 174));
        }
        private void CreateColor(string skinName, Color color)
        {
            // The indexer is used, so registering a name a second time overwrites the earlier
            // color.
            colorizationColors[skinName] = color;
        }
    }
}
