// Stand-in for DevExpress.XtraEditors.ToggleSwitch: a check edit whose state is IsOn; raises Toggled on change.
using System;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class ToggleSwitch : CheckEdit
    {
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemToggleSwitch();
        public new RepositoryItemToggleSwitch Properties => (RepositoryItemToggleSwitch)base.Properties;

        public bool IsOn { get => Checked; set => Checked = value; }

        public event EventHandler Toggled;

        protected override void OnEditValueChanged()
        {
            bool was = IsOnBefore;
            base.OnEditValueChanged();
            IsOnBefore = IsOn;
            if (was != IsOn) Toggled?.Invoke(this, EventArgs.Empty);
        }

        private bool IsOnBefore { get; set; }

        protected override void UpdateInnerControl()
        {
            base.UpdateInnerControl();
            if (Properties != null && Properties.ShowText && Controls.Count > 0) Controls[0].Text = base.Properties.GetDisplayText(EditValue);
        }
    }
}
