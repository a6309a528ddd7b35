/*
 * Extension that turns a DevExpress lookup editor into a drop-down showing one field, optionally
 * sorted ascending, with the first row selected.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace PelteDex.CommonFunctions
{
    public  static class LookUpEditExtension
    {
        public static void AsComboBox(this LookUpEdit lookupEdit, string fieldName, string caption, bool colSort = true, bool showHeader = false, bool showFooter = false) 
        {
            lookupEdit.Properties.ForceInitialize();
            lookupEdit.Properties.ShowHeader = showHeader;
            lookupEdit.Properties.ShowFooter = showFooter;
            lookupEdit.Properties.DisplayMember = fieldName;
            
            LookUpColumnInfo lookUpColumnInfo = new LookUpColumnInfo(fieldName, caption);
            lookUpColumnInfo.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            if (colSort) 
            {
                lookUpColumnInfo.SortOrder = DevExpress.Data.ColumnSortOrder.Ascending;
            }

            // Columns are appended rather than replaced, so calling this twice on one editor adds
            // a second column.
            lookupEdit.Properties.Columns.Add(lookUpColumnInfo);
            // Selecting row 0 keeps the editor from starting blank; an open popup is then closed.
            lookupEdit.ItemIndex = 0;
            if (lookupEdit.IsPopupOpen) lookupEdit.ClosePopup();
        }
    }
}
