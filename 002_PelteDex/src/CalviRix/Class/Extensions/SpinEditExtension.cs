/*
 * Turns a DevExpress SpinEdit into a plain numeric text box. It chooses a whole-number or decimal
 * format, or a caller-supplied one, and applies it to the mask, display and edit formats. It shows
 * or hides the first spin button and selects all text on entry and mouse-up. The last mask
 * settings, a numeric mask manager that leaves null after delete, are the ones in effect on
 * return.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraLayout;

namespace CalviRix.Class.Extensions
{
    public static class SpinEditExtension
    {
        /// <summary>
        /// With isFloatValue true and no custom format, the format is "0.###", so 2.5 shows as
        /// "2.5" and 1.23456 as "1.235". Otherwise it is "0". A non-empty customFormatString
        /// replaces either one.
        /// </summary>
        public static void AsTextEdit(this SpinEdit edit, bool isFloatValue = false,bool buttonVisibility = false, string customFormatString = "")
        {
            edit.Properties.MaskSettings.Set("MaskManagerType", typeof(Int32));
            edit.Properties.IsFloatValue = isFloatValue;

            string format = "0";

            if (isFloatValue)
            {
                edit.Properties.MaskSettings.Set("MaskManagerType", typeof(Double));
                format = "0.###";
            }

            if (!string.IsNullOrEmpty(customFormatString))
            {
                format = customFormatString;
            }

            // In whole-number mode the mask signature stays "0" even when a custom format is
            // given, so the custom format only changes display and edit formatting.
            if (isFloatValue == false)
            {
                edit.Properties.MaskSettings.Set("MaskManagerSignature", "0");
            }
            else
            {
                edit.Properties.MaskSettings.Set("MaskManagerSignature", format);
            }
            

            // Only the first button is toggled, and an edit with no buttons is left as it is.
            var button = edit.Properties.Buttons.FirstOrDefault();

            if (button != null)
            {
                button.Visible = buttonVisibility;
            }

            edit.Properties.DisplayFormat.FormatString = format;
            edit.Properties.DisplayFormat.FormatType = FormatType.Custom;

            edit.Properties.EditFormat.FormatString = format;
            edit.Properties.EditFormat.FormatType = FormatType.Custom;

            edit.Properties.EditValueChangedFiringMode = DevExpress.XtraEditors.Controls.EditValueChangedFiringMode.Default;

            // With ValueAfterDelete set to Null, clearing the text gives a null value instead of
            // zero.
            edit.Properties.MaskSettings.Set("MaskManagerType", typeof(DevExpress.Data.Mask.NumericMaskManager));
            edit.Properties.MaskSettings.Set("ValueAfterDelete", DevExpress.Data.Mask.NumericMaskManager.ValueAfterDelete.Null);

            // Every call adds new handlers, so configuring the same edit twice attaches them
            // twice.
            edit.Enter += (sender, args) =>
            {
                if (sender is SpinEdit spinEdit)
                {
                    spinEdit.SelectAll();
                }
            };

            // Selecting after mouse-up means a click inside the box selects the whole value
            // instead of just placing the caret.
            edit.MouseUp += (sender, args) =>
            {
                if (sender is SpinEdit spinEdit)
                {
                    spinEdit.SelectAll();

                    if (sender is TextEdit textEdit)
                    {
                        textEdit.SelectAll();

                        textEdit.Select(0, textEdit.Text.Length);
                    }
                }

            };
        }
    }
}
