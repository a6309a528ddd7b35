// Stand-in for DevExpress.XtraEditors.SimpleButton: hosts a real WinForms Button; its clicks are this button's clicks.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    public class SimpleButton : BaseButton
    {
        private readonly Button button;

        public SimpleButton()
        {
            button = new Button { Dock = DockStyle.Fill, UseVisualStyleBackColor = true, TabStop = true };
            button.Click += (s, e) => OnClick(e);
            button.KeyDown += (s, e) => OnKeyDown(e);
            button.MouseDown += (s, e) => OnMouseDown(e);
            button.MouseUp += (s, e) => OnMouseUp(e);
            Controls.Add(button);
            base.TabStop = false;
            ImageOptions = new SimpleButtonImageOptions();
            ImageOptions.Changed += (s, e) => UpdateImage();
            Size = new Size(75, 23);
        }

        public SimpleButtonImageOptions ImageOptions { get; }
        public Image Image { get => ImageOptions.Image; set => ImageOptions.Image = value; }
        public ImageAlignToText ImageToTextAlignment { get => ImageOptions.ImageToTextAlignment; set => ImageOptions.ImageToTextAlignment = value; }
        public ContentAlignment ImageLocation { get => ImageOptions.Location; set => ImageOptions.Location = value; }
        public bool AllowHtmlDraw { get; set; }
        public bool ShowFocus { get; set; } = true;
        public bool UseVisualStyleBackColor { get => button.UseVisualStyleBackColor; set => button.UseVisualStyleBackColor = value; }
        public bool AutoWidthInLayoutControl { get; set; }
        public Utils.DefaultBoolean AllowGlyphSkinning { get; set; }
        public Controls.PaintStyles PaintStyle { get; set; }

        /// <summary>Tab stop of the inner button (the outer control is passed over by Tab).</summary>
        public new bool TabStop { get => button.TabStop; set => button.TabStop = value; }

        protected override void OnTextChanged(EventArgs e) { button.Text = Text; base.OnTextChanged(e); }
        protected override void OnGotFocus(EventArgs e) { base.OnGotFocus(e); button.Focus(); }
        protected override void ApplyAppearance()
        {
            base.ApplyAppearance();
            if (Appearance.Options.UseForeColor) button.ForeColor = Appearance.ForeColor;
            if (Appearance.Options.UseBackColor) { button.BackColor = Appearance.BackColor; button.UseVisualStyleBackColor = false; }
        }

        private void UpdateImage()
        {
            button.Image = ImageOptions.GetImage();
            switch (ImageOptions.ImageToTextAlignment)
            {
                case ImageAlignToText.TopCenter: case ImageAlignToText.TopLeft: case ImageAlignToText.TopRight:
                    button.TextImageRelation = TextImageRelation.ImageAboveText; break;
                case ImageAlignToText.BottomCenter: case ImageAlignToText.BottomLeft: case ImageAlignToText.BottomRight:
                    button.TextImageRelation = TextImageRelation.TextAboveImage; break;
                case ImageAlignToText.RightTop: case ImageAlignToText.RightCenter: case ImageAlignToText.RightBottom:
                    button.TextImageRelation = TextImageRelation.TextBeforeImage; break;
                case ImageAlignToText.LeftTop: case ImageAlignToText.LeftCenter: case ImageAlignToText.LeftBottom:
                    button.TextImageRelation = TextImageRelation.ImageBeforeText; break;
                default:
                    button.TextImageRelation = TextImageRelation.Overlay; button.ImageAlign = ImageOptions.Location; break;
            }
        }
    }
}
