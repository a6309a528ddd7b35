/*
 * Customizes skin image recoloring with a per-skin color table, seeded in the constructor with one
 * RGB value under the SVG palette's default key. ConvertColorByHueCore checks each source color
 * against the entry for the current skin name. On a match it returns the mask color unchanged;
 * otherwise it hands the pixel to the base hue conversion with a destination color derived from
 * the mask and cached per mask color.
 */
#nullable enable

using System.Collections.Generic;
using System.Drawing;
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.Utils.Colors;

namespace PelteDex.RenraBex
{
    public class CustomColrizer : SkinImageColorizer
    {
        #region Private Fields
        /// <summary>
        /// Looked up with UserLookAndFeel.Default.SkinName, so an entry only takes effect when the
        /// active skin's name equals its key.
        /// </summary>
        private readonly Dictionary<string, Color> colors;
        /// <summary>
        /// Maps a mask color to its derived destination color; entries are added and never removed.
        /// </summary>
        private readonly Dictionary<Color, Color> cachedColors;
        #endregion

        #region Public Constructors
        public CustomColrizer()
            : base()
        {
            colors = new Dictionary<string, Color>();
            cachedColors = new Dictionary<Color, Color>();

            AddColor(255, 204, 51);
        }
        #endregion

        #region Private Methods
        private Color GetCurrentSkinColor()
        {
            // Returns Color.Empty when no entry exists for the active skin name.
            Color currentSkinColor = colors.ContainsKey(UserLookAndFeel.Default.SkinName) ? colors[UserLookAndFeel.Default.SkinName] : Color.Empty;

            return currentSkinColor;
        }

        protected override Color ConvertColorByHueCore(Color color, Color maskColor)
        {
            // Example: if the active skin's entry is (255, 204, 51), a pixel of exactly that color
            // becomes maskColor directly and skips hue conversion.
            var converetedColor = IsSkinColor(color)
                ? maskColor
                : base.ConvertColorByHueCore(color, DestinationColor(maskColor));

            return converetedColor;
        }

        private bool IsSkinColor(Color color)
        {
            var isSkinColor = (GetCurrentSkinColor() == color);
            return isSkinColor;
        }

        private static Color ColorToGrayscale(Color color)
        {
            var hsb = HueSatBright.FromColor(color);
            // Keeps only the hue: forcing saturation and brightness to 1.0 turns a dark red mask
            // such as (139, 0, 0) into pure red (255, 0, 0).
            hsb.Brightness = 1.0D;
            hsb.Saturation = 1.0D;

            Color grayscale = hsb.AsRGB;

            return grayscale;
        }

        private Color DestinationColor(Color maskColor)
        {
            Color resultColor = Color.Empty;

            // Each distinct mask color is converted once; Add runs only after a failed
            // TryGetValue, so the key is new at that point.
            if (this.cachedColors.TryGetValue(maskColor, out resultColor))
            {
                return resultColor;
            }

            resultColor = ColorToGrayscale(maskColor);
            this.cachedColors.Add(maskColor, resultColor);

            return resultColor;
        }
        #endregion

        #region Private Methods
        private void AddColor(int r, int g, int b)
        {
            this.AddColor(DevExpress.LookAndFeel.SkinSvgPalette.DefaultKey, Color.FromArgb(r, g, b));
        }

        private void AddColor(string name, Color color)
        {
            // Indexer assignment overwrites an existing entry for the same name instead of
            // throwing.
            this.colors[name] = color;
        }
        #endregion
    }
}
