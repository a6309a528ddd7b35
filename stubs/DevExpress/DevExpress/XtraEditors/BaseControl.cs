// Stand-in for DevExpress.XtraEditors.BaseControl: a WinForms Control with a style controller, look and feel and tool tips.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;

namespace DevExpress.XtraEditors
{
    public class BaseControl : Control
    {
        private ToolTip toolTipComponent;
        private IStyleController styleController;
        private string toolTip = string.Empty;
        private string toolTipTitle = string.Empty;
        private SuperToolTip superTip;

        public BaseControl()
        {
            LookAndFeel = new UserLookAndFeel(this);
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.ResizeRedraw, true);
        }

        [DefaultValue(null)]
        public virtual IStyleController StyleController
        {
            get => styleController;
            set
            {
                if (styleController == value) return;
                if (styleController != null) styleController.PropertiesChanged -= OnStyleControllerChanged;
                styleController = value;
                if (styleController != null) styleController.PropertiesChanged += OnStyleControllerChanged;
                OnStyleControllerChanged(this, EventArgs.Empty);
            }
        }

        public UserLookAndFeel LookAndFeel { get; }

        public string ToolTip { get => toolTip; set { toolTip = value ?? string.Empty; UpdateToolTip(); } }
        public string ToolTipTitle { get => toolTipTitle; set { toolTipTitle = value ?? string.Empty; UpdateToolTip(); } }
        public ToolTipIconType ToolTipIconType { get; set; }
        public DefaultBoolean AllowHtmlTextInToolTip { get; set; }
        public ToolTipController ToolTipController { get; set; }
        public SuperToolTip SuperTip { get => superTip; set { superTip = value; UpdateToolTip(); } }

        /// <summary>The text the WinForms tool tip shows for this control and its inner parts.</summary>
        protected virtual string GetToolTipText()
        {
            if (superTip != null && !superTip.IsEmpty) return superTip.ToString();
            return string.IsNullOrEmpty(toolTipTitle) ? toolTip : toolTipTitle + "\n" + toolTip;
        }

        /// <summary>Shows the tool-tip text over this control and its inner parts (a WinForms ToolTip made on first use).</summary>
        protected void UpdateToolTip()
        {
            string text = GetToolTipText();
            if (toolTipComponent == null)
            {
                if (string.IsNullOrEmpty(text)) return;
                toolTipComponent = new ToolTip();
            }
            toolTipComponent.SetToolTip(this, text);
            foreach (Control c in Controls) toolTipComponent.SetToolTip(c, text);
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            toolTipComponent?.SetToolTip(e.Control, GetToolTipText());
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) toolTipComponent?.Dispose();
            base.Dispose(disposing);
        }

        protected virtual void OnStyleControllerChanged(object sender, EventArgs e) { }

        /// <summary>Hooks a child control so its input events are raised by this control too.</summary>
        protected void ForwardEvents(Control inner)
        {
            inner.KeyDown += (s, e) => OnKeyDown(e);
            inner.KeyUp += (s, e) => OnKeyUp(e);
            inner.KeyPress += (s, e) => OnKeyPress(e);
            inner.Click += (s, e) => OnClick(e);
            inner.DoubleClick += (s, e) => OnDoubleClick(e);
            inner.MouseDown += (s, e) => OnMouseDown(e);
            inner.MouseUp += (s, e) => OnMouseUp(e);
            inner.MouseEnter += (s, e) => OnMouseEnter(e);
            inner.MouseLeave += (s, e) => OnMouseLeave(e);
        }
    }
}
