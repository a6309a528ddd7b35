// Stand-in for DevExpress.XtraEditors.DXErrorProvider.DXValidationProvider: checks controls against their rules and shows the
// failures with a WinForms ErrorProvider (in Auto mode also whenever a control validates or its value changes).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraEditors.DXErrorProvider
{
    public class DXValidationProvider : Component, ISupportInitialize
    {
        private readonly Dictionary<Control, ValidationRuleBase> rules = new Dictionary<Control, ValidationRuleBase>();
        private readonly HashSet<Control> invalid = new HashSet<Control>();
        private readonly ErrorProvider errorProvider = new ErrorProvider { BlinkStyle = ErrorBlinkStyle.NeverBlink };

        public DXValidationProvider() { }
        public DXValidationProvider(IContainer container) { container?.Add(this); }

        public ValidationMode ValidationMode { get; set; }
        public ContainerControl ContainerControl { get; set; }

        public event ValidationFailedEventHandler ValidationFailed;
        public event ValidationSucceededEventHandler ValidationSucceeded;

        public void SetValidationRule(Control control, ValidationRuleBase rule)
        {
            if (control == null) return;
            bool known = rules.ContainsKey(control);
            if (rule == null) { rules.Remove(control); RemoveControlError(control); return; }
            rules[control] = rule;
            if (!known)
            {
                control.Validating += OnControlValidating;
                if (control is BaseEdit be) be.EditValueChanged += OnControlValueChanged;
            }
        }

        public ValidationRuleBase GetValidationRule(Control control) => control != null && rules.TryGetValue(control, out var r) ? r : null;

        public bool Validate()
        {
            bool ok = true;
            foreach (var c in rules.Keys.ToList()) ok &= Validate(c);
            return ok;
        }

        public bool Validate(Control control)
        {
            if (control == null || !rules.TryGetValue(control, out var rule)) return true;
            object value = control is BaseEdit be ? be.EditValue : control.Text;
            if (rule.Validate(control, value))
            {
                invalid.Remove(control);
                RemoveControlError(control);
                ValidationSucceeded?.Invoke(this, new ValidationSucceededEventArgs(control));
                return true;
            }
            invalid.Add(control);
            if (rule.ErrorType != ErrorType.None) errorProvider.SetError(control, rule.ErrorText ?? string.Empty);
            if (control is BaseEdit edit) edit.ErrorText = rule.ErrorText ?? string.Empty;
            ValidationFailed?.Invoke(this, new ValidationFailedEventArgs(control, rule.ErrorText, rule.ErrorType));
            return false;
        }

        public IList<Control> GetInvalidControls() => invalid.ToList();

        public void RemoveControlError(Control control)
        {
            if (control == null) return;
            invalid.Remove(control);
            errorProvider.SetError(control, string.Empty);
            if (control is BaseEdit edit) edit.ErrorText = string.Empty;
        }

        private void OnControlValidating(object sender, CancelEventArgs e)
        {
            if (ValidationMode == ValidationMode.Auto) Validate((Control)sender);
        }

        private void OnControlValueChanged(object sender, EventArgs e)
        {
            if (ValidationMode == ValidationMode.Auto && sender is Control c && invalid.Contains(c)) Validate(c);
        }

        public void BeginInit() { }
        public void EndInit() { }

        protected override void Dispose(bool disposing)
        {
            if (disposing) errorProvider.Dispose();
            base.Dispose(disposing);
        }
    }
}
