/*
 * XtraUserControl that shows a list of strings in a read-only memo, 500 pixels wide, inside a
 * layout control that fills it; the control itself is 500 by 300 and docks to the top of its
 * parent.
 */
using System;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using System.Collections.Generic;
using System.Windows.Forms;

namespace PelteDex.ZalbeNo
{
    public class InfoMessageControl : XtraUserControl
    {
        public InfoMessageControl(List<string> message)
        {
            LayoutControl layoutControl = new LayoutControl();
            layoutControl.Dock = DockStyle.Fill;
            MemoEdit memoEdit = new MemoEdit();
            memoEdit.Width = 500;
            memoEdit.ReadOnly = true;
            // Each list entry becomes its own line; an empty list gives an empty memo.
            memoEdit.Text = String.Join(Environment.NewLine, message);
            SeparatorControl separatorControl = new SeparatorControl();
            LayoutControlItem layoutControlItem = layoutControl.AddItem(String.Empty, memoEdit);
            layoutControlItem.TextVisible = false;
            layoutControlItem.Width = 500;
            layoutControl.Width = 500;
            base.Controls.Add(layoutControl);
            base.Height = 300;
            base.Width = 500;
            Dock = DockStyle.Top;
        }
    }
}
