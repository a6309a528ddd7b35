using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraLayout;

namespace CalviRix.Forms
{
	public class frmAssociateFamilyParameter : XtraForm
	{
		public frmAssociateFamilyParameter()
		{
			this.InitializeComponent();
			FontApplier.ApplyFont(this, ResourceStrings.GetString(271246743));
		}

		private void Path_ButtonClick(object sender, ButtonPressedEventArgs e)
		{
			if (e.Button.Kind == ButtonPredefines.Ellipsis && this.folderBrowserDialog.ShowDialog(this) == DialogResult.OK)
			{
				this.Path.EditValue = this.folderBrowserDialog.SelectedPath;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.layoutControl = new LayoutControl();
			this.FamilyParameter = new TextEdit();
			this.CleanupBackupFiles = new CheckEdit();
			this.Path = new ButtonEdit();
			this.btnOK = new SimpleButton();
			this.btnCancel = new SimpleButton();
			this.FOVParameter = new TextEdit();
			this.layoutRoot = new LayoutControlGroup();
			this.pathItem = new LayoutControlItem();
			this.bottomSpace = new EmptySpaceItem();
			this.okItem = new LayoutControlItem();
			this.cancelItem = new LayoutControlItem();
			this.buttonGap = new EmptySpaceItem();
			this.buttonLeftSpace = new EmptySpaceItem();
			this.cleanupItem = new LayoutControlItem();
			this.familyParameterItem = new LayoutControlItem();
			this.fovParameterItem = new LayoutControlItem();
			this.openFileDialog = new OpenFileDialog();
			this.folderBrowserDialog = new FolderBrowserDialog();
			((ISupportInitialize)this.layoutControl).BeginInit();
			this.layoutControl.SuspendLayout();
			((ISupportInitialize)this.FamilyParameter.Properties).BeginInit();
			((ISupportInitialize)this.CleanupBackupFiles.Properties).BeginInit();
			((ISupportInitialize)this.Path.Properties).BeginInit();
			((ISupportInitialize)this.FOVParameter.Properties).BeginInit();
			((ISupportInitialize)this.layoutRoot).BeginInit();
			((ISupportInitialize)this.pathItem).BeginInit();
			((ISupportInitialize)this.bottomSpace).BeginInit();
			((ISupportInitialize)this.okItem).BeginInit();
			((ISupportInitialize)this.cancelItem).BeginInit();
			((ISupportInitialize)this.buttonGap).BeginInit();
			((ISupportInitialize)this.buttonLeftSpace).BeginInit();
			((ISupportInitialize)this.cleanupItem).BeginInit();
			((ISupportInitialize)this.familyParameterItem).BeginInit();
			((ISupportInitialize)this.fovParameterItem).BeginInit();
			base.SuspendLayout();
			this.layoutControl.AllowCustomization = false;
			this.layoutControl.Controls.Add(this.FamilyParameter);
			this.layoutControl.Controls.Add(this.CleanupBackupFiles);
			this.layoutControl.Controls.Add(this.Path);
			this.layoutControl.Controls.Add(this.btnOK);
			this.layoutControl.Controls.Add(this.btnCancel);
			this.layoutControl.Controls.Add(this.FOVParameter);
			this.layoutControl.Dock = DockStyle.Fill;
			this.layoutControl.Location = new Point(0, 0);
			this.layoutControl.Name = ResourceStrings.GetString(271248846);
			this.layoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new Rectangle?(new Rectangle(1059, 191, 450, 400));
			this.layoutControl.Root = this.layoutRoot;
			this.layoutControl.Size = new Size(684, 261);
			this.layoutControl.TabIndex = 0;
			this.layoutControl.Text = ResourceStrings.GetString(271248846);
			this.FamilyParameter.Location = new Point(12, 68);
			this.FamilyParameter.Name = ResourceStrings.GetString(271195888);
			this.FamilyParameter.Size = new Size(660, 20);
			this.FamilyParameter.StyleController = this.layoutControl;
			this.FamilyParameter.TabIndex = 1;
			this.CleanupBackupFiles.Location = new Point(12, 132);
			this.CleanupBackupFiles.Name = ResourceStrings.GetString(271249207);
			this.CleanupBackupFiles.Properties.Caption = ResourceStrings.GetString(271249176);
			this.CleanupBackupFiles.Size = new Size(660, 19);
			this.CleanupBackupFiles.StyleController = this.layoutControl;
			this.CleanupBackupFiles.TabIndex = 3;
			this.Path.Location = new Point(12, 28);
			this.Path.Name = ResourceStrings.GetString(271312558);
			this.Path.Properties.Buttons.AddRange(new EditorButton[]
			{
				new EditorButton()
			});
			this.Path.Size = new Size(660, 20);
			this.Path.StyleController = this.layoutControl;
			this.Path.TabIndex = 0;
			this.Path.ButtonClick += this.Path_ButtonClick;
			this.btnOK.DialogResult = DialogResult.OK;
			this.btnOK.Location = new Point(526, 226);
			this.btnOK.Name = ResourceStrings.GetString(271233608);
			this.btnOK.Size = new Size(66, 23);
			this.btnOK.StyleController = this.layoutControl;
			this.btnOK.TabIndex = 4;
			this.btnOK.Text = ResourceStrings.GetString(271248651);
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Location = new Point(606, 226);
			this.btnCancel.Name = ResourceStrings.GetString(271248900);
			this.btnCancel.Size = new Size(66, 23);
			this.btnCancel.StyleController = this.layoutControl;
			this.btnCancel.TabIndex = 5;
			this.btnCancel.Text = ResourceStrings.GetString(271248744);
			this.FOVParameter.Location = new Point(12, 108);
			this.FOVParameter.Name = ResourceStrings.GetString(271312484);
			this.FOVParameter.Size = new Size(660, 20);
			this.FOVParameter.StyleController = this.layoutControl;
			this.FOVParameter.TabIndex = 2;
			this.layoutRoot.EnableIndentsWithoutBorders = DefaultBoolean.True;
			this.layoutRoot.GroupBordersVisible = false;
			this.layoutRoot.Items.AddRange(new BaseLayoutItem[]
			{
				this.pathItem,
				this.bottomSpace,
				this.okItem,
				this.cancelItem,
				this.buttonGap,
				this.buttonLeftSpace,
				this.cleanupItem,
				this.familyParameterItem,
				this.fovParameterItem
			});
			this.layoutRoot.Location = new Point(0, 0);
			this.layoutRoot.Name = ResourceStrings.GetString(271248733);
			this.layoutRoot.Size = new Size(684, 261);
			this.layoutRoot.TextVisible = false;
			this.pathItem.Control = this.Path;
			this.pathItem.Location = new Point(0, 0);
			this.pathItem.Name = ResourceStrings.GetString(271248709);
			this.pathItem.Size = new Size(664, 40);
			this.pathItem.Text = ResourceStrings.GetString(271312545);
			this.pathItem.TextLocation = Locations.Top;
			this.pathItem.TextSize = new Size(87, 13);
			this.bottomSpace.AllowHotTrack = false;
			this.bottomSpace.Location = new Point(0, 143);
			this.bottomSpace.Name = ResourceStrings.GetString(271248023);
			this.bottomSpace.Size = new Size(664, 71);
			this.bottomSpace.TextSize = new Size(0, 0);
			this.okItem.Control = this.btnOK;
			this.okItem.CustomizationFormText = ResourceStrings.GetString(271248709);
			this.okItem.Location = new Point(514, 214);
			this.okItem.MaxSize = new Size(70, 27);
			this.okItem.MinSize = new Size(70, 27);
			this.okItem.Name = ResourceStrings.GetString(271248046);
			this.okItem.Size = new Size(70, 27);
			this.okItem.SizeConstraintsType = SizeConstraintsType.Custom;
			this.okItem.Text = ResourceStrings.GetString(271248709);
			this.okItem.TextLocation = Locations.Left;
			this.okItem.TextSize = new Size(0, 0);
			this.okItem.TextVisible = false;
			this.cancelItem.Control = this.btnCancel;
			this.cancelItem.CustomizationFormText = ResourceStrings.GetString(271248046);
			this.cancelItem.Location = new Point(594, 214);
			this.cancelItem.MaxSize = new Size(70, 27);
			this.cancelItem.MinSize = new Size(70, 27);
			this.cancelItem.Name = ResourceStrings.GetString(271244227);
			this.cancelItem.Size = new Size(70, 27);
			this.cancelItem.SizeConstraintsType = SizeConstraintsType.Custom;
			this.cancelItem.Text = ResourceStrings.GetString(271248046);
			this.cancelItem.TextLocation = Locations.Left;
			this.cancelItem.TextSize = new Size(0, 0);
			this.cancelItem.TextVisible = false;
			this.buttonGap.AllowHotTrack = false;
			this.buttonGap.CustomizationFormText = ResourceStrings.GetString(271248023);
			this.buttonGap.Location = new Point(584, 214);
			this.buttonGap.MaxSize = new Size(10, 27);
			this.buttonGap.MinSize = new Size(10, 27);
			this.buttonGap.Name = ResourceStrings.GetString(271248125);
			this.buttonGap.Size = new Size(10, 27);
			this.buttonGap.SizeConstraintsType = SizeConstraintsType.Custom;
			this.buttonGap.Text = ResourceStrings.GetString(271248023);
			this.buttonGap.TextSize = new Size(0, 0);
			this.buttonLeftSpace.AllowHotTrack = false;
			this.buttonLeftSpace.CustomizationFormText = ResourceStrings.GetString(271248125);
			this.buttonLeftSpace.Location = new Point(0, 214);
			this.buttonLeftSpace.Name = ResourceStrings.GetString(271248107);
			this.buttonLeftSpace.Size = new Size(514, 27);
			this.buttonLeftSpace.Text = ResourceStrings.GetString(271248125);
			this.buttonLeftSpace.TextSize = new Size(0, 0);
			this.cleanupItem.Control = this.CleanupBackupFiles;
			this.cleanupItem.Location = new Point(0, 120);
			this.cleanupItem.Name = ResourceStrings.GetString(271230543);
			this.cleanupItem.Size = new Size(664, 23);
			this.cleanupItem.TextSize = new Size(0, 0);
			this.cleanupItem.TextVisible = false;
			this.familyParameterItem.Control = this.FamilyParameter;
			this.familyParameterItem.Location = new Point(0, 40);
			this.familyParameterItem.Name = ResourceStrings.GetString(271244068);
			this.familyParameterItem.Size = new Size(664, 40);
			this.familyParameterItem.Text = ResourceStrings.GetString(271312471);
			this.familyParameterItem.TextLocation = Locations.Top;
			this.familyParameterItem.TextSize = new Size(87, 13);
			this.fovParameterItem.Control = this.FOVParameter;
			this.fovParameterItem.CustomizationFormText = ResourceStrings.GetString(271312471);
			this.fovParameterItem.Location = new Point(0, 80);
			this.fovParameterItem.Name = ResourceStrings.GetString(271236799);
			this.fovParameterItem.Size = new Size(664, 40);
			this.fovParameterItem.Text = ResourceStrings.GetString(271312831);
			this.fovParameterItem.TextLocation = Locations.Top;
			this.fovParameterItem.TextSize = new Size(87, 13);
			this.openFileDialog.FileName = ResourceStrings.GetString(271312804);
			this.openFileDialog.Filter = ResourceStrings.GetString(271312786);
			base.AutoScaleDimensions = new SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.CancelButton = this.btnCancel;
			base.ClientSize = new Size(684, 261);
			base.Controls.Add(this.layoutControl);
			this.MinimumSize = new Size(700, 300);
			base.Name = ResourceStrings.GetString(271312851);
			base.ShowIcon = false;
			base.StartPosition = FormStartPosition.CenterScreen;
			this.Text = ResourceStrings.GetString(271247087);
			((ISupportInitialize)this.layoutControl).EndInit();
			this.layoutControl.ResumeLayout(false);
			((ISupportInitialize)this.FamilyParameter.Properties).EndInit();
			((ISupportInitialize)this.CleanupBackupFiles.Properties).EndInit();
			((ISupportInitialize)this.Path.Properties).EndInit();
			((ISupportInitialize)this.FOVParameter.Properties).EndInit();
			((ISupportInitialize)this.layoutRoot).EndInit();
			((ISupportInitialize)this.pathItem).EndInit();
			((ISupportInitialize)this.bottomSpace).EndInit();
			((ISupportInitialize)this.okItem).EndInit();
			((ISupportInitialize)this.cancelItem).EndInit();
			((ISupportInitialize)this.buttonGap).EndInit();
			((ISupportInitialize)this.buttonLeftSpace).EndInit();
			((ISupportInitialize)this.cleanupItem).EndInit();
			((ISupportInitialize)this.familyParameterItem).EndInit();
			((ISupportInitialize)this.fovParameterItem).EndInit();
			base.ResumeLayout(false);
		}

		private IContainer components = null;

		private LayoutControl layoutControl;

		private LayoutControlGroup layoutRoot;

		public ButtonEdit Path;

		private LayoutControlItem pathItem;

		private EmptySpaceItem bottomSpace;

		private SimpleButton btnOK;

		private SimpleButton btnCancel;

		private LayoutControlItem okItem;

		private LayoutControlItem cancelItem;

		private EmptySpaceItem buttonGap;

		private EmptySpaceItem buttonLeftSpace;

		private LayoutControlItem cleanupItem;

		public CheckEdit CleanupBackupFiles;

		private OpenFileDialog openFileDialog;

		private FolderBrowserDialog folderBrowserDialog;

		public TextEdit FamilyParameter;

		private LayoutControlItem familyParameterItem;

		private LayoutControlItem fovParameterItem;

		public TextEdit FOVParameter;
	}
}
