/*
 * Adds an extension that turns a DevExpress LookUpEdit into a single-column combo box. One lookup
 * column is both displayed and, by default, sorted ascending. Header and footer are hidden by
 * default, and the first item is preselected.
 */
using DevExpress.Data;
using DevExpress.Utils;

using DevExpress.Utils.Controls;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.DataProcessing;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.ListControls;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;


namespace PelteDex.CommonFunctions
{
    public static class LookUpEditExtension
    {
        public static void AsComboBox(this LookUpEdit lookupEdit, string fieldName, string caption, bool colSort = true ,bool showHeader = false, bool showFooter = false)
        {

            // Forces the repository properties to finish initializing before the display member
            // and columns are changed.
            lookupEdit.Properties.ForceInitialize();
            lookupEdit.Properties.ShowHeader = showHeader;
            lookupEdit.Properties.ShowFooter = showFooter;

            lookupEdit.Properties.DisplayMember = fieldName;
            LookUpColumnInfo col = new LookUpColumnInfo(fieldName, caption);
            col.AllowSort = DefaultBoolean.True;
            if (colSort)
            {
                col.SortOrder = ColumnSortOrder.Ascending;
            }
            // Add appends to the column collection, so columns already present are kept.
            lookupEdit.Properties.Columns.Add(col);
            // Selects the first row of the bound data, then closes the popup if it is open.
            lookupEdit.ItemIndex = 0;
            if (lookupEdit.IsPopupOpen)
            {
                lookupEdit.ClosePopup();
            }
        }
    }
}
