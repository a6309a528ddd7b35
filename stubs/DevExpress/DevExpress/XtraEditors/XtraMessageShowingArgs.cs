// Stand-in for DevExpress.XtraEditors.XtraMessageShowingArgs 
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.Utils.Html;

namespace DevExpress.XtraEditors
{
    public class XtraMessageShowingArgs : EventArgs
    {
        public XtraMessageShowingArgs(XtraMessageBoxArgs args, XtraMessageBoxForm form) { MessageBoxArgs = args; Form = form; }
        public XtraMessageBoxArgs MessageBoxArgs { get; }
        public XtraMessageBoxForm Form { get; }
    }
}
