// Stand-in for DevExpress.XtraEditors.RadioGroup: real radio buttons, one per item; EditValue is the checked item's Value.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class RadioGroup : BaseEdit
    {
        private readonly TableLayoutPanel panel;
        private readonly List<RadioButton> buttons = new List<RadioButton>();
        private int lastIndex = -1;

        public RadioGroup()
        {
            panel = new TableLayoutPanel { Margin = Padding.Empty, Padding = Padding.Empty };
            HostInner(panel);
            Size = new Size(100, 96);
            Rebuild();
        }

        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemRadioGroup();
        public new RepositoryItemRadioGroup Properties => (RepositoryItemRadioGroup)base.Properties;

        public event EventHandler SelectedIndexChanged { add => Properties.SelectedIndexChanged += value; remove => Properties.SelectedIndexChanged -= value; }

        public int SelectedIndex
        {
            get => Properties.Items.GetItemIndexByValue(EditValue);
            set => EditValue = value >= 0 && value < Properties.Items.Count ? Properties.Items[value].Value : null;
        }

        protected override void OnEditValueChanged()
        {
            base.OnEditValueChanged();
            int i = SelectedIndex;
            if (i != lastIndex) { lastIndex = i; Properties.RaiseSelectedIndexChanged(EventArgs.Empty); }
        }

        protected internal override void OnPropertiesChanged()
        {
            Rebuild();
            base.OnPropertiesChanged();
        }

        private void Rebuild()
        {
            if (panel == null) return;
            panel.SuspendLayout();
            panel.Controls.Clear();
            foreach (var b in buttons) b.Dispose();
            buttons.Clear();
            var items = Properties.Items;
            int cols = Properties.Columns > 0 ? Properties.Columns : Math.Max(1, items.Count);
            int rows = Math.Max(1, (items.Count + cols - 1) / cols);
            panel.ColumnStyles.Clear(); panel.RowStyles.Clear();
            panel.ColumnCount = cols; panel.RowCount = rows;
            for (int c = 0; c < cols; c++) panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f / cols));
            for (int r = 0; r < rows; r++) panel.RowStyles.Add(new RowStyle(SizeType.Percent, 100f / rows));
            for (int i = 0; i < items.Count; i++)
            {
                var item = items[i];
                var rb = new RadioButton { Text = item.Description, Enabled = item.Enabled, Visible = item.Visible, AutoSize = true, Anchor = AnchorStyles.Left, AutoCheck = false };
                int index = i;
                rb.Click += (s, e) => { if (!ReadOnly) SelectedIndex = index; };
                buttons.Add(rb);
                panel.Controls.Add(rb, i % cols, i / cols);
            }
            panel.ResumeLayout(true);
            UpdateInnerControl();
        }

        protected override void UpdateInnerControl()
        {
            int sel = SelectedIndex;
            for (int i = 0; i < buttons.Count; i++) buttons[i].Checked = i == sel;
        }
    }
}
