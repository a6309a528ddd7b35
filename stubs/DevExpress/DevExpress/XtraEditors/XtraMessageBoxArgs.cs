// Stand-in for DevExpress.XtraEditors.XtraMessageBoxArgs: everything an XtraMessageBox shows.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.Utils.Html;

namespace DevExpress.XtraEditors
{
    public class XtraMessageBoxArgs
    {
        public XtraMessageBoxArgs() { }
        public XtraMessageBoxArgs(IWin32Window owner, string text, string caption) { Owner = owner; Text = text; Caption = caption; }
        public XtraMessageBoxArgs(UserLookAndFeel lookAndFeel, IWin32Window owner, string text, string caption, DialogResult[] buttons,
            Icon icon, int defaultButtonIndex, DefaultBoolean allowHtmlText, MessageBeepSound messageBeepSound)
        {
            LookAndFeel = lookAndFeel; Owner = owner; Text = text; Caption = caption; Buttons = buttons; Icon = icon;
            DefaultButtonIndex = defaultButtonIndex; AllowHtmlText = allowHtmlText; MessageBeepSound = messageBeepSound;
        }

        public UserLookAndFeel LookAndFeel { get; set; }
        public IWin32Window Owner { get; set; }
        public string Text { get; set; }
        public string Caption { get; set; }
        public DialogResult[] Buttons { get; set; }
        public Icon Icon { get; set; }
        public int DefaultButtonIndex { get; set; }
        public DefaultBoolean AllowHtmlText { get; set; }
        public MessageBeepSound MessageBeepSound { get; set; }
        public HtmlTemplate HtmlTemplate { get; } = new HtmlTemplate();
        public bool DoNotShowAgainCheckBoxVisible { get; set; }
        public string DoNotShowAgainCheckBoxText { get; set; }
        public Font Font { get; set; }

        public event EventHandler<XtraMessageShowingArgs> Showing;
        internal void RaiseShowing() => Showing?.Invoke(this, new XtraMessageShowingArgs(this));
    }

    /// <summary>Stand-in for DevExpress.XtraEditors.XtraMessageShowingArgs.</summary>
    public class XtraMessageShowingArgs : EventArgs
    {
        public XtraMessageShowingArgs(XtraMessageBoxArgs args) { MessageBoxArgs = args; }
        public XtraMessageBoxArgs MessageBoxArgs { get; }
    }
}
