// Stand-in for DevExpress.XtraEditors.XtraMessageBoxClosedArgs: the result of a closed XtraMessageBox; SaveToRegistry keeps it when "do not show again" was checked.
using System;
using System.Windows.Forms;
using Microsoft.Win32;

namespace DevExpress.XtraEditors
{
    public class XtraMessageBoxClosedArgs : EventArgs
    {
        internal XtraMessageBoxClosedArgs(XtraMessageBoxArgs args, DialogResult result, bool doNotShowAgain)
        {
            Args = args; DialogResult = result; DoNotShowAgainChecked = doNotShowAgain;
        }

        public XtraMessageBoxArgs Args { get; }
        public DialogResult DialogResult { get; }
        public bool DoNotShowAgainChecked { get; }

        /// <summary>Saves the result when "do not show again" was checked.</summary>
        public void SaveToRegistry()
        {
            if (DoNotShowAgainChecked) XtraMessageBoxRegistry.Write(Args, DialogResult.ToString());
        }
    }
}
