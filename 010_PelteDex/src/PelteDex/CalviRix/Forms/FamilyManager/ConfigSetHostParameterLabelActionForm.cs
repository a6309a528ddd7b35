/*
 * A modal dialog that shows a SetHostParameterLabelAction's family name, symbol name and host
 * parameter in three public text editors, arranged by a DevExpress layout control. The OK and
 * Cancel buttons close it with their matching DialogResult.
 */
using System.Windows.Forms;
using CalviRix.Forms;
using DevExpress.XtraEditors;

namespace PelteDex.CalviRix.Forms.FamilyManager
{
	public class ConfigSetHostParameterLabelActionForm : XtraForm
	{
		private DevExpress.XtraLayout.LayoutControl layoutControl;

		private DevExpress.XtraLayout.LayoutControlGroup rootGroup;

		private SimpleButton okButton;

		private SimpleButton cancelButton;

		private DevExpress.XtraLayout.LayoutControlItem familyNameItem;

		private DevExpress.XtraLayout.EmptySpaceItem bottomEmptySpaceItem;

		private DevExpress.XtraLayout.EmptySpaceItem middleEmptySpaceItem;

		private DevExpress.XtraLayout.LayoutControlItem okButtonItem;

		private DevExpress.XtraLayout.LayoutControlItem cancelButtonItem;

		public TextEdit FamilyName;

		public DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;

		public TextEdit HostParameter;

		public TextEdit SymbolName;

		private DevExpress.XtraLayout.LayoutControlItem symbolNameItem;

		private System.ComponentModel.IContainer components;

