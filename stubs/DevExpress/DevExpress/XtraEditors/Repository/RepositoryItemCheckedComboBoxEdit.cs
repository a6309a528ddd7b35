// Stand-in for DevExpress.XtraEditors.Repository.RepositoryItemCheckedComboBoxEdit: checkable items (or a data source
// turned into items); the edit value is the checked values joined by SeparatorChar.
using System;
using System.Collections;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemCheckedComboBoxEdit : RepositoryItemPopupBase
    {
        private object dataSource;

        public RepositoryItemCheckedComboBoxEdit() { TextEditStyle = TextEditStyles.DisableTextEditor; }

        public override string EditorTypeName => "CheckedComboBoxEdit";
        public CheckedListBoxItemCollection Items { get; } = new CheckedListBoxItemCollection();
        public char SeparatorChar { get; set; } = ',';
        public string DisplayMember { get; set; } = string.Empty;
        public string ValueMember { get; set; } = string.Empty;
        public bool SelectAllItemVisible { get; set; } = true;
        public bool IncrementalSearch { get; set; }
        public int DropDownRows { get; set; } = 7;

        /// <summary>Setting a data source replaces Items with one unchecked item per row.</summary>
        public object DataSource
        {
            get => dataSource;
            set
            {
                dataSource = value;
                Items.Clear();
                object ds = value is System.ComponentModel.IListSource ls ? ls.GetList() : value;
                if (ds is IEnumerable en)
                    foreach (var row in en)
                    {
                        var v = RepositoryItemLookUpEditBase.GetFieldValue(row, ValueMember);
                        var d = RepositoryItemLookUpEditBase.GetFieldValue(row, DisplayMember);
                        Items.Add(new CheckedListBoxItem(v, d?.ToString()));
                    }
                OnPropertiesChanged();
            }
        }

        /// <summary>The edit value for the checked items.</summary>
        public string GetCheckedValuesText() =>
            string.Join(SeparatorChar + " ", Items.Where(i => i.CheckState == CheckState.Checked).Select(i => Convert.ToString(i.Value)));

        /// <summary>Checks exactly the items whose values are listed in the text.</summary>
        public void SetCheckedFromText(string text)
        {
            var parts = (text ?? string.Empty).Split(SeparatorChar).Select(p => p.Trim()).Where(p => p.Length > 0).ToList();
            foreach (var i in Items) i.CheckState = parts.Contains(Convert.ToString(i.Value)) ? CheckState.Checked : CheckState.Unchecked;
        }

        protected override string GetDisplayTextCore(object editValue)
        {
            var parts = Convert.ToString(editValue).Split(SeparatorChar).Select(p => p.Trim()).Where(p => p.Length > 0);
            return string.Join(SeparatorChar + " ", parts.Select(p => Items.FirstOrDefault(i => Convert.ToString(i.Value) == p)?.ToString() ?? p));
        }

        protected override BaseEdit CreateEditorCore() => new CheckedComboBoxEdit();

        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            if (item is RepositoryItemCheckedComboBoxEdit c)
            {
                SeparatorChar = c.SeparatorChar; DisplayMember = c.DisplayMember; ValueMember = c.ValueMember;
                Items.Clear(); foreach (var i in c.Items) Items.Add(new CheckedListBoxItem(i.Value, i.Description, i.CheckState, i.Enabled));
            }
        }
    }
}
