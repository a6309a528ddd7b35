// Stand-in for DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit: caption and checked/unchecked values of a CheckEdit.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemCheckEdit : RepositoryItem
    {
        private string caption = "Check";
        private bool allowGrayed;

        public override string EditorTypeName => "CheckEdit";
        public string Caption { get => caption; set { caption = value ?? string.Empty; OnPropertiesChanged(); } }
        public bool AllowGrayed { get => allowGrayed; set { allowGrayed = value; OnPropertiesChanged(); } }
        public object ValueChecked { get; set; } = true;
        public object ValueUnchecked { get; set; } = false;
        public object ValueGrayed { get; set; }
        public CheckStyles CheckStyle { get; set; }
        public HorzAlignment GlyphAlignment { get; set; }
        public VertAlignment GlyphVAlignment { get; set; }
        public bool FullFocusRect { get; set; }
        public int RadioGroupIndex { get; set; } = -1;
        public CheckBoxOptions CheckBoxOptions { get; } = new CheckBoxOptions();
        public ImageOptions ImageOptions { get; } = new ImageOptions();

        public event EventHandler CheckedChanged;
        public event EventHandler CheckStateChanged;
        protected internal void RaiseCheckedChanged(EventArgs e) => CheckedChanged?.Invoke(OwnerEdit ?? (object)this, e);
        protected internal void RaiseCheckStateChanged(EventArgs e) => CheckStateChanged?.Invoke(OwnerEdit ?? (object)this, e);

        /// <summary>The check state a value stands for.</summary>
        public CheckState GetStateByValue(object value)
        {
            if (Equals(value, ValueChecked)) return CheckState.Checked;
            if (Equals(value, ValueUnchecked)) return CheckState.Unchecked;
            if (value is bool b) return b ? CheckState.Checked : CheckState.Unchecked;
            if (value is string s && bool.TryParse(s, out var sb)) return sb ? CheckState.Checked : CheckState.Unchecked;
            return allowGrayed ? CheckState.Indeterminate : CheckState.Unchecked;
        }

        public object GetValueByState(CheckState state) =>
            state == CheckState.Checked ? ValueChecked : state == CheckState.Unchecked ? ValueUnchecked : ValueGrayed;

        protected override string GetDisplayTextCore(object editValue) => GetStateByValue(editValue) == CheckState.Checked ? "Checked" : "Unchecked";

        protected override BaseEdit CreateEditorCore() => new CheckEdit();

        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            if (item is RepositoryItemCheckEdit c)
            {
                caption = c.caption; allowGrayed = c.allowGrayed; ValueChecked = c.ValueChecked; ValueUnchecked = c.ValueUnchecked;
                ValueGrayed = c.ValueGrayed; CheckStyle = c.CheckStyle; GlyphAlignment = c.GlyphAlignment;
                CheckedChanged += c.CheckedChanged; CheckStateChanged += c.CheckStateChanged;
            }
        }
    }
}
