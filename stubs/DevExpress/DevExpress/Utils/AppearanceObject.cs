// Stand-in for DevExpress.Utils.AppearanceObject: plain appearance settings; setting a value turns on its Use* option.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public class AppearanceObject : IDisposable
    {
        private Font font;
        private Color foreColor, backColor, backColor2, borderColor;

        public event EventHandler Changed;

        public AppearanceOptions Options { get; } = new AppearanceOptions();
        public TextOptions TextOptions { get; } = new TextOptions();

        public Font Font
        {
            get => font ?? Control.DefaultFont;
            set { font = value; Options.UseFont = value != null; OnChanged(); }
        }
        public Color ForeColor { get => foreColor; set { foreColor = value; Options.UseForeColor = !value.IsEmpty; OnChanged(); } }
        public Color BackColor { get => backColor; set { backColor = value; Options.UseBackColor = !value.IsEmpty; OnChanged(); } }
        public Color BackColor2 { get => backColor2; set { backColor2 = value; OnChanged(); } }
        public Color BorderColor { get => borderColor; set { borderColor = value; Options.UseBorderColor = !value.IsEmpty; OnChanged(); } }
        public Image Image { get; set; }

        public FontStyle FontStyleDelta { get; set; }
        public float FontSizeDelta { get; set; }

        public void Assign(AppearanceObject source)
        {
            if (source == null) return;
            font = source.font; foreColor = source.foreColor; backColor = source.backColor;
            backColor2 = source.backColor2; borderColor = source.borderColor; Image = source.Image;
            Options.Assign(source.Options); TextOptions.Assign(source.TextOptions);
            OnChanged();
        }

        public void Reset()
        {
            font = null; foreColor = backColor = backColor2 = borderColor = Color.Empty; Image = null;
            Options.Assign(new AppearanceOptions()); TextOptions.Assign(new TextOptions());
            OnChanged();
        }

        protected virtual void OnChanged() => Changed?.Invoke(this, EventArgs.Empty);

        public void Dispose() { }
    }
}
