/*
 * Builds a fixed-size user control that shows a list of message lines as read-only text in a
 * layout control docked to the top of its parent.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using System.Collections.Generic;
using System.Windows.Forms;

namespace PelteDex.ZalbeNo
{
    public class InfoMessageControl : XtraUserControl
    {
        /// <summary>
        /// Each list entry becomes one line, joined with the platform newline.
        /// </summary>
        public InfoMessageControl(List<string> message)
        {
            var xtraMessageBoxLayoutControl = new LayoutControl();
            xtraMessageBoxLayoutControl.Dock = DockStyle.Fill;

            var message1 = new MemoEdit();
            message1.Width = 500;
            message1.ReadOnly = true;
            message1.Text = string.Join(System.Environment.NewLine, message);

            var separatorControl = new SeparatorControl();

            // The caption is empty and hidden, so the layout item shows only the text box.
            var layoutItem = xtraMessageBoxLayoutControl.AddItem(string.Empty, message1);
            layoutItem.TextVisible = false;
            layoutItem.Width = 500;

            xtraMessageBoxLayoutControl.Width = 500;

            Controls.Add(xtraMessageBoxLayoutControl);

            Height = 300;
            Width = 500;
            Dock = System.Windows.Forms.DockStyle.Top;
        }
    }
}
