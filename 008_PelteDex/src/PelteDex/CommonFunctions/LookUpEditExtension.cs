/*
 * Turns a DevExpress lookup editor into a plain one-column drop-down that shows one field of its
 * data source, selects the first row and closes any open popup.
 */
using DevExpress.Data;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

namespace PelteDex.CommonFunctions
{
    public static class LookUpEditExtension
    {
        public static void AsComboBox(this LookUpEdit lookupEdit, string fieldName, string caption, bool colSort = true, bool showHeader = false, bool showFooter = false)
        {
            lookupEdit.Properties.ForceInitialize();
            lookupEdit.Properties.ShowHeader = showHeader;
            lookupEdit.Properties.ShowFooter = showFooter;
            lookupEdit.Properties.DisplayMember = fieldName;

            LookUpColumnInfo column = new LookUpColumnInfo()
            {
                FieldName = fieldName,
                Caption = caption,
                AllowSort = DevExpress.Utils.DefaultBoolean.True
            };
            if (colSort)
            {
                column.SortOrder = ColumnSortOrder.Ascending;
            }
            // Each call appends a column rather than replacing one, so calling this twice on one
            // editor leaves two columns.
            lookupEdit.Properties.Columns.Add(column);
            // Index 0 selects the first row of the bound list.
            lookupEdit.ItemIndex = 0;

            if (lookupEdit.IsPopupOpen)
            {
                lookupEdit.ClosePopup();
            }
        }
    }
}
