/*
 * Skin image colorizer that leaves one registered accent colour per skin untouched and recolours
 * every other colour by hue. ConvertColorByHueCore compares each colour with the accent stored for
 * the active skin's name. Any other colour goes to the base class with a mask colour pushed to
 * full saturation and brightness. That adjusted mask is cached per mask colour in colorsToReplace.
 */
using System.Collections.Generic;
using System.Drawing;
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.Utils.Colors;

namespace PelteDex.RenraBex
{
    public class CustomColrizer : SkinImageColorizer
    {
        #region Constructor

        public CustomColrizer()
        {
            this.skinNameToRemoveAccent = new Dictionary<string, Color>();
            this.colorsToReplace = new Dictionary<Color, Color>();
            // Registers an accent only for the "DevExpress Style" skin; for any other skin
            // GetCurrentSkinAccentColor returns Color.Empty.
            this.SetSkinnAccent(255, 255, 204, 51);
        }
        #endregion

        #region Implementation
        Color GetCurrentSkinAccentColor()
        {
            Color result = skinNameToRemoveAccent.ContainsKey(UserLookAndFeel.Default.SkinName) ? skinNameToRemoveAccent[UserLookAndFeel.Default.SkinName] : Color.Empty;
            return result;
        }
        #endregion
        #region CustomColorizer impl

        protected override Color ConvertColorByHueCore(Color color, Color maskColor)
        {
            bool isAccentColor = IsCurrentSkinAccent(color);
            // An accent colour is replaced by the raw mask colour; every other colour goes through
            // the base hue conversion with the adjusted mask.
            return isAccentColor ? maskColor : base.ConvertColorByHueCore(color, GetColorByHueCore(maskColor));
        }
        #endregion
        bool IsCurrentSkinAccent(Color color)
        {
            return GetCurrentSkinAccentColor() == color;
        }

        #region AccentColor
        static Color ComputeColorByHue(Color c)
        {
            HueSatBright colorByHueToGet = HueSatBright.FromColor(c);
            // Hue is kept while brightness and saturation are forced to 1, so masks that share a
            // hue produce the same colour.
            colorByHueToGet.Brightness = 1;
            colorByHueToGet.Saturation = 1;
            return colorByHueToGet.AsRGB;
        }
        Color GetColorByHueCore(Color c)
        {
            Color res = Color.Empty;
            // Each distinct mask colour is computed once and afterwards read from the dictionary.
            if(colorsToReplace.TryGetValue(c, out res)) {
                return res;
            }
            else {
                res = ComputeColorByHue(c);
                colorsToReplace.Add(c, res);
                return res;
            }
        }
        
        void SetSkinnAccent(int a, int r, int g, int b)
        {
            SetSkinnAccent("DevExpress Style", Color.FromArgb(a, r, g, b));
        }
        void SetSkinnAccent(string skinName, Color accent)
        {
            // Indexer assignment overwrites an earlier accent for the same skin instead of
            // throwing on a duplicate key.
            this.skinNameToRemoveAccent[skinName] = accent;
            
        }
        readonly Dictionary<string, Color> skinNameToRemoveAccent;
        readonly Dictionary<Color, Color> colorsToReplace;
        #endregion
    }
}
