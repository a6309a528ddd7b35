// Stand-in for DevExpress.XtraEditors.RangeTrackBarControl: two WinForms TrackBars picking a range; Value (TrackBarRange) is the EditValue.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class RangeTrackBarControl : BaseEdit
    {
        private readonly TrackBar low = new TrackBar { Dock = DockStyle.Top, TickStyle = TickStyle.None };
        private readonly TrackBar high = new TrackBar { Dock = DockStyle.Top, TickStyle = TickStyle.None };

        public RangeTrackBarControl()
        {
            var panel = new Panel();
            panel.Controls.Add(high); panel.Controls.Add(low);
            HostInner(panel);
            low.ValueChanged += (s, e) => { if (!IsUpdatingDisplay) SetEditValueFromUser(new TrackBarRange(Math.Min(low.Value, high.Value), high.Value)); };
            high.ValueChanged += (s, e) => { if (!IsUpdatingDisplay) SetEditValueFromUser(new TrackBarRange(low.Value, Math.Max(low.Value, high.Value))); };
            base.EditValue = new TrackBarRange(Properties.Minimum, Properties.Maximum);
            IsModified = false;
            Size = new Size(150, 90);
        }

        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemRangeTrackBar();
        public new RepositoryItemRangeTrackBar Properties => (RepositoryItemRangeTrackBar)base.Properties;

        public TrackBarRange Value
        {
            get => EditValue is TrackBarRange r ? r : new TrackBarRange(Properties.Minimum, Properties.Maximum);
            set => EditValue = value;
        }

        public event EventHandler ValueChanged;

        protected override void OnEditValueChanged()
        {
            base.OnEditValueChanged();
            ValueChanged?.Invoke(this, EventArgs.Empty);
        }

        protected override void UpdateInnerControl()
        {
            int min = Properties.Minimum, max = Math.Max(Properties.Minimum, Properties.Maximum);
            var v = Value;
            foreach (var t in new[] { low, high }) { t.Minimum = min; t.Maximum = max; t.TickFrequency = Properties.TickFrequency; }
            low.Value = Math.Max(min, Math.Min(max, v.Minimum));
            high.Value = Math.Max(min, Math.Min(max, v.Maximum));
        }
    }
}
