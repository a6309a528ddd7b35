// Stand-in for DevExpress.XtraEditors.DXErrorProvider.ValidationRuleBase: a rule checking a control's value.
using System.Windows.Forms;

namespace DevExpress.XtraEditors.DXErrorProvider
{
    public abstract class ValidationRuleBase
    {
        public string ErrorText { get; set; } = string.Empty;
        public ErrorType ErrorType { get; set; } = ErrorType.Default;
        public bool CaseSensitive { get; set; }

        /// <summary>True when the value passes the rule.</summary>
        public abstract bool Validate(Control control, object value);
    }
}
