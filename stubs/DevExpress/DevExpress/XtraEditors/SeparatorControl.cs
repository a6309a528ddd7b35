// Stand-in for DevExpress.XtraEditors.SeparatorControl: a control that draws a horizontal separator line.
using System.Drawing;
using System.Windows.Forms;
namespace DevExpress.XtraEditors
{
    public class SeparatorControl : Control
    {
        public SeparatorControl() { Height = 20; }
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.DrawLine(SystemPens.ControlDark, 0, Height / 2, Width, Height / 2);
        }
    }
}
