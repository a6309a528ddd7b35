/*
 * Shows a list of message lines in one read-only memo, one entry per line. The memo sits in a
 * layout control that fills a 500 by 300 control docked to the top of its parent.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace PelteDex.ZalbeNo
{
    public class InfoMessageControl : DevExpress.XtraEditors.XtraUserControl
    {
        public InfoMessageControl(List<string> message)
        {
            LayoutControl layoutControl = new();
            layoutControl.Dock = DockStyle.Fill;  // Set Dock to Fill

            MemoEdit label = new();
            label.Width = 500;
            label.ReadOnly = true;
            // An empty list gives an empty memo; each entry becomes its own line.
            label.Text = string.Join(Environment.NewLine, message);
            SeparatorControl newLine = new();
            LayoutControlItem labelItem = layoutControl.AddItem(string.Empty, label);
            // The item caption is hidden so the memo takes the item's full width.
            labelItem.TextVisible = false;
            labelItem.Width = 500;
            layoutControl.Width = 500;
            Controls.Add(layoutControl);
            Height = 300;
            Width = 500;
            Dock = DockStyle.Top;
        }
    }
}
