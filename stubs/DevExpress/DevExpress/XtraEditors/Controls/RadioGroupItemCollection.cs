// Stand-in for DevExpress.XtraEditors.Controls.RadioGroupItemCollection.
using System;
using System.Collections.ObjectModel;

namespace DevExpress.XtraEditors.Controls
{
    public class RadioGroupItemCollection : Collection<RadioGroupItem>
    {
        public event EventHandler CollectionChanged;

        public void AddRange(RadioGroupItem[] items) { foreach (var i in items) Add(i); }
        public int GetItemIndexByValue(object value)
        {
            for (int i = 0; i < Count; i++) if (Equals(this[i].Value, value)) return i;
            return -1;
        }
        public void Assign(RadioGroupItemCollection source) { Clear(); if (source != null) foreach (var i in source) Add(i); }

        protected override void InsertItem(int index, RadioGroupItem item) { base.InsertItem(index, item); Raise(); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); Raise(); }
        protected override void SetItem(int index, RadioGroupItem item) { base.SetItem(index, item); Raise(); }
        protected override void ClearItems() { base.ClearItems(); Raise(); }
        private void Raise() => CollectionChanged?.Invoke(this, EventArgs.Empty);
    }
}
