namespace PelteDex.CalviRix.Forms.FamilyManager
{
    using DevExpress.Utils.Svg;
    using PelteDex.CommonFunctions;
    using RemoveFamilyAction = global::CalviRix.Forms.RemoveFamilyAction;

    public class ConfigRemoveFamilyActionForm : DevExpress.XtraEditors.XtraForm {
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup Root;
        private DevExpress.XtraEditors.SimpleButton btnClearAttr;
        private DevExpress.XtraEditors.SimpleButton btnUpload;
        private DevExpress.XtraLayout.EmptySpaceItem layoutControlItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem12;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem14;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem13;

        private System.ComponentModel.IContainer components = null;
        public DevExpress.XtraEditors.MemoEdit FamilyNames;

        public ConfigRemoveFamilyActionForm(RemoveFamilyAction action) {
            InitializeComponent();
            LoadIcons();
            FamilyNames.Text = action.FamilyNames;
        }

        void LoadIcons() {
            SvgImage clearImage = SvgImageHelper.LoadSvgFromFile(StringTable.bwk(-1962636771));

            if (clearImage != null)
                btnClearAttr.ImageOptions.SvgImage = clearImage;

            SvgImage uploadImage = SvgImageHelper.LoadSvgFromFile(StringTable.bwk(-1962636568));

            if (uploadImage != null)
                btnUpload.ImageOptions.SvgImage = uploadImage;

            SvgImage iconImage = SvgImageHelper.LoadSvgFromFile(StringTable.bwk(-1962576008));

            if (iconImage != null)
                IconOptions.SvgImage = iconImage;
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
        }

