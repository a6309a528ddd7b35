/*
 * A modal settings dialog that collects a folder path, two parameter names and a cleanup choice,
 * and exposes them through public editor fields for the caller to read after it closes. Clicking
 * the path editor's button opens a folder browser, and the chosen folder is written back into the
 * path editor. The OK and Cancel buttons close the dialog with the matching DialogResult, and
 * Escape acts as Cancel.
 */
namespace CalviRix.Forms
{
    public class frmAssociateFamilyParameter : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Creates a new instance of the frmAssociateFamilyParameter form.
        /// </summary>
        public frmAssociateFamilyParameter()
        {
            this.InitializeComponent();
            // The font is applied after InitializeComponent so that the controls it restyles
            // already exist.
            FontHelper.ApplyFont(this, StringTable.bwk(-1962643394));
        }
        private void Path_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            var senderObject = (DevExpress.XtraEditors.ButtonEdit)sender;
            var eventButton = e.Button;
            // Only an Ellipsis-kind button opens the browser; clicks on any other button kind do
            // nothing.
            if (eventButton.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.Ellipsis)
            {

                // If the user cancels the browser, the path already in the editor is kept.
                if(this.folderBrowserDialog1.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                {
                    this.Path.EditValue = this.folderBrowserDialog1.SelectedPath;
                }
            }
        }
 

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Components are disposed only on an explicit Dispose call, not during finalization.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Each control's properties are set between BeginInit/SuspendLayout and
        /// EndInit/ResumeLayout, so the layout is built once at the end.
        /// </summary>
        private void InitializeComponent()
        {
            this.lc = new DevExpress.XtraLayout.LayoutControl();
            this.FamilyParameter = new DevExpress.XtraEditors.TextEdit();
            this.CleanupBackupFiles = new DevExpress.XtraEditors.CheckEdit();
            this.Path = new DevExpress.XtraEditors.ButtonEdit();
            this.OK = new DevExpress.XtraEditors.SimpleButton();
            this.Cancel = new DevExpress.XtraEditors.SimpleButton();
            this.FOVParameter = new DevExpress.XtraEditors.TextEdit();
            this.lcg = new DevExpress.XtraLayout.LayoutControlGroup();
            this.ePath = new DevExpress.XtraLayout.LayoutControlItem();
            this.empS3 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.OKLC = new DevExpress.XtraLayout.LayoutControlItem();
            this.CancelLC = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            ((System.ComponentModel.ISupportInitialize)(this.lc)).BeginInit();
            this.lc.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.FamilyParameter.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CleanupBackupFiles.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Path.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.FOVParameter.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcg)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ePath)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.empS3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.OKLC)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CancelLC)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            this.SuspendLayout();
            // 
            // lc
            // 
            this.lc.AllowCustomization = false;
            this.lc.Controls.Add(this.FamilyParameter);
            this.lc.Controls.Add(this.CleanupBackupFiles);
            this.lc.Controls.Add(this.Path);
            this.lc.Controls.Add(this.OK);
            this.lc.Controls.Add(this.Cancel);
            this.lc.Controls.Add(this.FOVParameter);
            this.lc.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lc.Location = new System.Drawing.Point(0, 0);
            this.lc.Name = "lc";
            this.lc.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(1059, 191, 450, 400);
            this.lc.Root = this.lcg;
            this.lc.Size = new System.Drawing.Size(684, 261);
            this.lc.TabIndex = 0;
            this.lc.Text = "layoutControl1";
            // 
            // FamilyParameter
            // 
            this.FamilyParameter.Location = new System.Drawing.Point(12, 68);
            this.FamilyParameter.Name = "FamilyParameter";
            this.FamilyParameter.Size = new System.Drawing.Size(660, 20);
            this.FamilyParameter.StyleController = this.lc;
            this.FamilyParameter.TabIndex = 1;
            // 
            // CleanupBackupFiles
            // 
            this.CleanupBackupFiles.Location = new System.Drawing.Point(12, 132);
            this.CleanupBackupFiles.Name = "CleanupBackupFiles";
            this.CleanupBackupFiles.Properties.Caption = "Cleanup Library Files after Create Family Parameters";
            this.CleanupBackupFiles.Size = new System.Drawing.Size(660, 20);
            this.CleanupBackupFiles.StyleController = this.lc;
            this.CleanupBackupFiles.TabIndex = 3;
            // 
            // Path
            // 
            this.Path.Location = new System.Drawing.Point(12, 28);
            this.Path.Name = "Path";
            this.Path.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.Path.Size = new System.Drawing.Size(660, 20);
            this.Path.StyleController = this.lc;
            this.Path.TabIndex = 0;
            this.Path.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.Path_ButtonClick);
            // 
            // OK
            // 
            this.OK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.OK.Location = new System.Drawing.Point(526, 226);
            this.OK.Name = "OK";
            this.OK.Size = new System.Drawing.Size(66, 23);
            this.OK.StyleController = this.lc;
            this.OK.TabIndex = 4;
            this.OK.Text = "&OK";
            // 
            // Cancel
            // 
            this.Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Cancel.Location = new System.Drawing.Point(606, 226);
            this.Cancel.Name = "Cancel";
            this.Cancel.Size = new System.Drawing.Size(66, 23);
            this.Cancel.StyleController = this.lc;
            this.Cancel.TabIndex = 5;
            this.Cancel.Text = "&Cancel";
            // 
            // fileValueTextEdit
            // 
            this.FOVParameter.Location = new System.Drawing.Point(12, 108);
            this.FOVParameter.Name = "fileValueTextEdit";
            this.FOVParameter.Size = new System.Drawing.Size(660, 20);
            this.FOVParameter.StyleController = this.lc;
            this.FOVParameter.TabIndex = 2;
            // 
            // lcg
            // 
            this.lcg.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.lcg.GroupBordersVisible = false;
            this.lcg.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.ePath,
            this.empS3,
            this.OKLC,
            this.CancelLC,
            this.layoutControlItem3,
            this.emptySpaceItem1,
            this.layoutControlItem5,
            this.layoutControlItem2,
            this.layoutControlItem1});
            this.lcg.Name = "Root";
            this.lcg.Size = new System.Drawing.Size(684, 261);
            this.lcg.TextVisible = false;
            // 
            // ePath
            // 
            this.ePath.Control = this.Path;
            this.ePath.Location = new System.Drawing.Point(0, 0);
            this.ePath.Name = "ePath";
            this.ePath.Size = new System.Drawing.Size(664, 40);
            this.ePath.Text = "Associate Family Parameter(Ex:\"C:\\Users\\jdoe\\Downloads\" will be" +
    " saved as .zip file)";
            this.ePath.TextLocation = DevExpress.Utils.Locations.Top;
            this.ePath.TextSize = new System.Drawing.Size(89, 13);
            // 
            // empS3
            // 
            this.empS3.AllowHotTrack = false;
            this.empS3.Location = new System.Drawing.Point(0, 144);
            this.empS3.Name = "empS3";
            this.empS3.Size = new System.Drawing.Size(664, 70);
            this.empS3.TextSize = new System.Drawing.Size(0, 0);
            // 
            // OKLC
            // 
            this.OKLC.Control = this.OK;
            this.OKLC.CustomizationFormText = "OKButtonLC";
            this.OKLC.Location = new System.Drawing.Point(514, 214);
            this.OKLC.MaxSize = new System.Drawing.Size(70, 27);
            this.OKLC.MinSize = new System.Drawing.Size(70, 27);
            this.OKLC.Name = "OKButtonLC";
            this.OKLC.Size = new System.Drawing.Size(70, 27);
            this.OKLC.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.OKLC.Text = "OKButtonLC";
            this.OKLC.TextLocation = DevExpress.Utils.Locations.Left;
            this.OKLC.TextSize = new System.Drawing.Size(0, 0);
            this.OKLC.TextVisible = false;
            // 
            // CancelLC
            // 
            this.CancelLC.Control = this.Cancel;
            this.CancelLC.CustomizationFormText = "CancelButtonLC";
            this.CancelLC.Location = new System.Drawing.Point(594, 214);
            this.CancelLC.MaxSize = new System.Drawing.Size(70, 27);
            this.CancelLC.MinSize = new System.Drawing.Size(70, 27);
            this.CancelLC.Name = "CancelButtonLC";
            this.CancelLC.Size = new System.Drawing.Size(70, 27);
            this.CancelLC.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.CancelLC.Text = "CancelButtonLC";
            this.CancelLC.TextLocation = DevExpress.Utils.Locations.Left;
            this.CancelLC.TextSize = new System.Drawing.Size(0, 0);
            this.CancelLC.TextVisible = false;
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.AllowHotTrack = false;
            this.layoutControlItem3.CustomizationFormText = "buttonEmptySpaceLCItem";
            this.layoutControlItem3.Location = new System.Drawing.Point(584, 214);
            this.layoutControlItem3.MaxSize = new System.Drawing.Size(10, 27);
            this.layoutControlItem3.MinSize = new System.Drawing.Size(10, 27);
            this.layoutControlItem3.Name = "buttonEmptySpaceLCItem";
            this.layoutControlItem3.Size = new System.Drawing.Size(10, 27);
            this.layoutControlItem3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem3.Text = "buttonEmptySpaceLCItem";
            this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            this.openFileDialog1.Filter = "DLL Files|*.dll";
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.CustomizationFormText = "F5109";
            this.emptySpaceItem1.Location = new System.Drawing.Point(0, 214);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(514, 27);
            this.emptySpaceItem1.Text = "F5109";
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem5
            // 
            this.layoutControlItem5.Control = this.CleanupBackupFiles;
            this.layoutControlItem5.Location = new System.Drawing.Point(0, 120);
            this.layoutControlItem5.Name = "cleanup_backup";
            this.layoutControlItem5.Size = new System.Drawing.Size(664, 24);
            this.layoutControlItem5.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem5.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.FamilyParameter;
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 40);
            this.layoutControlItem2.Name = "area_parameter";
            this.layoutControlItem2.Size = new System.Drawing.Size(664, 40);
            this.layoutControlItem2.Text = "File Value Parameter where saved URL to backup family params";
            this.layoutControlItem2.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutControlItem2.TextSize = new System.Drawing.Size(89, 13);
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.FOVParameter;
            this.layoutControlItem1.CustomizationFormText = "file_value_parameter";
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 80);
            this.layoutControlItem1.Name = "file_value_parameter";
            this.layoutControlItem1.Size = new System.Drawing.Size(664, 40);
            this.layoutControlItem1.Text = "File Value Parameter where saved URL to backup project params";
            this.layoutControlItem1.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutControlItem1.TextSize = new System.Drawing.Size(89, 13);
            // 
            // frmAssociateFamilyParameter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.Cancel;
            this.ClientSize = new System.Drawing.Size(684, 261);
            this.Controls.Add(this.lc);
            this.IconOptions.ShowIcon = false;
            this.MinimumSize = new System.Drawing.Size(686, 293);
            this.Name = "frmAssociateFamilyParameter";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Associeate Family Parameter";
            ((System.ComponentModel.ISupportInitialize)(this.lc)).EndInit();
            this.lc.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.FamilyParameter.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CleanupBackupFiles.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Path.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.FOVParameter.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcg)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ePath)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.empS3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.OKLC)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CancelLC)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            this.ResumeLayout(false);
        }
 
 
        private DevExpress.XtraLayout.LayoutControl lc;
        private DevExpress.XtraLayout.LayoutControlGroup lcg;
        /// <summary>
        /// The caller reads this after OK to get the chosen folder.
        /// </summary>
        public DevExpress.XtraEditors.ButtonEdit Path;
        private DevExpress.XtraLayout.LayoutControlItem ePath;
        private DevExpress.XtraLayout.EmptySpaceItem empS3;
        private DevExpress.XtraEditors.SimpleButton OK;
        private DevExpress.XtraEditors.SimpleButton Cancel;
        private DevExpress.XtraLayout.LayoutControlItem OKLC;
        private DevExpress.XtraLayout.LayoutControlItem CancelLC;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraLayout.EmptySpaceItem layoutControlItem3;
        public DevExpress.XtraEditors.CheckEdit CleanupBackupFiles;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        public DevExpress.XtraEditors.TextEdit FamilyParameter;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        public DevExpress.XtraEditors.TextEdit FOVParameter;
    }
}
