// Stand-in for DevExpress.XtraBars.Alerter.AlertControl (pop-up notifications); callers only import the namespace.
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraBars.Alerter
{
    public class AlertControl : Component
    {
        public int AutoFormDelay { get; set; } = 7000;

        /// <summary>Shows a small notification window with the caption and text near the owner.</summary>
        public void Show(Form owner, string caption, string text)
        {
            var f = new Form { Text = caption, FormBorderStyle = FormBorderStyle.FixedToolWindow, StartPosition = FormStartPosition.Manual, Size = new System.Drawing.Size(300, 120), ShowInTaskbar = false, TopMost = true };
            f.Controls.Add(new Label { Text = text, Dock = DockStyle.Fill, Padding = new Padding(8) });
            var area = Screen.FromControl(owner ?? f).WorkingArea;
            f.Location = new System.Drawing.Point(area.Right - f.Width - 8, area.Bottom - f.Height - 8);
            var timer = new Timer { Interval = AutoFormDelay };
            timer.Tick += (s, e) => { timer.Dispose(); f.Close(); };
            f.FormClosed += (s, e) => timer.Dispose();
            f.Show(owner);
            timer.Start();
        }
    }
}
