// Stand-in for DevExpress.XtraEditors.XtraMessageBoxForm: the WinForms dialog an XtraMessageBox shows for XtraMessageBoxArgs
// (icon, text, one button per DialogResult, optional "do not show again" box).
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    public class XtraMessageBoxForm : XtraForm
    {
        private readonly CheckBox doNotShowAgain;

        public XtraMessageBoxForm(XtraMessageBoxArgs args, string text, DialogResult[] buttons)
        {
            Text = args.Caption ?? string.Empty;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = false;
            ShowInTaskbar = false;
            StartPosition = args.Owner != null ? FormStartPosition.CenterParent : FormStartPosition.CenterScreen;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            Padding = new Padding(12);
            if (args.Appearance.Options.UseFont) Font = args.Appearance.Font;

            var layout = new TableLayoutPanel { AutoSize = true, ColumnCount = 2, RowCount = 3, Dock = DockStyle.Fill };
            if (args.Icon != null)
                layout.Controls.Add(new PictureBox { Image = args.Icon.ToBitmap(), SizeMode = PictureBoxSizeMode.AutoSize, Margin = new Padding(0, 0, 12, 0) }, 0, 0);
            var label = new Label { Text = text ?? string.Empty, AutoSize = true, MaximumSize = new Size(XtraMessageBox.SmartTextWrap ? 600 : 800, 0), Margin = new Padding(0, 4, 0, 12) };
            if (args.Appearance.Options.UseForeColor) label.ForeColor = args.Appearance.ForeColor;
            layout.Controls.Add(label, 1, 0);

            if (args.DoNotShowAgainCheckBoxVisible)
            {
                doNotShowAgain = new CheckBox { Text = args.DoNotShowAgainCheckBoxText, AutoSize = true, Checked = args.DoNotShowAgainChecked };
                layout.Controls.Add(doNotShowAgain, 1, 1);
            }

            var buttonPanel = new FlowLayoutPanel { AutoSize = true, FlowDirection = FlowDirection.LeftToRight, Anchor = AnchorStyles.Right, WrapContents = false };
            for (int i = 0; i < buttons.Length; i++)
            {
                var result = buttons[i];
                var b = new Button { Text = ButtonText(result), DialogResult = result, AutoSize = true, MinimumSize = new Size(75, 23) };
                buttonPanel.Controls.Add(b);
                if (i == args.DefaultButtonIndex) AcceptButton = b;
                if (result == DialogResult.Cancel || (result == DialogResult.No && Array.IndexOf(buttons, DialogResult.Cancel) < 0)) CancelButton = b;
            }
            if (AcceptButton == null && buttonPanel.Controls.Count > 0) AcceptButton = (IButtonControl)buttonPanel.Controls[0];
            if (buttons.Length == 1) CancelButton = (IButtonControl)buttonPanel.Controls[0];
            layout.Controls.Add(buttonPanel, 0, 2);
            layout.SetColumnSpan(buttonPanel, 2);
            Controls.Add(layout);
        }

        public bool DoNotShowAgainChecked => doNotShowAgain != null && doNotShowAgain.Checked;

        private static string ButtonText(DialogResult r)
        {
            switch (r)
            {
                case DialogResult.OK: return "OK";
                case DialogResult.Cancel: return "Cancel";
                case DialogResult.Yes: return "&Yes";
                case DialogResult.No: return "&No";
                case DialogResult.Abort: return "&Abort";
                case DialogResult.Retry: return "&Retry";
                case DialogResult.Ignore: return "&Ignore";
                default: return r.ToString();
            }
        }
    }
}
