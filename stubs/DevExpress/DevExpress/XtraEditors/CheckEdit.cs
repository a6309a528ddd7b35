// Stand-in for DevExpress.XtraEditors.CheckEdit: hosts a WinForms CheckBox; Checked/CheckState/EditValue round-trip and raise their events.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class CheckEdit : BaseEdit
    {
        private readonly CheckBox box;
        private CheckState lastState = CheckState.Unchecked;

        public CheckEdit()
        {
            box = new CheckBox { AutoCheck = true, UseVisualStyleBackColor = true, Text = Properties.Caption };
            box.CheckStateChanged += (s, e) => { if (!IsUpdatingDisplay) SetEditValueFromUser(Properties.GetValueByState(box.CheckState)); };
            HostInner(box);
            base.EditValue = Properties.ValueUnchecked;
            IsModified = false;
            Size = new Size(75, 19);
        }

        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemCheckEdit();
        public new RepositoryItemCheckEdit Properties => (RepositoryItemCheckEdit)base.Properties;

        public event EventHandler CheckedChanged { add => Properties.CheckedChanged += value; remove => Properties.CheckedChanged -= value; }
        public event EventHandler CheckStateChanged { add => Properties.CheckStateChanged += value; remove => Properties.CheckStateChanged -= value; }

        public bool Checked
        {
            get => CheckState == CheckState.Checked;
            set => CheckState = value ? CheckState.Checked : CheckState.Unchecked;
        }

        public CheckState CheckState
        {
            get => Properties.GetStateByValue(EditValue);
            set => EditValue = Properties.GetValueByState(value);
        }

        /// <summary>The caption (Properties.Caption).</summary>
        public override string Text { get => Properties.Caption; set => Properties.Caption = value; }

        public void Toggle() { if (!ReadOnly) Checked = !Checked; }

        protected override void OnEditValueChanged()
        {
            base.OnEditValueChanged();
            var st = CheckState;
            if (st != lastState)
            {
                bool checkedChanged = (st == CheckState.Checked) != (lastState == CheckState.Checked);
                lastState = st;
                if (checkedChanged) Properties.RaiseCheckedChanged(EventArgs.Empty);
                Properties.RaiseCheckStateChanged(EventArgs.Empty);
            }
        }

        protected override void UpdateInnerControl()
        {
            if (box == null) return;
            box.ThreeState = Properties.AllowGrayed;
            var st = Properties.GetStateByValue(EditValue);
            if (box.CheckState != st) box.CheckState = st;
            if (box.Text != Properties.Caption) box.Text = Properties.Caption;
            box.AutoCheck = !Properties.ReadOnly;
            box.CheckAlign = Properties.GlyphAlignment == Utils.HorzAlignment.Far ? ContentAlignment.MiddleRight : ContentAlignment.MiddleLeft;
            box.TextAlign = Properties.GlyphAlignment == Utils.HorzAlignment.Far ? ContentAlignment.MiddleRight : ContentAlignment.MiddleLeft;
        }
    }
}
