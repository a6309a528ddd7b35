/*
 * Sets up a DevExpress LookUpEdit to act like a single-column combo box, with one field as both
 * the displayed value and the only drop-down column, optionally sorted ascending, and the first
 * row selected.
 */
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace PelteDex.CommonFunctions
{
    public static class LookUpEditExtension
    {
        /// <summary>
        /// Each call adds another column to the Columns collection, so calling it twice on the same
        /// edit shows the field twice.
        /// </summary>
        public static void AsComboBox(this LookUpEdit lookupEdit,
            string fieldName,
            string caption,
            bool colSort = true,
            bool showHeader = false,
            bool showFooter = false)
        {
            // Initialize the edit's properties
            lookupEdit.Properties.ForceInitialize();
            lookupEdit.Properties.ShowHeader = showHeader;
            lookupEdit.Properties.ShowFooter = showFooter;
            lookupEdit.Properties.DisplayMember = fieldName;

            // Create a new lookup column and add it to the edit
            LookUpColumnInfo myLookupColumn = new LookUpColumnInfo(fieldName, caption);
            myLookupColumn.AllowSort = DefaultBoolean.True;

            // When colSort is false the rows keep source order, but AllowSort still lets users
            // sort by clicking the header if showHeader is true.
            if (colSort)
                myLookupColumn.SortOrder = ColumnSortOrder.Ascending;
            lookupEdit.Properties.Columns.Add(myLookupColumn);

            // Selects the first row of whatever data source is already bound.
            lookupEdit.ItemIndex = 0;

            // Close the drop-down (if necessary)
            if (lookupEdit.IsPopupOpen)
                lookupEdit.ClosePopup();
        }

    }

}
