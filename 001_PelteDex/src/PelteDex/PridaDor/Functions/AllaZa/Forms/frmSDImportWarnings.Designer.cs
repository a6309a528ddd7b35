using System;
using System.Linq;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using EMs = System.Collections.Generic.List<PelteDex.PridaDor.Functions.AllaZa.Classes.SDImportExportLogItem>;

namespace PelteDex.PridaDor.Functions.AllaZa.Forms;

public class frmSDImportWarnings : XtraForm
{
    private GridControl gridControl1;
    private GridView gridView1;

    public frmSDImportWarnings(string caption, EMs items)
    {
        InitializeComponent();

        this.Text = caption;

        gridControl1.DataSource = items.Select(item => new ImportLogRow<string, DateTime, string, long, bool>(item.itemType.ToString(), item.timeStamp, item.message, item.ObjectId, item.ModelUpdate)).ToList();
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        this.gridControl1 = new GridControl();
        this.gridView1 = new GridView();
        ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
        this.SuspendLayout();
        // 
        // gridControl1
        // 
        this.gridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
        this.gridControl1.Location = new System.Drawing.Point(0, 0);
        this.gridControl1.MainView = this.gridView1;
        this.gridControl1.Name = "gridControl1";
        this.gridControl1.Size = new System.Drawing.Size(800, 450);
        this.gridControl1.TabIndex = 0;
        this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
        // 
        // gridView1
        // 
        this.gridView1.GridControl = this.gridControl1;
        this.gridView1.Name = "gridView1";
        this.gridView1.OptionsBehavior.Editable = false;
        this.gridView1.OptionsView.ShowGroupPanel = false;
        this.gridView1.OptionsView.ColumnAutoWidth = true;
        // 
        // frmSDImportWarnings
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(800, 450);
        this.Controls.Add(this.gridControl1);
        this.Name = "frmSDImportWarnings";
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        this.Text = "Import Warnings";
        ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
        this.ResumeLayout(false);

    }

    #endregion
}
