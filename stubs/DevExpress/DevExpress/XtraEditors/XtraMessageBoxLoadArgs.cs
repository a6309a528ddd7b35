// Stand-in for DevExpress.XtraEditors.XtraMessageBoxLoadArgs: restores the "do not show again" choice of an XtraMessageBox.
// an XtraMessageBox, kept in HKCU\<RegistryPath> under the value <RegistryKey>.
using System;
using System.Windows.Forms;
using Microsoft.Win32;

namespace DevExpress.XtraEditors
{
    public class XtraMessageBoxLoadArgs : EventArgs
    {
        internal XtraMessageBoxLoadArgs(XtraMessageBoxArgs args) { Args = args; }

        public XtraMessageBoxArgs Args { get; }
        public DialogResult DialogResult { get; set; } = DialogResult.None;
        /// <summary>False once a saved choice is restored: the box then returns DialogResult without showing.</summary>
        public bool Visible { get; private set; } = true;

        public void ShowMessage(bool doNotShowAgainChecked) { Visible = true; Args.DoNotShowAgainChecked = doNotShowAgainChecked; }

        public bool RestoreFromRegistry()
        {
            string saved = XtraMessageBoxRegistry.Read(Args);
            if (saved == null || !Enum.TryParse(saved, out DialogResult r)) return false;
            DialogResult = r;
            Visible = false;
            return true;
        }
    }
}