		/// <summary>
		/// InitializeComponent must run first, because it creates the editors that the next lines
		/// fill. Edits are not written back to the action here.
		/// </summary>
		public ConfigSetHostParameterLabelActionForm(SetHostParameterLabelAction action)
		{
			InitializeComponent();
			HostParameter.Text = action.HostParameter;
			FamilyName.Text = action.FamilyName;
			SymbolName.Text = action.SymbolName;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// BeginInit and SuspendLayout come before the property settings and EndInit after them, so
		/// the layout is computed once all sizes are set.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfigSetHostParameterLabelActionForm));
			layoutControl = new DevExpress.XtraLayout.LayoutControl();
			SymbolName = new DevExpress.XtraEditors.TextEdit();
			HostParameter = new DevExpress.XtraEditors.TextEdit();
			FamilyName = new DevExpress.XtraEditors.TextEdit();
			okButton = new DevExpress.XtraEditors.SimpleButton();
			cancelButton = new DevExpress.XtraEditors.SimpleButton();
			rootGroup = new DevExpress.XtraLayout.LayoutControlGroup();
			familyNameItem = new DevExpress.XtraLayout.LayoutControlItem();
			bottomEmptySpaceItem = new DevExpress.XtraLayout.EmptySpaceItem();
			layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
			middleEmptySpaceItem = new DevExpress.XtraLayout.EmptySpaceItem();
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
			((System.ComponentModel.ISupportInitialize)bottomEmptySpaceItem).BeginInit();
			((System.ComponentModel.ISupportInitialize)layoutControlItem2).BeginInit();
			((System.ComponentModel.ISupportInitialize)middleEmptySpaceItem).BeginInit();
			((System.ComponentModel.ISupportInitialize)okButtonItem).BeginInit();
			((System.ComponentModel.ISupportInitialize)cancelButtonItem).BeginInit();
			((System.ComponentModel.ISupportInitialize)symbolNameItem).BeginInit();
			SuspendLayout();
			layoutControl.Controls.Add(SymbolName);
			layoutControl.Controls.Add(HostParameter);
			layoutControl.Controls.Add(FamilyName);
			layoutControl.Controls.Add(okButton);
			layoutControl.Controls.Add(cancelButton);
			layoutControl.Dock = System.Windows.Forms.DockStyle.Fill;
			layoutControl.Location = new System.Drawing.Point(0, 0);
			layoutControl.Name = EncodedStrings.qq(1896787722);
			layoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(944, 112, 650, 400);
			layoutControl.Root = rootGroup;
			layoutControl.Size = new System.Drawing.Size(659, 306);
			layoutControl.TabIndex = 0;
			layoutControl.Text = EncodedStrings.qq(1896787722);
			SymbolName.Location = new System.Drawing.Point(102, 36);
			SymbolName.Name = EncodedStrings.qq(1896801555);
			SymbolName.Size = new System.Drawing.Size(545, 20);
			SymbolName.StyleController = layoutControl;
			SymbolName.TabIndex = 6;
			HostParameter.Location = new System.Drawing.Point(102, 60);
			HostParameter.Name = EncodedStrings.qq(1896803970);
			HostParameter.Size = new System.Drawing.Size(545, 20);
			HostParameter.StyleController = layoutControl;
			HostParameter.TabIndex = 5;
			FamilyName.Location = new System.Drawing.Point(102, 12);
			FamilyName.Name = EncodedStrings.qq(1896804078);
			FamilyName.Size = new System.Drawing.Size(545, 20);
			FamilyName.StyleController = layoutControl;
			FamilyName.TabIndex = 4;
			okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			okButton.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.TopCenter;
			okButton.ImageOptions.SvgImage = (DevExpress.Utils.Svg.SvgImage)resources.GetObject(EncodedStrings.qq(1896801649));
			okButton.Location = new System.Drawing.Point(511, 233);
			okButton.Name = EncodedStrings.qq(1896801370);
			okButton.Size = new System.Drawing.Size(66, 61);
			okButton.StyleController = layoutControl;
			okButton.TabIndex = 5;
			okButton.Text = EncodedStrings.qq(1896787102);
			cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			cancelButton.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.TopCenter;
			cancelButton.ImageOptions.SvgImage = (DevExpress.Utils.Svg.SvgImage)resources.GetObject(EncodedStrings.qq(1896801450));
			cancelButton.Location = new System.Drawing.Point(581, 233);
			cancelButton.Name = EncodedStrings.qq(1896801411);
			cancelButton.Size = new System.Drawing.Size(66, 61);
			cancelButton.StyleController = layoutControl;
			cancelButton.TabIndex = 5;
			cancelButton.Text = EncodedStrings.qq(1896787171);
			rootGroup.AllowCustomizeChildren = false;
			rootGroup.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
			rootGroup.GroupBordersVisible = false;
			rootGroup.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[]
			{
				familyNameItem,
				bottomEmptySpaceItem,
				layoutControlItem2,
				middleEmptySpaceItem,
				okButtonItem,
				cancelButtonItem,
				symbolNameItem
			});
			rootGroup.Name = EncodedStrings.qq(1896787188);
			rootGroup.Size = new System.Drawing.Size(659, 306);
			rootGroup.TextVisible = false;
			familyNameItem.Control = FamilyName;
			familyNameItem.Location = new System.Drawing.Point(0, 0);
			familyNameItem.Name = EncodedStrings.qq(1896787164);
			familyNameItem.Size = new System.Drawing.Size(639, 24);
			familyNameItem.Text = EncodedStrings.qq(1896804095);
			familyNameItem.TextSize = new System.Drawing.Size(78, 13);
			bottomEmptySpaceItem.AllowHotTrack = false;
			bottomEmptySpaceItem.Location = new System.Drawing.Point(0, 221);
			bottomEmptySpaceItem.Name = EncodedStrings.qq(1896786954);
			bottomEmptySpaceItem.Size = new System.Drawing.Size(499, 65);
			bottomEmptySpaceItem.TextSize = new System.Drawing.Size(0, 0);
			layoutControlItem2.Control = HostParameter;
			layoutControlItem2.Location = new System.Drawing.Point(0, 48);
			layoutControlItem2.Name = EncodedStrings.qq(1896786981);
			layoutControlItem2.Size = new System.Drawing.Size(639, 24);
			layoutControlItem2.Text = EncodedStrings.qq(1896804045);
			layoutControlItem2.TextSize = new System.Drawing.Size(78, 13);
			middleEmptySpaceItem.AllowHotTrack = false;
			middleEmptySpaceItem.Location = new System.Drawing.Point(0, 72);
			middleEmptySpaceItem.Name = EncodedStrings.qq(1896786964);
			middleEmptySpaceItem.Size = new System.Drawing.Size(639, 149);
			middleEmptySpaceItem.TextSize = new System.Drawing.Size(0, 0);
			okButtonItem.AppearanceItemCaption.Font = new System.Drawing.Font(EncodedStrings.qq(1896787147), 8.25f);
			okButtonItem.AppearanceItemCaption.Options.UseFont = true;
			okButtonItem.AppearanceItemCaptionDisabled.Font = new System.Drawing.Font(EncodedStrings.qq(1896787147), 8.25f);
			okButtonItem.AppearanceItemCaptionDisabled.Options.UseFont = true;
			okButtonItem.Control = okButton;
			okButtonItem.ControlAlignment = System.Drawing.ContentAlignment.TopLeft;
			okButtonItem.CustomizationFormText = EncodedStrings.qq(1896787164);
			okButtonItem.Location = new System.Drawing.Point(499, 221);
			okButtonItem.MaxSize = new System.Drawing.Size(70, 65);
			okButtonItem.MinSize = new System.Drawing.Size(70, 65);
			okButtonItem.Name = EncodedStrings.qq(1896782007);
			okButtonItem.OptionsPrint.AppearanceItem.Font = new System.Drawing.Font(EncodedStrings.qq(1896787147), 8.25f);
			okButtonItem.OptionsPrint.AppearanceItem.Options.UseFont = true;
			okButtonItem.OptionsPrint.AppearanceItemControl.Font = new System.Drawing.Font(EncodedStrings.qq(1896787147), 8.25f);
			okButtonItem.OptionsPrint.AppearanceItemControl.Options.UseFont = true;
			okButtonItem.OptionsPrint.AppearanceItemText.Font = new System.Drawing.Font(EncodedStrings.qq(1896787147), 8.25f);
			okButtonItem.OptionsPrint.AppearanceItemText.Options.UseFont = true;
			okButtonItem.Size = new System.Drawing.Size(70, 65);
			okButtonItem.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			okButtonItem.Text = EncodedStrings.qq(1896787164);
			okButtonItem.TextLocation = DevExpress.Utils.Locations.Left;
			okButtonItem.TextSize = new System.Drawing.Size(0, 0);
			okButtonItem.TextVisible = false;
			cancelButtonItem.AppearanceItemCaption.Font = new System.Drawing.Font(EncodedStrings.qq(1896787147), 8.25f);
			cancelButtonItem.AppearanceItemCaption.Options.UseFont = true;
			cancelButtonItem.AppearanceItemCaptionDisabled.Font = new System.Drawing.Font(EncodedStrings.qq(1896787147), 8.25f);
			cancelButtonItem.AppearanceItemCaptionDisabled.Options.UseFont = true;
			cancelButtonItem.Control = cancelButton;
			cancelButtonItem.ControlAlignment = System.Drawing.ContentAlignment.TopLeft;
			cancelButtonItem.CustomizationFormText = EncodedStrings.qq(1896787164);
			cancelButtonItem.Location = new System.Drawing.Point(569, 221);
			cancelButtonItem.MaxSize = new System.Drawing.Size(70, 65);
			cancelButtonItem.MinSize = new System.Drawing.Size(70, 65);
			cancelButtonItem.Name = EncodedStrings.qq(1896781980);
			cancelButtonItem.Size = new System.Drawing.Size(70, 65);
			cancelButtonItem.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			cancelButtonItem.Text = EncodedStrings.qq(1896787164);
			cancelButtonItem.TextLocation = DevExpress.Utils.Locations.Left;
			cancelButtonItem.TextSize = new System.Drawing.Size(0, 0);
			cancelButtonItem.TextVisible = false;
			symbolNameItem.Control = SymbolName;
			symbolNameItem.Location = new System.Drawing.Point(0, 24);
			symbolNameItem.Name = EncodedStrings.qq(1896800902);
			symbolNameItem.Size = new System.Drawing.Size(639, 24);
			symbolNameItem.Text = EncodedStrings.qq(1896800952);
			symbolNameItem.TextSize = new System.Drawing.Size(78, 13);
			base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			base.ClientSize = new System.Drawing.Size(659, 306);
			base.Controls.Add(layoutControl);
			base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			base.IconOptions.SvgImage = (DevExpress.Utils.Svg.SvgImage)resources.GetObject(EncodedStrings.qq(1896804054));
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = EncodedStrings.qq(1896803863);
			base.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			Text = EncodedStrings.qq(1896803915);
			((System.ComponentModel.ISupportInitialize)layoutControl).EndInit();
			layoutControl.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)SymbolName.Properties).EndInit();
			((System.ComponentModel.ISupportInitialize)HostParameter.Properties).EndInit();
			((System.ComponentModel.ISupportInitialize)FamilyName.Properties).EndInit();
			((System.ComponentModel.ISupportInitialize)rootGroup).EndInit();
			((System.ComponentModel.ISupportInitialize)familyNameItem).EndInit();
			((System.ComponentModel.ISupportInitialize)bottomEmptySpaceItem).EndInit();
			((System.ComponentModel.ISupportInitialize)layoutControlItem2).EndInit();
			((System.ComponentModel.ISupportInitialize)middleEmptySpaceItem).EndInit();
			((System.ComponentModel.ISupportInitialize)okButtonItem).EndInit();
			((System.ComponentModel.ISupportInitialize)cancelButtonItem).EndInit();
			((System.ComponentModel.ISupportInitialize)symbolNameItem).EndInit();
			ResumeLayout(false);
		}
	}
}
