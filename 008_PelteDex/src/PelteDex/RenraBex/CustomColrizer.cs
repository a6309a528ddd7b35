/*
 * Recolors DevExpress skin images toward a mask color but leaves one registered base color exact.
 * Pixels equal to the current skin's base color become the mask itself. Every other pixel goes to
 * the base class with a cached copy of the mask whose saturation and brightness are forced to 1.
 */
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.Utils.Colors;
using System.Collections.Generic;
using System.Drawing;


namespace PelteDex.RenraBex
{
    public class CustomColrizer : SkinImageColorizer
    {
        #region Private Fields

        private readonly Dictionary<string, Color> baseColors;
        private readonly Dictionary<Color, Color> colors;

        #endregion Private Fields

        #region Private Methods

        /// <summary>
        /// The base color is stored under whichever skin is active now; after a skin change the
        /// lookup finds no entry.
        /// </summary>
        public CustomColrizer()
        {
            baseColors = new Dictionary<string, Color>();
            colors = new Dictionary<Color, Color>();

            RegisterBaseColor(255, 255, 204, 051);
        }

        /// <summary>
        /// With no entry for the active skin this returns Color.Empty, which IsBaseColor then
        /// compares pixels against.
        /// </summary>
        private Color GetBaseColor()
        {
            if (!baseColors.ContainsKey(UserLookAndFeel.Default.SkinName))
                return Color.Empty;
            return baseColors[UserLookAndFeel.Default.SkinName];
        }

        protected override Color ConvertColorByHueCore(Color color, Color maskColor)
        {
            if (IsBaseColor(color))
                return maskColor;
            return base.ConvertColorByHueCore(color, ToFineTuneColor(maskColor));
        }

        private bool IsBaseColor(Color color)
        {
            return GetBaseColor() == color;
        }

        private static Color RemoveColor(Color color)
        {
            HueSatBright value = HueSatBright.FromColor(color);
            value.Brightness = 1;
            value.Saturation = 1;
            return value.AsRGB;
        }

        /// <summary>
        /// Each distinct mask color is converted once; Add cannot hit a duplicate because
        /// TryGetValue checked the same key first.
        /// </summary>
        private Color ToFineTuneColor(Color color)
        {
            Color result = Color.Empty;

            if (colors.TryGetValue(color, out result))
                return result;

            result = RemoveColor(color);
            colors.Add(color, result);

            return result;
        }

        private void RegisterBaseColor(int alpha, int r, int g, int b)
        {
            RegisterBaseColor(UserLookAndFeel.Default.SkinName, Color.FromArgb(alpha, r, g, b));
        }

        /// <summary>
        /// The indexer overwrites an earlier color for the same skin rather than throwing.
        /// </summary>
        private void RegisterBaseColor(string skinName, Color color)
        {
            baseColors[skinName] = color;
        }

        #endregion Private Methods
    }
}
