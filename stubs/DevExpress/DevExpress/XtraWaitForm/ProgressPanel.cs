// Stand-in for DevExpress.XtraWaitForm.ProgressPanel: caption + description labels with a marquee bar.
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraWaitForm
{
    public class ProgressPanel : Panel
    {
        private readonly Label caption = new Label { AutoSize = true, Location = new Point(44, 6), Font = new Font(Control.DefaultFont.FontFamily, 12f) };
        private readonly Label description = new Label { AutoSize = true, Location = new Point(44, 32) };
        private readonly ProgressBar bar = new ProgressBar { Style = ProgressBarStyle.Marquee, Location = new Point(6, 10), Size = new Size(32, 32) };

        public ProgressPanel()
        {
            Controls.Add(bar); Controls.Add(caption); Controls.Add(description);
            Size = new Size(246, 66);
        }

        public string Caption { get => caption.Text; set => caption.Text = value; }
        public string Description { get => description.Text; set => description.Text = value; }
        public bool ShowCaption { get => caption.Visible; set => caption.Visible = value; }
        public bool ShowDescription { get => description.Visible; set => description.Visible = value; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public AppearanceObject AppearanceCaption { get; } = new AppearanceObject();
        public AppearanceObject AppearanceDescription { get; } = new AppearanceObject();
        public int AnimationToTextDistance { get; set; }
    }
}
