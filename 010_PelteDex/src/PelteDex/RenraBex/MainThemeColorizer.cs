/*
 * Recolors skin images by hue for the active DevExpress skin. The constructor fills a table from
 * skin name to color. Each conversion looks up the entry for the current skin. A source color
 * equal to that entry is returned as the mask color directly. Any other color goes to the base
 * conversion with a mask pushed to full saturation and brightness. Pushed masks are cached per
 * input color for the colorizer's lifetime.
 */
namespace PelteDex.RenraBex {
    using DevExpress.LookAndFeel;
    using DevExpress.Skins;
    using DevExpress.Utils.Colors;
    using System.Collections.Generic;
    using Color = System.Drawing.Color;
    
    
    /// <summary>
    /// Defines a colorizer, which implements color replacement operations for the main theme.
    /// </summary>
    public class MainThemeColorizer : SkinImageColorizer {
        /// <summary>
        /// Holds one color per skin name; a later AddThemeColor call for the same name replaces the
        /// earlier one.
        /// </summary>
        private readonly System.Collections.Generic.Dictionary<string, Color> themeColors;
        /// <summary>
        /// Caches each mask color with its saturated, bright form; entries are never removed.
        /// </summary>
        private readonly System.Collections.Generic.Dictionary<Color, Color> convertedColors;

        /// <summary>
        /// Both dictionaries must exist before LoadThemeColors writes into the table.
        /// </summary>
        public MainThemeColorizer() {
            this.themeColors = new System.Collections.Generic.Dictionary<string, Color>();
            this.convertedColors = new System.Collections.Generic.Dictionary<Color, Color>();
            this.LoadThemeColors();
        }

        /// <summary>
        /// Reads the skin name on every call, so a skin change takes effect without rebuilding the
        /// colorizer; a skin with no entry yields Color.Empty.
        /// </summary>
        private Color GetThemeColor() {
            Color result = this.themeColors.ContainsKey(UserLookAndFeel.Default.SkinName) ? 
                this.themeColors[UserLookAndFeel.Default.SkinName] : Color.Empty;
            return result;
        }

        protected override Color ConvertColorByHueCore(Color color, Color maskColor) {
            Color result;
            bool isThemeColor = this.IsThemeColor(color);
            if (!isThemeColor) {
                result = base.ConvertColorByHueCore(color, this.MapThemeColor(maskColor));
            }
            else {
                result = maskColor;
            }
            return result;
        }

        private bool IsThemeColor(Color color) {
            bool result = (this.GetThemeColor() == color);
            return result;
        }

        /// <summary>
        /// Keeps the hue and sets saturation and brightness to their maximum of 1, so masks of one
        /// hue in different shades map to the same result.
        /// </summary>
        private static Color ConvertColor(Color color) {
            HueSatBright hueSatBright = HueSatBright.FromColor(color);
            hueSatBright.Brightness = 1f;
            hueSatBright.Saturation = 1f;
            Color result = hueSatBright.AsRGB;
            return result;
        }

        private Color MapThemeColor(Color color) {
            Color result = Color.Empty;
            bool cached = this.convertedColors.TryGetValue(color, out result);
            Color result2;
            if (!cached) {
                result = ConvertColor(color);
                this.convertedColors.Add(color, result);
                result2 = result;
            }
            else {
                result2 = result;
            }
            return result2;
        }

        /// <summary>
        /// Each call overwrites by skin name, so the table ends with two entries: "Black" maps to
        /// (86, 119, 174), the last call for it, and "DarkGray" maps to (207, 221, 238).
        /// </summary>
        private void LoadThemeColors() {
            this.AddThemeColor("Black", Color.FromArgb(1, 115, 199));
            this.AddThemeColor("Black", Color.FromArgb(0, 114, 198));
            this.AddThemeColor("Black", Color.FromArgb(25, 71, 138));
            this.AddThemeColor("DarkGray", Color.FromArgb(207, 221, 238));
            this.AddThemeColor("Black", Color.FromArgb(41, 57, 85));
            this.AddThemeColor("Black", Color.FromArgb(0, 122, 204));
            this.AddThemeColor("Black", Color.FromArgb(0, 122, 204));
            this.AddThemeColor("Black", Color.FromArgb(43, 59, 88));
            this.AddThemeColor("Black", Color.FromArgb(128, 0, 128));
            this.AddThemeColor("Black", Color.FromArgb(222, 239, 229));
            this.AddThemeColor("Black", Color.FromArgb(219, 187, 196));
            this.AddThemeColor("Black", Color.FromArgb(209, 215, 226));
            this.AddThemeColor("Black", Color.FromArgb(86, 119, 174));
        }

        private void AddThemeColor(string skinName, Color color) {
            this.themeColors[skinName] = color;
        }
    }
}
