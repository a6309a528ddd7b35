using DevExpress.XtraEditors.DXErrorProvider;

namespace PelteDex.CalviRix.Forms.FamilyManager
{
    public partial class ConfigSetHostParameterSymbolActionForm
    {
        private System.ComponentModel.IContainer components = null;

        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup rootGroup;
        private DevExpress.XtraEditors.SimpleButton okButton;
        private DevExpress.XtraEditors.SimpleButton cancelButton;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.XtraLayout.LayoutControlItem okItem;
        private DevExpress.XtraLayout.LayoutControlItem cancelItem;
        public DevExpress.XtraEditors.TextEdit FamilyName;
        public DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        public DevExpress.XtraEditors.TextEdit HostParameter;
        public DevExpress.XtraEditors.TextEdit SymbolName;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfigSetHostParameterSymbolActionForm));
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.SymbolName = new DevExpress.XtraEditors.TextEdit();
            this.HostParameter = new DevExpress.XtraEditors.TextEdit();
            this.FamilyName = new DevExpress.XtraEditors.TextEdit();
            this.okButton = new DevExpress.XtraEditors.SimpleButton();
            this.cancelButton = new DevExpress.XtraEditors.SimpleButton();
            this.rootGroup = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.okItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.cancelItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SymbolName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.HostParameter.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.FamilyName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rootGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.okItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cancelItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            this.SuspendLayout();

            this.layoutControl1.Controls.Add(this.SymbolName);
            this.layoutControl1.Controls.Add(this.HostParameter);
            this.layoutControl1.Controls.Add(this.FamilyName);
            this.layoutControl1.Controls.Add(this.okButton);
            this.layoutControl1.Controls.Add(this.cancelButton);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(0, 0);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(944, 112, 650, 400);
            this.layoutControl1.Root = this.rootGroup;
            this.layoutControl1.Size = new System.Drawing.Size(659, 306);
            this.layoutControl1.TabIndex = 0;
            this.layoutControl1.Text = "layoutControl1";

            this.SymbolName.Location = new System.Drawing.Point(102, 36);
            this.SymbolName.Name = "SymbolName";
            this.SymbolName.Size = new System.Drawing.Size(545, 20);
            this.SymbolName.StyleController = this.layoutControl1;
            this.SymbolName.TabIndex = 6;

            this.HostParameter.Location = new System.Drawing.Point(102, 60);
            this.HostParameter.Name = "HostParameter";
            this.HostParameter.Size = new System.Drawing.Size(545, 20);
            this.HostParameter.StyleController = this.layoutControl1;
            this.HostParameter.TabIndex = 5;

            this.FamilyName.Location = new System.Drawing.Point(102, 12);
            this.FamilyName.Name = "FamilyName";
            this.FamilyName.Size = new System.Drawing.Size(545, 20);
            this.FamilyName.StyleController = this.layoutControl1;
            this.FamilyName.TabIndex = 4;

            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.TopCenter;
            this.okButton.ImageOptions.SvgImage = (DevExpress.Utils.Svg.SvgImage)resources.GetObject("bai.ImageOptions.SvgImage");
            this.okButton.Location = new System.Drawing.Point(511, 233);
            this.okButton.Name = "bai";
            this.okButton.Size = new System.Drawing.Size(66, 61);
            this.okButton.StyleController = this.layoutControl1;
            this.okButton.TabIndex = 5;
            this.okButton.Text = "OK";

            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.TopCenter;
            this.cancelButton.ImageOptions.SvgImage = (DevExpress.Utils.Svg.SvgImage)resources.GetObject("baj.ImageOptions.SvgImage");
            this.cancelButton.Location = new System.Drawing.Point(581, 233);
            this.cancelButton.Name = "baj";
            this.cancelButton.Size = new System.Drawing.Size(66, 61);
            this.cancelButton.StyleController = this.layoutControl1;
            this.cancelButton.TabIndex = 5;
            this.cancelButton.Text = "Cancel";

            this.rootGroup.AllowCustomizeChildren = false;
            this.rootGroup.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.rootGroup.GroupBordersVisible = false;
            this.rootGroup.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.emptySpaceItem1,
            this.layoutControlItem2,
            this.emptySpaceItem2,
            this.okItem,
            this.cancelItem,
            this.layoutControlItem4});
            this.rootGroup.Name = "Root";
            this.rootGroup.Size = new System.Drawing.Size(659, 306);
            this.rootGroup.TextVisible = false;

            this.layoutControlItem1.Control = this.FamilyName;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(639, 24);
            this.layoutControlItem1.Text = "Family Name";
            this.layoutControlItem1.TextSize = new System.Drawing.Size(78, 13);

            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(0, 221);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(499, 65);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);

            this.layoutControlItem2.Control = this.HostParameter;
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 48);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new System.Drawing.Size(639, 24);
            this.layoutControlItem2.Text = "Host Parameter";
            this.layoutControlItem2.TextSize = new System.Drawing.Size(78, 13);

            this.emptySpaceItem2.AllowHotTrack = false;
            this.emptySpaceItem2.Location = new System.Drawing.Point(0, 72);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem2.Size = new System.Drawing.Size(639, 149);
            this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);

            this.okItem.AppearanceItemCaption.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.okItem.AppearanceItemCaption.Options.UseFont = true;
            this.okItem.AppearanceItemCaptionDisabled.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.okItem.AppearanceItemCaptionDisabled.Options.UseFont = true;
            this.okItem.Control = this.okButton;
            this.okItem.ControlAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.okItem.CustomizationFormText = "layoutControlItem1";
            this.okItem.Location = new System.Drawing.Point(499, 221);
            this.okItem.MaxSize = new System.Drawing.Size(70, 65);
            this.okItem.MinSize = new System.Drawing.Size(70, 65);
            this.okItem.Name = "okItem";
            this.okItem.OptionsPrint.AppearanceItem.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.okItem.OptionsPrint.AppearanceItem.Options.UseFont = true;
            this.okItem.OptionsPrint.AppearanceItemControl.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.okItem.OptionsPrint.AppearanceItemControl.Options.UseFont = true;
            this.okItem.OptionsPrint.AppearanceItemText.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.okItem.OptionsPrint.AppearanceItemText.Options.UseFont = true;
            this.okItem.Size = new System.Drawing.Size(70, 65);
            this.okItem.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.okItem.Text = "layoutControlItem1";
            this.okItem.TextLocation = DevExpress.Utils.Locations.Left;
            this.okItem.TextSize = new System.Drawing.Size(0, 0);
            this.okItem.TextVisible = false;

            this.cancelItem.AppearanceItemCaption.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.cancelItem.AppearanceItemCaption.Options.UseFont = true;
            this.cancelItem.AppearanceItemCaptionDisabled.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.cancelItem.AppearanceItemCaptionDisabled.Options.UseFont = true;
            this.cancelItem.Control = this.cancelButton;
            this.cancelItem.ControlAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.cancelItem.CustomizationFormText = "layoutControlItem1";
            this.cancelItem.Location = new System.Drawing.Point(569, 221);
            this.cancelItem.MaxSize = new System.Drawing.Size(70, 65);
            this.cancelItem.MinSize = new System.Drawing.Size(70, 65);
            this.cancelItem.Name = "cancelItem";
            this.cancelItem.Size = new System.Drawing.Size(70, 65);
            this.cancelItem.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.cancelItem.Text = "layoutControlItem1";
            this.cancelItem.TextLocation = DevExpress.Utils.Locations.Left;
            this.cancelItem.TextSize = new System.Drawing.Size(0, 0);
            this.cancelItem.TextVisible = false;

            this.layoutControlItem4.Control = this.SymbolName;
            this.layoutControlItem4.Location = new System.Drawing.Point(0, 24);
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.Size = new System.Drawing.Size(639, 24);
            this.layoutControlItem4.Text = "Symbol Name";
            this.layoutControlItem4.TextSize = new System.Drawing.Size(78, 13);

            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(659, 306);
            Controls.Add(layoutControl1);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            IconOptions.SvgImage = (DevExpress.Utils.Svg.SvgImage)resources.GetObject("$this.IconOptions.SvgImage");
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ConfigSetHostParameterSymbolActionForm";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "Set Host Parameter with Another Parameter Symbol";

            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.SymbolName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.HostParameter.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.FamilyName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rootGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.okItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cancelItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
