/*
 * A modal settings form for the local Azure content folders, the AXIS file-blob flag, the Redis
 * cache flag and the source-of-truth folder. On load it reloads the shared
 * PelteDex.PluginSettings.Settings and copies them into the editors. Save writes the editors back
 * and calls Settings.Save(). The Redis choice is never written to Settings: it stays in a private
 * field, which the caller reads through GetUseRedisCache() after the dialog closes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using PelteDex.PluginSettings;




namespace CalviRix.Forms
{
    public class frmAzureContentSettings : XtraForm
    {
        /// <summary>
        /// Candidate folders for the source-of-truth combo, fixed at construction; never null after
        /// the constructor.
        /// </summary>
        private readonly List<string> ContentFolders;
        /// <summary>
        /// Redis flag seeded by the caller and overwritten only by btnSave_Click, so Cancel leaves
        /// the constructor value in place.
        /// </summary>
        private bool useRedisCache = false;

        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraLayout.LayoutControl layoutControl;
        private DevExpress.XtraLayout.LayoutControlGroup layoutRoot;
        private DevExpress.XtraEditors.SimpleButton btnImageFolder;
        private DevExpress.XtraEditors.SimpleButton btnContentFolder;
        private DevExpress.XtraEditors.TextEdit txtImagesFolder;
        private DevExpress.XtraEditors.TextEdit txtContentFolder;
        private DevExpress.XtraEditors.SimpleButton btnSave;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraLayout.LayoutControlItem lciContentFolder;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem;
        private DevExpress.XtraLayout.LayoutControlItem lciImagesFolder;
        private DevExpress.XtraLayout.LayoutControlItem lciContentFolderButton;
        private DevExpress.XtraLayout.LayoutControlItem lciImageFolderButton;
        private DevExpress.XtraLayout.LayoutControlItem lciSave;
        private DevExpress.XtraLayout.LayoutControlItem lciCancel;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceButtons;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceLeft;
        private DevExpress.XtraEditors.RadioGroup rgUseAxisFileBlob;
        private DevExpress.XtraLayout.LayoutControlItem lciUseAxisFileBlob;
        private DevExpress.XtraEditors.SimpleButton btnInstallsFolder;
        private DevExpress.XtraEditors.TextEdit txtInstallsFolder;
        private DevExpress.XtraLayout.LayoutControlItem lciInstallsFolder;
        private DevExpress.XtraLayout.LayoutControlItem lciInstallsFolderButton;
        private DevExpress.XtraEditors.RadioGroup rgUseRedisCache;
        private DevExpress.XtraLayout.LayoutControlItem lciUseRedisCache;
        private DevExpress.XtraEditors.ComboBoxEdit ceSourceOfTruthFolder;
        private DevExpress.XtraLayout.LayoutControlItem lciSourceOfTruthFolder;

        /// <summary>
        /// InitializeComponent must run first so that the editors exist before the Load handler
        /// fills them.
        /// </summary>
        public frmAzureContentSettings(bool UseRedisCache, List<string> contentFolders)
        {
            InitializeComponent();

            useRedisCache = UseRedisCache;
            // Defensive: ensure we always have a non-null list to avoid runtime errors
            ContentFolders = contentFolders ?? new List<string>();

        }

        /// <summary>
        /// Call after ShowDialog returns; it reflects the radio choice only if Save was clicked.
        /// </summary>
        public bool GetUseRedisCache()
        {
            return useRedisCache;
        }

        /// <summary>
        /// The Load event runs once, after construction, so the combo and radios always reflect the
        /// freshly loaded settings and the constructor arguments.
        /// </summary>
        private void frmAzureContentSettings_Load(object sender, EventArgs e)
        {
            // Ensure settings are reloaded from disk to reflect any recent external changes
            // (e.g., option changes performed from other panels/forms in the same session)
            PelteDex.PluginSettings.Settings.Load();

            // 1) Populate controls from current settings
            txtContentFolder.Text = PelteDex.PluginSettings.Settings.LocalAzureContentFolder;
            txtImagesFolder.Text = PelteDex.PluginSettings.Settings.LocalAzureImagesFolder;
            txtInstallsFolder.Text = PelteDex.PluginSettings.Settings.LocalAzureInstallsFolder;
            // The radio items carry the boolean values true and false, so EditValue must be a bool
            // for an item to be selected.
            if (PelteDex.PluginSettings.Settings.UseAxisFileBlob)
            {
                rgUseAxisFileBlob.EditValue = true;   // bind to boolean
            }
            else
            {
                rgUseAxisFileBlob.EditValue = false;  // bind to boolean
            }
            // Bind Redis cache toggle (backing flag set via constructor or chosen previously)
            rgUseRedisCache.EditValue = useRedisCache;      // bind to boolean

            // 2) Repopulate combo every time (clear then add current folders)
            ceSourceOfTruthFolder.Properties.Items.Clear();
            // The folder strings are added as-is, so duplicates in ContentFolders appear twice in
            // the list.
            foreach (var folder in ContentFolders)
            {
                ceSourceOfTruthFolder.Properties.Items.Add(folder);
            }

            // 3) Try to preselect the value from settings; else pick the first available item
            var sourceOfTruthFolder = PelteDex.PluginSettings.Settings.SourceOfTruthFolder;
            // Fallback order: the saved value, then "Azure", then the first folder. For example,
            // with folders ["Local", "Azure"] and a saved "Archive", "Azure" is selected. With an
            // empty list nothing is selected, EditValue stays null and Save keeps the old setting.
            if (ContentFolders.Contains(sourceOfTruthFolder))
            {
                ceSourceOfTruthFolder.EditValue = sourceOfTruthFolder;
            }
            else if (ContentFolders.Contains("Azure"))
            {
                ceSourceOfTruthFolder.EditValue = "Azure";
            }
            else if (ContentFolders.Count > 0)
            {
                ceSourceOfTruthFolder.EditValue = ContentFolders[0];
            }

        }

        /// <summary>
        /// btnSave has DialogResult.OK, so the form closes with OK after this handler runs;
        /// btnCancel closes without touching Settings.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            // 1) Save folder paths
            PelteDex.PluginSettings.Settings.LocalAzureContentFolder = txtContentFolder.Text;
            PelteDex.PluginSettings.Settings.LocalAzureImagesFolder = txtImagesFolder.Text;
            PelteDex.PluginSettings.Settings.LocalAzureInstallsFolder = txtInstallsFolder.Text;

            // 2) Save boolean flags
            bool useBlob = (bool)rgUseAxisFileBlob.EditValue;
            // The casts rely on EditValue holding one of the bool item values set in
            // InitializeComponent.
            if (useBlob)
            {
                PelteDex.PluginSettings.Settings.UseAxisFileBlob = true;
            }
            else
            {
                PelteDex.PluginSettings.Settings.UseAxisFileBlob = false;
            }
            // The Redis choice only updates the field; the caller applies it via GetUseRedisCache.
            bool useRedis = (bool)rgUseRedisCache.EditValue;
            if (useRedis)
            {
                useRedisCache = true;
            }
            else
            {
                useRedisCache = false;
            }

            // 3) Source of truth: take the selected string (no casting to enum)
            if (ceSourceOfTruthFolder.EditValue != null)
            PelteDex.PluginSettings.Settings.SourceOfTruthFolder = ceSourceOfTruthFolder.EditValue.ToString();

            // 4) Persist
            PelteDex.PluginSettings.Settings.Save();
        }

        /// <summary>
        /// Each browse button opens at the saved setting rather than the text box, so an unsaved
        /// typed path is not the starting folder; the text box changes only on OK.
        /// </summary>
        private void btnImageFolder_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
            folderBrowserDialog.SelectedPath = PelteDex.PluginSettings.Settings.LocalAzureImagesFolder;
            if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                txtImagesFolder.Text = folderBrowserDialog.SelectedPath;
            }
        }

        private void btnContentFolder_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
            folderBrowserDialog.SelectedPath = PelteDex.PluginSettings.Settings.LocalAzureContentFolder;
            if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                txtContentFolder.Text = folderBrowserDialog.SelectedPath;
            }
        }

        private void btnInstallsFolder_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
            folderBrowserDialog.SelectedPath = PelteDex.PluginSettings.Settings.LocalAzureInstallsFolder;
            if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                txtInstallsFolder.Text = folderBrowserDialog.SelectedPath;
            }
        }

        /// <summary>
        /// InitializeComponent attaches this handler to rgUseRedisCache.SelectedIndexChanged. When
        /// the new value is true it asks for confirmation and reverts the radio to false if the
        /// user does not press OK; reverting raises the event again, but with false no prompt
        /// appears.
        /// </summary>
        private void rgUseAxisFileBlob_SelectedIndexChanged(object sender, EventArgs e)
        {
            bool useRedis = (bool)rgUseRedisCache.EditValue;
            if (useRedis)
            {
                if (!(DevExpress.XtraEditors.XtraMessageBox.Show("Redis Cache is currently Beta. It is advised to keep a backup of AXIS files before cutting over. Confirm you would like to proceed.", "Redis Cache Warning", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK))
                {
                    rgUseRedisCache.EditValue = false;
                }
            }
        }

        /// <summary>
        /// Releases the designer container's components before the base form cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: each path text box shares a row with its browse button, followed by
        /// the two radio groups, the combo, and a right-aligned Save/Cancel pair held at a fixed
        /// 70x27 by custom size constraints. The combo uses HideTextEditor so that only listed
        /// folders can be chosen. BeginInit/SuspendLayout calls are paired with
        /// EndInit/ResumeLayout at the end so that layout is computed once.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmAzureContentSettings));
            this.layoutControl = new DevExpress.XtraLayout.LayoutControl();
            this.ceSourceOfTruthFolder = new DevExpress.XtraEditors.ComboBoxEdit();
            this.rgUseRedisCache = new DevExpress.XtraEditors.RadioGroup();
            this.btnInstallsFolder = new DevExpress.XtraEditors.SimpleButton();
            this.txtInstallsFolder = new DevExpress.XtraEditors.TextEdit();
            this.rgUseAxisFileBlob = new DevExpress.XtraEditors.RadioGroup();
            this.btnImageFolder = new DevExpress.XtraEditors.SimpleButton();
            this.btnContentFolder = new DevExpress.XtraEditors.SimpleButton();
            this.txtImagesFolder = new DevExpress.XtraEditors.TextEdit();
            this.txtContentFolder = new DevExpress.XtraEditors.TextEdit();
            this.btnSave = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.layoutRoot = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lciContentFolder = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem = new DevExpress.XtraLayout.EmptySpaceItem();
            this.lciImagesFolder = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciContentFolderButton = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciImageFolderButton = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciSave = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciCancel = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceButtons = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceLeft = new DevExpress.XtraLayout.EmptySpaceItem();
            this.lciUseAxisFileBlob = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciInstallsFolder = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciInstallsFolderButton = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciUseRedisCache = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl)).BeginInit();
            this.layoutControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rgUseRedisCache.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtInstallsFolder.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgUseAxisFileBlob.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtImagesFolder.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtContentFolder.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutRoot)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciContentFolder)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciImagesFolder)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciContentFolderButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciImageFolderButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciSave)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciCancel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceButtons)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceLeft)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciUseAxisFileBlob)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciInstallsFolder)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciInstallsFolderButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciUseRedisCache)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceSourceOfTruthFolder.Properties)).BeginInit();
            this.lciSourceOfTruthFolder = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.lciSourceOfTruthFolder)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControl
            // 
            this.layoutControl.Controls.Add(this.ceSourceOfTruthFolder);
            this.layoutControl.Controls.Add(this.rgUseRedisCache);
            this.layoutControl.Controls.Add(this.btnInstallsFolder);
            this.layoutControl.Controls.Add(this.txtInstallsFolder);
            this.layoutControl.Controls.Add(this.rgUseAxisFileBlob);
            this.layoutControl.Controls.Add(this.btnImageFolder);
            this.layoutControl.Controls.Add(this.btnContentFolder);
            this.layoutControl.Controls.Add(this.txtImagesFolder);
            this.layoutControl.Controls.Add(this.txtContentFolder);
            this.layoutControl.Controls.Add(this.btnSave);
            this.layoutControl.Controls.Add(this.btnCancel);
            this.layoutControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl.Location = new System.Drawing.Point(0, 0);
            this.layoutControl.Margin = new System.Windows.Forms.Padding(4, 2, 4, 2);
            this.layoutControl.Name = StringTable.bwk(-1962640766);
            this.layoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(1170, 0, 812, 500);
            this.layoutControl.Root = this.layoutRoot;
            this.layoutControl.Size = new System.Drawing.Size(730, 282);
            this.layoutControl.TabIndex = 0;
            this.layoutControl.Text = StringTable.bwk(-1962640766);
            // 
            // rgUseRedisCache
            // 
            this.rgUseRedisCache.Location = new System.Drawing.Point(187, 163);
            this.rgUseRedisCache.Margin = new System.Windows.Forms.Padding(4, 2, 4, 2);
            this.rgUseRedisCache.Name = StringTable.bwk(-1962504118);
            this.rgUseRedisCache.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(true, StringTable.bwk(-1962511436), true, true),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(false, StringTable.bwk(-1962511487), true, false)});
            this.rgUseRedisCache.Size = new System.Drawing.Size(508, 42);
            this.rgUseRedisCache.StyleController = this.layoutControl;
            this.rgUseRedisCache.TabIndex = 11;
            this.rgUseRedisCache.SelectedIndexChanged += new System.EventHandler(this.rgUseAxisFileBlob_SelectedIndexChanged);
            // 
            // btnInstallsFolder
            // 
            this.btnInstallsFolder.Location = new System.Drawing.Point(663, 82);
            this.btnInstallsFolder.Margin = new System.Windows.Forms.Padding(4, 2, 4, 2);
            this.btnInstallsFolder.Name = StringTable.bwk(-1962504105);
            this.btnInstallsFolder.Size = new System.Drawing.Size(32, 27);
            this.btnInstallsFolder.StyleController = this.layoutControl;
            this.btnInstallsFolder.TabIndex = 10;
            this.btnInstallsFolder.Text = StringTable.bwk(-1962669145);
            this.btnInstallsFolder.Click += new System.EventHandler(this.btnInstallsFolder_Click);
            // 
            // txtInstallsFolder
            // 
            this.txtInstallsFolder.Location = new System.Drawing.Point(187, 82);
            this.txtInstallsFolder.Margin = new System.Windows.Forms.Padding(4, 2, 4, 2);
            this.txtInstallsFolder.Name = StringTable.bwk(-1962504132);
            this.txtInstallsFolder.Size = new System.Drawing.Size(472, 24);
            this.txtInstallsFolder.StyleController = this.layoutControl;
            this.txtInstallsFolder.TabIndex = 9;
            // 
            // rgUseAxisFileBlob
            // 
            this.rgUseAxisFileBlob.Location = new System.Drawing.Point(187, 115);
            this.rgUseAxisFileBlob.Margin = new System.Windows.Forms.Padding(4, 2, 4, 2);
            this.rgUseAxisFileBlob.Name = StringTable.bwk(-1962504187);
            this.rgUseAxisFileBlob.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(true, StringTable.bwk(-1962622375), true, null, StringTable.bwk(-1962622375)),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(false, StringTable.bwk(-1962564231), true, null, StringTable.bwk(-1962564231))});
            this.rgUseAxisFileBlob.Size = new System.Drawing.Size(508, 42);
            this.rgUseAxisFileBlob.StyleController = this.layoutControl;
            this.rgUseAxisFileBlob.TabIndex = 8;
            // 
            // btnImageFolder
            // 
            this.btnImageFolder.Location = new System.Drawing.Point(663, 49);
            this.btnImageFolder.Margin = new System.Windows.Forms.Padding(4, 2, 4, 2);
            this.btnImageFolder.Name = StringTable.bwk(-1962503961);
            this.btnImageFolder.Size = new System.Drawing.Size(32, 27);
            this.btnImageFolder.StyleController = this.layoutControl;
            this.btnImageFolder.TabIndex = 7;
            this.btnImageFolder.Text = StringTable.bwk(-1962669145);
            this.btnImageFolder.Click += new System.EventHandler(this.btnImageFolder_Click);
            // 
            // btnContentFolder
            // 
            this.btnContentFolder.Location = new System.Drawing.Point(663, 16);
            this.btnContentFolder.Margin = new System.Windows.Forms.Padding(4, 2, 4, 2);
            this.btnContentFolder.Name = StringTable.bwk(-1962503986);
            this.btnContentFolder.Size = new System.Drawing.Size(32, 27);
            this.btnContentFolder.StyleController = this.layoutControl;
            this.btnContentFolder.TabIndex = 6;
            this.btnContentFolder.Text = StringTable.bwk(-1962669145);
            this.btnContentFolder.Click += new System.EventHandler(this.btnContentFolder_Click);
            // 
            // txtImagesFolder
            // 
            this.txtImagesFolder.Location = new System.Drawing.Point(187, 49);
            this.txtImagesFolder.Margin = new System.Windows.Forms.Padding(4, 2, 4, 2);
            this.txtImagesFolder.Name = StringTable.bwk(-1962503980);
            this.txtImagesFolder.Size = new System.Drawing.Size(472, 24);
            this.txtImagesFolder.StyleController = this.layoutControl;
            this.txtImagesFolder.TabIndex = 5;
            // 
            // txtContentFolder
            // 
            this.txtContentFolder.Location = new System.Drawing.Point(187, 16);
            this.txtContentFolder.Margin = new System.Windows.Forms.Padding(4, 2, 4, 2);
            this.txtContentFolder.Name = StringTable.bwk(-1962504001);
            this.txtContentFolder.Size = new System.Drawing.Size(472, 24);
            this.txtContentFolder.StyleController = this.layoutControl;
            this.txtContentFolder.TabIndex = 4;
            // 
            // btnSave
            // 
            this.btnSave.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnSave.Location = new System.Drawing.Point(549, 221);
            this.btnSave.Margin = new System.Windows.Forms.Padding(4, 2, 4, 2);
            this.btnSave.Name = StringTable.bwk(-1962640629);
            this.btnSave.Size = new System.Drawing.Size(66, 21);
            this.btnSave.StyleController = this.layoutControl;
            this.btnSave.TabIndex = 5;
            this.btnSave.Text = StringTable.bwk(-1962640610);
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(629, 221);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(4, 2, 4, 2);
            this.btnCancel.Name = StringTable.bwk(-1962640619);
            this.btnCancel.Size = new System.Drawing.Size(66, 21);
            this.btnCancel.StyleController = this.layoutControl;
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = StringTable.bwk(-1962640391);
            // 
            // layoutRoot
            // 
            this.layoutRoot.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutRoot.GroupBordersVisible = false;
            this.layoutRoot.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciContentFolder,
            this.emptySpaceItem,
            this.lciImagesFolder,
            this.lciContentFolderButton,
            this.lciImageFolderButton,
            this.lciSave,
            this.lciCancel,
            this.emptySpaceButtons,
            this.emptySpaceLeft,
            this.lciUseAxisFileBlob,
            this.lciInstallsFolder,
            this.lciInstallsFolderButton,
            this.lciUseRedisCache,
            this.lciSourceOfTruthFolder});
            this.layoutRoot.Name = StringTable.bwk(-1962640396);
            this.layoutRoot.Size = new System.Drawing.Size(709, 291);
            this.layoutRoot.TextVisible = false;
            // 
            // lciContentFolder
            // 
            this.lciContentFolder.Control = this.txtContentFolder;
            this.lciContentFolder.Location = new System.Drawing.Point(0, 0);
            this.lciContentFolder.Name = StringTable.bwk(-1962640420);
            this.lciContentFolder.Size = new System.Drawing.Size(649, 33);
            this.lciContentFolder.Text = StringTable.bwk(-1962504063);
            this.lciContentFolder.TextSize = new System.Drawing.Size(159, 17);
            // 
            // emptySpaceItem
            // 
            this.emptySpaceItem.AllowHotTrack = false;
            this.emptySpaceItem.Location = new System.Drawing.Point(0, 228);
            this.emptySpaceItem.Name = StringTable.bwk(-1962640510);
            this.emptySpaceItem.Size = new System.Drawing.Size(685, 10);
            this.emptySpaceItem.TextSize = new System.Drawing.Size(0, 0);
            // 
            // lciImagesFolder
            // 
            this.lciImagesFolder.Control = this.txtImagesFolder;
            this.lciImagesFolder.Location = new System.Drawing.Point(0, 33);
            this.lciImagesFolder.Name = StringTable.bwk(-1962640453);
            this.lciImagesFolder.Size = new System.Drawing.Size(649, 33);
            this.lciImagesFolder.Text = StringTable.bwk(-1962503840);
            this.lciImagesFolder.TextSize = new System.Drawing.Size(159, 17);
            // 
            // lciContentFolderButton
            // 
            this.lciContentFolderButton.Control = this.btnContentFolder;
            this.lciContentFolderButton.Location = new System.Drawing.Point(649, 0);
            this.lciContentFolderButton.Name = StringTable.bwk(-1962635697);
            this.lciContentFolderButton.Size = new System.Drawing.Size(36, 33);
            this.lciContentFolderButton.TextSize = new System.Drawing.Size(0, 0);
            this.lciContentFolderButton.TextVisible = false;
            // 
            // lciImageFolderButton
            // 
            this.lciImageFolderButton.Control = this.btnImageFolder;
            this.lciImageFolderButton.Location = new System.Drawing.Point(649, 33);
            this.lciImageFolderButton.Name = StringTable.bwk(-1962653868);
            this.lciImageFolderButton.Size = new System.Drawing.Size(36, 33);
            this.lciImageFolderButton.TextSize = new System.Drawing.Size(0, 0);
            this.lciImageFolderButton.TextVisible = false;
            // 
            // lciSave
            // 
            this.lciSave.AppearanceItemCaption.Font = new System.Drawing.Font(StringTable.bwk(-1962640447), 8.25F);
            this.lciSave.AppearanceItemCaption.Options.UseFont = true;
            this.lciSave.Control = this.btnSave;
            this.lciSave.ControlAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.lciSave.CustomizationFormText = StringTable.bwk(-1962640420);
            this.lciSave.Location = new System.Drawing.Point(535, 238);
            this.lciSave.MaxSize = new System.Drawing.Size(70, 27);
            this.lciSave.MinSize = new System.Drawing.Size(70, 27);
            this.lciSave.Name = StringTable.bwk(-1962636398);
            this.lciSave.Size = new System.Drawing.Size(70, 27);
            this.lciSave.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciSave.Text = StringTable.bwk(-1962640420);
            this.lciSave.TextLocation = DevExpress.Utils.Locations.Left;
            this.lciSave.TextSize = new System.Drawing.Size(0, 0);
            this.lciSave.TextVisible = false;
            // 
            // lciCancel
            // 
            this.lciCancel.AppearanceItemCaption.Font = new System.Drawing.Font(StringTable.bwk(-1962640447), 8.25F);
            this.lciCancel.AppearanceItemCaption.Options.UseFont = true;
            this.lciCancel.Control = this.btnCancel;
            this.lciCancel.ControlAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.lciCancel.CustomizationFormText = StringTable.bwk(-1962640453);
            this.lciCancel.Location = new System.Drawing.Point(615, 238);
            this.lciCancel.MaxSize = new System.Drawing.Size(70, 27);
            this.lciCancel.MinSize = new System.Drawing.Size(70, 27);
            this.lciCancel.Name = StringTable.bwk(-1962637131);
            this.lciCancel.Size = new System.Drawing.Size(70, 27);
            this.lciCancel.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciCancel.Text = StringTable.bwk(-1962640453);
            this.lciCancel.TextLocation = DevExpress.Utils.Locations.Left;
            this.lciCancel.TextSize = new System.Drawing.Size(0, 0);
            this.lciCancel.TextVisible = false;
            // 
            // emptySpaceButtons
            // 
            this.emptySpaceButtons.AllowHotTrack = false;
            this.emptySpaceButtons.AppearanceItemCaption.Font = new System.Drawing.Font(StringTable.bwk(-1962640447), 8.25F);
            this.emptySpaceButtons.AppearanceItemCaption.Options.UseFont = true;
            this.emptySpaceButtons.CustomizationFormText = StringTable.bwk(-1962640510);
            this.emptySpaceButtons.Location = new System.Drawing.Point(605, 238);
            this.emptySpaceButtons.MaxSize = new System.Drawing.Size(10, 27);
            this.emptySpaceButtons.MinSize = new System.Drawing.Size(10, 27);
            this.emptySpaceButtons.Name = StringTable.bwk(-1962640492);
            this.emptySpaceButtons.Size = new System.Drawing.Size(10, 27);
            this.emptySpaceButtons.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceButtons.Text = StringTable.bwk(-1962640510);
            this.emptySpaceButtons.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceLeft
            // 
            this.emptySpaceLeft.AllowHotTrack = false;
            this.emptySpaceLeft.AppearanceItemCaption.Font = new System.Drawing.Font(StringTable.bwk(-1962640447), 8.25F);
            this.emptySpaceLeft.AppearanceItemCaption.Options.UseFont = true;
            this.emptySpaceLeft.CustomizationFormText = StringTable.bwk(-1962640492);
            this.emptySpaceLeft.Location = new System.Drawing.Point(0, 238);
            this.emptySpaceLeft.Name = StringTable.bwk(-1962646402);
            this.emptySpaceLeft.Size = new System.Drawing.Size(535, 27);
            this.emptySpaceLeft.Text = StringTable.bwk(-1962640492);
            this.emptySpaceLeft.TextSize = new System.Drawing.Size(0, 0);
            // 
            // lciUseAxisFileBlob
            // 
            this.lciUseAxisFileBlob.Control = this.rgUseAxisFileBlob;
            this.lciUseAxisFileBlob.Location = new System.Drawing.Point(0, 99);
            this.lciUseAxisFileBlob.Name = StringTable.bwk(-1962503819);
            this.lciUseAxisFileBlob.Size = new System.Drawing.Size(685, 48);
            this.lciUseAxisFileBlob.Text = StringTable.bwk(-1962503896);
            this.lciUseAxisFileBlob.TextSize = new System.Drawing.Size(159, 17);
            // 
            // lciInstallsFolder
            // 
            this.lciInstallsFolder.Control = this.txtInstallsFolder;
            this.lciInstallsFolder.Location = new System.Drawing.Point(0, 66);
            this.lciInstallsFolder.Name = StringTable.bwk(-1962637026);
            this.lciInstallsFolder.Size = new System.Drawing.Size(649, 33);
            this.lciInstallsFolder.Text = StringTable.bwk(-1962503885);
            this.lciInstallsFolder.TextSize = new System.Drawing.Size(159, 17);
            // 
            // lciInstallsFolderButton
            // 
            this.lciInstallsFolderButton.Control = this.btnInstallsFolder;
            this.lciInstallsFolderButton.Location = new System.Drawing.Point(649, 66);
            this.lciInstallsFolderButton.Name = StringTable.bwk(-1962636849);
            this.lciInstallsFolderButton.Size = new System.Drawing.Size(36, 33);
            this.lciInstallsFolderButton.TextSize = new System.Drawing.Size(0, 0);
            this.lciInstallsFolderButton.TextVisible = false;
            // 
            // ceSourceOfTruthFolder
            // 
            this.ceSourceOfTruthFolder.Location = new System.Drawing.Point(187, 213);
            this.ceSourceOfTruthFolder.Margin = new System.Windows.Forms.Padding(4, 2, 4, 2);
            this.ceSourceOfTruthFolder.Name = StringTable.bwk(-1962503930);
            this.ceSourceOfTruthFolder.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.ceSourceOfTruthFolder.Size = new System.Drawing.Size(508, 24);
            this.ceSourceOfTruthFolder.StyleController = this.layoutControl;
            this.ceSourceOfTruthFolder.TabIndex = 12;
            // 
            // lciSourceOfTruthFolder
            // 
            this.lciSourceOfTruthFolder.Control = this.ceSourceOfTruthFolder;
            this.lciSourceOfTruthFolder.Location = new System.Drawing.Point(0, 195);
            this.lciSourceOfTruthFolder.Name = StringTable.bwk(-1962503706);
            this.lciSourceOfTruthFolder.Size = new System.Drawing.Size(685, 33);
            this.lciSourceOfTruthFolder.Text = StringTable.bwk(-1962503719);
            this.lciSourceOfTruthFolder.TextSize = new System.Drawing.Size(159, 17);
            // 
            // lciUseRedisCache
            // 
            this.lciUseRedisCache.Control = this.rgUseRedisCache;
            this.lciUseRedisCache.Location = new System.Drawing.Point(0, 147);
            this.lciUseRedisCache.Name = StringTable.bwk(-1962508754);
            this.lciUseRedisCache.Size = new System.Drawing.Size(685, 48);
            this.lciUseRedisCache.Text = StringTable.bwk(-1962503772);
            this.lciUseRedisCache.TextSize = new System.Drawing.Size(159, 17);
            // 
            // frmAzureContentSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(730, 282);
            this.Controls.Add(this.layoutControl);
            this.Font = new System.Drawing.Font(StringTable.bwk(-1962556939), 7.8F);
            this.IconOptions.Image = ((System.Drawing.Image)(resources.GetObject(StringTable.bwk(-1962503794))));
            this.Margin = new System.Windows.Forms.Padding(4, 2, 4, 2);
            this.Name = StringTable.bwk(-1962503554);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = StringTable.bwk(-1962627530);
            this.Load += new System.EventHandler(this.frmAzureContentSettings_Load);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl)).EndInit();
            this.layoutControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.rgUseRedisCache.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtInstallsFolder.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgUseAxisFileBlob.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtImagesFolder.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtContentFolder.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutRoot)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciContentFolder)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciImagesFolder)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciContentFolderButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciImageFolderButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciSave)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciCancel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceButtons)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceLeft)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciUseAxisFileBlob)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciInstallsFolder)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciInstallsFolderButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceSourceOfTruthFolder.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciSourceOfTruthFolder)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciUseRedisCache)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
