// Stand-in for the shared part of DevExpress.XtraEditors.XtraOpenFileDialog/XtraSaveFileDialog: wraps a WinForms FileDialog.
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    public abstract class XtraFileDialogBase : Component
    {
        protected XtraFileDialogBase(FileDialog dialog) { Dialog = dialog; }

        protected FileDialog Dialog { get; }

        public string FileName { get => Dialog.FileName; set => Dialog.FileName = value; }
        public string[] FileNames => Dialog.FileNames;
        public string Filter { get => Dialog.Filter; set => Dialog.Filter = value; }
        public int FilterIndex { get => Dialog.FilterIndex; set => Dialog.FilterIndex = value; }
        public string InitialDirectory { get => Dialog.InitialDirectory; set => Dialog.InitialDirectory = value; }
        public string Title { get => Dialog.Title; set => Dialog.Title = value; }
        public string DefaultExt { get => Dialog.DefaultExt; set => Dialog.DefaultExt = value; }
        public bool AddExtension { get => Dialog.AddExtension; set => Dialog.AddExtension = value; }
        public bool CheckFileExists { get => Dialog.CheckFileExists; set => Dialog.CheckFileExists = value; }
        public bool CheckPathExists { get => Dialog.CheckPathExists; set => Dialog.CheckPathExists = value; }
        public bool RestoreDirectory { get => Dialog.RestoreDirectory; set => Dialog.RestoreDirectory = value; }
        public bool DereferenceLinks { get => Dialog.DereferenceLinks; set => Dialog.DereferenceLinks = value; }
        public bool ValidateNames { get => Dialog.ValidateNames; set => Dialog.ValidateNames = value; }
        public bool AutoUpdateFilterDescription { get; set; }
        public object Tag { get; set; }

        public event CancelEventHandler FileOk { add => Dialog.FileOk += value; remove => Dialog.FileOk -= value; }

        public DialogResult ShowDialog() => Dialog.ShowDialog();
        public DialogResult ShowDialog(IWin32Window owner) => Dialog.ShowDialog(owner);
        public void Reset() => Dialog.Reset();

        protected override void Dispose(bool disposing) { if (disposing) Dialog.Dispose(); base.Dispose(disposing); }
    }
}
