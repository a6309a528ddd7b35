// Stand-in for DevExpress.XtraEditors.LabelControl: paints its text (aligned by Appearance.TextOptions) and sizes itself to it.
using System;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraEditors
{
    public class LabelControl : BaseStyleControl
    {
        private LabelAutoSizeMode autoSizeMode = LabelAutoSizeMode.Default;

        public LabelControl()
        {
            SetStyle(ControlStyles.Selectable, false);
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            TabStop = false;
            ImageOptions = new LabelControlImageOptions();
            ImageOptions.Changed += (s, e) => { AdjustSize(); Invalidate(); };
        }

        public LabelAutoSizeMode AutoSizeMode { get => autoSizeMode; set { autoSizeMode = value; AdjustSize(); } }
        public bool AllowHtmlString { get; set; }
        public LabelControlImageOptions ImageOptions { get; }
        public ImageAlignToText ImageAlignToText { get; set; }
        public LabelLineStyle LineStyle { get; set; }
        public bool ShowLineShadow { get; set; }
        public Orientation LineOrientation { get; set; }
        public bool UseMnemonic { get; set; } = true;

        public event HyperlinkClickEventHandler HyperlinkClick;
        protected virtual void OnHyperlinkClick(HyperlinkClickEventArgs e) => HyperlinkClick?.Invoke(this, e);

        /// <summary>The text drawn: with AllowHtmlString, tags are dropped and &lt;br&gt; breaks the line.</summary>
        protected string DisplayText
        {
            get
            {
                string t = Text ?? string.Empty;
                if (!AllowHtmlString) return t;
                t = Regex.Replace(t, "<br\\s*/?>", "\n", RegexOptions.IgnoreCase);
                return Regex.Replace(t, "<[^>]*>", string.Empty);
            }
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            if (!AllowHtmlString || Text == null) return;
            var m = Regex.Match(Text, "<href\\s*=\\s*[\"']?([^\"'>]*)[\"']?\\s*>(.*?)</href>", RegexOptions.IgnoreCase);
            if (m.Success) OnHyperlinkClick(new HyperlinkClickEventArgs { Link = m.Groups[1].Value, Text = m.Groups[2].Value, MouseArgs = e as MouseEventArgs });
        }

        private TextFormatFlags Flags()
        {
            var to = Appearance.TextOptions;
            TextFormatFlags f = TextFormatFlags.Default;
            if (!UseMnemonic) f |= TextFormatFlags.NoPrefix;
            if (to.HAlignment == HorzAlignment.Center) f |= TextFormatFlags.HorizontalCenter; else if (to.HAlignment == HorzAlignment.Far) f |= TextFormatFlags.Right;
            if (to.VAlignment == VertAlignment.Center) f |= TextFormatFlags.VerticalCenter; else if (to.VAlignment == VertAlignment.Bottom) f |= TextFormatFlags.Bottom;
            if (to.WordWrap == WordWrap.Wrap || autoSizeMode == LabelAutoSizeMode.Vertical) f |= TextFormatFlags.WordBreak;
            if (to.Trimming == Trimming.EllipsisCharacter || to.Trimming == Trimming.EllipsisWord) f |= TextFormatFlags.EndEllipsis;
            return f;
        }

        protected override void OnTextChanged(EventArgs e) { base.OnTextChanged(e); AdjustSize(); Invalidate(); }
        protected override void OnFontChanged(EventArgs e) { base.OnFontChanged(e); AdjustSize(); }

        private void AdjustSize()
        {
            if (autoSizeMode == LabelAutoSizeMode.None || IsDisposed) return;
            var img = ImageOptions.GetImage();
            Size imgSize = img?.Size ?? Size.Empty;
            if (autoSizeMode == LabelAutoSizeMode.Vertical)
            {
                var sz = TextRenderer.MeasureText(DisplayText, Font, new Size(Math.Max(1, Width), int.MaxValue), Flags());
                Height = Math.Max(sz.Height, imgSize.Height);
            }
            else
            {
                var sz = TextRenderer.MeasureText(DisplayText, Font, Size.Empty, Flags() & ~TextFormatFlags.WordBreak);
                int w = sz.Width + imgSize.Width, h = Math.Max(sz.Height, imgSize.Height);
                if (autoSizeMode == LabelAutoSizeMode.Horizontal) Width = w; else Size = new Size(w, h);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var rect = ClientRectangle;
            var img = ImageOptions.GetImage();
            if (img != null) { e.Graphics.DrawImage(img, rect.X, rect.Y + (rect.Height - img.Height) / 2); rect.X += img.Width; rect.Width -= img.Width; }
            TextRenderer.DrawText(e.Graphics, DisplayText, Font, rect, Enabled ? ForeColor : SystemColors.GrayText, Flags());
        }
    }
}
