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
        public static bool SmartTextWrap { get; set; }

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

        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton, DefaultBoolean allowHtmlText)
            => Show(owner, allowHtmlText == DefaultBoolean.True ? StripHtml(text) : text, caption, buttons, icon, defaultButton);
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton, DefaultBoolean allowHtmlText)
            => Show(null, text, caption, buttons, icon, defaultButton, allowHtmlText);
        public static DialogResult Show(string text, string caption, DefaultBoolean allowHtmlText)
            => Show(null, text, caption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, allowHtmlText);

        /// <summary>Plain text of an HTML-formatted message (tags dropped, &lt;br&gt; breaks the line).</summary>
        private static string StripHtml(string text)
        {
            if (string.IsNullOrEmpty(text)) return text ?? string.Empty;
            text = Regex.Replace(text, "<br\\s*/?>", "\n", RegexOptions.IgnoreCase);
            return Regex.Replace(text, "<[^>]*>", string.Empty);
        }

        /// <summary>Shows the args in an XtraMessageBoxForm: buttons from Buttons, else from the HTML template's
        /// "dialogresult-*" elements, else OK. A choice restored by a Load handler returns without showing.</summary>
        public static DialogResult Show(XtraMessageBoxArgs args)
        {
            if (args == null) throw new ArgumentNullException(nameof(args));
            var load = new XtraMessageBoxLoadArgs(args);
            args.RaiseLoad(load);
            if (!load.Visible) return load.DialogResult;
            var buttons = args.Buttons != null && args.Buttons.Length > 0 ? args.Buttons.ToList() : ButtonsFromTemplate(args.HtmlTemplate?.Template);
            if (buttons.Count == 0) buttons.Add(DialogResult.OK);
            string text = args.AllowHtmlText == DefaultBoolean.True ? StripHtml(args.Text) : args.Text;
            using (var form = new XtraMessageBoxForm(args, text, buttons.ToArray()))
            {
                args.RaiseShowing(form);
                var result = args.Owner != null ? form.ShowDialog(args.Owner) : form.ShowDialog();
                args.DoNotShowAgainChecked = form.DoNotShowAgainChecked;
                args.RaiseClosed(new XtraMessageBoxClosedArgs(args, result, form.DoNotShowAgainChecked));
                return result;
            }
        }

        private static List<DialogResult> ButtonsFromTemplate(string template)
        {
            var list = new List<DialogResult>();
            if (string.IsNullOrEmpty(template)) return list;
            foreach (Match m in Regex.Matches(template, "dialogresult-([a-z]+)", RegexOptions.IgnoreCase))
                if (Enum.TryParse(m.Groups[1].Value, true, out DialogResult r) && !list.Contains(r)) list.Add(r);
            return list;
        }
    }
}
