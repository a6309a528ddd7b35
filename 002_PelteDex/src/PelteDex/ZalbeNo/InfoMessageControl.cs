/*
 * Shows a list of strings as read-only, multi-line text inside a fixed 500-pixel-wide layout, with
 * the control docked to the top of its parent.
 */
using System.Collections.Generic;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using System.Windows.Forms;

namespace PelteDex.ZalbeNo
{
    public class InfoMessageControl : XtraUserControl
    {
        public InfoMessageControl(List<string> message)
        {
            LayoutControl pnl = new LayoutControl();

            pnl.Dock = DockStyle.Fill;

            MemoEdit memo = new MemoEdit();
            memo.Width = 500;
            memo.ReadOnly = true;
            // Each string goes on its own line, so a list of three messages shows as three lines.
            memo.Text = string.Join(System.Environment.NewLine, message);

            SeparatorControl separatorControl1 = new SeparatorControl();
            LayoutControlItem memoEditLayout = pnl.AddItem(string.Empty, memo);

            memoEditLayout.TextVisible = false;
            memoEditLayout.Width = 500;

            pnl.Width = 500;

            Controls.Add(pnl);
            Height = 300;
            Width = 500;
            this.Dock = DockStyle.Top;
        }
    }
}
