// Stand-in for DevExpress.XtraEditors.Repository.RepositoryItemComboBox: the items and settings of a ComboBoxEdit.
using System;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemComboBox : RepositoryItemPopupBase
    {
        public RepositoryItemComboBox()
        {
            Items.CollectionChanged += (s, e) => OnPropertiesChanged();
        }

        public override string EditorTypeName => "ComboBoxEdit";
        private ComboBoxItemCollection items;
        public ComboBoxItemCollection Items => items ?? (items = CreateItemCollection());
        protected virtual ComboBoxItemCollection CreateItemCollection() => new ComboBoxItemCollection();
        public int DropDownRows { get; set; } = 7;
        public bool Sorted { get; set; }
        public bool CycleOnDblClick { get; set; } = true;
        public bool UseCtrlScroll { get; set; }
        public bool AutoComplete { get; set; } = true;
        public int DropDownItemHeight { get; set; }

        public event EventHandler SelectedIndexChanged;
        public event EventHandler SelectedValueChanged;

        protected internal void RaiseSelectedIndexChanged(EventArgs e) => SelectedIndexChanged?.Invoke(OwnerEdit ?? (object)this, e);
        protected internal void RaiseSelectedValueChanged(EventArgs e) => SelectedValueChanged?.Invoke(OwnerEdit ?? (object)this, e);

        protected override BaseEdit CreateEditorCore() => new ComboBoxEdit();

        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            if (item is RepositoryItemComboBox c)
            {
                Items.Assign(c.Items); DropDownRows = c.DropDownRows; Sorted = c.Sorted;
                SelectedIndexChanged += c.SelectedIndexChanged; SelectedValueChanged += c.SelectedValueChanged;
            }
        }
    }
}
