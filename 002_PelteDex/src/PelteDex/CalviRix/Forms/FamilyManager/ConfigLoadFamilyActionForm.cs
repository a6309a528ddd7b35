/*
 * A modal dialog for editing the settings of a LoadFamilyAction: the family file path, the symbol
 * name, X/Y/Z insertion offsets, four view-specific display flags and three detail-level flags.
 * The constructor builds the controls and then copies the action's current values into the public
 * editors. Those editors stay readable after the dialog closes, and OK and Cancel close it with
 * the matching DialogResult. The browse button on the path field opens a file dialog filtered to
 * .RFA files, and a chosen file's name is written back into the path field.
 */
using PelteDex.CommonFunctions;
using CalviRix.Forms;
using DevExpress.Utils.Svg;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraLayout;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CalviRix.Class.Extensions;
using DevExpress.XtraEditors.DXErrorProvider;

namespace PelteDex.CalviRix.Forms.FamilyManager
{
    public class ConfigLoadFamilyActionForm : XtraForm
    {
        /// <summary>
        /// Holds components created with it, such as the open-file dialog, so Dispose can release
        /// them together.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Disposed
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region InitializeComponent
        /// <summary>
        /// Creates, configures and lays out every control, wires the path browse button and the
        /// dialog's FileOk handler, and hooks Load so the three spin editors get AsTextEdit once
        /// the form is shown.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.layoutControl = new DevExpress.XtraLayout.LayoutControl();
            this.X = new DevExpress.XtraEditors.SpinEdit();
            this.Z = new DevExpress.XtraEditors.SpinEdit();
            this.Y = new DevExpress.XtraEditors.SpinEdit();
            this.SymbolName = new DevExpress.XtraEditors.TextEdit();
            this.FamilyPath = new DevExpress.XtraEditors.ButtonEdit();
            this.okButton = new DevExpress.XtraEditors.SimpleButton();
            this.cancelButton = new DevExpress.XtraEditors.SimpleButton();
            this.rootGroup = new DevExpress.XtraLayout.LayoutControlGroup();
            this.topEmptySpaceItem = new DevExpress.XtraLayout.EmptySpaceItem();
            this.bottomEmptySpaceItem = new DevExpress.XtraLayout.EmptySpaceItem();
            this.okButtonItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.cancelButtonItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.familyPathItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.symbolNameItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.offsetYItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.offsetZItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.offsetXItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.openFamilyDialog = new DevExpress.XtraEditors.XtraOpenFileDialog(this.components);
            this.CoarseDetailLevel = new DevExpress.XtraEditors.CheckEdit();
            this.coarseDetailLevelItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.familyDisplayGroup = new DevExpress.XtraLayout.LayoutControlGroup();
            this.detailLevelsGroup = new DevExpress.XtraLayout.LayoutControlGroup();
            this.MediumDetailLevel = new DevExpress.XtraEditors.CheckEdit();
            this.mediumDetailLevelItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.FineDetailLevel = new DevExpress.XtraEditors.CheckEdit();
            this.fineDetailLevelItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.PlanRCPViewSpecificDisplay = new DevExpress.XtraEditors.CheckEdit();
            this.planRcpItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.viewSpecificDisplayGroup = new DevExpress.XtraLayout.LayoutControlGroup();
            this.FrontBackViewSpecificDisplay = new DevExpress.XtraEditors.CheckEdit();
            this.frontBackItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.LeftRightViewSpecificDisplay = new DevExpress.XtraEditors.CheckEdit();
            this.leftRightItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.WhenCutInPlanRCPViewSpecificDisplay = new DevExpress.XtraEditors.CheckEdit();
            this.whenCutInPlanRcpItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.hintLabelItem = new DevExpress.XtraLayout.SimpleLabelItem();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl)).BeginInit();
            this.layoutControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.X.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Z.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Y.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SymbolName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.FamilyPath.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rootGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.topEmptySpaceItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bottomEmptySpaceItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.okButtonItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cancelButtonItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.familyPathItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.symbolNameItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.offsetYItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.offsetZItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.offsetXItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CoarseDetailLevel.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.coarseDetailLevelItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.familyDisplayGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.detailLevelsGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.MediumDetailLevel.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mediumDetailLevelItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.FineDetailLevel.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fineDetailLevelItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PlanRCPViewSpecificDisplay.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.planRcpItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.viewSpecificDisplayGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.FrontBackViewSpecificDisplay.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.frontBackItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LeftRightViewSpecificDisplay.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.leftRightItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.WhenCutInPlanRCPViewSpecificDisplay.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.whenCutInPlanRcpItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.hintLabelItem)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControl
            // 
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
            this.layoutControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl.Location = new System.Drawing.Point(0, 0);
            this.layoutControl.Name = "layoutControl1";
            this.layoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(804, 118, 650, 400);
            this.layoutControl.Root = this.rootGroup;
            this.layoutControl.Size = new System.Drawing.Size(601, 470);
            this.layoutControl.TabIndex = 0;
            this.layoutControl.Text = "layoutControl1";
            // 
            // X
            // 
            this.X.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.X.Location = new System.Drawing.Point(86, 60);
            this.X.Name = "X";
            this.X.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.X.Size = new System.Drawing.Size(123, 20);
            this.X.StyleController = this.layoutControl;
            this.X.TabIndex = 10;
            // 
            // Z
            // 
            this.Z.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.Z.Location = new System.Drawing.Point(477, 60);
            this.Z.Name = "Z";
            this.Z.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.Z.Size = new System.Drawing.Size(112, 20);
            this.Z.StyleController = this.layoutControl;
            this.Z.TabIndex = 9;
            // 
            // Y
            // 
            this.Y.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.Y.Location = new System.Drawing.Point(287, 60);
            this.Y.Name = "Y";
            this.Y.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.Y.Size = new System.Drawing.Size(112, 20);
            this.Y.StyleController = this.layoutControl;
            this.Y.TabIndex = 8;
            // 
            // SymbolName
            // 
            this.SymbolName.Location = new System.Drawing.Point(148, 36);
            this.SymbolName.Name = "SymbolName";
            this.SymbolName.Size = new System.Drawing.Size(441, 20);
            this.SymbolName.StyleController = this.layoutControl;
            this.SymbolName.TabIndex = 7;
            // 
            // FamilyPath
            // 
            this.FamilyPath.Location = new System.Drawing.Point(148, 12);
            this.FamilyPath.Name = "FamilyPath";
            this.FamilyPath.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.FamilyPath.Size = new System.Drawing.Size(441, 20);
            this.FamilyPath.StyleController = this.layoutControl;
            this.FamilyPath.TabIndex = 6;
            this.FamilyPath.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.FamilyPathSelect);
            // 
            // okButton
            // 
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.TopCenter;
            this.okButton.Location = new System.Drawing.Point(453, 397);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(66, 61);
            this.okButton.StyleController = this.layoutControl;
            this.okButton.TabIndex = 5;
            this.okButton.Text = "ОК";
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.TopCenter;
            this.cancelButton.Location = new System.Drawing.Point(523, 397);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(66, 61);
            this.cancelButton.StyleController = this.layoutControl;
            this.cancelButton.TabIndex = 5;
            this.cancelButton.Text = "Отмена";
            // 
            // rootGroup
            // 
            this.rootGroup.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.rootGroup.GroupBordersVisible = false;
            this.rootGroup.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.topEmptySpaceItem,
            this.okButtonItem,
            this.cancelButtonItem,
            this.familyPathItem,
            this.symbolNameItem,
            this.offsetYItem,
            this.offsetZItem,
            this.offsetXItem,
            this.familyDisplayGroup,
            this.bottomEmptySpaceItem});
            this.rootGroup.Name = "Root";
            this.rootGroup.Size = new System.Drawing.Size(601, 470);
            this.rootGroup.TextVisible = false;
            // 
            // topEmptySpaceItem
            // 
            this.topEmptySpaceItem.AllowHotTrack = false;
            this.topEmptySpaceItem.Location = new System.Drawing.Point(0, 72);
            this.topEmptySpaceItem.Name = "AutoGeneratedGroup0";
            this.topEmptySpaceItem.Size = new System.Drawing.Size(581, 41);
            this.topEmptySpaceItem.TextSize = new System.Drawing.Size(0, 0);
            // 
            // bottomEmptySpaceItem
            // 
            this.bottomEmptySpaceItem.AllowHotTrack = false;
            this.bottomEmptySpaceItem.CustomizationFormText = "AutoGeneratedGroup0";
            this.bottomEmptySpaceItem.Location = new System.Drawing.Point(0, 385);
            this.bottomEmptySpaceItem.Name = "AutoGeneratedGroup1";
            this.bottomEmptySpaceItem.Size = new System.Drawing.Size(441, 65);
            this.bottomEmptySpaceItem.Text = "AutoGeneratedGroup0";
            this.bottomEmptySpaceItem.TextSize = new System.Drawing.Size(0, 0);
            // 
            // okButtonItem
            // 
            this.okButtonItem.AppearanceItemCaption.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.okButtonItem.AppearanceItemCaption.Options.UseFont = true;
            this.okButtonItem.AppearanceItemCaptionDisabled.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.okButtonItem.AppearanceItemCaptionDisabled.Options.UseFont = true;
            this.okButtonItem.Control = this.okButton;
            this.okButtonItem.ControlAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.okButtonItem.CustomizationFormText = "simpleButton1";
            this.okButtonItem.Location = new System.Drawing.Point(441, 385);
            this.okButtonItem.MaxSize = new System.Drawing.Size(70, 65);
            this.okButtonItem.MinSize = new System.Drawing.Size(70, 65);
            this.okButtonItem.Name = "okButtonItem";
            this.okButtonItem.OptionsPrint.AppearanceItem.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.okButtonItem.OptionsPrint.AppearanceItem.Options.UseFont = true;
            this.okButtonItem.OptionsPrint.AppearanceItemControl.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.okButtonItem.OptionsPrint.AppearanceItemControl.Options.UseFont = true;
            this.okButtonItem.OptionsPrint.AppearanceItemText.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.okButtonItem.OptionsPrint.AppearanceItemText.Options.UseFont = true;
            this.okButtonItem.Size = new System.Drawing.Size(70, 65);
            this.okButtonItem.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.okButtonItem.Text = "simpleButton1";
            this.okButtonItem.TextLocation = DevExpress.Utils.Locations.Top;
            this.okButtonItem.TextSize = new System.Drawing.Size(0, 0);
            this.okButtonItem.TextVisible = false;
            // 
            // cancelButtonItem
            // 
            this.cancelButtonItem.AppearanceItemCaption.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.cancelButtonItem.AppearanceItemCaption.Options.UseFont = true;
            this.cancelButtonItem.AppearanceItemCaptionDisabled.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.cancelButtonItem.AppearanceItemCaptionDisabled.Options.UseFont = true;
            this.cancelButtonItem.Control = this.cancelButton;
            this.cancelButtonItem.ControlAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.cancelButtonItem.CustomizationFormText = "simpleButton1";
            this.cancelButtonItem.Location = new System.Drawing.Point(511, 385);
            this.cancelButtonItem.MaxSize = new System.Drawing.Size(70, 65);
            this.cancelButtonItem.MinSize = new System.Drawing.Size(70, 65);
            this.cancelButtonItem.Name = "cancelButtonItem";
            this.cancelButtonItem.OptionsPrint.AppearanceItem.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.cancelButtonItem.OptionsPrint.AppearanceItem.Options.UseFont = true;
            this.cancelButtonItem.OptionsPrint.AppearanceItemControl.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.cancelButtonItem.OptionsPrint.AppearanceItemControl.Options.UseFont = true;
            this.cancelButtonItem.OptionsPrint.AppearanceItemText.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.cancelButtonItem.OptionsPrint.AppearanceItemText.Options.UseFont = true;
            this.cancelButtonItem.Size = new System.Drawing.Size(70, 65);
            this.cancelButtonItem.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.cancelButtonItem.Text = "simpleButton1";
            this.cancelButtonItem.TextLocation = DevExpress.Utils.Locations.Top;
            this.cancelButtonItem.TextSize = new System.Drawing.Size(0, 0);
            this.cancelButtonItem.TextVisible = false;
            // 
            // familyPathItem
            // 
            this.familyPathItem.Control = this.FamilyPath;
            this.familyPathItem.Location = new System.Drawing.Point(0, 0);
            this.familyPathItem.Name = "simpleButton1";
            this.familyPathItem.Size = new System.Drawing.Size(581, 24);
            this.familyPathItem.Text = "Файл семейства";
            this.familyPathItem.TextSize = new System.Drawing.Size(124, 13);
            // 
            // symbolNameItem
            // 
            this.symbolNameItem.Control = this.SymbolName;
            this.symbolNameItem.Location = new System.Drawing.Point(0, 24);
            this.symbolNameItem.Name = "symbolNameItem";
            this.symbolNameItem.Size = new System.Drawing.Size(581, 24);
            this.symbolNameItem.Text = "Имя типоразмера";
            this.symbolNameItem.TextSize = new System.Drawing.Size(124, 13);
            // 
            // offsetYItem
            // 
            this.offsetYItem.Control = this.Y;
            this.offsetYItem.Location = new System.Drawing.Point(201, 48);
            this.offsetYItem.Name = "offsetYItem";
            this.offsetYItem.Size = new System.Drawing.Size(190, 24);
            this.offsetYItem.Text = "Y";
            this.offsetYItem.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            this.offsetYItem.TextSize = new System.Drawing.Size(69, 13);
            this.offsetYItem.TextToControlDistance = 5;
            // 
            // offsetZItem
            // 
            this.offsetZItem.Control = this.Z;
            this.offsetZItem.Location = new System.Drawing.Point(391, 48);
            this.offsetZItem.Name = "offsetZItem";
            this.offsetZItem.Size = new System.Drawing.Size(190, 24);
            this.offsetZItem.Text = "Z";
            this.offsetZItem.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            this.offsetZItem.TextSize = new System.Drawing.Size(69, 13);
            this.offsetZItem.TextToControlDistance = 5;
            // 
            // offsetXItem
            // 
            this.offsetXItem.Control = this.X;
            this.offsetXItem.Location = new System.Drawing.Point(0, 48);
            this.offsetXItem.Name = "offsetXItem";
            this.offsetXItem.Size = new System.Drawing.Size(201, 24);
            this.offsetXItem.Text = "X";
            this.offsetXItem.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            this.offsetXItem.TextSize = new System.Drawing.Size(69, 13);
            this.offsetXItem.TextToControlDistance = 5;
            // 
            // openFamilyDialog
            // 
            this.openFamilyDialog.Filter = "Файлы .RFA|*.RFA";
            this.openFamilyDialog.FileOk += (sender, e) =>
            {
                this.FamilyPath.Text = this.openFamilyDialog.FileName;
            };
            // 
            // CoarseDetailLevel
            // 
            this.CoarseDetailLevel.EditValue = true;
            this.CoarseDetailLevel.Location = new System.Drawing.Point(36, 349);
            this.CoarseDetailLevel.Name = "CoarseDetailLevel";
            this.CoarseDetailLevel.Properties.Caption = "На крупном;";
            this.CoarseDetailLevel.Size = new System.Drawing.Size(174, 20);
            this.CoarseDetailLevel.StyleController = this.layoutControl;
            this.CoarseDetailLevel.TabIndex = 11;
            // 
            // coarseDetailLevelItem
            // 
            this.coarseDetailLevelItem.Control = this.CoarseDetailLevel;
            this.coarseDetailLevelItem.Location = new System.Drawing.Point(0, 0);
            this.coarseDetailLevelItem.Name = "coarseDetailLevelItem";
            this.coarseDetailLevelItem.Size = new System.Drawing.Size(178, 24);
            this.coarseDetailLevelItem.TextSize = new System.Drawing.Size(0, 0);
            this.coarseDetailLevelItem.TextVisible = false;
            // 
            // familyDisplayGroup
            // 
            this.familyDisplayGroup.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.detailLevelsGroup,
            this.viewSpecificDisplayGroup});
            this.familyDisplayGroup.Location = new System.Drawing.Point(0, 113);
            this.familyDisplayGroup.Name = "familyDisplayGroup";
            this.familyDisplayGroup.Size = new System.Drawing.Size(581, 272);
            this.familyDisplayGroup.Text = "Уровень детализации семейства";
            // 
            // detailLevelsGroup
            // 
            this.detailLevelsGroup.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.coarseDetailLevelItem,
            this.mediumDetailLevelItem,
            this.fineDetailLevelItem});
            this.detailLevelsGroup.Location = new System.Drawing.Point(0, 158);
            this.detailLevelsGroup.Name = "detailLevelsGroup";
            this.detailLevelsGroup.Size = new System.Drawing.Size(557, 69);
            this.detailLevelsGroup.Text = "Уровни детализации, в которых семейство будет загружено в рабочий набор";
            // 
            // MediumDetailLevel
            // 
            this.MediumDetailLevel.EditValue = true;
            this.MediumDetailLevel.Location = new System.Drawing.Point(214, 349);
            this.MediumDetailLevel.Name = "MediumDetailLevel";
            this.MediumDetailLevel.Properties.Caption = "На среднем;";
            this.MediumDetailLevel.Size = new System.Drawing.Size(163, 20);
            this.MediumDetailLevel.StyleController = this.layoutControl;
            this.MediumDetailLevel.TabIndex = 12;
            // 
            // mediumDetailLevelItem
            // 
            this.mediumDetailLevelItem.Control = this.MediumDetailLevel;
            this.mediumDetailLevelItem.Location = new System.Drawing.Point(178, 0);
            this.mediumDetailLevelItem.Name = "mediumDetailLevelItem";
            this.mediumDetailLevelItem.Size = new System.Drawing.Size(167, 24);
            this.mediumDetailLevelItem.TextSize = new System.Drawing.Size(0, 0);
            this.mediumDetailLevelItem.TextVisible = false;
            // 
            // FineDetailLevel
            // 
            this.FineDetailLevel.EditValue = true;
            this.FineDetailLevel.Location = new System.Drawing.Point(381, 349);
            this.FineDetailLevel.Name = "FineDetailLevel";
            this.FineDetailLevel.Properties.Caption = "На мелком.";
            this.FineDetailLevel.Size = new System.Drawing.Size(184, 20);
            this.FineDetailLevel.StyleController = this.layoutControl;
            this.FineDetailLevel.TabIndex = 13;
            // 
            // fineDetailLevelItem
            // 
            this.fineDetailLevelItem.Control = this.FineDetailLevel;
            this.fineDetailLevelItem.Location = new System.Drawing.Point(345, 0);
            this.fineDetailLevelItem.Name = "fineDetailLevelItem";
            this.fineDetailLevelItem.Size = new System.Drawing.Size(188, 24);
            this.fineDetailLevelItem.TextSize = new System.Drawing.Size(0, 0);
            this.fineDetailLevelItem.TextVisible = false;
            // 
            // PlanRCPViewSpecificDisplay
            // 
            this.PlanRCPViewSpecificDisplay.EditValue = true;
            this.PlanRCPViewSpecificDisplay.Location = new System.Drawing.Point(36, 208);
            this.PlanRCPViewSpecificDisplay.Name = "PlanRCPViewSpecificDisplay";
            this.PlanRCPViewSpecificDisplay.Properties.Caption = "Всегда отображать элементы проекции модуля из вида в плане/вида отражения потолка" +
    " (формат отображения — вид в плане/вид отражения потолка);";
            this.PlanRCPViewSpecificDisplay.Size = new System.Drawing.Size(529, 20);
            this.PlanRCPViewSpecificDisplay.StyleController = this.layoutControl;
            this.PlanRCPViewSpecificDisplay.TabIndex = 14;
            // 
            // planRcpItem
            // 
            this.planRcpItem.Control = this.PlanRCPViewSpecificDisplay;
            this.planRcpItem.Location = new System.Drawing.Point(0, 17);
            this.planRcpItem.Name = "planRcpItem";
            this.planRcpItem.Size = new System.Drawing.Size(533, 24);
            this.planRcpItem.TextSize = new System.Drawing.Size(0, 0);
            this.planRcpItem.TextVisible = false;
            // 
            // viewSpecificDisplayGroup
            // 
            this.viewSpecificDisplayGroup.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.planRcpItem,
            this.frontBackItem,
            this.leftRightItem,
            this.whenCutInPlanRcpItem,
            this.hintLabelItem});
            this.viewSpecificDisplayGroup.Location = new System.Drawing.Point(0, 0);
            this.viewSpecificDisplayGroup.Name = "viewSpecificDisplayGroup";
            this.viewSpecificDisplayGroup.Size = new System.Drawing.Size(557, 158);
            this.viewSpecificDisplayGroup.Text = "Отображение семейства в атрибуте \"Отобразить вид\"";
            // 
            // FrontBackViewSpecificDisplay
            // 
            this.FrontBackViewSpecificDisplay.EditValue = true;
            this.FrontBackViewSpecificDisplay.Location = new System.Drawing.Point(36, 232);
            this.FrontBackViewSpecificDisplay.Name = "FrontBackViewSpecificDisplay";
            this.FrontBackViewSpecificDisplay.Properties.Caption = "Всегда отображать элементы проекции модуля из вида спереди/сзади (формат отображе" +
    "ния — вид спереди/сзади);";
            this.FrontBackViewSpecificDisplay.Size = new System.Drawing.Size(529, 20);
            this.FrontBackViewSpecificDisplay.StyleController = this.layoutControl;
            this.FrontBackViewSpecificDisplay.TabIndex = 15;
            // 
            // frontBackItem
            // 
            this.frontBackItem.Control = this.FrontBackViewSpecificDisplay;
            this.frontBackItem.Location = new System.Drawing.Point(0, 41);
            this.frontBackItem.Name = "frontBackItem";
            this.frontBackItem.Size = new System.Drawing.Size(533, 24);
            this.frontBackItem.TextSize = new System.Drawing.Size(0, 0);
            this.frontBackItem.TextVisible = false;
            // 
            // LeftRightViewSpecificDisplay
            // 
            this.LeftRightViewSpecificDisplay.EditValue = true;
            this.LeftRightViewSpecificDisplay.Location = new System.Drawing.Point(36, 256);
            this.LeftRightViewSpecificDisplay.Name = "LeftRightViewSpecificDisplay";
            this.LeftRightViewSpecificDisplay.Properties.Caption = "Всегда отображать элементы проекции модуля из вида слева/справа (формат отображен" +
    "ия — вид слева/справа);";
            this.LeftRightViewSpecificDisplay.Size = new System.Drawing.Size(529, 20);
            this.LeftRightViewSpecificDisplay.StyleController = this.layoutControl;
            this.LeftRightViewSpecificDisplay.TabIndex = 16;
            // 
            // leftRightItem
            // 
            this.leftRightItem.Control = this.LeftRightViewSpecificDisplay;
            this.leftRightItem.Location = new System.Drawing.Point(0, 65);
            this.leftRightItem.Name = "leftRightItem";
            this.leftRightItem.Size = new System.Drawing.Size(533, 24);
            this.leftRightItem.TextSize = new System.Drawing.Size(0, 0);
            this.leftRightItem.TextVisible = false;
            // 
            // WhenCutInPlanRCPViewSpecificDisplay
            // 
            this.WhenCutInPlanRCPViewSpecificDisplay.Location = new System.Drawing.Point(36, 280);
            this.WhenCutInPlanRCPViewSpecificDisplay.Name = "WhenCutInPlanRCPViewSpecificDisplay";
            this.WhenCutInPlanRCPViewSpecificDisplay.Properties.Caption = "Если модуль разрезан в виде в плане/в виде отражения потолка\r\n (формат отображения " +
    "— вид в плане/вид отражения потолка), отображать элементы проекции модуля, в карт" +
    "ах видимости, только в этих видах;";
            this.WhenCutInPlanRCPViewSpecificDisplay.Size = new System.Drawing.Size(529, 20);
            this.WhenCutInPlanRCPViewSpecificDisplay.StyleController = this.layoutControl;
            this.WhenCutInPlanRCPViewSpecificDisplay.TabIndex = 17;
            // 
            // whenCutInPlanRcpItem
            // 
            this.whenCutInPlanRcpItem.Control = this.WhenCutInPlanRCPViewSpecificDisplay;
            this.whenCutInPlanRcpItem.Location = new System.Drawing.Point(0, 89);
            this.whenCutInPlanRcpItem.Name = "whenCutInPlanRcpItem";
            this.whenCutInPlanRcpItem.Size = new System.Drawing.Size(533, 24);
            this.whenCutInPlanRcpItem.TextSize = new System.Drawing.Size(0, 0);
            this.whenCutInPlanRcpItem.TextVisible = false;
            // 
            // hintLabelItem
            // 
            this.hintLabelItem.AllowHotTrack = false;
            this.hintLabelItem.Location = new System.Drawing.Point(0, 0);
            this.hintLabelItem.Name = "hintLabelItem";
            this.hintLabelItem.Size = new System.Drawing.Size(533, 17);
            this.hintLabelItem.Text = "Данные значения автоматически будут применены в будущем, если они будут изменены " +
    "на карточке объекта \"Модуль\"";
            this.hintLabelItem.TextSize = new System.Drawing.Size(124, 13);
            // 
            // ConfigLoadFamilyActionForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(601, 470);
            this.Controls.Add(this.layoutControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GridConfigControl";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "PelteDex - Создать график этажей со штриховкой";
            this.Load += (sender, e) =>
            {
                this.X.AsTextEdit(true, false);
                this.Y.AsTextEdit(true, false);
                this.Z.AsTextEdit(true, false);
            };
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl)).EndInit();
            this.layoutControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.X.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Z.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Y.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SymbolName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.FamilyPath.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rootGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.topEmptySpaceItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bottomEmptySpaceItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.okButtonItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cancelButtonItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.familyPathItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.symbolNameItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.offsetYItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.offsetZItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.offsetXItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CoarseDetailLevel.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.coarseDetailLevelItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.familyDisplayGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.detailLevelsGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.MediumDetailLevel.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mediumDetailLevelItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.FineDetailLevel.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fineDetailLevelItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PlanRCPViewSpecificDisplay.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.planRcpItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.viewSpecificDisplayGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.FrontBackViewSpecificDisplay.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.frontBackItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LeftRightViewSpecificDisplay.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.leftRightItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.WhenCutInPlanRCPViewSpecificDisplay.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.whenCutInPlanRcpItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.hintLabelItem)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

        private LayoutControl layoutControl;
        private LayoutControlGroup rootGroup;
        private SimpleButton okButton;
        private SimpleButton cancelButton;
        private EmptySpaceItem topEmptySpaceItem;
        private EmptySpaceItem bottomEmptySpaceItem;
        private LayoutControlItem okButtonItem;
        private LayoutControlItem cancelButtonItem;
        /// <summary>
        /// These editors are public so the owner of the dialog can read the edited values directly
        /// from them.
        /// </summary>
        public TextEdit SymbolName;
        public ButtonEdit FamilyPath;
        private LayoutControlItem familyPathItem;
        private LayoutControlItem symbolNameItem;
        public SpinEdit X;
        public SpinEdit Z;
        public SpinEdit Y;
        private LayoutControlItem offsetYItem;
        private LayoutControlItem offsetZItem;
        private LayoutControlItem offsetXItem;
        private XtraOpenFileDialog openFamilyDialog;
        private LayoutControlGroup familyDisplayGroup;
        private LayoutControlGroup detailLevelsGroup;
        private LayoutControlItem coarseDetailLevelItem;
        public CheckEdit CoarseDetailLevel;
        public CheckEdit WhenCutInPlanRCPViewSpecificDisplay;
        public CheckEdit LeftRightViewSpecificDisplay;
        public CheckEdit FrontBackViewSpecificDisplay;
        public CheckEdit PlanRCPViewSpecificDisplay;
        public CheckEdit FineDetailLevel;
        public CheckEdit MediumDetailLevel;
        private LayoutControlItem mediumDetailLevelItem;
        private LayoutControlItem fineDetailLevelItem;
        private LayoutControlGroup viewSpecificDisplayGroup;
        private LayoutControlItem planRcpItem;
        private LayoutControlItem frontBackItem;
        private LayoutControlItem leftRightItem;
        private LayoutControlItem whenCutInPlanRcpItem;
        private SimpleLabelItem hintLabelItem;

        /// <summary>
        /// InitializeComponent must run first because the editors assigned below do not exist until
        /// it creates them.
        /// </summary>
        public ConfigLoadFamilyActionForm(global::CalviRix.Forms.LoadFamilyAction action)
        {
            this.InitializeComponent();
            this.LoadSvgIcons();

            //Инициализация начальных значений;
            this.FamilyPath.Text = action.FamilyPath;
            // Values from the action replace the designer defaults, so all seven check boxes end
            // up matching the action rather than the designer's initial checked states.
            this.SymbolName.Text = action.SymbolName;
            
            this.X.Value = action.InsertX;
            this.Y.Value = action.InsertY;
            this.Z.Value = action.InsertZ;
            
            this.PlanRCPViewSpecificDisplay.Checked = action.PlanRCPViewSpecificDisplay;
            this.FrontBackViewSpecificDisplay.Checked = action.FrontBackViewSpecificDisplay;
            this.LeftRightViewSpecificDisplay.Checked = action.LeftRightViewSpecificDisplay;
            this.WhenCutInPlanRCPViewSpecificDisplay.Checked = action.WhenCutInPlanRCPViewSpecificDisplay;

            this.CoarseDetailLevel.Checked = action.CoarseDetailLevel;
            this.MediumDetailLevel.Checked = action.MediumDetailLevel;
            this.FineDetailLevel.Checked = action.FineDetailLevel;
        }

        /// <summary>
        /// Loads SVG icons for the OK and Cancel buttons and for the window from fixed absolute
        /// paths.
        /// </summary>
        private void LoadSvgIcons()
        {
            SvgImage svg = SvgImageHelper.LoadSvgFromFile(@"F:\!!! Отдел mes2\12.5. Плагин PelteDex\ЗАДАЧИ\АТОМ Джет 1 хвостовой отсек\40.9.13 Значения по умолчанию в функции \06 02 Файлов － 02 01 главный корпус\SVG(4)\save.svg");
            // When the helper returns null, the button keeps its designer appearance with no
            // image.
            if (svg != null) this.okButton.ImageOptions.SvgImage = svg;

            svg = SvgImageHelper.LoadSvgFromFile(@"F:\!!! Отдел mes2\12.5. Плагин PelteDex\ЗАДАЧИ\АТОМ Джет 1 хвостовой отсек\40.9.13 Значения по умолчанию в функции \06 02 Файлов － 02 01 главный корпус\SVG(4)\cancel.svg");
            if (svg != null) this.cancelButton.ImageOptions.SvgImage = svg;

            svg = SvgImageHelper.LoadSvgFromFile(@"F:\!!! Отдел mes2\12.5. Плагин PelteDex\ЗАДАЧИ\АТОМ Джет 1 хвостовой отсек\40.9.13 Значения по умолчанию в функции \06 02 Файлов － 02 01 главный корпус\SVG(4)\CalviRix_01H.svg");
            if (svg != null) this.IconOptions.SvgImage = svg;
        }

        private void FamilyPathSelect(object sender, ButtonPressedEventArgs e)
        {
            // The dialog's result is ignored here because the FileOk handler set up in
            // InitializeComponent fills FamilyPath; if the user cancels, the current path is left
            // unchanged.
            this.openFamilyDialog.ShowDialog(this);
        }
    }
}
