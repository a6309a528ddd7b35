/*
 * Shows a caption and a read-only grid of log items, filled in the constructor once the designer
 * has created the controls.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using PelteDex.PridaDor.Functions.AllaZa.Classes;
using DevExpress.XtraEditors;

namespace PelteDex.PridaDor.Functions.AllaZa.Forms;

public partial class frmSDImportWarnings : XtraForm
{
    public frmSDImportWarnings(string caption, List<SDImportExportLogItem> items)
    {
        InitializeComponent();
        Text = caption;
        // Each item becomes an anonymous row, so the grid creates one column per property and
        // shows the item type as its string name.
        var data = items.Select(i => 
            new 
            { 
                Type = i.itemType.ToString(), 
                i.timeStamp, 
                i.message, 
                i.ObjectId,
                i.ModelUpdate 
            }
        ).ToList();

        gridControl.DataSource = data;
    }
}
