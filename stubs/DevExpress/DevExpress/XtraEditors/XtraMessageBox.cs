// Stand-in for DevExpress.XtraEditors.XtraMessageBox: shows a WinForms MessageBox with the same text, caption, buttons and icon.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;

namespace DevExpress.XtraEditors
{
    public static class XtraMessageBox
    {
        public static bool AllowCustomLookAndFeel { get; set; }
        public static DefaultBoolean AllowHtmlText { get; set; }
        public static DefaultBoolean SmartTextWrap { get; set; }

        public static DialogResult Show(string text) => Show((IWin32Window)null, text, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
        public static DialogResult Show(string text, string caption) => Show((IWin32Window)null, text, caption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons) => Show((IWin32Window)null, text, caption, buttons, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) => Show((IWin32Window)null, text, caption, buttons, icon, MessageBoxDefaultButton.Button1);
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton) => Show((IWin32Window)null, text, caption, buttons, icon, defaultButton);
        public static DialogResult Show(IWin32Window owner, string text) => Show(owner, text, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
        public static DialogResult Show(IWin32Window owner, string text, string caption) => Show(owner, text, caption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons) => Show(owner, text, caption, buttons, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) => Show(owner, text, caption, buttons, icon, MessageBoxDefaultButton.Button1);
        public static DialogResult Show(UserLookAndFeel lookAndFeel, string text) => Show((IWin32Window)null, text);
        public static DialogResult Show(UserLookAndFeel lookAndFeel, IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) => Show(owner, text, caption, buttons, icon, MessageBoxDefaultButton.Button1);

        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            text = text ?? string.Empty; caption = caption ?? string.Empty;
            return owner != null
                ? MessageBox.Show(owner, text, caption, buttons, icon, defaultButton)
                : MessageBox.Show(text, caption, buttons, icon, defaultButton);
        }

        /// <summary>Shows the args: buttons from Buttons, else from the HTML template's "dialogresult-*" elements, else OK.</summary>
        public static DialogResult Show(XtraMessageBoxArgs args)
        {
            if (args == null) throw new ArgumentNullException(nameof(args));
            args.RaiseShowing();
            var results = args.Buttons != null && args.Buttons.Length > 0 ? args.Buttons.ToList() : ButtonsFromTemplate(args.HtmlTemplate?.Template);
            var buttons = ToMessageBoxButtons(results);
            var def = args.DefaultButtonIndex == 1 ? MessageBoxDefaultButton.Button2 : args.DefaultButtonIndex == 2 ? MessageBoxDefaultButton.Button3 : MessageBoxDefaultButton.Button1;
            return Show(args.Owner, args.Text, args.Caption, buttons, ToMessageBoxIcon(args.Icon), def);
        }

        private static List<DialogResult> ButtonsFromTemplate(string template)
        {
            var list = new List<DialogResult>();
            if (string.IsNullOrEmpty(template)) return list;
            foreach (Match m in Regex.Matches(template, "dialogresult-([a-z]+)", RegexOptions.IgnoreCase))
                if (Enum.TryParse(m.Groups[1].Value, true, out DialogResult r) && !list.Contains(r)) list.Add(r);
            return list;
        }

        private static MessageBoxButtons ToMessageBoxButtons(List<DialogResult> r)
        {
            bool Has(DialogResult d) => r.Contains(d);
            if (Has(DialogResult.Abort) || Has(DialogResult.Ignore)) return MessageBoxButtons.AbortRetryIgnore;
            if (Has(DialogResult.Yes) || Has(DialogResult.No)) return Has(DialogResult.Cancel) ? MessageBoxButtons.YesNoCancel : MessageBoxButtons.YesNo;
            if (Has(DialogResult.Retry)) return MessageBoxButtons.RetryCancel;
            if (Has(DialogResult.Cancel)) return MessageBoxButtons.OKCancel;
            return MessageBoxButtons.OK;
        }

        private static MessageBoxIcon ToMessageBoxIcon(Icon icon)
        {
            if (icon == null) return MessageBoxIcon.None;
            if (icon == SystemIcons.Error || icon == SystemIcons.Hand) return MessageBoxIcon.Error;
            if (icon == SystemIcons.Warning || icon == SystemIcons.Exclamation) return MessageBoxIcon.Warning;
            if (icon == SystemIcons.Question) return MessageBoxIcon.Question;
            return MessageBoxIcon.Information;
        }
    }
}
