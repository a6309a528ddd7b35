// Stand-in for DevExpress.XtraEditors.Controls.EditorButtonCollection: the buttons of a ButtonEdit; changes notify the editor.
using System;
using System.Collections.ObjectModel;

namespace DevExpress.XtraEditors.Controls
{
    public class EditorButtonCollection : Collection<EditorButton>
    {
        public event EventHandler CollectionChanged;

        public void AddRange(EditorButton[] buttons) { foreach (var b in buttons) Add(b); }
        public EditorButton Add() { var b = new EditorButton(); Add(b); return b; }

        public void Assign(EditorButtonCollection source)
        {
            Clear();
            if (source != null) foreach (var b in source) Add(b);
        }

        /// <summary>The button a new editor starts with; it gives way to the first buttons added.</summary>
        internal EditorButton DefaultButton { get; set; }

        protected override void InsertItem(int index, EditorButton item)
        {
            if (DefaultButton != null && item != DefaultButton && Count == 1 && this[0] == DefaultButton)
            {
                DefaultButton = null;
                base.RemoveItem(0);
                index = 0;
            }
            base.InsertItem(index, item);
            Hook(item);
        }
        protected override void SetItem(int index, EditorButton item) { base.SetItem(index, item); Hook(item); }
        protected override void RemoveItem(int index) { this[index].Changed -= OnButtonChanged; base.RemoveItem(index); Raise(); }
        protected override void ClearItems() { foreach (var b in this) b.Changed -= OnButtonChanged; base.ClearItems(); Raise(); }

        private void Hook(EditorButton b) { b.Collection = this; b.Changed -= OnButtonChanged; b.Changed += OnButtonChanged; Raise(); }
        private void OnButtonChanged(object sender, EventArgs e) => Raise();
        private void Raise() => CollectionChanged?.Invoke(this, EventArgs.Empty);
    }
}