        void InitializeComponent() {
            layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            FamilyNames = new DevExpress.XtraEditors.MemoEdit();
            btnClearAttr = new DevExpress.XtraEditors.SimpleButton();
            btnUpload = new DevExpress.XtraEditors.SimpleButton();
            Root = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            layoutControlItem12 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem14 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem13 = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)layoutControl1).BeginInit();
            layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)Root).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem12).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem14).BeginInit();
            ((System.ComponentModel.ISupportInitialize)FamilyNames.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem13).BeginInit();
            SuspendLayout();
            layoutControl1.Controls.Add(FamilyNames);
            layoutControl1.Controls.Add(btnClearAttr);
            layoutControl1.Controls.Add(btnUpload);
            layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            layoutControl1.Location = new System.Drawing.Point(0, 0);
            layoutControl1.Name = StringTable.bwk(-1962640766);
            layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(873, 97, 650, 400);
            layoutControl1.Root = Root;
            layoutControl1.Size = new System.Drawing.Size(588, 335);
            layoutControl1.TabIndex = 0;
            layoutControl1.Text = StringTable.bwk(-1962640766);
            Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            Root.GroupBordersVisible = false;
            Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutControlItem2, layoutControlItem12, layoutControlItem14, layoutControlItem13 });
            Root.Name = StringTable.bwk(-1962640396);
            Root.Size = new System.Drawing.Size(588, 335);
            Root.TextVisible = false;
            btnClearAttr.DialogResult = System.Windows.Forms.DialogResult.OK;
            btnClearAttr.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.TopCenter;
            btnClearAttr.Location = new System.Drawing.Point(440, 262);
            btnClearAttr.Name = StringTable.bwk(-1962636452);
            btnClearAttr.Size = new System.Drawing.Size(66, 61);
            btnClearAttr.StyleController = layoutControl1;
            btnClearAttr.TabIndex = 5;
            btnClearAttr.Text = StringTable.bwk(-1962640610);
            btnUpload.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            btnUpload.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.TopCenter;
            btnUpload.Location = new System.Drawing.Point(510, 262);
            btnUpload.Name = StringTable.bwk(-1962636606);
            btnUpload.Size = new System.Drawing.Size(66, 61);
            btnUpload.StyleController = layoutControl1;
            btnUpload.TabIndex = 5;
            btnUpload.Text = StringTable.bwk(-1962640391);
            layoutControlItem2.AllowHotTrack = false;
            layoutControlItem2.CustomizationFormText = StringTable.bwk(-1962640510);
            layoutControlItem2.Location = new System.Drawing.Point(0, 250);
            layoutControlItem2.Name = StringTable.bwk(-1962640492);
            layoutControlItem2.Size = new System.Drawing.Size(428, 65);
            layoutControlItem2.Text = StringTable.bwk(-1962640510);
            layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem12.AppearanceItemCaption.Font = new System.Drawing.Font(StringTable.bwk(-1962640447), 8.25F);
            layoutControlItem12.AppearanceItemCaptionDisabled.Font = new System.Drawing.Font(StringTable.bwk(-1962640447), 8.25F);
            layoutControlItem12.Control = btnClearAttr;
            layoutControlItem12.ControlAlignment = System.Drawing.ContentAlignment.TopLeft;
            layoutControlItem12.CustomizationFormText = StringTable.bwk(-1962640420);
            layoutControlItem12.Location = new System.Drawing.Point(428, 250);
            layoutControlItem12.MaxSize = new System.Drawing.Size(70, 65);
            layoutControlItem12.MinSize = new System.Drawing.Size(70, 65);
            layoutControlItem12.Name = StringTable.bwk(-1962640453);
            layoutControlItem12.OptionsPrint.AppearanceItem.Font = new System.Drawing.Font(StringTable.bwk(-1962640447), 8.25F);
            layoutControlItem12.OptionsPrint.AppearanceItemControl.Font = new System.Drawing.Font(StringTable.bwk(-1962640447), 8.25F);
            layoutControlItem12.OptionsPrint.AppearanceItemText.Font = new System.Drawing.Font(StringTable.bwk(-1962640447), 8.25F);
            layoutControlItem12.Size = new System.Drawing.Size(70, 65);
            layoutControlItem12.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem12.Text = StringTable.bwk(-1962640420);
            layoutControlItem12.TextLocation = DevExpress.Utils.Locations.Left;
            layoutControlItem12.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem12.TextVisible = false;
            layoutControlItem14.AppearanceItemCaption.Font = new System.Drawing.Font(StringTable.bwk(-1962640447), 8.25F);
            layoutControlItem14.AppearanceItemCaptionDisabled.Font = new System.Drawing.Font(StringTable.bwk(-1962640447), 8.25F);
            layoutControlItem14.Control = btnUpload;
            layoutControlItem14.ControlAlignment = System.Drawing.ContentAlignment.TopLeft;
            layoutControlItem14.CustomizationFormText = StringTable.bwk(-1962640420);
            layoutControlItem14.Location = new System.Drawing.Point(498, 250);
            layoutControlItem14.MaxSize = new System.Drawing.Size(70, 65);
            layoutControlItem14.MinSize = new System.Drawing.Size(70, 65);
            layoutControlItem14.Name = StringTable.bwk(-1962635697);
            layoutControlItem14.OptionsPrint.AppearanceItem.Font = new System.Drawing.Font(StringTable.bwk(-1962640447), 8.25F);
            layoutControlItem14.OptionsPrint.AppearanceItemControl.Font = new System.Drawing.Font(StringTable.bwk(-1962640447), 8.25F);
            layoutControlItem14.OptionsPrint.AppearanceItemText.Font = new System.Drawing.Font(StringTable.bwk(-1962640447), 8.25F);
            layoutControlItem14.Size = new System.Drawing.Size(70, 65);
            layoutControlItem14.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem14.Text = StringTable.bwk(-1962640420);
            layoutControlItem14.TextLocation = DevExpress.Utils.Locations.Left;
            layoutControlItem14.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem14.TextVisible = false;
            FamilyNames.Location = new System.Drawing.Point(12, 28);
            FamilyNames.Name = StringTable.bwk(-1962576063);
            FamilyNames.Size = new System.Drawing.Size(564, 230);
            FamilyNames.StyleController = layoutControl1;
            FamilyNames.TabIndex = 6;
            layoutControlItem13.Control = FamilyNames;
            layoutControlItem13.Location = new System.Drawing.Point(0, 0);
            layoutControlItem13.Name = StringTable.bwk(-1962576041);
            layoutControlItem13.Size = new System.Drawing.Size(568, 250);
            layoutControlItem13.Text = StringTable.bwk(-1962576069);
            layoutControlItem13.TextLocation = DevExpress.Utils.Locations.Top;
            layoutControlItem13.TextSize = new System.Drawing.Size(60, 13);
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(588, 335);
            Controls.Add(layoutControl1);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = StringTable.bwk(-1962576120);
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = StringTable.bwk(-1962575891);
            ((System.ComponentModel.ISupportInitialize)layoutControl1).EndInit();
            layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)Root).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem2).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem12).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem14).EndInit();
            ((System.ComponentModel.ISupportInitialize)FamilyNames.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem13).EndInit();
            ResumeLayout(false);
        }
    }
}
