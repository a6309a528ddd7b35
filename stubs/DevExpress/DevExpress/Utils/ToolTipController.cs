// Stand-in for DevExpress.Utils.ToolTipController: tool-tip settings component wrapping a WinForms ToolTip.
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public class ToolTipController : Component
    {
        private readonly ToolTip toolTip = new ToolTip();

        public ToolTipController() { }
        public ToolTipController(IContainer container) { container?.Add(this); }

        public static ToolTipController DefaultController { get; } = new ToolTipController();

        public int InitialDelay { get => toolTip.InitialDelay; set => toolTip.InitialDelay = value; }
        public int AutoPopDelay { get => toolTip.AutoPopDelay; set => toolTip.AutoPopDelay = value; }
        public int ReshowDelay { get => toolTip.ReshowDelay; set => toolTip.ReshowDelay = value; }
        public bool Active { get => toolTip.Active; set => toolTip.Active = value; }
        public bool AllowHtmlText { get; set; }
        public bool KeepWhileHovered { get; set; }
        public DefaultBoolean CloseOnClick { get; set; }
        public ToolTipIconType IconType { get; set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();

        /// <summary>Asked on hover over a control given a tool tip; the Info a handler sets is shown.</summary>
        public event ToolTipControllerGetActiveObjectInfoEventHandler GetActiveObjectInfo;

        public void SetToolTip(Control control, string text)
        {
            toolTip.SetToolTip(control, text);
            control.MouseHover -= OnControlHover;
            control.MouseHover += OnControlHover;
        }

        private void OnControlHover(object sender, System.EventArgs e)
        {
            Control control = (Control)sender;
            var args = new ToolTipControllerGetActiveObjectInfoEventArgs(control, null, control.PointToClient(Control.MousePosition));
            GetActiveObjectInfo?.Invoke(this, args);
            if (args.Info != null) toolTip.SetToolTip(control, args.Info.Text);
        }
        public string GetToolTip(Control control) => toolTip.GetToolTip(control);
        public void SetSuperTip(Control control, SuperToolTip superTip) => toolTip.SetToolTip(control, superTip?.ToString());

        protected override void Dispose(bool disposing) { if (disposing) toolTip.Dispose(); base.Dispose(disposing); }
    }
}
