// Stand-in for DevExpress.XtraEditors.XtraOpenFileDialog: a WinForms OpenFileDialog.
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    public class XtraOpenFileDialog : XtraFileDialogBase
    {
        public XtraOpenFileDialog() : base(new OpenFileDialog()) { }
        public XtraOpenFileDialog(IContainer container) : this() { container?.Add(this); }

        private OpenFileDialog Open => (OpenFileDialog)Dialog;
        public bool Multiselect { get => Open.Multiselect; set => Open.Multiselect = value; }
        public bool ReadOnlyChecked { get => Open.ReadOnlyChecked; set => Open.ReadOnlyChecked = value; }
        public bool ShowReadOnly { get => Open.ShowReadOnly; set => Open.ShowReadOnly = value; }
        public string SafeFileName => Open.SafeFileName;
        public string[] SafeFileNames => Open.SafeFileNames;
        public Stream OpenFile() => Open.OpenFile();
    }
}
