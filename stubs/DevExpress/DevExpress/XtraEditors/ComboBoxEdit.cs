// Stand-in for DevExpress.XtraEditors.ComboBoxEdit: picks EditValue among Properties.Items (drop-down, Up/Down keys) or takes typed text.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class ComboBoxEdit : PopupBaseEdit
    {
        private int lastIndex = -1;

        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemComboBox();
        public new RepositoryItemComboBox Properties => (RepositoryItemComboBox)base.Properties;

        public event EventHandler SelectedIndexChanged { add => Properties.SelectedIndexChanged += value; remove => Properties.SelectedIndexChanged -= value; }
        public event EventHandler SelectedValueChanged { add => Properties.SelectedValueChanged += value; remove => Properties.SelectedValueChanged -= value; }

        public int SelectedIndex
        {
            get => IndexOfValue(EditValue);
            set => EditValue = value >= 0 && value < Properties.Items.Count ? ValueOfItem(Properties.Items[value]) : null;
        }

        public object SelectedItem
        {
            get { int i = SelectedIndex; return i >= 0 ? Properties.Items[i] : null; }
            set => EditValue = ValueOfItem(value);
        }

        /// <summary>The edit value an item stands for (the item itself).</summary>
        protected virtual object ValueOfItem(object item) => item;

        protected virtual int IndexOfValue(object value)
        {
            var items = Properties.Items;
            int i = items.IndexOf(value);
            if (i >= 0 || value == null) return i;
            string s = value.ToString();
            for (int k = 0; k < items.Count; k++) if (items[k]?.ToString() == s) return k;
            return -1;
        }

        protected override void OnEditValueChanged()
        {
            base.OnEditValueChanged();
            int i = SelectedIndex;
            if (i != lastIndex)
            {
                lastIndex = i;
                Properties.RaiseSelectedIndexChanged(EventArgs.Empty);
            }
            Properties.RaiseSelectedValueChanged(EventArgs.Empty);
        }

        protected override IList<KeyValuePair<object, string>> GetPopupEntries()
        {
            var entries = new List<KeyValuePair<object, string>>();
            foreach (var item in Properties.Items) entries.Add(new KeyValuePair<object, string>(ValueOfItem(item), Properties.GetDisplayText(ValueOfItem(item))));
            if (Properties.Sorted) entries.Sort((a, b) => string.Compare(a.Value, b.Value, StringComparison.CurrentCulture));
            return entries;
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Handled || e.Alt || ReadOnly || Properties.Items.Count == 0) return;
            if (e.KeyCode == Keys.Down) { SelectedIndex = Math.Min(Properties.Items.Count - 1, SelectedIndex + 1); e.Handled = true; }
            else if (e.KeyCode == Keys.Up) { SelectedIndex = Math.Max(0, SelectedIndex - 1); e.Handled = true; }
        }
    }
}
