// Stand-in for DevExpress.LookAndFeel.UserLookAndFeel: skin name/palette settings; a control's look and feel follows Default unless told not to.
using System;
using System.Drawing;
using DevExpress.Skins;

namespace DevExpress.LookAndFeel
{
    public class UserLookAndFeel : ISkinProvider, IDisposable
    {
        private string skinName = "Basic";
        private string paletteName = string.Empty;
        private LookAndFeelStyle style = LookAndFeelStyle.Skin;
        private Color skinMaskColor = Color.Empty;

        public static UserLookAndFeel Default { get; } = new UserLookAndFeel(null) { UseDefaultLookAndFeel = false };

        public UserLookAndFeel(object owner) { Owner = owner; }

        public object Owner { get; }
        public bool UseDefaultLookAndFeel { get; set; } = true;
        public bool UseWindowsXPTheme { get; set; }

        private UserLookAndFeel Active => UseDefaultLookAndFeel && this != Default ? Default : this;

        public string SkinName { get => Active.skinName; set { skinName = value; OnChanged(); } }
        public string ActiveSkinName => Active.skinName;
        public string ActiveSvgPaletteName => Active.paletteName;
        public LookAndFeelStyle Style { get => Active.style; set { style = value; OnChanged(); } }
        public Color SkinMaskColor { get => Active.skinMaskColor; set { skinMaskColor = value; OnChanged(); } }

        public event EventHandler StyleChanged;

        public void SetSkinStyle(string skinName) => SetSkinStyle(skinName, string.Empty);
        public void SetSkinStyle(SkinStyle skinStyle) => SetSkinStyle(skinStyle.SkinName, string.Empty);
        public void SetSkinStyle(SkinStyle skinStyle, string paletteName) => SetSkinStyle(skinStyle.SkinName, paletteName);
        public void SetSkinStyle(string skinName, string paletteName)
        {
            this.skinName = skinName; this.paletteName = paletteName ?? string.Empty; style = LookAndFeelStyle.Skin;
            OnChanged();
        }
        /// <summary>Re-applies the current settings (raises StyleChanged).</summary>
        public void UpdateStyleSettings() => OnChanged();

        public void SetDefaultStyle() { UseDefaultLookAndFeel = true; OnChanged(); }

        public void Assign(UserLookAndFeel source)
        {
            if (source == null) return;
            skinName = source.skinName; paletteName = source.paletteName; style = source.style;
            skinMaskColor = source.skinMaskColor; UseDefaultLookAndFeel = source.UseDefaultLookAndFeel;
            OnChanged();
        }

        protected virtual void OnChanged()
        {
            StyleChanged?.Invoke(this, EventArgs.Empty);
            if (this == Default) DefaultStyleChanged?.Invoke(this, EventArgs.Empty);
        }

        internal static event EventHandler DefaultStyleChanged;

        public void Dispose() { }
    }
}
