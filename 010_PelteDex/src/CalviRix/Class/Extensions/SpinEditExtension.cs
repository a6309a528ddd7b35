/*
 * Turns a DevExpress SpinEdit into a numeric text box. It sets the mask value type and pattern,
 * the display and edit format strings, and the spin button's visibility. It then adds handlers
 * that select all the text on entry and on mouse release.
 */
using DevExpress.Data.Mask;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;
using System;
using System.Linq;
using System.Windows.Forms;

namespace CalviRix.Class.Extensions
{
    public static class SpinEditExtension
    {
        public static void AsTextEdit(this SpinEdit edit, bool isFloatValue = false, bool buttonVisibility = false, string customFormatString = "")
        {
            edit.Properties.MaskSettings.Set(Literals._valueType, typeof(int));
            edit.Properties.IsFloatValue = isFloatValue;

            // The format string starts as the integer mask and becomes MASK_D for floats; a
            // non-empty customFormatString overrides both.
            string s = Literals._mask;

            if (isFloatValue)
            {
                edit.Properties.MaskSettings.Set(Literals._valueType, typeof(double));
                s = Literals.MASK_D;
            }

            if (!string.IsNullOrEmpty(customFormatString))
            {
                s = customFormatString;
            }

            // Integer editors always use the integer mask regex, so for them a custom format
            // affects only the display and edit formats.
            if (!isFloatValue)
            {
                edit.Properties.MaskSettings.Set(Literals._maskRegex, Literals._mask);
            }
            else
            {
                edit.Properties.MaskSettings.Set(Literals._maskRegex, s);
            }

            // Only the first button is shown or hidden; an editor with no buttons is left as is.
            var button = edit.Properties.Buttons.FirstOrDefault();
            if(button != null) button.Visible = buttonVisibility;
            edit.Properties.DisplayFormat.FormatString = s;
            edit.Properties.DisplayFormat.FormatType = FormatType.Custom;
            edit.Properties.EditFormat.FormatString = s;
            edit.Properties.EditFormat.FormatType = FormatType.Custom;
            edit.Properties.EditValueChangedFiringMode = EditValueChangedFiringMode.Default;
            edit.Properties.MaskSettings.Set(Literals._mask_type, typeof(NumericMaskManager));
            edit.Properties.MaskSettings.Set(Literals._valueAfterDelete, NumericMaskManager.ValueAfterDelete.Null);
            // Each call attaches another pair of handlers. Mouse-up selects again because a click
            // after focus would otherwise leave just a caret.
            edit.Enter += delegate (object sender, EventArgs e) { if (sender is SpinEdit spinEdit) spinEdit.SelectAll(); };
            edit.MouseUp += delegate (object sender, MouseEventArgs b)
            {
                if (sender is SpinEdit spin)
                {
                    spin.SelectAll();
                    if (sender is TextEdit text)
                    {
                        text.SelectAll();
                        var length = text.Text.Length;
                        text.Select(0, length);
                    }
                }
            };
        }
    }
}
