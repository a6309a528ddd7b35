// Stand-in for DevExpress.XtraEditors.ButtonPanel.BaseButton: caption/image/state of a header button.
using System;
using System.Drawing;
using DevExpress.Utils;

namespace DevExpress.XtraEditors.ButtonPanel
{
    public class BaseButton : IButton
    {
        private string caption = string.Empty;
        private bool @checked, visible = true, enabled = true;

        public BaseButton() { }
        public BaseButton(string caption) { this.caption = caption ?? string.Empty; }

        public event EventHandler Changed;
        protected void OnChanged() => Changed?.Invoke(this, EventArgs.Empty);

        public string Caption { get => caption; set { caption = value ?? string.Empty; OnChanged(); } }
        public object Tag { get; set; }
        public bool Visible { get => visible; set { visible = value; OnChanged(); } }
        public bool Enabled { get => enabled; set { enabled = value; OnChanged(); } }
        public bool Checked { get => @checked; set { @checked = value; OnChanged(); } }
        public string ToolTip { get; set; } = string.Empty;
        public SuperToolTip SuperTip { get; set; }
        public int GroupIndex { get; set; } = -1;
        public bool UseCaption { get; set; } = true;
        public bool IsLeft { get; set; }
        public ImageOptions ImageOptions { get; } = new ImageOptions();
        public Image Image { get => ImageOptions.Image; set { ImageOptions.Image = value; OnChanged(); } }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
    }
}
