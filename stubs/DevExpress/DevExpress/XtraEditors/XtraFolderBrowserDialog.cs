// Stand-in for DevExpress.XtraEditors.XtraFolderBrowserDialog: a WinForms FolderBrowserDialog.
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Utils.CommonDialogs;

namespace DevExpress.XtraEditors
{
    public class XtraFolderBrowserDialog : Component
    {
        private readonly FolderBrowserDialog dialog = new FolderBrowserDialog();

        public XtraFolderBrowserDialog() { }
        public XtraFolderBrowserDialog(IContainer container) { container?.Add(this); }

        public string SelectedPath { get => dialog.SelectedPath; set => dialog.SelectedPath = value; }
        public string Description { get => dialog.Description; set => dialog.Description = value; }
        public string Title { get => dialog.Description; set => dialog.Description = value; }
        public bool ShowNewFolderButton { get => dialog.ShowNewFolderButton; set => dialog.ShowNewFolderButton = value; }
        public Environment.SpecialFolder RootFolder { get => dialog.RootFolder; set => dialog.RootFolder = value; }
        public FolderBrowserDialogStyle DialogStyle { get; set; }
        public object Tag { get; set; }

        public DialogResult ShowDialog() => dialog.ShowDialog();
        public DialogResult ShowDialog(IWin32Window owner) => dialog.ShowDialog(owner);
        public void Reset() => dialog.Reset();

        protected override void Dispose(bool disposing) { if (disposing) dialog.Dispose(); base.Dispose(disposing); }
    }
}
