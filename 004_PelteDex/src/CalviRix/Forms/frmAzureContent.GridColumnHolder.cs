/*
 * Nests in the form a private class that holds one DevExpress grid column reference in a single
 * field.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Base;
using AzureBlobRestAPI.DataTypes.Classes;
using log4net.Repository.Hierarchy;
using DevExpress.XtraTreeList;
using System.Net.Http.Headers;
using AzureBlobRestAPI;
using TelnoBex.PIAAPI.Classes.DataSource;
using DevExpress.XtraTab;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Layout;
using System.Reflection.Emit;

namespace CalviRix.Forms

{
    public partial class frmAzureContent : DevExpress.XtraBars.Ribbon.RibbonForm
    {
        private sealed class GridColumnHolder
        {
            /// <summary>
            /// Public and writable, so callers may swap the column after construction; a null
            /// passed to the constructor is stored as is.
            /// </summary>
            public DevExpress.XtraGrid.Columns.GridColumn Column;

            public GridColumnHolder(DevExpress.XtraGrid.Columns.GridColumn column)
            {
                Column = column;
            }
        }
    }
}
