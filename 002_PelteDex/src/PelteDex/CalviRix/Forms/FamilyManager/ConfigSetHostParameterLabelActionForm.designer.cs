namespace PelteDex.CalviRix.Forms.FamilyManager
{
    partial class ConfigSetHostParameterLabelActionForm
    {
        private System.ComponentModel.IContainer components = null;

        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup Root;
        private DevExpress.XtraEditors.SimpleButton OkButton;
        private DevExpress.XtraEditors.SimpleButton CancelButton;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.EmptySpaceItem EmptySpaceItem1;
        private DevExpress.XtraLayout.EmptySpaceItem EmptySpaceItem2;
        private DevExpress.XtraLayout.LayoutControlItem OKButtonItem;
        private DevExpress.XtraLayout.LayoutControlItem CancelButtonItem;
        public DevExpress.XtraEditors.TextEdit FamilyName;
        public DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        public DevExpress.XtraEditors.TextEdit HostParameter;
        public DevExpress.XtraEditors.TextEdit SymbolName;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;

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
            layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            SymbolName = new DevExpress.XtraEditors.TextEdit();
            HostParameter = new DevExpress.XtraEditors.TextEdit();
            FamilyName = new DevExpress.XtraEditors.TextEdit();
            OkButton = new DevExpress.XtraEditors.SimpleButton();
            CancelButton = new DevExpress.XtraEditors.SimpleButton();
            Root = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            EmptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            EmptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            OKButtonItem = new DevExpress.XtraLayout.LayoutControlItem();
            CancelButtonItem = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)layoutControl1).BeginInit();
            layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)SymbolName.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)HostParameter.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)FamilyName.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)Root).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)EmptySpaceItem1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)EmptySpaceItem2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)OKButtonItem).BeginInit();
            ((System.ComponentModel.ISupportInitialize)CancelButtonItem).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem3).BeginInit();
            SuspendLayout();
            // 
            // layoutControl1
            // 
            layoutControl1.Controls.Add(SymbolName);
            layoutControl1.Controls.Add(HostParameter);
            layoutControl1.Controls.Add(FamilyName);
            layoutControl1.Controls.Add(OkButton);
            layoutControl1.Controls.Add(CancelButton);
            layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            layoutControl1.Location = new System.Drawing.Point(0, 0);
            layoutControl1.Name = "layoutControl1";
            layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(944, 112, 650, 400);
            layoutControl1.Root = Root;
            layoutControl1.Size = new System.Drawing.Size(659, 306);
            layoutControl1.TabIndex = 0;
            layoutControl1.Text = "layoutControl1";
            // 
            // SymbolName
            // 
            SymbolName.Location = new System.Drawing.Point(102, 36);
            SymbolName.Name = "SymbolName";
            SymbolName.Size = new System.Drawing.Size(545, 20);
            SymbolName.StyleController = layoutControl1;
            SymbolName.TabIndex = 6;
            // 
            // HostParameter
            // 
            HostParameter.Location = new System.Drawing.Point(102, 60);
            HostParameter.Name = "HostParameter";
            HostParameter.Size = new System.Drawing.Size(545, 20);
            HostParameter.StyleController = layoutControl1;
            HostParameter.TabIndex = 5;
            // 
            // FamilyName
            // 
            FamilyName.Location = new System.Drawing.Point(102, 12);
            FamilyName.Name = "FamilyName";
            FamilyName.Size = new System.Drawing.Size(545, 20);
            FamilyName.StyleController = layoutControl1;
            FamilyName.TabIndex = 4;
            // 
            // OkButton
            // 
            OkButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            OkButton.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.TopCenter;
            OkButton.Location = new System.Drawing.Point(511, 233);
            OkButton.Name = "OkButton";
            OkButton.Size = new System.Drawing.Size(66, 61);
            OkButton.StyleController = layoutControl1;
            OkButton.TabIndex = 5;
            OkButton.Text = "OK";
            // 
            // CancelButton
            // 
            CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            CancelButton.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.TopCenter;
            CancelButton.Location = new System.Drawing.Point(581, 233);
            CancelButton.Name = "CancelButton";
            CancelButton.Size = new System.Drawing.Size(66, 61);
            CancelButton.StyleController = layoutControl1;
            CancelButton.TabIndex = 5;
            CancelButton.Text = "Annuler";
            // 
            // Root
            // 
            Root.AllowCustomizeChildren = false;
            Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            Root.GroupBordersVisible = false;
            Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutControlItem1, EmptySpaceItem1, layoutControlItem2, EmptySpaceItem2, OKButtonItem, CancelButtonItem, layoutControlItem3 });
            Root.Name = "Root";
            Root.Size = new System.Drawing.Size(659, 306);
            Root.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            layoutControlItem1.Control = FamilyName;
            layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            layoutControlItem1.Name = "layoutControlItem1";
            layoutControlItem1.Size = new System.Drawing.Size(639, 24);
            layoutControlItem1.Text = "Nom de la famille";
            layoutControlItem1.TextSize = new System.Drawing.Size(78, 13);
            // 
            // EmptySpaceItem1
            // 
            EmptySpaceItem1.AllowHotTrack = false;
            EmptySpaceItem1.Location = new System.Drawing.Point(0, 221);
            EmptySpaceItem1.Name = "EmptySpaceItem1";
            EmptySpaceItem1.Size = new System.Drawing.Size(499, 65);
            EmptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem2
            // 
            layoutControlItem2.Control = HostParameter;
            layoutControlItem2.Location = new System.Drawing.Point(0, 48);
            layoutControlItem2.Name = "layoutControlItem2";
            layoutControlItem2.Size = new System.Drawing.Size(639, 24);
            layoutControlItem2.Text = "Paramètre hôte";
            layoutControlItem2.TextSize = new System.Drawing.Size(78, 13);
            // 
            // EmptySpaceItem2
            // 
            EmptySpaceItem2.AllowHotTrack = false;
            EmptySpaceItem2.Location = new System.Drawing.Point(0, 72);
            EmptySpaceItem2.Name = "EmptySpaceItem2";
            EmptySpaceItem2.Size = new System.Drawing.Size(639, 149);
            EmptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // OKButtonItem
            // 
            OKButtonItem.AppearanceItemCaption.Font = new System.Drawing.Font("Tahoma", 8.25F);
            OKButtonItem.AppearanceItemCaption.Options.UseFont = true;
            OKButtonItem.AppearanceItemCaptionDisabled.Font = new System.Drawing.Font("Tahoma", 8.25F);
            OKButtonItem.AppearanceItemCaptionDisabled.Options.UseFont = true;
            OKButtonItem.Control = OkButton;
            OKButtonItem.ControlAlignment = System.Drawing.ContentAlignment.TopLeft;
            OKButtonItem.CustomizationFormText = "layoutControlItem1";
            OKButtonItem.Location = new System.Drawing.Point(499, 221);
            OKButtonItem.MaxSize = new System.Drawing.Size(70, 65);
            OKButtonItem.MinSize = new System.Drawing.Size(70, 65);
            OKButtonItem.Name = "OKButtonItem";
            OKButtonItem.OptionsPrint.AppearanceItem.Font = new System.Drawing.Font("Tahoma", 8.25F);
            OKButtonItem.OptionsPrint.AppearanceItem.Options.UseFont = true;
            OKButtonItem.OptionsPrint.AppearanceItemControl.Font = new System.Drawing.Font("Tahoma", 8.25F);
            OKButtonItem.OptionsPrint.AppearanceItemControl.Options.UseFont = true;
            OKButtonItem.OptionsPrint.AppearanceItemText.Font = new System.Drawing.Font("Tahoma", 8.25F);
            OKButtonItem.OptionsPrint.AppearanceItemText.Options.UseFont = true;
            OKButtonItem.Size = new System.Drawing.Size(70, 65);
            OKButtonItem.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            OKButtonItem.Text = "layoutControlItem1";
            OKButtonItem.TextLocation = DevExpress.Utils.Locations.Left;
            OKButtonItem.TextSize = new System.Drawing.Size(0, 0);
            OKButtonItem.TextVisible = false;
            // 
            // CancelButtonItem
            // 
            CancelButtonItem.AppearanceItemCaption.Font = new System.Drawing.Font("Tahoma", 8.25F);
            CancelButtonItem.AppearanceItemCaption.Options.UseFont = true;
            CancelButtonItem.AppearanceItemCaptionDisabled.Font = new System.Drawing.Font("Tahoma", 8.25F);
            CancelButtonItem.AppearanceItemCaptionDisabled.Options.UseFont = true;
            CancelButtonItem.Control = CancelButton;
            CancelButtonItem.ControlAlignment = System.Drawing.ContentAlignment.TopLeft;
            CancelButtonItem.CustomizationFormText = "layoutControlItem1";
            CancelButtonItem.Location = new System.Drawing.Point(569, 221);
            CancelButtonItem.MaxSize = new System.Drawing.Size(70, 65);
            CancelButtonItem.MinSize = new System.Drawing.Size(70, 65);
            CancelButtonItem.Name = "CancelButtonItem";
            CancelButtonItem.Size = new System.Drawing.Size(70, 65);
            CancelButtonItem.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            CancelButtonItem.Text = "layoutControlItem1";
            CancelButtonItem.TextLocation = DevExpress.Utils.Locations.Left;
            CancelButtonItem.TextSize = new System.Drawing.Size(0, 0);
            CancelButtonItem.TextVisible = false;
            // 
            // layoutControlItem3
            // 
            layoutControlItem3.Control = SymbolName;
            layoutControlItem3.Location = new System.Drawing.Point(0, 24);
            layoutControlItem3.Name = "layoutControlItem3";
            layoutControlItem3.Size = new System.Drawing.Size(639, 24);
            layoutControlItem3.Text = "[Extérieur] Texte du symbole";
            layoutControlItem3.TextSize = new System.Drawing.Size(78, 13);
            // 
            // ConfigSetHostParameterLabelActionForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(659, 306);
            Controls.Add(layoutControl1);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ConfigSetHostParameterLabelActionForm";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Modifier : Définir le label du paramètre Hôte";
            ((System.ComponentModel.ISupportInitialize)layoutControl1).EndInit();
            layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)SymbolName.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)HostParameter.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)FamilyName.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)Root).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem1).EndInit();
            ((System.ComponentModel.ISupportInitialize)EmptySpaceItem1).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem2).EndInit();
            ((System.ComponentModel.ISupportInitialize)EmptySpaceItem2).EndInit();
            ((System.ComponentModel.ISupportInitialize)OKButtonItem).EndInit();
            ((System.ComponentModel.ISupportInitialize)CancelButtonItem).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem3).EndInit();
            ResumeLayout(false);
        }
    }
}
