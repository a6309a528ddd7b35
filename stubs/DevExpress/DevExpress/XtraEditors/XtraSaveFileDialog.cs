// Stand-in for DevExpress.XtraEditors.XtraSaveFileDialog: a WinForms SaveFileDialog.
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    public class XtraSaveFileDialog : XtraFileDialogBase
    {
        public XtraSaveFileDialog() : base(new SaveFileDialog()) { }
        public XtraSaveFileDialog(IContainer container) : this() { container?.Add(this); }

        private SaveFileDialog Save => (SaveFileDialog)Dialog;
        public bool OverwritePrompt { get => Save.OverwritePrompt; set => Save.OverwritePrompt = value; }
        public bool CreatePrompt { get => Save.CreatePrompt; set => Save.CreatePrompt = value; }
        public Stream OpenFile() => Save.OpenFile();
    }
}
