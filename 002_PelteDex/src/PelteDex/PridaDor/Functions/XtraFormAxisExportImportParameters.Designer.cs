namespace PelteDex.PridaDor.Functions;

partial class XtraFormAxisExportImportParameters
{
    private System.ComponentModel.IContainer components = null;

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
        checkEdit1 = new DevExpress.XtraEditors.CheckEdit();
        gridControl1 = new DevExpress.XtraGrid.GridControl();
        gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
        simpleButtonOk = new DevExpress.XtraEditors.SimpleButton();
        simpleButtonCancel = new DevExpress.XtraEditors.SimpleButton();
        Root = new DevExpress.XtraLayout.LayoutControlGroup();
        layoutControlItemOk = new DevExpress.XtraLayout.LayoutControlItem();
        layoutControlItemCancel = new DevExpress.XtraLayout.LayoutControlItem();
        emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
        emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
        layoutControlItemGrid = new DevExpress.XtraLayout.LayoutControlItem();
        layoutControlItemCheck = new DevExpress.XtraLayout.LayoutControlItem();
        ((System.ComponentModel.ISupportInitialize)layoutControl1).BeginInit();
        layoutControl1.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)checkEdit1.Properties).BeginInit();
        ((System.ComponentModel.ISupportInitialize)gridControl1).BeginInit();
        ((System.ComponentModel.ISupportInitialize)gridView1).BeginInit();
        ((System.ComponentModel.ISupportInitialize)Root).BeginInit();
        ((System.ComponentModel.ISupportInitialize)layoutControlItemOk).BeginInit();
        ((System.ComponentModel.ISupportInitialize)layoutControlItemCancel).BeginInit();
        ((System.ComponentModel.ISupportInitialize)emptySpaceItem1).BeginInit();
        ((System.ComponentModel.ISupportInitialize)emptySpaceItem2).BeginInit();
        ((System.ComponentModel.ISupportInitialize)layoutControlItemGrid).BeginInit();
        ((System.ComponentModel.ISupportInitialize)layoutControlItemCheck).BeginInit();
        SuspendLayout();
        // 
        // layoutControl1
        // 
        layoutControl1.Controls.Add(checkEdit1);
        layoutControl1.Controls.Add(gridControl1);
        layoutControl1.Controls.Add(simpleButtonOk);
        layoutControl1.Controls.Add(simpleButtonCancel);
        layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
        layoutControl1.Location = new System.Drawing.Point(0, 0);
        layoutControl1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
        layoutControl1.Name = StringTable.bwk(-1962640766);
        layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(679, 0, 812, 500);
        layoutControl1.Root = Root;
        layoutControl1.Size = new System.Drawing.Size(898, 568);
        layoutControl1.TabIndex = 0;
        layoutControl1.Text = StringTable.bwk(-1962640766);
        // 
        // checkEdit1
        // 
        checkEdit1.Location = new System.Drawing.Point(12, 526);
        checkEdit1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
        checkEdit1.Name = StringTable.bwk(-1962635881);
        checkEdit1.Properties.Caption = StringTable.bwk(-1962635649);
        checkEdit1.Size = new System.Drawing.Size(745, 20);
        checkEdit1.StyleController = layoutControl1;
        checkEdit1.TabIndex = 8;
        checkEdit1.CheckedChanged += checkEdit1_CheckedChanged;
        // 
        // gridControl1
        // 
        gridControl1.EmbeddedNavigator.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
        gridControl1.Location = new System.Drawing.Point(12, 12);
        gridControl1.MainView = gridView1;
        gridControl1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
        gridControl1.Name = StringTable.bwk(-1962667379);
        gridControl1.Size = new System.Drawing.Size(874, 510);
        gridControl1.TabIndex = 7;
        gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { gridView1 });
        // 
        // gridView1
        // 
        gridView1.DetailHeight = 268;
        gridView1.GridControl = gridControl1;
        gridView1.Name = StringTable.bwk(-1962667374);
        // 
        // simpleButtonOk
        // 
        simpleButtonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
        simpleButtonOk.Location = new System.Drawing.Point(761, 526);
        simpleButtonOk.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
        simpleButtonOk.Name = StringTable.bwk(-1962640629);
        simpleButtonOk.Size = new System.Drawing.Size(56, 17);
        simpleButtonOk.StyleController = layoutControl1;
        simpleButtonOk.TabIndex = 5;
        simpleButtonOk.Text = StringTable.bwk(-1962640610);
        // 
        // simpleButtonCancel
        // 
        simpleButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        simpleButtonCancel.Location = new System.Drawing.Point(830, 526);
        simpleButtonCancel.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
        simpleButtonCancel.Name = StringTable.bwk(-1962640619);
        simpleButtonCancel.Size = new System.Drawing.Size(56, 17);
        simpleButtonCancel.StyleController = layoutControl1;
        simpleButtonCancel.TabIndex = 6;
        simpleButtonCancel.Text = StringTable.bwk(-1962640391);
        // 
        // Root
        // 
        Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
        Root.GroupBordersVisible = false;
        Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutControlItemOk, layoutControlItemCancel, emptySpaceItem1, emptySpaceItem2, layoutControlItemGrid, layoutControlItemCheck });
        Root.Name = StringTable.bwk(-1962640396);
        Root.Size = new System.Drawing.Size(898, 568);
        Root.TextVisible = false;
        // 
        // layoutControlItemOk
        // 
        layoutControlItemOk.AppearanceItemCaption.Font = new System.Drawing.Font(StringTable.bwk(-1962640447), 8.25f);
        layoutControlItemOk.AppearanceItemCaption.Options.UseFont = true;
        layoutControlItemOk.Control = simpleButtonOk;
        layoutControlItemOk.ControlAlignment = System.Drawing.ContentAlignment.TopLeft;
        layoutControlItemOk.CustomizationFormText = StringTable.bwk(-1962640420);
        layoutControlItemOk.Location = new System.Drawing.Point(749, 514);
        layoutControlItemOk.MaxSize = new System.Drawing.Size(60, 21);
        layoutControlItemOk.MinSize = new System.Drawing.Size(60, 21);
        layoutControlItemOk.Name = StringTable.bwk(-1962640420);
        layoutControlItemOk.Size = new System.Drawing.Size(60, 34);
        layoutControlItemOk.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
        layoutControlItemOk.TextLocation = DevExpress.Utils.Locations.Left;
        layoutControlItemOk.TextSize = new System.Drawing.Size(0, 0);
        layoutControlItemOk.TextVisible = false;
        // 
        // layoutControlItemCancel
        // 
        layoutControlItemCancel.AppearanceItemCaption.Font = new System.Drawing.Font(StringTable.bwk(-1962640447), 8.25f);
        layoutControlItemCancel.AppearanceItemCaption.Options.UseFont = true;
        layoutControlItemCancel.Control = simpleButtonCancel;
        layoutControlItemCancel.ControlAlignment = System.Drawing.ContentAlignment.TopLeft;
        layoutControlItemCancel.CustomizationFormText = StringTable.bwk(-1962640453);
        layoutControlItemCancel.Location = new System.Drawing.Point(818, 514);
        layoutControlItemCancel.MaxSize = new System.Drawing.Size(60, 21);
        layoutControlItemCancel.MinSize = new System.Drawing.Size(60, 21);
        layoutControlItemCancel.Name = StringTable.bwk(-1962640453);
        layoutControlItemCancel.Size = new System.Drawing.Size(60, 34);
        layoutControlItemCancel.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
        layoutControlItemCancel.TextLocation = DevExpress.Utils.Locations.Left;
        layoutControlItemCancel.TextSize = new System.Drawing.Size(0, 0);
        layoutControlItemCancel.TextVisible = false;
        // 
        // emptySpaceItem1
        // 
        emptySpaceItem1.AllowHotTrack = false;
        emptySpaceItem1.AppearanceItemCaption.Font = new System.Drawing.Font(StringTable.bwk(-1962640447), 8.25f);
        emptySpaceItem1.AppearanceItemCaption.Options.UseFont = true;
        emptySpaceItem1.CustomizationFormText = StringTable.bwk(-1962640510);
        emptySpaceItem1.Location = new System.Drawing.Point(809, 514);
        emptySpaceItem1.MaxSize = new System.Drawing.Size(9, 21);
        emptySpaceItem1.MinSize = new System.Drawing.Size(9, 21);
        emptySpaceItem1.Name = StringTable.bwk(-1962640510);
        emptySpaceItem1.Size = new System.Drawing.Size(9, 34);
        emptySpaceItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
        emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
        // 
        // emptySpaceItem2
        // 
        emptySpaceItem2.AllowHotTrack = false;
        emptySpaceItem2.AppearanceItemCaption.Font = new System.Drawing.Font(StringTable.bwk(-1962640447), 8.25f);
        emptySpaceItem2.AppearanceItemCaption.Options.UseFont = true;
        emptySpaceItem2.CustomizationFormText = StringTable.bwk(-1962640492);
        emptySpaceItem2.Location = new System.Drawing.Point(0, 538);
        emptySpaceItem2.Name = StringTable.bwk(-1962640492);
        emptySpaceItem2.Size = new System.Drawing.Size(749, 10);
        emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
        // 
        // layoutControlItemGrid
        // 
        layoutControlItemGrid.Control = gridControl1;
        layoutControlItemGrid.Location = new System.Drawing.Point(0, 0);
        layoutControlItemGrid.Name = StringTable.bwk(-1962635697);
        layoutControlItemGrid.Size = new System.Drawing.Size(878, 514);
        layoutControlItemGrid.TextSize = new System.Drawing.Size(0, 0);
        layoutControlItemGrid.TextVisible = false;
        // 
        // layoutControlItemCheck
        // 
        layoutControlItemCheck.Control = checkEdit1;
        layoutControlItemCheck.Location = new System.Drawing.Point(0, 514);
        layoutControlItemCheck.Name = StringTable.bwk(-1962653868);
        layoutControlItemCheck.Size = new System.Drawing.Size(749, 24);
        layoutControlItemCheck.TextSize = new System.Drawing.Size(0, 0);
        layoutControlItemCheck.TextVisible = false;
        // 
        // XtraFormAxisExportImportParameters
        // 
        AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
        AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        ClientSize = new System.Drawing.Size(898, 568);
        Controls.Add(layoutControl1);
        IconOptions.Image = PelteDex.Properties.Resources.Update_Tool;
        Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
        MinimumSize = new System.Drawing.Size(900, 600);
        Name = StringTable.bwk(-1962635690);
        StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        Text = StringTable.bwk(-1962635763);
        Load += XtraFormAxisExportImportParameters_Load;
        ((System.ComponentModel.ISupportInitialize)layoutControl1).EndInit();
        layoutControl1.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)checkEdit1.Properties).EndInit();
        ((System.ComponentModel.ISupportInitialize)gridControl1).EndInit();
        ((System.ComponentModel.ISupportInitialize)gridView1).EndInit();
        ((System.ComponentModel.ISupportInitialize)Root).EndInit();
        ((System.ComponentModel.ISupportInitialize)layoutControlItemOk).EndInit();
        ((System.ComponentModel.ISupportInitialize)layoutControlItemCancel).EndInit();
        ((System.ComponentModel.ISupportInitialize)emptySpaceItem1).EndInit();
        ((System.ComponentModel.ISupportInitialize)emptySpaceItem2).EndInit();
        ((System.ComponentModel.ISupportInitialize)layoutControlItemGrid).EndInit();
        ((System.ComponentModel.ISupportInitialize)layoutControlItemCheck).EndInit();
        ResumeLayout(false);
    }

    private DevExpress.XtraLayout.LayoutControl layoutControl1;
    private DevExpress.XtraLayout.LayoutControlGroup Root;
    private DevExpress.XtraGrid.GridControl gridControl1;
    private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
    private DevExpress.XtraEditors.SimpleButton simpleButtonOk;
    private DevExpress.XtraEditors.SimpleButton simpleButtonCancel;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItemOk;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItemCancel;
    private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
    private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItemGrid;
    private DevExpress.XtraEditors.CheckEdit checkEdit1;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItemCheck;
}
