// Stand-in for DevExpress.XtraEditors.Controls.EditorButton: a button of a ButtonEdit.
using System;
using System.Drawing;
using DevExpress.Utils;

namespace DevExpress.XtraEditors.Controls
{
    public class EditorButton
    {
        private ButtonPredefines kind;
        private string caption = string.Empty;
        private bool enabled = true, visible = true, isLeft;
        private int width = -1;

        public EditorButton() : this(ButtonPredefines.Ellipsis) { }
        public EditorButton(ButtonPredefines kind) { this.kind = kind; }
        public EditorButton(ButtonPredefines kind, string caption, int width, bool enabled, bool visible, bool isLeft,
            EditorButtonImageOptions imageOptions, KeyShortcut shortcut, AppearanceObject appearance, AppearanceObject appearanceHovered,
            AppearanceObject appearancePressed, AppearanceObject appearanceDisabled, string toolTip, object tag, SuperToolTip superTip,
            ToolTipAnchor toolTipAnchor)
        {
            this.kind = kind; this.caption = caption ?? string.Empty; this.width = width; this.enabled = enabled;
            this.visible = visible; this.isLeft = isLeft;
            if (imageOptions != null) ImageOptions.Assign(imageOptions);
            Shortcut = shortcut ?? KeyShortcut.Empty;
            Appearance.Assign(appearance); AppearanceHovered.Assign(appearanceHovered);
            AppearancePressed.Assign(appearancePressed); AppearanceDisabled.Assign(appearanceDisabled);
            ToolTip = toolTip ?? string.Empty; Tag = tag; SuperTip = superTip; ToolTipAnchor = toolTipAnchor;
        }
        public EditorButton(ButtonPredefines kind, string caption, int width, bool enabled, bool visible, bool isLeft,
            EditorButtonImageOptions imageOptions) : this(kind, caption, width, enabled, visible, isLeft, imageOptions,
            KeyShortcut.Empty, null, null, null, null, string.Empty, null, null, ToolTipAnchor.Default) { }
        public EditorButton(ButtonPredefines kind, string caption, int width, bool enabled, bool visible, bool isLeft,
            EditorButtonImageOptions imageOptions, KeyShortcut shortcut, string toolTip) : this(kind, caption, width, enabled, visible, isLeft,
            imageOptions, shortcut, null, null, null, null, toolTip, null, null, ToolTipAnchor.Default) { }

        internal event EventHandler Changed;
        private void OnChanged() => Changed?.Invoke(this, EventArgs.Empty);

        public ButtonPredefines Kind { get => kind; set { kind = value; OnChanged(); } }
        public string Caption { get => caption; set { caption = value ?? string.Empty; OnChanged(); } }
        public int Width { get => width; set { width = value; OnChanged(); } }
        public bool Enabled { get => enabled; set { enabled = value; OnChanged(); } }
        public bool Visible { get => visible; set { visible = value; OnChanged(); } }
        public bool IsLeft { get => isLeft; set { isLeft = value; OnChanged(); } }
        public bool IsDefaultButton { get; set; }
        public EditorButtonImageOptions ImageOptions { get; } = new EditorButtonImageOptions();
        public Image Image { get => ImageOptions.Image; set { ImageOptions.Image = value; OnChanged(); } }
        public KeyShortcut Shortcut { get; set; } = KeyShortcut.Empty;
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public AppearanceObject AppearanceHovered { get; } = new AppearanceObject();
        public AppearanceObject AppearancePressed { get; } = new AppearanceObject();
        public AppearanceObject AppearanceDisabled { get; } = new AppearanceObject();
        public string ToolTip { get; set; } = string.Empty;
        public object Tag { get; set; }
        public SuperToolTip SuperTip { get; set; }
        public ToolTipAnchor ToolTipAnchor { get; set; }
        public EditorButtonCollection Collection { get; internal set; }
        public int Index => Collection?.IndexOf(this) ?? -1;

        /// <summary>The text shown on the button: its caption, else a glyph for its kind.</summary>
        internal string DisplayCaption
        {
            get
            {
                if (!string.IsNullOrEmpty(caption) || ImageOptions.HasImage) return caption;
                switch (kind)
                {
                    case ButtonPredefines.Ellipsis: return "...";
                    case ButtonPredefines.Combo: case ButtonPredefines.DropDown: case ButtonPredefines.Down: case ButtonPredefines.SpinDown: return "\u25BC";
                    case ButtonPredefines.Up: case ButtonPredefines.SpinUp: return "\u25B2";
                    case ButtonPredefines.Left: case ButtonPredefines.SpinLeft: return "\u25C4";
                    case ButtonPredefines.Right: case ButtonPredefines.SpinRight: return "\u25BA";
                    case ButtonPredefines.Close: case ButtonPredefines.Delete: case ButtonPredefines.Clear: return "\u2715";
                    case ButtonPredefines.Plus: return "+";
                    case ButtonPredefines.Minus: return "-";
                    case ButtonPredefines.OK: return "OK";
                    case ButtonPredefines.Search: return "\u2315";
                    case ButtonPredefines.Undo: return "\u21B6";
                    case ButtonPredefines.Redo: return "\u21B7";
                    default: return string.Empty;
                }
            }
        }
    }
}
