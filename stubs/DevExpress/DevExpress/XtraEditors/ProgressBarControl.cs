// Stand-in for DevExpress.XtraEditors.ProgressBarControl: hosts a WinForms ProgressBar; Position is the EditValue, clamped to Minimum..Maximum.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class ProgressBarControl : BaseEdit
    {
        private readonly ProgressBar bar;

        public ProgressBarControl()
        {
            bar = new ProgressBar { Style = ProgressBarStyle.Continuous };
            HostInner(bar);
            base.EditValue = 0;
            IsModified = false;
            Size = new Size(100, 18);
            TabStop = false;
            UpdateInnerControl();
        }

        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemProgressBar();
        public new RepositoryItemProgressBar Properties => (RepositoryItemProgressBar)base.Properties;

        public int Position
        {
            get { try { return Convert.ToInt32(EditValue); } catch (FormatException) { return 0; } catch (InvalidCastException) { return 0; } }
            set => EditValue = value;
        }

        public event EventHandler PositionChanged;

        public override object EditValue
        {
            get => base.EditValue;
            set
            {
                int v;
                try { v = Convert.ToInt32(value ?? 0); } catch (FormatException) { v = 0; } catch (InvalidCastException) { v = 0; }
                base.EditValue = Properties.Clamp(v);
            }
        }

        public void PerformStep() => Position += Properties.Step;
        public void Increment(int value) => Position += value;
        public void Decrement(int value) => Position -= value;

        protected override void OnEditValueChanged()
        {
            base.OnEditValueChanged();
            PositionChanged?.Invoke(this, EventArgs.Empty);
        }

        protected override void UpdateInnerControl()
        {
            if (bar == null) return;
            var p = Properties;
            bar.Minimum = 0;
            bar.Maximum = Math.Max(p.Minimum, p.Maximum);
            bar.Minimum = Math.Min(p.Minimum, bar.Maximum);
            bar.Value = Math.Max(bar.Minimum, Math.Min(bar.Maximum, Position));
            bar.Invalidate();
        }
    }
}
