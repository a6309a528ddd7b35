// Stand-in for DevExpress.XtraEditors.BaseButton: a clickable IButtonControl; a click sets the form's DialogResult.
using System;
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    public class BaseButton : BaseStyleControl, IButtonControl
    {
        public BaseButton()
        {
            SetStyle(ControlStyles.Selectable | ControlStyles.StandardClick, true);
        }

        public virtual DialogResult DialogResult { get; set; }
        public bool AllowFocus { get; set; } = true;
        protected bool IsDefault { get; private set; }

        public void NotifyDefault(bool value) => IsDefault = value;

        public void PerformClick()
        {
            if (CanSelect || (Visible && Enabled)) OnClick(EventArgs.Empty);
        }

        protected override void OnClick(EventArgs e)
        {
            var form = FindForm();
            if (form != null && DialogResult != DialogResult.None) form.DialogResult = DialogResult;
            base.OnClick(e);
        }
    }
}
