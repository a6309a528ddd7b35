// Stand-in for DevExpress.XtraEditors.Repository.RepositoryItemRadioGroup: the items of a RadioGroup.
using System;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemRadioGroup : RepositoryItem
    {
        private int columns;

        public RepositoryItemRadioGroup()
        {
            Items.CollectionChanged += (s, e) => OnPropertiesChanged();
        }

        public override string EditorTypeName => "RadioGroup";
        public RadioGroupItemCollection Items { get; } = new RadioGroupItemCollection();
        public int Columns { get => columns; set { columns = value; OnPropertiesChanged(); } }
        public bool EnableFocusRect { get; set; }
        public DevExpress.Utils.HorzAlignment GlyphAlignment { get; set; }
        public RadioGroupItemsLayout ItemsLayout { get; set; }

        public event EventHandler SelectedIndexChanged;
        protected internal void RaiseSelectedIndexChanged(EventArgs e) => SelectedIndexChanged?.Invoke(OwnerEdit ?? (object)this, e);

        protected override string GetDisplayTextCore(object editValue)
        {
            int i = Items.GetItemIndexByValue(editValue);
            return i >= 0 ? Items[i].Description : string.Empty;
        }

        protected override BaseEdit CreateEditorCore() => new RadioGroup();

        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            if (item is RepositoryItemRadioGroup r) { Items.Assign(r.Items); columns = r.columns; SelectedIndexChanged += r.SelectedIndexChanged; }
        }
    }
}
