namespace PelteDex.CalviRix.Forms.FamilyManager
{
    partial class ConfigSetHostParameterSymbolActionForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            layoutControl = new DevExpress.XtraLayout.LayoutControl();
            SymbolName = new DevExpress.XtraEditors.TextEdit();
            HostParameter = new DevExpress.XtraEditors.TextEdit();
            FamilyName = new DevExpress.XtraEditors.TextEdit();
            okButton = new DevExpress.XtraEditors.SimpleButton();
            cancelButton = new DevExpress.XtraEditors.SimpleButton();
            rootGroup = new DevExpress.XtraLayout.LayoutControlGroup();
            familyNameItem = new DevExpress.XtraLayout.LayoutControlItem();
            bottomSpaceItem = new DevExpress.XtraLayout.EmptySpaceItem();
            layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            middleSpaceItem = new DevExpress.XtraLayout.EmptySpaceItem();
            okButtonItem = new DevExpress.XtraLayout.LayoutControlItem();
            cancelButtonItem = new DevExpress.XtraLayout.LayoutControlItem();
            symbolNameItem = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)layoutControl).BeginInit();
            layoutControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)SymbolName.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)HostParameter.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)FamilyName.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)rootGroup).BeginInit();
            ((System.ComponentModel.ISupportInitialize)familyNameItem).BeginInit();
            ((System.ComponentModel.ISupportInitialize)bottomSpaceItem).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)middleSpaceItem).BeginInit();
            ((System.ComponentModel.ISupportInitialize)okButtonItem).BeginInit();
            ((System.ComponentModel.ISupportInitialize)cancelButtonItem).BeginInit();
            ((System.ComponentModel.ISupportInitialize)symbolNameItem).BeginInit();
            SuspendLayout();
            // 
            // layoutControl
            // 
            layoutControl.Controls.Add(SymbolName);
            layoutControl.Controls.Add(HostParameter);
            layoutControl.Controls.Add(FamilyName);
            layoutControl.Controls.Add(okButton);
            layoutControl.Controls.Add(cancelButton);
            layoutControl.Dock = System.Windows.Forms.DockStyle.Fill;
            layoutControl.Location = new System.Drawing.Point(0, 0);
            layoutControl.Name = "layoutControl1";
            layoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(944, 112, 650, 400);
            layoutControl.Root = rootGroup;
            layoutControl.Size = new System.Drawing.Size(659, 306);
            layoutControl.TabIndex = 0;
            layoutControl.Text = "layoutControl1";
            // 
            // SymbolName
            // 
            SymbolName.Location = new System.Drawing.Point(102, 36);
            SymbolName.Name = "SymbolName";
            SymbolName.Size = new System.Drawing.Size(545, 20);
            SymbolName.StyleController = layoutControl;
            SymbolName.TabIndex = 6;
            // 
            // HostParameter
            // 
            HostParameter.Location = new System.Drawing.Point(102, 60);
            HostParameter.Name = "HostParameter";
            HostParameter.Size = new System.Drawing.Size(545, 20);
            HostParameter.StyleController = layoutControl;
            HostParameter.TabIndex = 5;
            // 
            // FamilyName
            // 
            FamilyName.Location = new System.Drawing.Point(102, 12);
            FamilyName.Name = "FamilyName";
            FamilyName.Size = new System.Drawing.Size(545, 20);
            FamilyName.StyleController = layoutControl;
            FamilyName.TabIndex = 4;
            // 
            // okButton
            // 
            okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            okButton.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.TopCenter;
            okButton.Location = new System.Drawing.Point(511, 233);
            okButton.Name = "okButton";
            okButton.Size = new System.Drawing.Size(66, 61);
            okButton.StyleController = layoutControl;
            okButton.TabIndex = 5;
            okButton.Text = "Ok";
            // 
            // cancelButton
            // 
            cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            cancelButton.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.TopCenter;
            cancelButton.Location = new System.Drawing.Point(581, 233);
            cancelButton.Name = "cancelButton";
            cancelButton.Size = new System.Drawing.Size(66, 61);
            cancelButton.StyleController = layoutControl;
            cancelButton.TabIndex = 5;
            cancelButton.Text = "Cancel";
            // 
            // rootGroup
            // 
            rootGroup.AllowCustomizeChildren = false;
            rootGroup.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            rootGroup.GroupBordersVisible = false;
            rootGroup.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { familyNameItem, bottomSpaceItem, layoutControlItem2, middleSpaceItem, okButtonItem, cancelButtonItem, symbolNameItem });
            rootGroup.Name = "Root";
            rootGroup.Size = new System.Drawing.Size(659, 306);
            rootGroup.TextVisible = false;
            // 
            // familyNameItem
            // 
            familyNameItem.Control = FamilyName;
            familyNameItem.Location = new System.Drawing.Point(0, 0);
            familyNameItem.Name = "layoutControlItem3";
            familyNameItem.Size = new System.Drawing.Size(639, 24);
            familyNameItem.Text = "Family Name";
            familyNameItem.TextSize = new System.Drawing.Size(78, 13);
            // 
            // bottomSpaceItem
            // 
            bottomSpaceItem.AllowHotTrack = false;
            bottomSpaceItem.Location = new System.Drawing.Point(0, 221);
            bottomSpaceItem.Name = "emptySpaceItem1";
            bottomSpaceItem.Size = new System.Drawing.Size(499, 65);
            bottomSpaceItem.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem2
            // 
            layoutControlItem2.Control = HostParameter;
            layoutControlItem2.Location = new System.Drawing.Point(0, 48);
            layoutControlItem2.Name = "layoutControlItem2";
            layoutControlItem2.Size = new System.Drawing.Size(639, 24);
            layoutControlItem2.Text = "Host Parameter";
            layoutControlItem2.TextSize = new System.Drawing.Size(78, 13);
            // 
            // middleSpaceItem
            // 
            middleSpaceItem.AllowHotTrack = false;
            middleSpaceItem.Location = new System.Drawing.Point(0, 72);
            middleSpaceItem.Name = "emptySpaceItem2";
            middleSpaceItem.Size = new System.Drawing.Size(639, 149);
            middleSpaceItem.TextSize = new System.Drawing.Size(0, 0);
            // 
            // okButtonItem
            // 
            okButtonItem.AppearanceItemCaption.Font = new System.Drawing.Font("Tahoma", 8.25F);
            okButtonItem.AppearanceItemCaption.Options.UseFont = true;
            okButtonItem.AppearanceItemCaptionDisabled.Font = new System.Drawing.Font("Tahoma", 8.25F);
            okButtonItem.AppearanceItemCaptionDisabled.Options.UseFont = true;
            okButtonItem.Control = okButton;
            okButtonItem.ControlAlignment = System.Drawing.ContentAlignment.TopLeft;
            okButtonItem.CustomizationFormText = "Save Button";
            okButtonItem.Location = new System.Drawing.Point(499, 221);
            okButtonItem.MaxSize = new System.Drawing.Size(70, 65);
            okButtonItem.MinSize = new System.Drawing.Size(70, 65);
            okButtonItem.Name = "layoutControlItem1";
            okButtonItem.OptionsPrint.AppearanceItem.Font = new System.Drawing.Font("Tahoma", 8.25F);
            okButtonItem.OptionsPrint.AppearanceItem.Options.UseFont = true;
            okButtonItem.OptionsPrint.AppearanceItemControl.Font = new System.Drawing.Font("Tahoma", 8.25F);
            okButtonItem.OptionsPrint.AppearanceItemControl.Options.UseFont = true;
            okButtonItem.OptionsPrint.AppearanceItemText.Font = new System.Drawing.Font("Tahoma", 8.25F);
            okButtonItem.OptionsPrint.AppearanceItemText.Options.UseFont = true;
            okButtonItem.Size = new System.Drawing.Size(70, 65);
            okButtonItem.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            okButtonItem.Text = "Save Button";
            okButtonItem.TextLocation = DevExpress.Utils.Locations.Left;
            okButtonItem.TextSize = new System.Drawing.Size(0, 0);
            okButtonItem.TextVisible = false;
            // 
            // cancelButtonItem
            // 
            cancelButtonItem.AppearanceItemCaption.Font = new System.Drawing.Font("Tahoma", 8.25F);
            cancelButtonItem.AppearanceItemCaption.Options.UseFont = true;
            cancelButtonItem.AppearanceItemCaptionDisabled.Font = new System.Drawing.Font("Tahoma", 8.25F);
            cancelButtonItem.AppearanceItemCaptionDisabled.Options.UseFont = true;
            cancelButtonItem.Control = cancelButton;
            cancelButtonItem.ControlAlignment = System.Drawing.ContentAlignment.TopLeft;
            cancelButtonItem.CustomizationFormText = "Cancel Button";
            cancelButtonItem.Location = new System.Drawing.Point(569, 221);
            cancelButtonItem.MaxSize = new System.Drawing.Size(70, 65);
            cancelButtonItem.MinSize = new System.Drawing.Size(70, 65);
            cancelButtonItem.Name = "layoutControlItem3";
            cancelButtonItem.Size = new System.Drawing.Size(70, 65);
            cancelButtonItem.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            cancelButtonItem.Text = "Cancel Button";
            cancelButtonItem.TextLocation = DevExpress.Utils.Locations.Left;
            cancelButtonItem.TextSize = new System.Drawing.Size(0, 0);
            cancelButtonItem.TextVisible = false;
            // 
            // symbolNameItem
            // 
            symbolNameItem.Control = SymbolName;
            symbolNameItem.Location = new System.Drawing.Point(0, 24);
            symbolNameItem.Name = "layoutControlItem1";
            symbolNameItem.Size = new System.Drawing.Size(639, 24);
            symbolNameItem.Text = "Symbol Name";
            symbolNameItem.TextSize = new System.Drawing.Size(78, 13);
            // 
            // ConfigSetHostParameterSymbolActionForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(659, 306);
            Controls.Add(layoutControl);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ConfigSetHostParameterSymbolActionForm";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "Configure Host Parameter Symbol Action";
            ((System.ComponentModel.ISupportInitialize)layoutControl).EndInit();
            layoutControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)SymbolName.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)HostParameter.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)FamilyName.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)rootGroup).EndInit();
            ((System.ComponentModel.ISupportInitialize)familyNameItem).EndInit();
            ((System.ComponentModel.ISupportInitialize)bottomSpaceItem).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem2).EndInit();
            ((System.ComponentModel.ISupportInitialize)middleSpaceItem).EndInit();
            ((System.ComponentModel.ISupportInitialize)okButtonItem).EndInit();
            ((System.ComponentModel.ISupportInitialize)cancelButtonItem).EndInit();
            ((System.ComponentModel.ISupportInitialize)symbolNameItem).EndInit();
            ResumeLayout(false);
        }

        private DevExpress.XtraLayout.LayoutControl layoutControl;
        private DevExpress.XtraLayout.LayoutControlGroup rootGroup;
        private DevExpress.XtraEditors.SimpleButton okButton;
        private DevExpress.XtraEditors.SimpleButton cancelButton;
        private DevExpress.XtraLayout.LayoutControlItem familyNameItem;
        private DevExpress.XtraLayout.EmptySpaceItem bottomSpaceItem;
        private DevExpress.XtraLayout.EmptySpaceItem middleSpaceItem;
        private DevExpress.XtraLayout.LayoutControlItem okButtonItem;
        private DevExpress.XtraLayout.LayoutControlItem cancelButtonItem;
        public DevExpress.XtraEditors.TextEdit FamilyName;
        public DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        public DevExpress.XtraEditors.TextEdit HostParameter;
        public DevExpress.XtraEditors.TextEdit SymbolName;
        private DevExpress.XtraLayout.LayoutControlItem symbolNameItem;
    }
}
