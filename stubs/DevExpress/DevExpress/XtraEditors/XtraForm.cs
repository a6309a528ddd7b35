// Stand-in for DevExpress.XtraEditors.XtraForm: a WinForms Form with look-and-feel, appearance and icon options.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;

namespace DevExpress.XtraEditors
{
    public class XtraForm : Form
    {
        public XtraForm()
        {
            LookAndFeel = new UserLookAndFeel(this);
            Appearance = new AppearanceObject();
            Appearance.Changed += (s, e) =>
            {
                if (Appearance.Options.UseFont) Font = Appearance.Font;
                if (Appearance.Options.UseForeColor) ForeColor = Appearance.ForeColor;
                if (Appearance.Options.UseBackColor) BackColor = Appearance.BackColor;
            };
            IconOptions = new FormIconOptions();
            IconOptions.Changed += (s, e) => ApplyIcon();
        }

        public UserLookAndFeel LookAndFeel { get; }
        public AppearanceObject Appearance { get; }
        public FormIconOptions IconOptions { get; }
        public FormBorderEffect FormBorderEffect { get; set; }
        public Color ActiveGlowColor { get; set; }
        public Color InactiveGlowColor { get; set; }
        public bool ShowMdiChildCaptionInParentTitle { get; set; }
        public DefaultBoolean AllowMdiBar { get; set; }
        public bool AllowFormSkin { get; set; } = true;
        public SuperToolTip SuperTip { get; set; }
        public string HtmlText { get => Text; set => Text = value; }

        private void ApplyIcon()
        {
            if (IconOptions.Icon != null) { Icon = IconOptions.Icon; return; }
            if (IconOptions.Image is Bitmap bmp) Icon = Icon.FromHandle(bmp.GetHicon());
            ShowIcon = IconOptions.ShowIcon;
        }
    }
}
