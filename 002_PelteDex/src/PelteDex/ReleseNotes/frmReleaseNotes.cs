using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace PelteDex.ReleseNotes
{
    /// <summary>
    /// Shows the release notes document shipped beside the add-in ("_releaseNotes.rtf" in the
    /// add-in folder, the file the explorer view loads too). Ribbon shows it at startup when the
    /// document exists.
    /// </summary>
    public class frmReleaseNotes : Form
    {
        private readonly RichTextBox richTextBox;

        public frmReleaseNotes()
        {
            this.Text = "Release Notes";
            this.Size = new Size(800, 600);
            this.StartPosition = FormStartPosition.CenterScreen;
            this.richTextBox = new RichTextBox
            {
                Dock = DockStyle.Fill,
                ReadOnly = true,
                BackColor = SystemColors.Window
            };
            this.Controls.Add(this.richTextBox);
        }

        /// <summary>
        /// Full path of the release notes document in the add-in folder.
        /// </summary>
        public static string ReleaseNotesDocumentPath()
        {
            var location = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            // A trailing separator makes the file land inside the add-in folder.
            if (!location.EndsWith("\\"))
            {
                location = location + "\\";
            }
            return string.Format("{0}_releaseNotes.rtf", location);
        }

        public static bool ReleaseNotesDocumentExists()
        {
            return File.Exists(ReleaseNotesDocumentPath());
        }

        /// <summary>
        /// Loads the document and shows it modally; a document that cannot be read is not shown.
        /// </summary>
        public static void DisplayForm()
        {
            using (var form = new frmReleaseNotes())
            {
                try
                {
                    form.richTextBox.LoadFile(ReleaseNotesDocumentPath(), RichTextBoxStreamType.RichText);
                }
                catch (Exception)
                {
                    return;
                }
                form.ShowDialog();
            }
        }
    }
}
