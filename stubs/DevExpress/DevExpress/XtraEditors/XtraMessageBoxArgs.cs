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
        public string DoNotShowAgainCheckBoxText { get; set; } = "Do not show this message again";
        public bool DoNotShowAgainChecked { get; set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public string RegistryPath { get; set; } = string.Empty;
        public string RegistryKey { get; set; } = string.Empty;

        public event EventHandler<XtraMessageShowingArgs> Showing;
        public event XtraMessageBoxLoadEventHandler Load;
        public event XtraMessageBoxClosedEventHandler Closed;
        public event HyperlinkClickEventHandler HyperlinkClick;

        internal void RaiseShowing(XtraMessageBoxForm form) => Showing?.Invoke(this, new XtraMessageShowingArgs(this, form));
        internal void RaiseLoad(XtraMessageBoxLoadArgs e) => Load?.Invoke(this, e);
        internal void RaiseClosed(XtraMessageBoxClosedArgs e) => Closed?.Invoke(this, e);
        internal void RaiseHyperlinkClick(HyperlinkClickEventArgs e) => HyperlinkClick?.Invoke(this, e);
    }
}
