/*
 * A modal dialog that shows the settings of a LoadFamilyAction for editing: family file path,
 * symbol name, X/Y/Z values, view-specific display flags and Coarse/Medium/Fine detail-level
 * flags. The constructor builds the layout, then copies each action value into its editor. The
 * family path's button opens a file dialog, whose FileOk handler writes the chosen file name back
 * into the path box. The form never writes values back to the action; the edited values stay in
 * the public editor fields, and the OK and Cancel buttons close the dialog with the matching
 * DialogResult.
 */
using CalviRix.Class.Extensions;
using CalviRix.Forms;
using DevExpress.Utils.Svg;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PelteDex.CalviRix.Forms.FamilyManager
{
    public class ConfigLoadFamilyActionForm : DevExpress.XtraEditors.XtraForm
    {
        private DevExpress.XtraLayout.LayoutControl layoutControl;
        private DevExpress.XtraLayout.LayoutControlGroup rootGroup;
        private DevExpress.XtraEditors.SimpleButton okButton;
        private DevExpress.XtraEditors.SimpleButton cancelButton;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem;
        private DevExpress.XtraLayout.EmptySpaceItem bottomEmptySpaceItem;
        private DevExpress.XtraLayout.LayoutControlItem okButtonItem;
        private DevExpress.XtraLayout.LayoutControlItem cancelButtonItem;
        /// <summary>
        /// The editors below are public so code outside the form can read the edited values.
        /// </summary>
        public DevExpress.XtraEditors.TextEdit SymbolName;
        public DevExpress.XtraEditors.ButtonEdit FamilyPath;
        private DevExpress.XtraLayout.LayoutControlItem familyPathItem;
        private DevExpress.XtraLayout.LayoutControlItem symbolNameItem;
        public DevExpress.XtraEditors.SpinEdit X;
        public DevExpress.XtraEditors.SpinEdit Z;
        public DevExpress.XtraEditors.SpinEdit Y;
        private DevExpress.XtraLayout.LayoutControlItem yItem;
        private DevExpress.XtraLayout.LayoutControlItem zItem;
        private DevExpress.XtraLayout.LayoutControlItem xItem;
        private DevExpress.XtraEditors.XtraOpenFileDialog openFileDialog;
        private DevExpress.XtraLayout.LayoutControlGroup visibilityGroup;
        private DevExpress.XtraLayout.LayoutControlGroup detailLevelGroup;
        private DevExpress.XtraLayout.LayoutControlItem coarseDetailLevelItem;
        public DevExpress.XtraEditors.CheckEdit CoarseDetailLevel;
        public DevExpress.XtraEditors.CheckEdit WhenCutInPlanRCPViewSpecificDisplay;
        public DevExpress.XtraEditors.CheckEdit LeftRightViewSpecificDisplay;
        public DevExpress.XtraEditors.CheckEdit FrontBackViewSpecificDisplay;
        public DevExpress.XtraEditors.CheckEdit PlanRCPViewSpecificDisplay;
        public DevExpress.XtraEditors.CheckEdit FineDetailLevel;
        public DevExpress.XtraEditors.CheckEdit MediumDetailLevel;
        private DevExpress.XtraLayout.LayoutControlItem mediumDetailLevelItem;
        private DevExpress.XtraLayout.LayoutControlItem fineDetailLevelItem;
        private DevExpress.XtraLayout.LayoutControlGroup viewSpecificGroup;
        private DevExpress.XtraLayout.LayoutControlItem planRCPItem;
        private DevExpress.XtraLayout.LayoutControlItem frontBackItem;
        private DevExpress.XtraLayout.LayoutControlItem leftRightItem;
        private DevExpress.XtraLayout.LayoutControlItem whenCutInPlanRCPItem;
        private DevExpress.XtraLayout.SimpleLabelItem viewSpecificLabel;
        private IContainer components = null;
        /// <summary>
        /// InitializeComponent must run first, because it creates the editors assigned below. The
        /// action's values then replace the designer defaults, so every check box shows the
        /// action's flag rather than its initial checked state.
        /// </summary>
        public ConfigLoadFamilyActionForm(LoadFamilyAction action)
        {
            this.InitializeComponent();
            this.FamilyPath.Text = action.FamilyPath;
            this.SymbolName.Text = action.SymbolName;
            this.X.Value = action.X;
            this.Y.Value = action.Y;
            this.Z.Value = action.Z;
            this.PlanRCPViewSpecificDisplay.Checked = action.PlanRCPViewSpecificDisplay;
            this.FrontBackViewSpecificDisplay.Checked = action.FrontBackViewSpecificDisplay;
            this.LeftRightViewSpecificDisplay.Checked = action.LeftRightViewSpecificDisplay;
            this.WhenCutInPlanRCPViewSpecificDisplay.Checked = action.WhenCutInPlanRCPViewSpecificDisplay;
            this.CoarseDetailLevel.Checked = action.CoarseDetailLevel;
            this.MediumDetailLevel.Checked = action.MediumDetailLevel;
            this.FineDetailLevel.Checked = action.FineDetailLevel;
        }
        /// <summary>
        /// Runs only when the user confirms a file in the dialog; cancelling leaves FamilyPath
        /// unchanged.
        /// </summary>
        private void OpenFileDialog_FileOk(object a, CancelEventArgs b)
        {
            this.FamilyPath.Text = this.openFileDialog.FileName;
        }
        protected override void Dispose(bool disposing)
        {
            // The components container owns openFileDialog, which was created with it, so
            // disposing the container also releases the dialog.
            bool disposing2 = disposing && this.components != null;
            if (disposing2)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// The BeginInit and SuspendLayout calls hold back layout while every item is configured,
        /// and the matching EndInit and ResumeLayout calls at the end apply it in one pass. The
        /// Load handler added here runs AsTextEdit on X, Y and Z after the constructor has set
        /// their values.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ConfigLoadFamilyActionForm));
            this.layoutControl = new DevExpress.XtraLayout.LayoutControl();
            this.X = new DevExpress.XtraEditors.SpinEdit();
            this.Z = new DevExpress.XtraEditors.SpinEdit();
            this.Y = new DevExpress.XtraEditors.SpinEdit();
            this.SymbolName = new DevExpress.XtraEditors.TextEdit();
            this.FamilyPath = new DevExpress.XtraEditors.ButtonEdit();
            this.okButton = new DevExpress.XtraEditors.SimpleButton();
            this.cancelButton = new DevExpress.XtraEditors.SimpleButton();
            this.rootGroup = new DevExpress.XtraLayout.LayoutControlGroup();
            this.emptySpaceItem = new DevExpress.XtraLayout.EmptySpaceItem();
            this.bottomEmptySpaceItem = new DevExpress.XtraLayout.EmptySpaceItem();
            this.okButtonItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.cancelButtonItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.familyPathItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.symbolNameItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.yItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.zItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.xItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.openFileDialog = new DevExpress.XtraEditors.XtraOpenFileDialog(this.components);
            this.CoarseDetailLevel = new DevExpress.XtraEditors.CheckEdit();
            this.coarseDetailLevelItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.visibilityGroup = new DevExpress.XtraLayout.LayoutControlGroup();
            this.detailLevelGroup = new DevExpress.XtraLayout.LayoutControlGroup();
            this.MediumDetailLevel = new DevExpress.XtraEditors.CheckEdit();
            this.mediumDetailLevelItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.FineDetailLevel = new DevExpress.XtraEditors.CheckEdit();
            this.fineDetailLevelItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.PlanRCPViewSpecificDisplay = new DevExpress.XtraEditors.CheckEdit();
            this.planRCPItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.viewSpecificGroup = new DevExpress.XtraLayout.LayoutControlGroup();
            this.FrontBackViewSpecificDisplay = new DevExpress.XtraEditors.CheckEdit();
            this.frontBackItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.LeftRightViewSpecificDisplay = new DevExpress.XtraEditors.CheckEdit();
            this.leftRightItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.WhenCutInPlanRCPViewSpecificDisplay = new DevExpress.XtraEditors.CheckEdit();
            this.whenCutInPlanRCPItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.viewSpecificLabel = new DevExpress.XtraLayout.SimpleLabelItem();
            ((ISupportInitialize)this.layoutControl).BeginInit();
            this.layoutControl.SuspendLayout();
            ((ISupportInitialize)this.X.Properties).BeginInit();
            ((ISupportInitialize)this.Z.Properties).BeginInit();
            ((ISupportInitialize)this.Y.Properties).BeginInit();
            ((ISupportInitialize)this.SymbolName.Properties).BeginInit();
            ((ISupportInitialize)this.FamilyPath.Properties).BeginInit();
            ((ISupportInitialize)this.rootGroup).BeginInit();
            ((ISupportInitialize)this.emptySpaceItem).BeginInit();
            ((ISupportInitialize)this.bottomEmptySpaceItem).BeginInit();
            ((ISupportInitialize)this.okButtonItem).BeginInit();
            ((ISupportInitialize)this.cancelButtonItem).BeginInit();
            ((ISupportInitialize)this.familyPathItem).BeginInit();
            ((ISupportInitialize)this.symbolNameItem).BeginInit();
            ((ISupportInitialize)this.yItem).BeginInit();
            ((ISupportInitialize)this.zItem).BeginInit();
            ((ISupportInitialize)this.xItem).BeginInit();
            ((ISupportInitialize)this.CoarseDetailLevel.Properties).BeginInit();
            ((ISupportInitialize)this.coarseDetailLevelItem).BeginInit();
            ((ISupportInitialize)this.visibilityGroup).BeginInit();
            ((ISupportInitialize)this.detailLevelGroup).BeginInit();
            ((ISupportInitialize)this.MediumDetailLevel.Properties).BeginInit();
            ((ISupportInitialize)this.mediumDetailLevelItem).BeginInit();
            ((ISupportInitialize)this.FineDetailLevel.Properties).BeginInit();
            ((ISupportInitialize)this.fineDetailLevelItem).BeginInit();
            ((ISupportInitialize)this.PlanRCPViewSpecificDisplay.Properties).BeginInit();
            ((ISupportInitialize)this.planRCPItem).BeginInit();
            ((ISupportInitialize)this.viewSpecificGroup).BeginInit();
            ((ISupportInitialize)this.FrontBackViewSpecificDisplay.Properties).BeginInit();
            ((ISupportInitialize)this.frontBackItem).BeginInit();
            ((ISupportInitialize)this.LeftRightViewSpecificDisplay.Properties).BeginInit();
            ((ISupportInitialize)this.leftRightItem).BeginInit();
            ((ISupportInitialize)this.WhenCutInPlanRCPViewSpecificDisplay.Properties).BeginInit();
            ((ISupportInitialize)this.whenCutInPlanRCPItem).BeginInit();
            ((ISupportInitialize)this.viewSpecificLabel).BeginInit();
            base.SuspendLayout();
            this.layoutControl.Controls.Add(this.WhenCutInPlanRCPViewSpecificDisplay);
            this.layoutControl.Controls.Add(this.LeftRightViewSpecificDisplay);
            this.layoutControl.Controls.Add(this.FrontBackViewSpecificDisplay);
            this.layoutControl.Controls.Add(this.PlanRCPViewSpecificDisplay);
            this.layoutControl.Controls.Add(this.FineDetailLevel);
            this.layoutControl.Controls.Add(this.MediumDetailLevel);
            this.layoutControl.Controls.Add(this.CoarseDetailLevel);
            this.layoutControl.Controls.Add(this.X);
            this.layoutControl.Controls.Add(this.Z);
            this.layoutControl.Controls.Add(this.Y);
            this.layoutControl.Controls.Add(this.SymbolName);
            this.layoutControl.Controls.Add(this.FamilyPath);
            this.layoutControl.Controls.Add(this.okButton);
            this.layoutControl.Controls.Add(this.cancelButton);
            this.layoutControl.Dock = DockStyle.Fill;
            this.layoutControl.Location = new Point(0, 0);
            this.layoutControl.Name = EncodedStrings.Get(1896787722);
            this.layoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new Rectangle?(new Rectangle(804, 118, 650, 400));
            this.layoutControl.Root = this.rootGroup;
            this.layoutControl.Size = new Size(601, 470);
            this.layoutControl.TabIndex = 0;
            this.layoutControl.Text = EncodedStrings.Get(1896787722);
            this.X.EditValue = 0m;
            this.X.Location = new Point(86, 60);
            this.X.Name = EncodedStrings.Get(1896801547);
            this.X.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[]
            {
                new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)
            });
            this.X.Size = new Size(123, 20);
            this.X.StyleController = this.layoutControl;
            this.X.TabIndex = 10;
            this.Z.EditValue = 0m;
            this.Z.Location = new Point(477, 60);
            this.Z.Name = EncodedStrings.Get(1896801539);
            this.Z.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[]
            {
                new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)
            });
            this.Z.Size = new Size(112, 20);
            this.Z.StyleController = this.layoutControl;
            this.Z.TabIndex = 9;
            this.Y.EditValue = 0m;
            this.Y.Location = new Point(287, 60);
            this.Y.Name = EncodedStrings.Get(1896801563);
            this.Y.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[]
            {
                new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)
            });
            this.Y.Size = new Size(112, 20);
            this.Y.StyleController = this.layoutControl;
            this.Y.TabIndex = 8;
            this.SymbolName.Location = new Point(148, 36);
            this.SymbolName.Name = EncodedStrings.Get(1896801555);
            this.SymbolName.Size = new Size(441, 20);
            this.SymbolName.StyleController = this.layoutControl;
            this.SymbolName.TabIndex = 7;
            this.FamilyPath.Location = new Point(148, 12);
            this.FamilyPath.Name = EncodedStrings.Get(1896801632);
            this.FamilyPath.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[]
            {
                new DevExpress.XtraEditors.Controls.EditorButton()
            });
            this.FamilyPath.Size = new Size(441, 20);
            this.FamilyPath.StyleController = this.layoutControl;
            this.FamilyPath.TabIndex = 6;
            this.FamilyPath.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(delegate (object a, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs b)
            {
                this.openFileDialog.ShowDialog(this);
            });
            this.okButton.DialogResult = DialogResult.OK;
            this.okButton.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.TopCenter;
            this.okButton.ImageOptions.SvgImage = (SvgImage)resources.GetObject(EncodedStrings.Get(1896801649));
            this.okButton.Location = new Point(453, 397);
            this.okButton.Name = EncodedStrings.Get(1896801370);
            this.okButton.Size = new Size(66, 61);
            this.okButton.StyleController = this.layoutControl;
            this.okButton.TabIndex = 5;
            this.okButton.Text = EncodedStrings.Get(1896787102);
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.TopCenter;
            this.cancelButton.ImageOptions.SvgImage = (SvgImage)resources.GetObject(EncodedStrings.Get(1896801450));
            this.cancelButton.Location = new Point(523, 397);
            this.cancelButton.Name = EncodedStrings.Get(1896801411);
            this.cancelButton.Size = new Size(66, 61);
            this.cancelButton.StyleController = this.layoutControl;
            this.cancelButton.TabIndex = 5;
            this.cancelButton.Text = EncodedStrings.Get(1896787171);
            this.rootGroup.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.rootGroup.GroupBordersVisible = false;
            this.rootGroup.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[]
            {
                this.emptySpaceItem,
                this.okButtonItem,
                this.cancelButtonItem,
                this.familyPathItem,
                this.symbolNameItem,
                this.yItem,
                this.zItem,
                this.xItem,
                this.visibilityGroup,
                this.bottomEmptySpaceItem
            });
            this.rootGroup.Name = EncodedStrings.Get(1896787188);
            this.rootGroup.Size = new Size(601, 470);
            this.rootGroup.TextVisible = false;
            this.emptySpaceItem.AllowHotTrack = false;
            this.emptySpaceItem.Location = new Point(0, 72);
            this.emptySpaceItem.Name = EncodedStrings.Get(1896786954);
            this.emptySpaceItem.Size = new Size(581, 41);
            this.emptySpaceItem.TextSize = new System.Drawing.Size(0, 0);
            this.bottomEmptySpaceItem.AllowHotTrack = false;
            this.bottomEmptySpaceItem.CustomizationFormText = EncodedStrings.Get(1896786954);
            this.bottomEmptySpaceItem.Location = new Point(0, 385);
            this.bottomEmptySpaceItem.Name = EncodedStrings.Get(1896786964);
            this.bottomEmptySpaceItem.Size = new Size(441, 65);
            this.bottomEmptySpaceItem.Text = EncodedStrings.Get(1896786954);
            this.bottomEmptySpaceItem.TextSize = new System.Drawing.Size(0, 0);
            this.okButtonItem.AppearanceItemCaption.Font = new System.Drawing.Font(EncodedStrings.Get(1896787147), 8.25f);
            this.okButtonItem.AppearanceItemCaption.Options.UseFont = true;
            this.okButtonItem.AppearanceItemCaptionDisabled.Font = new System.Drawing.Font(EncodedStrings.Get(1896787147), 8.25f);
            this.okButtonItem.AppearanceItemCaptionDisabled.Options.UseFont = true;
            this.okButtonItem.Control = this.okButton;
            this.okButtonItem.ControlAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.okButtonItem.CustomizationFormText = EncodedStrings.Get(1896787164);
            this.okButtonItem.Location = new Point(441, 385);
            this.okButtonItem.MaxSize = new Size(70, 65);
            this.okButtonItem.MinSize = new Size(70, 65);
            this.okButtonItem.Name = EncodedStrings.Get(1896786981);
            this.okButtonItem.OptionsPrint.AppearanceItem.Font = new System.Drawing.Font(EncodedStrings.Get(1896787147), 8.25f);
            this.okButtonItem.OptionsPrint.AppearanceItem.Options.UseFont = true;
            this.okButtonItem.OptionsPrint.AppearanceItemControl.Font = new System.Drawing.Font(EncodedStrings.Get(1896787147), 8.25f);
            this.okButtonItem.OptionsPrint.AppearanceItemControl.Options.UseFont = true;
            this.okButtonItem.OptionsPrint.AppearanceItemText.Font = new System.Drawing.Font(EncodedStrings.Get(1896787147), 8.25f);
            this.okButtonItem.OptionsPrint.AppearanceItemText.Options.UseFont = true;
            this.okButtonItem.Size = new Size(70, 65);
            this.okButtonItem.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.okButtonItem.Text = EncodedStrings.Get(1896787164);
            this.okButtonItem.TextLocation = DevExpress.Utils.Locations.Top;
            this.okButtonItem.TextSize = new System.Drawing.Size(0, 0);
            this.okButtonItem.TextVisible = false;
            this.cancelButtonItem.AppearanceItemCaption.Font = new System.Drawing.Font(EncodedStrings.Get(1896787147), 8.25f);
            this.cancelButtonItem.AppearanceItemCaption.Options.UseFont = true;
            this.cancelButtonItem.AppearanceItemCaptionDisabled.Font = new System.Drawing.Font(EncodedStrings.Get(1896787147), 8.25f);
            this.cancelButtonItem.AppearanceItemCaptionDisabled.Options.UseFont = true;
            this.cancelButtonItem.Control = this.cancelButton;
            this.cancelButtonItem.ControlAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.cancelButtonItem.CustomizationFormText = EncodedStrings.Get(1896787164);
            this.cancelButtonItem.Location = new Point(511, 385);
            this.cancelButtonItem.MaxSize = new Size(70, 65);
            this.cancelButtonItem.MinSize = new Size(70, 65);
            this.cancelButtonItem.Name = EncodedStrings.Get(1896782007);
            this.cancelButtonItem.OptionsPrint.AppearanceItem.Font = new System.Drawing.Font(EncodedStrings.Get(1896787147), 8.25f);
            this.cancelButtonItem.OptionsPrint.AppearanceItem.Options.UseFont = true;
            this.cancelButtonItem.OptionsPrint.AppearanceItemControl.Font = new System.Drawing.Font(EncodedStrings.Get(1896787147), 8.25f);
            this.cancelButtonItem.OptionsPrint.AppearanceItemControl.Options.UseFont = true;
            this.cancelButtonItem.OptionsPrint.AppearanceItemText.Font = new System.Drawing.Font(EncodedStrings.Get(1896787147), 8.25f);
            this.cancelButtonItem.OptionsPrint.AppearanceItemText.Options.UseFont = true;
            this.cancelButtonItem.Size = new Size(70, 65);
            this.cancelButtonItem.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.cancelButtonItem.Text = EncodedStrings.Get(1896787164);
            this.cancelButtonItem.TextLocation = DevExpress.Utils.Locations.Top;
            this.cancelButtonItem.TextSize = new System.Drawing.Size(0, 0);
            this.cancelButtonItem.TextVisible = false;
            this.familyPathItem.Control = this.FamilyPath;
            this.familyPathItem.Location = new Point(0, 0);
            this.familyPathItem.Name = EncodedStrings.Get(1896787164);
            this.familyPathItem.Size = new Size(581, 24);
            this.familyPathItem.Text = EncodedStrings.Get(1896800938);
            this.familyPathItem.TextSize = new System.Drawing.Size(124, 13);
            this.symbolNameItem.Control = this.SymbolName;
            this.symbolNameItem.Location = new Point(0, 24);
            this.symbolNameItem.Name = EncodedStrings.Get(1896781980);
            this.symbolNameItem.Size = new Size(581, 24);
            this.symbolNameItem.Text = EncodedStrings.Get(1896800952);
            this.symbolNameItem.TextSize = new System.Drawing.Size(124, 13);
            this.yItem.Control = this.Y;
            this.yItem.Location = new Point(201, 48);
            this.yItem.Name = EncodedStrings.Get(1896800902);
            this.yItem.Size = new Size(190, 24);
            this.yItem.Text = EncodedStrings.Get(1896801563);
            this.yItem.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
            this.yItem.TextSize = new System.Drawing.Size(69, 13);
            this.yItem.TextToControlDistance = 5;
            this.zItem.Control = this.Z;
            this.zItem.Location = new Point(391, 48);
            this.zItem.Name = EncodedStrings.Get(1896801926);
            this.zItem.Size = new Size(190, 24);
            this.zItem.Text = EncodedStrings.Get(1896801539);
            this.zItem.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
            this.zItem.TextSize = new System.Drawing.Size(69, 13);
            this.zItem.TextToControlDistance = 5;
            this.xItem.Control = this.X;
            this.xItem.Location = new Point(0, 48);
            this.xItem.Name = EncodedStrings.Get(1896801809);
            this.xItem.Size = new Size(201, 24);
            this.xItem.Text = EncodedStrings.Get(1896801547);
            this.xItem.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
            this.xItem.TextSize = new System.Drawing.Size(69, 13);
            this.xItem.TextToControlDistance = 5;
            this.openFileDialog.Filter = EncodedStrings.Get(1896801007);
            this.openFileDialog.FileOk += new CancelEventHandler(this.OpenFileDialog_FileOk);
            this.CoarseDetailLevel.EditValue = true;
            this.CoarseDetailLevel.Location = new Point(36, 349);
            this.CoarseDetailLevel.Name = EncodedStrings.Get(1896800987);
            this.CoarseDetailLevel.Properties.Caption = EncodedStrings.Get(1896800803);
            this.CoarseDetailLevel.Size = new Size(174, 20);
            this.CoarseDetailLevel.StyleController = this.layoutControl;
            this.CoarseDetailLevel.TabIndex = 11;
            this.coarseDetailLevelItem.Control = this.CoarseDetailLevel;
            this.coarseDetailLevelItem.Location = new Point(0, 0);
            this.coarseDetailLevelItem.Name = EncodedStrings.Get(1896801856);
            this.coarseDetailLevelItem.Size = new Size(178, 24);
            this.coarseDetailLevelItem.TextSize = new System.Drawing.Size(0, 0);
            this.coarseDetailLevelItem.TextVisible = false;
            this.visibilityGroup.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[]
            {
                this.detailLevelGroup,
                this.viewSpecificGroup
            });
            this.visibilityGroup.Location = new Point(0, 113);
            this.visibilityGroup.Name = EncodedStrings.Get(1896787421);
            this.visibilityGroup.Size = new Size(581, 272);
            this.visibilityGroup.Text = EncodedStrings.Get(1896800820);
            this.detailLevelGroup.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[]
            {
                this.coarseDetailLevelItem,
                this.mediumDetailLevelItem,
                this.fineDetailLevelItem
            });
            this.detailLevelGroup.Location = new Point(0, 158);
            this.detailLevelGroup.Name = EncodedStrings.Get(1896801952);
            this.detailLevelGroup.Size = new Size(557, 69);
            this.detailLevelGroup.Text = EncodedStrings.Get(1896800877);
            this.MediumDetailLevel.EditValue = true;
            this.MediumDetailLevel.Location = new Point(214, 349);
            this.MediumDetailLevel.Name = EncodedStrings.Get(1896800889);
            this.MediumDetailLevel.Properties.Caption = EncodedStrings.Get(1896800833);
            this.MediumDetailLevel.Size = new Size(163, 20);
            this.MediumDetailLevel.StyleController = this.layoutControl;
            this.MediumDetailLevel.TabIndex = 12;
            this.mediumDetailLevelItem.Control = this.MediumDetailLevel;
            this.mediumDetailLevelItem.Location = new Point(178, 0);
            this.mediumDetailLevelItem.Name = EncodedStrings.Get(1896800850);
            this.mediumDetailLevelItem.Size = new Size(167, 24);
            this.mediumDetailLevelItem.TextSize = new System.Drawing.Size(0, 0);
            this.mediumDetailLevelItem.TextVisible = false;
            this.FineDetailLevel.EditValue = true;
            this.FineDetailLevel.Location = new Point(381, 349);
            this.FineDetailLevel.Name = EncodedStrings.Get(1896801211);
            this.FineDetailLevel.Properties.Caption = EncodedStrings.Get(1896801157);
            this.FineDetailLevel.Size = new Size(184, 20);
            this.FineDetailLevel.StyleController = this.layoutControl;
            this.FineDetailLevel.TabIndex = 13;
            this.fineDetailLevelItem.Control = this.FineDetailLevel;
            this.fineDetailLevelItem.Location = new Point(345, 0);
            this.fineDetailLevelItem.Name = EncodedStrings.Get(1896801176);
            this.fineDetailLevelItem.Size = new Size(188, 24);
            this.fineDetailLevelItem.TextSize = new System.Drawing.Size(0, 0);
            this.fineDetailLevelItem.TextVisible = false;
            this.PlanRCPViewSpecificDisplay.EditValue = true;
            this.PlanRCPViewSpecificDisplay.Location = new Point(36, 208);
            this.PlanRCPViewSpecificDisplay.Name = EncodedStrings.Get(1896801278);
            this.PlanRCPViewSpecificDisplay.Properties.Caption = EncodedStrings.Get(1896801247);
            this.PlanRCPViewSpecificDisplay.Size = new Size(529, 20);
            this.PlanRCPViewSpecificDisplay.StyleController = this.layoutControl;
            this.PlanRCPViewSpecificDisplay.TabIndex = 14;
            this.planRCPItem.Control = this.PlanRCPViewSpecificDisplay;
            this.planRCPItem.Location = new Point(0, 17);
            this.planRCPItem.Name = EncodedStrings.Get(1896801070);
            this.planRCPItem.Size = new Size(533, 24);
            this.planRCPItem.TextSize = new System.Drawing.Size(0, 0);
            this.planRCPItem.TextVisible = false;
            this.viewSpecificGroup.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[]
            {
                this.planRCPItem,
                this.frontBackItem,
                this.leftRightItem,
                this.whenCutInPlanRCPItem,
                this.viewSpecificLabel
            });
            this.viewSpecificGroup.Location = new Point(0, 0);
            this.viewSpecificGroup.Name = EncodedStrings.Get(1896801076);
            this.viewSpecificGroup.Size = new Size(557, 158);
            this.viewSpecificGroup.Text = EncodedStrings.Get(1896801050);
            this.FrontBackViewSpecificDisplay.EditValue = true;
            this.FrontBackViewSpecificDisplay.Location = new Point(36, 232);
            this.FrontBackViewSpecificDisplay.Name = EncodedStrings.Get(1896801150);
            this.FrontBackViewSpecificDisplay.Properties.Caption = EncodedStrings.Get(1896801117);
            this.FrontBackViewSpecificDisplay.Size = new Size(529, 20);
            this.FrontBackViewSpecificDisplay.StyleController = this.layoutControl;
            this.FrontBackViewSpecificDisplay.TabIndex = 15;
            this.frontBackItem.Control = this.FrontBackViewSpecificDisplay;
            this.frontBackItem.Location = new Point(0, 41);
            this.frontBackItem.Name = EncodedStrings.Get(1896800426);
            this.frontBackItem.Size = new Size(533, 24);
            this.frontBackItem.TextSize = new System.Drawing.Size(0, 0);
            this.frontBackItem.TextVisible = false;
            this.LeftRightViewSpecificDisplay.EditValue = true;
            this.LeftRightViewSpecificDisplay.Location = new Point(36, 256);
            this.LeftRightViewSpecificDisplay.Name = EncodedStrings.Get(1896800432);
            this.LeftRightViewSpecificDisplay.Properties.Caption = EncodedStrings.Get(1896800495);
            this.LeftRightViewSpecificDisplay.Size = new Size(529, 20);
            this.LeftRightViewSpecificDisplay.StyleController = this.layoutControl;
            this.LeftRightViewSpecificDisplay.TabIndex = 16;
            this.leftRightItem.Control = this.LeftRightViewSpecificDisplay;
            this.leftRightItem.Location = new Point(0, 65);
            this.leftRightItem.Name = EncodedStrings.Get(1896800508);
            this.leftRightItem.Size = new Size(533, 24);
            this.leftRightItem.TextSize = new System.Drawing.Size(0, 0);
            this.leftRightItem.TextVisible = false;
            this.WhenCutInPlanRCPViewSpecificDisplay.Location = new Point(36, 280);
            this.WhenCutInPlanRCPViewSpecificDisplay.Name = EncodedStrings.Get(1896800450);
            this.WhenCutInPlanRCPViewSpecificDisplay.Properties.Caption = EncodedStrings.Get(1896800312);
            this.WhenCutInPlanRCPViewSpecificDisplay.Size = new Size(529, 20);
            this.WhenCutInPlanRCPViewSpecificDisplay.StyleController = this.layoutControl;
            this.WhenCutInPlanRCPViewSpecificDisplay.TabIndex = 17;
            this.whenCutInPlanRCPItem.Control = this.WhenCutInPlanRCPViewSpecificDisplay;
            this.whenCutInPlanRCPItem.Location = new Point(0, 89);
            this.whenCutInPlanRCPItem.Name = EncodedStrings.Get(1896800361);
            this.whenCutInPlanRCPItem.Size = new Size(533, 24);
            this.whenCutInPlanRCPItem.TextSize = new System.Drawing.Size(0, 0);
            this.whenCutInPlanRCPItem.TextVisible = false;
            this.viewSpecificLabel.AllowHotTrack = false;
            this.viewSpecificLabel.Location = new Point(0, 0);
            this.viewSpecificLabel.Name = EncodedStrings.Get(1896787442);
            this.viewSpecificLabel.Size = new Size(533, 17);
            this.viewSpecificLabel.Text = EncodedStrings.Get(1896800335);
            this.viewSpecificLabel.TextSize = new System.Drawing.Size(124, 13);
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(601, 470);
            base.Controls.Add(this.layoutControl);
            base.FormBorderStyle = FormBorderStyle.FixedSingle;
            base.IconOptions.SvgImage = (SvgImage)resources.GetObject(EncodedStrings.Get(1896800686));
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = EncodedStrings.Get(1896800664);
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = EncodedStrings.Get(1896800761);
            this.Load += delegate (object a, EventArgs b)
            {
                this.X.AsTextEdit(true, false, string.Empty);
                this.Y.AsTextEdit(true, false, string.Empty);
                this.Z.AsTextEdit(true, false, string.Empty);
            };
            ((ISupportInitialize)this.layoutControl).EndInit();
            this.layoutControl.ResumeLayout(false);
            ((ISupportInitialize)this.X.Properties).EndInit();
            ((ISupportInitialize)this.Z.Properties).EndInit();
            ((ISupportInitialize)this.Y.Properties).EndInit();
            ((ISupportInitialize)this.SymbolName.Properties).EndInit();
            ((ISupportInitialize)this.FamilyPath.Properties).EndInit();
            ((ISupportInitialize)this.rootGroup).EndInit();
            ((ISupportInitialize)this.emptySpaceItem).EndInit();
            ((ISupportInitialize)this.bottomEmptySpaceItem).EndInit();
            ((ISupportInitialize)this.okButtonItem).EndInit();
            ((ISupportInitialize)this.cancelButtonItem).EndInit();
            ((ISupportInitialize)this.familyPathItem).EndInit();
            ((ISupportInitialize)this.symbolNameItem).EndInit();
            ((ISupportInitialize)this.yItem).EndInit();
            ((ISupportInitialize)this.zItem).EndInit();
            ((ISupportInitialize)this.xItem).EndInit();
            ((ISupportInitialize)this.CoarseDetailLevel.Properties).EndInit();
            ((ISupportInitialize)this.coarseDetailLevelItem).EndInit();
            ((ISupportInitialize)this.visibilityGroup).EndInit();
            ((ISupportInitialize)this.detailLevelGroup).EndInit();
            ((ISupportInitialize)this.MediumDetailLevel.Properties).EndInit();
            ((ISupportInitialize)this.mediumDetailLevelItem).EndInit();
            ((ISupportInitialize)this.FineDetailLevel.Properties).EndInit();
            ((ISupportInitialize)this.fineDetailLevelItem).EndInit();
            ((ISupportInitialize)this.PlanRCPViewSpecificDisplay.Properties).EndInit();
            ((ISupportInitialize)this.planRCPItem).EndInit();
            ((ISupportInitialize)this.viewSpecificGroup).EndInit();
            ((ISupportInitialize)this.FrontBackViewSpecificDisplay.Properties).EndInit();
            ((ISupportInitialize)this.frontBackItem).EndInit();
            ((ISupportInitialize)this.LeftRightViewSpecificDisplay.Properties).EndInit();
            ((ISupportInitialize)this.leftRightItem).EndInit();
            ((ISupportInitialize)this.WhenCutInPlanRCPViewSpecificDisplay.Properties).EndInit();
            ((ISupportInitialize)this.whenCutInPlanRCPItem).EndInit();
            ((ISupportInitialize)this.viewSpecificLabel).EndInit();
            base.ResumeLayout(false);
        }
    }
}
