/*
 * Shows a list of text lines in a read-only memo box, placed in a layout control that fills a
 * 500-by-300 user control docked to the top of its parent.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraLayout.Customization.Controls;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace PelteDex.ZalbeNo
{
    public class InfoMessageControl : XtraUserControl
    {
        public InfoMessageControl(List<string> message)
        {
            var mainControl = new DevExpress.XtraLayout.LayoutControl
            {
                Dock = DockStyle.Fill,
            };
            MemoEdit memoEdit = new MemoEdit();
            memoEdit.Width = 500;
            memoEdit.ReadOnly = true;
            // An empty list leaves the box blank, and each entry goes on its own line.
            memoEdit.Text = string.Join(System.Environment.NewLine, message);
            DevExpress.XtraEditors.SeparatorControl separator1 = new DevExpress.XtraEditors.SeparatorControl(); //separator
            var infoLayoutCotnrol = mainControl.AddItem(string.Empty, memoEdit);
            infoLayoutCotnrol.TextVisible = false;
            infoLayoutCotnrol.Width = 500;
            mainControl.Width = 500;
            this.Controls.Add(mainControl);
            this.Height = 300;
            this.Width = 500;
            // Top docking makes the parent set the width, while the height stays at 300.
            this.Dock = DockStyle.Top;
        }
    }

}
