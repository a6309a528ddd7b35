/*
 * Recolors skin images so that one registered primary color per skin is replaced directly by the
 * mask color. Every other color is hue-shifted toward a fully saturated, full-brightness version
 * of the mask. Those converted mask colors are cached per mask.
 */
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.Skins.XtraForm;
using DevExpress.Utils.Colors;
using System.Collections.Generic;
using System.Drawing;

namespace PelteDex.RenraBex
{
    public class CustomColrizer : SkinImageColorizer
    {
        private readonly Dictionary<string, Color> primaryColors;
        private readonly Dictionary<Color, Color> secondaryColors;

        public CustomColrizer()
        {
            primaryColors = new Dictionary<string, Color>();
            secondaryColors = new Dictionary<Color, Color>();

            // Only AlternativeInstallerSkin.SkinName gets a primary color, opaque (255,204,51).
            AddPrimaryColor(255, 255, 204, 51);
        }

        private Color GetPrimaryColor()
        {
            // The skin is read on each call, so switching skins changes the primary color;
            // unregistered skins yield Color.Empty.
            return primaryColors.ContainsKey(UserLookAndFeel.Default.SkinName) ? primaryColors[UserLookAndFeel.Default.SkinName] : Color.Empty;
        }

        protected override Color ConvertColorByHueCore(Color color, Color maskColor)
        {
            return IsPrimaryColor(color) ? maskColor : base.ConvertColorByHueCore(color, GetSecondaryColor(maskColor));
        }

        private bool IsPrimaryColor(Color color)
        {
            return GetPrimaryColor() == color;
        }

        private static Color RGBColorToHSB(Color color)
        {
            HueSatBright hslColor = HueSatBright.FromColor(color);
            // Keeps only the hue, so a dull blue mask becomes pure vivid blue.
            hslColor.Brightness = 1;
            hslColor.Saturation = 1;
            return hslColor.AsRGB;
        }

        private Color GetSecondaryColor(Color color)
        {
            Color value = Color.Empty;
            if (secondaryColors.TryGetValue(color, out value))
                return value;
            value = RGBColorToHSB(color);
            // Computed once per distinct mask color, then served from the dictionary.
            secondaryColors.Add(color, value);
            return value;
        }

        private void AddPrimaryColor(int alpha, int red, int green, int blue)
        {
            AddPrimaryColor(AlternativeInstallerSkin.SkinName, Color.FromArgb(alpha, red, green, blue));
        }

        private void AddPrimaryColor(string skinName, Color newColor)
        {
            // The indexer overwrites a duplicate skin name instead of throwing.
            primaryColors[skinName] = newColor;
        }
    }
}
