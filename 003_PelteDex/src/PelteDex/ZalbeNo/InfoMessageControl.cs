/*
 * Shows a list of message lines as read-only text joined by newlines. The text sits in a 500-wide
 * memo inside a fill-docked layout, and the control is 300 high and docked to the top of its
 * parent.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using System.Collections.Generic;

namespace PelteDex.ZalbeNo;
public class InfoMessageControl : XtraUserControl
{
    public InfoMessageControl(List<string> message)
    {
        LayoutControl layout = new LayoutControl();
        layout.Dock = System.Windows.Forms.DockStyle.Fill;

        MemoEdit memo = new MemoEdit();
        memo.Width = 500;

        memo.ReadOnly = true;
        memo.Text = string.Join(System.Environment.NewLine, message);
        var sep = new SeparatorControl();
        // An empty caption with hidden text lets the memo take the whole layout row.
        LayoutControlItem layItem = layout.AddItem(string.Empty, memo);
        layItem.TextVisible = false;
        layItem.Width = 500;
        layout.Width = 500;
        this.Controls.Add(layout);
        this.Height = 300;
        this.Width = 500;
        this.Dock = System.Windows.Forms.DockStyle.Top;
    }
}
