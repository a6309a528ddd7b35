/*
 * Nests a private holder in the ribbon form that keeps one grid column in a public, reassignable
 * field.
 */
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraGrid.Columns;

namespace CalviRix.Forms
{
    public partial class frmAzureContent : RibbonForm
    {
        private sealed class ColumnHolder
        {
            public GridColumn Column;

            /// <summary>
            /// Stores the given column as it is, without checking it for null.
            /// </summary>
            public ColumnHolder(GridColumn column)
            {
                Column = column;
            }
        }
    }
}
