// Stand-in for DevExpress.XtraEditors.Controls.ComboBoxItemCollection: the items of a ComboBoxEdit.
using System;
using System.Collections;
using System.Collections.Generic;

namespace DevExpress.XtraEditors.Controls
{
    public class ComboBoxItemCollection : IList
    {
        private readonly List<object> items = new List<object>();
        private int lockUpdate;

        public event EventHandler CollectionChanged;

        public int Count => items.Count;
        public object this[int index] { get => items[index]; set { items[index] = value; Raise(); } }
        public int Add(object item) { items.Add(item); Raise(); return items.Count - 1; }
        public void AddRange(object[] range) { BeginUpdate(); foreach (var i in range) items.Add(i); EndUpdate(); }
        public void AddRange(ICollection range) { BeginUpdate(); foreach (var i in range) items.Add(i); EndUpdate(); }
        public void Insert(int index, object item) { items.Insert(index, item); Raise(); }
        public void Remove(object item) { if (items.Remove(item)) Raise(); }
        public void RemoveAt(int index) { items.RemoveAt(index); Raise(); }
        public void Clear() { items.Clear(); Raise(); }
        public bool Contains(object item) => items.Contains(item);
        public int IndexOf(object item) => items.IndexOf(item);
        public void BeginUpdate() => lockUpdate++;
        public void EndUpdate() { if (lockUpdate > 0 && --lockUpdate == 0) Raise(); }
        public void Assign(ComboBoxItemCollection source) { BeginUpdate(); items.Clear(); if (source != null) items.AddRange(source.items); EndUpdate(); }

        public bool IsReadOnly => false;
        public bool IsFixedSize => false;
        public object SyncRoot => this;
        public bool IsSynchronized => false;
        public void CopyTo(Array array, int index) => ((ICollection)items).CopyTo(array, index);
        public IEnumerator GetEnumerator() => items.GetEnumerator();

        private void Raise() { if (lockUpdate == 0) CollectionChanged?.Invoke(this, EventArgs.Empty); }
    }
}
