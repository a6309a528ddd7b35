// Stand-in for DevExpress.XtraEditors.XtraDialog: shows a control in a modal dialog with the given buttons.
using System.Drawing;
using System.Windows.Forms;
namespace DevExpress.XtraEditors
{
    public static class XtraDialog
    {
        public static DialogResult Show(Control content, string caption, MessageBoxButtons buttons)
        {
            using (var form = new Form { Text = caption ?? string.Empty, StartPosition = FormStartPosition.CenterScreen, FormBorderStyle = FormBorderStyle.FixedDialog, MinimizeBox = false, MaximizeBox = false })
            {
                var panel = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
                foreach (var r in ResultsOf(buttons))
                {
                    var b = new Button { Text = r.ToString(), DialogResult = r };
                    panel.Controls.Add(b);
                    if (form.AcceptButton == null) form.AcceptButton = b;
                }
                content.Dock = DockStyle.Fill;
                form.ClientSize = new Size(content.Width, content.Height + panel.Height);
                form.Controls.Add(content);
                form.Controls.Add(panel);
                return form.ShowDialog();
            }
        }

        private static DialogResult[] ResultsOf(MessageBoxButtons buttons)
        {
            switch (buttons)
            {
                case MessageBoxButtons.OKCancel: return new[] { DialogResult.Cancel, DialogResult.OK };
                case MessageBoxButtons.YesNo: return new[] { DialogResult.No, DialogResult.Yes };
                case MessageBoxButtons.YesNoCancel: return new[] { DialogResult.Cancel, DialogResult.No, DialogResult.Yes };
                case MessageBoxButtons.RetryCancel: return new[] { DialogResult.Cancel, DialogResult.Retry };
                case MessageBoxButtons.AbortRetryIgnore: return new[] { DialogResult.Ignore, DialogResult.Retry, DialogResult.Abort };
                default: return new[] { DialogResult.OK };
            }
        }
    }
}
