/*
 * Shows import or export log items in a read-only grid whose caption the caller supplies. Each
 * item becomes an anonymous row of five values, with itemType turned into its text.
 */
using PelteDex.PridaDor.Functions.AllaZa.Classes;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using System.Collections.Generic;
using System.Linq;

namespace PelteDex.PridaDor.Functions.AllaZa.Forms;
public partial class frmSDImportWarnings : XtraForm
{
    public frmSDImportWarnings(string caption, List<SDImportExportLogItem> items)
    {
        InitializeComponent();
        this.Text = caption;
        // The grid defines no columns, so the displayed columns come from these property names.
        this.gridControl1.DataSource = items.Select(
            a => new
            {
                itemTypeStr = a.itemType.ToString(),
                timestamp = a.timeStamp,
                message = a.message,
                objectId = a.ObjectId,
                modelUpdate = a.ModelUpdate
            }).ToList();
    }
}
