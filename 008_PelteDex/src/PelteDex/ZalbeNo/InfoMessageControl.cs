/*
 * Builds a fixed-size panel that shows a list of text lines, one per line, in a read-only memo
 * editor placed in a layout control that fills the panel.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;

namespace PelteDex.ZalbeNo
{
    public class InfoMessageControl : XtraUserControl
    {
        public InfoMessageControl(List<string> message)
        {
            LayoutControl layoutControl1 = new LayoutControl();
            layoutControl1.Dock = DockStyle.Fill;
            MemoEdit memoEdit1 = new MemoEdit();
            memoEdit1.Width = 500;
            memoEdit1.ReadOnly = true;
            // An empty list gives an empty box, and a null list makes string.Join throw.
            memoEdit1.Text = string.Join(Environment.NewLine, message);

            SeparatorControl separatorControl1 = new SeparatorControl();

            LayoutControlItem LeftImageItem = layoutControl1.AddItem(string.Empty, memoEdit1);
            LeftImageItem.TextVisible = false;
            LeftImageItem.Width = 500;

            layoutControl1.Width = 500;
            this.Controls.Add(layoutControl1);
            this.Height = 300;
            this.Width = 500;
            // Docked to the top, the panel keeps its 300-pixel height and stretches to its
            // parent's width.
            this.Dock = DockStyle.Top;
        }
    }
}
