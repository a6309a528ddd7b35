// Stand-in for DevExpress.XtraEditors.XtraUserControl: a WinForms UserControl with look-and-feel and appearance.
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;

namespace DevExpress.XtraEditors
{
    public class XtraUserControl : UserControl
    {
        public XtraUserControl()
        {
            LookAndFeel = new UserLookAndFeel(this);
            Appearance = new AppearanceObject();
            Appearance.Changed += (s, e) =>
            {
                if (Appearance.Options.UseFont) Font = Appearance.Font;
                if (Appearance.Options.UseForeColor) ForeColor = Appearance.ForeColor;
                if (Appearance.Options.UseBackColor) BackColor = Appearance.BackColor;
            };
        }

        public UserLookAndFeel LookAndFeel { get; }
        public AppearanceObject Appearance { get; }
        public SuperToolTip SuperTip { get; set; }
    }
}
