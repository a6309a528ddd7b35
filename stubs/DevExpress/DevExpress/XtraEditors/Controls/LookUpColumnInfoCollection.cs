// Stand-in for DevExpress.XtraEditors.Controls.LookUpColumnInfoCollection.
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace DevExpress.XtraEditors.Controls
{
    public class LookUpColumnInfoCollection : Collection<LookUpColumnInfo>
    {
        public event EventHandler CollectionChanged;

        public LookUpColumnInfo this[string fieldName] => this.FirstOrDefault(c => c.FieldName == fieldName);
        public void AddRange(LookUpColumnInfo[] columns) { foreach (var c in columns) Add(c); }
        public void Assign(LookUpColumnInfoCollection source) { Clear(); if (source != null) foreach (var c in source) Add(c); }

        protected override void InsertItem(int index, LookUpColumnInfo item) { base.InsertItem(index, item); Raise(); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); Raise(); }
        protected override void SetItem(int index, LookUpColumnInfo item) { base.SetItem(index, item); Raise(); }
        protected override void ClearItems() { base.ClearItems(); Raise(); }
        private void Raise() => CollectionChanged?.Invoke(this, EventArgs.Empty);
    }
}
