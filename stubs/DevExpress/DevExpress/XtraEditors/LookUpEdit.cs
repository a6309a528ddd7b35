// Stand-in for DevExpress.XtraEditors.LookUpEdit: a lookup over Properties.DataSource; ItemIndex/GetColumnValue index the rows.
using System.Collections;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class LookUpEdit : LookUpEditBase
    {
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemLookUpEdit();
        public new RepositoryItemLookUpEdit Properties => (RepositoryItemLookUpEdit)base.Properties;

        /// <summary>Index of the current row in the data source (-1 when none); setting it selects that row's key.</summary>
        public int ItemIndex
        {
            get => Properties.GetIndexByKeyValue(EditValue);
            set
            {
                var rows = Properties.GetRows();
                EditValue = value >= 0 && value < rows.Count ? Properties.GetKeyValue(rows[value]) : null;
            }
        }

        public object GetColumnValue(string fieldName) => RepositoryItemLookUpEditBase.GetFieldValue(GetSelectedDataRow(), fieldName);

        protected override void OnPopupEntryPicked(object value)
        {
            base.OnPopupEntryPicked(value);
            int i = Properties.GetIndexByKeyValue(value);
            Properties.RaiseSelectionChanged(new Controls.PopupSelectionChangedEventArgs(i, i >= 0 ? Properties.GetRows()[i] : null));
        }

        protected override IList GetPopupRows() => Properties.GetSortedRows();
        protected override string GetPopupRowText(object row) => Properties.GetRowText(row);
    }
}
