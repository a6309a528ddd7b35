/*
 * Shows a list of message lines as one read-only, multi-line text box inside a layout that fills a
 * 500-by-300 control docked to its parent's top.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace PelteDex.ZalbeNo
{
    public class InfoMessageControl : XtraUserControl
    {
        public InfoMessageControl(List<string> message)
        {
            var control = new LayoutControl
            {
                Dock = DockStyle.Fill
            };
            var memoEdit = new MemoEdit
            {
                Width = 500,
                ReadOnly = true,
                Text = string.Join(Environment.NewLine, message)
            };

            var separator = new SeparatorControl();
            var layoutControlItem = control.AddItem(string.Empty, memoEdit);
            // The item has an empty caption, so hiding it lets the text box take the item's full
            // width.
            layoutControlItem.TextVisible = false;
            layoutControlItem.Width = 500;
            control.Width = 500;


            Controls.Add(control);
            Height = 300;
            Width = 500;
            Dock = DockStyle.Top;
        }
    }
}
