// The support request form that AXISSupportRequest (and ZalbeNo) open: it holds only the fields its callers read,
// and sends nothing itself.
using System.Drawing;
using System.Windows.Forms;
using Autodesk.Revit.UI;
using DevExpress.XtraEditors;

namespace PelteDex.CommonForms
{
    /// <summary>
    /// Asks the user for the support request's sender, subject, description and attachment; the
    /// attachment field starts with the path the caller passes (a copy of the log, or empty).
    /// </summary>
    public class SupportForm : XtraForm
    {
        public TextEdit CustomerName = new TextEdit();
        public TextEdit Email = new TextEdit();
        public TextEdit Subject = new TextEdit();
        public MemoEdit Description = new MemoEdit();
        public MemoEdit AdditionalInformation = new MemoEdit();
        public TextEdit AttatchmentPath = new TextEdit();
        private readonly SimpleButton send = new SimpleButton { Text = "Send", DialogResult = DialogResult.OK };
        private readonly SimpleButton cancel = new SimpleButton { Text = "Cancel", DialogResult = DialogResult.Cancel };

        public SupportForm(ExternalCommandData commandData, string attachmentPath)
        {
            Text = "Support Request";
            ClientSize = new Size(420, 420);
            StartPosition = FormStartPosition.CenterScreen;
            int y = 12;
            foreach (var (label, edit) in new (string, BaseEdit)[] { ("Name", CustomerName), ("Email", Email), ("Subject", Subject), ("Description", Description), ("Additional information", AdditionalInformation), ("Attachment", AttatchmentPath) })
            {
                Controls.Add(new LabelControl { Text = label, Location = new Point(12, y + 3) });
                edit.Location = new Point(150, y);
                edit.Width = 258;
                if (edit is MemoEdit) edit.Height = 80;
                Controls.Add(edit);
                y += edit.Height + 8;
            }
            AttatchmentPath.Text = attachmentPath;
            send.Location = new Point(252, y);
            cancel.Location = new Point(333, y);
            Controls.Add(send);
            Controls.Add(cancel);
            AcceptButton = send;
            CancelButton = cancel;
        }
    }
}
