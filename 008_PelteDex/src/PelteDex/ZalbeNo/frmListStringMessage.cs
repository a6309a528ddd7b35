using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace PelteDex.ZalbeNo
{
    /// <summary>
    /// Modal list of messages under a heading (the update tool's scan lists with it the model equipment it found
    /// no catalogue product for).
    /// </summary>
    public class frmListStringMessage : XtraForm
    {
        private readonly ListBox listBox = new ListBox { Dock = DockStyle.Fill };

        public frmListStringMessage(string heading, List<string> lines)
        {
            Text = heading;
            Width = 600;
            Height = 400;
            StartPosition = FormStartPosition.CenterParent;
            listBox.Items.AddRange(lines.ToArray());
            var ok = new SimpleButton { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            Controls.Add(listBox);
            Controls.Add(ok);
            AcceptButton = ok;
        }
    }
}
