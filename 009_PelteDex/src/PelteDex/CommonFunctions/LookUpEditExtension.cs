/*
 * Sets up a DevExpress LookUpEdit to act as a simple combo box over one field. That field becomes
 * both the display member and the single added column, the first row is selected, and any open
 * popup is closed.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

namespace PelteDex.CommonFunctions;

public static class LookUpEditExtension
{
    public static void AsComboBox(this LookUpEdit lookupEdit, string fieldName, string caption,
        bool colSort = true, bool showHeader = false, bool showFooter = false)
    {
        lookupEdit.Properties.ForceInitialize();
        lookupEdit.Properties.ShowHeader = showHeader;
        lookupEdit.Properties.ShowFooter = showFooter;
        lookupEdit.Properties.DisplayMember = fieldName;
        LookUpColumnInfo col = new(fieldName, caption);
        col.AllowSort = DevExpress.Utils.DefaultBoolean.True;
        if (colSort)
        {
            col.SortOrder = DevExpress.Data.ColumnSortOrder.Ascending;
        }

        // Columns are appended, so running this twice on the same editor leaves two columns for
        // the same field.
        lookupEdit.Properties.Columns.Add(col);
        lookupEdit.ItemIndex = 0;
        if (lookupEdit.IsPopupOpen)
        {
            lookupEdit.ClosePopup();
        }
    }
}
