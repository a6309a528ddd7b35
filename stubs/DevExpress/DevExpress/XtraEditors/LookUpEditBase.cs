// Stand-in for DevExpress.XtraEditors.LookUpEditBase: EditValue is a key (ValueMember field, or the row itself) of a data-source row.
using System;
using System.Collections.Generic;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class LookUpEditBase : PopupBaseEdit
    {
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemLookUpEditBase();
        public new RepositoryItemLookUpEditBase Properties => (RepositoryItemLookUpEditBase)base.Properties;

        public event ProcessNewValueEventHandler ProcessNewValue { add => Properties.ProcessNewValue += value; remove => Properties.ProcessNewValue -= value; }

        /// <summary>Setting Text selects the row whose display value is that text.</summary>
        public override string Text
        {
            get => base.Text;
            set
            {
                var row = Properties.GetDataSourceRowByDisplayValue(value);
                if (row != null) EditValue = Properties.GetKeyValue(row);
                else if (string.IsNullOrEmpty(value)) EditValue = null;
            }
        }

        /// <summary>Typed text: the matching row's key, else ProcessNewValue.</summary>
        protected override void OnTextBoxTextChanged()
        {
            string typed = TextBox.Text;
            var row = Properties.GetDataSourceRowByDisplayValue(typed);
            if (row != null) { SetEditValueFromUser(Properties.GetKeyValue(row)); return; }
            if (string.IsNullOrEmpty(typed)) { SetEditValueFromUser(null); return; }
        }

        protected override void OnLeave(EventArgs e)
        {
            string typed = TextBox.Text;
            if (!string.IsNullOrEmpty(typed) && Properties.GetDataSourceRowByDisplayValue(typed) == null)
                Properties.RaiseProcessNewValue(new ProcessNewValueEventArgs(typed));
            base.OnLeave(e);
            RefreshEditValue();
        }

        protected override IList<KeyValuePair<object, string>> GetPopupEntries()
        {
            var entries = new List<KeyValuePair<object, string>>();
            foreach (var row in GetPopupRows()) entries.Add(new KeyValuePair<object, string>(Properties.GetKeyValue(row), GetPopupRowText(row)));
            return entries;
        }

        protected virtual System.Collections.IList GetPopupRows() => Properties.GetRows();
        protected virtual string GetPopupRowText(object row) => Convert.ToString(Properties.GetDisplayValue(row)) ?? string.Empty;

        protected override int GetPopupSelectedIndex(IList<KeyValuePair<object, string>> entries)
        {
            for (int i = 0; i < entries.Count; i++) if (RepositoryItemLookUpEditBase.KeyEquals(entries[i].Key, EditValue)) return i;
            return -1;
        }

        /// <summary>The data-source row of the current value, or null.</summary>
        public object GetSelectedDataRow() => Properties.GetDataSourceRowByKeyValue(EditValue);
    }
}
