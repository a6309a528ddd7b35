// Stand-in for DevExpress.XtraEditors.BaseStyleControl: a BaseControl whose Appearance drives its font and colors.
using System;
using System.Drawing;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors
{
    public class BaseStyleControl : BaseControl
    {
        public BaseStyleControl()
        {
            Appearance = new AppearanceObject();
            Appearance.Changed += (s, e) => ApplyAppearance();
        }

        public AppearanceObject Appearance { get; }
        public BorderStyles BorderStyle { get; set; }

        protected override void OnStyleControllerChanged(object sender, EventArgs e) => ApplyAppearance();

        /// <summary>Copies the appearance in use (own, else the style controller's) to Font/ForeColor/BackColor.</summary>
        protected virtual void ApplyAppearance()
        {
            var sc = StyleController?.Appearance;
            if (Appearance.Options.UseFont) Font = Appearance.Font; else if (sc != null && sc.Options.UseFont) Font = sc.Font;
            if (Appearance.Options.UseForeColor) ForeColor = Appearance.ForeColor; else if (sc != null && sc.Options.UseForeColor) ForeColor = sc.ForeColor;
            if (Appearance.Options.UseBackColor) BackColor = Appearance.BackColor; else if (sc != null && sc.Options.UseBackColor) BackColor = sc.BackColor;
            Invalidate();
        }
    }
}
