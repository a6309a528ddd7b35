/*
 * A DevExpress dialog that edits one persisted drawing option through a single checkbox. When the
 * form loads, it reloads Settings and copies CutFOVin3dView into the checkbox. Apply writes the
 * checkbox back to Settings, saves, and closes the form with OK through its DialogResult. Exit
 * closes with Cancel and writes nothing. Reset only clears the checkbox.
 */
using Autodesk.Revit.DB;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraPrinting;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using x = DevExpress.XtraEditors;
using PelteDex.PluginSettings;
using Settings = PelteDex.PluginSettings.Settings;

namespace PelteDex.CommonForms
{
    /// <summary>
    /// 辅助绘图设置窗口。
    /// </summary>
    public class xtraFormSettings : DevExpress.XtraEditors.XtraForm
    {
            #region Private properties and methods
            System.ComponentModel.IContainer components = null;
            Document doc=null;
            /// <summary>
            /// 使用当前文档创建设置窗口。
            /// </summary>
            /// <param name="doc">当前文档</param>
            public xtraFormSettings(Document doc)
            {
                // Builds the controls and wires the Load and Click handlers, so onLoad runs later
                // when the form is shown.
                InitializeComponent();
                this.doc = doc;
            }

            void onLoad(object sender, EventArgs e)
            {
                // Reloads the settings on every load, so the checkbox shows the stored flag.
                Settings.Load();
                cutFovCheckEdit.Checked = Settings.CutFOVin3dView;
            }
            void onResetDefaults(object sender, EventArgs e)
            {
                Action act = () =>
                {
                    // Sets the default, unchecked, in the UI only; nothing is persisted until
                    // Apply is clicked.
                    this.cutFovCheckEdit.Checked=false;
                };
                act();
            }

            void onAssistSave(object sender, EventArgs e)
            {
                // The value is assigned before Save, so the saved state includes the checkbox.
                PelteDex.PluginSettings.Settings.CutFOVin3dView=cutFovCheckEdit.Checked;
                PelteDex.PluginSettings.Settings.Save();
            }

            /// <summary>
            /// Clean up any resources being used.
            /// </summary>
            /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
            protected override void Dispose(bool disposing)
            {
                // components stays null unless something assigns it, so only base disposal runs
                // then.
                if (disposing && (components != null))
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }

    /// <summary>
    /// Each BeginInit or SuspendLayout at the start is paired with an EndInit or ResumeLayout at
    /// the end, so layout is computed once after all properties are set.
    /// </summary>
    private void InitializeComponent()
    {
        this.layoutControl = new DevExpress.XtraLayout.LayoutControl();
        this.tabControl = new DevExpress.XtraTab.XtraTabControl();
        this.drawingTabPage = new DevExpress.XtraTab.XtraTabPage();
        this.drawingLayoutControl = new DevExpress.XtraLayout.LayoutControl();
        this.cutFovCheckEdit = new DevExpress.XtraEditors.CheckEdit();
        this.drawingRootGroup = new DevExpress.XtraLayout.LayoutControlGroup();
        this.cutFovItem = new DevExpress.XtraLayout.LayoutControlItem();
        this.drawingSpacer = new DevExpress.XtraLayout.EmptySpaceItem();
        this.resetButton = new DevExpress.XtraEditors.SimpleButton();
        this.applyButton = new DevExpress.XtraEditors.SimpleButton();
        this.exitButton = new DevExpress.XtraEditors.SimpleButton();
        this.rootGroup = new DevExpress.XtraLayout.LayoutControlGroup();
        this.applyButtonItem = new DevExpress.XtraLayout.LayoutControlItem();
        this.exitButtonItem = new DevExpress.XtraLayout.LayoutControlItem();
        this.buttonSpacer = new DevExpress.XtraLayout.EmptySpaceItem();
        this.bottomSpacer = new DevExpress.XtraLayout.EmptySpaceItem();
        this.resetButtonItem = new DevExpress.XtraLayout.LayoutControlItem();
        this.tabControlItem = new DevExpress.XtraLayout.LayoutControlItem();
        ((System.ComponentModel.ISupportInitialize)(this.layoutControl)).BeginInit();
        this.layoutControl.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.tabControl)).BeginInit();
        this.tabControl.SuspendLayout();
        this.drawingTabPage.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.drawingLayoutControl)).BeginInit();
        this.drawingLayoutControl.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.cutFovCheckEdit.Properties)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.drawingRootGroup)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.cutFovItem)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.drawingSpacer)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.rootGroup)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.applyButtonItem)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.exitButtonItem)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.buttonSpacer)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.bottomSpacer)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.resetButtonItem)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.tabControlItem)).BeginInit();
        this.SuspendLayout();
        // 
        // layoutControl
        // 
        this.layoutControl.AllowCustomization = false;
        this.layoutControl.Controls.Add(this.tabControl);
        this.layoutControl.Controls.Add(this.resetButton);
        this.layoutControl.Controls.Add(this.applyButton);
        this.layoutControl.Controls.Add(this.exitButton);
        this.layoutControl.Dock = System.Windows.Forms.DockStyle.Fill;
        this.layoutControl.Location = new System.Drawing.Point(0, 0);
        this.layoutControl.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
        this.layoutControl.Name = "layoutControl1";
        this.layoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(3798, 333, 812, 500);
        this.layoutControl.Root = this.rootGroup;
        this.layoutControl.Size = new System.Drawing.Size(445, 273);
        this.layoutControl.TabIndex = 0;
        this.layoutControl.Text = "layoutControl1";
        // 
        // tabControl
        // 
        this.tabControl.Location = new System.Drawing.Point(11, 10);
        this.tabControl.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
        this.tabControl.Name = "tabControl";
        this.tabControl.SelectedTabPage = this.drawingTabPage;
        this.tabControl.Size = new System.Drawing.Size(423, 227);
        this.tabControl.TabIndex = 10;
        this.tabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
        this.drawingTabPage});
        // 
        // drawingTabPage
        // 
        this.drawingTabPage.Controls.Add(this.drawingLayoutControl);
        this.drawingTabPage.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
        this.drawingTabPage.Name = "drawingTabPage";
        this.drawingTabPage.Size = new System.Drawing.Size(421, 202);
        this.drawingTabPage.Text = "辅助绘图设定";
        // 
        // drawingLayoutControl
        // 
        this.drawingLayoutControl.Controls.Add(this.cutFovCheckEdit);
        this.drawingLayoutControl.Dock = System.Windows.Forms.DockStyle.Fill;
        this.drawingLayoutControl.Location = new System.Drawing.Point(0, 0);
        this.drawingLayoutControl.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
        this.drawingLayoutControl.Name = "layoutControl1";
        this.drawingLayoutControl.Root = this.drawingRootGroup;
        this.drawingLayoutControl.Size = new System.Drawing.Size(421, 202);
        this.drawingLayoutControl.TabIndex = 0;
        this.drawingLayoutControl.Text = "layoutControl1";
        // 
        // cutFovCheckEdit
        // 
        this.cutFovCheckEdit.Location = new System.Drawing.Point(11, 10);
        this.cutFovCheckEdit.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
        this.cutFovCheckEdit.Name = "cutFovCheckEdit";
        this.cutFovCheckEdit.Properties.Caption = "绘制视图后立刻剪切不可变区域";
        this.cutFovCheckEdit.Size = new System.Drawing.Size(399, 20);
        this.cutFovCheckEdit.StyleController = this.drawingLayoutControl;
        this.cutFovCheckEdit.TabIndex = 4;
        this.cutFovCheckEdit.ToolTip = "修改可视范围时，可以立刻剪切掉对绘图无用的区域。";
        // 
        // drawingRootGroup
        // 
        this.drawingRootGroup.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
        this.drawingRootGroup.GroupBordersVisible = false;
        this.drawingRootGroup.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
        this.cutFovItem,
        this.drawingSpacer});
        this.drawingRootGroup.Name = "drawingRootGroup";
        this.drawingRootGroup.Size = new System.Drawing.Size(421, 202);
        this.drawingRootGroup.TextVisible = false;
        // 
        // cutFovItem
        // 
        this.cutFovItem.Control = this.cutFovCheckEdit;
        this.cutFovItem.Location = new System.Drawing.Point(0, 0);
        this.cutFovItem.Name = "cutFovItem";
        this.cutFovItem.Size = new System.Drawing.Size(403, 24);
        this.cutFovItem.TextSize = new System.Drawing.Size(0, 0);
        this.cutFovItem.TextVisible = false;
        // 
        // drawingSpacer
        // 
        this.drawingSpacer.AllowHotTrack = false;
        this.drawingSpacer.Location = new System.Drawing.Point(0, 24);
        this.drawingSpacer.Name = "drawingSpacer";
        this.drawingSpacer.Size = new System.Drawing.Size(403, 162);
        this.drawingSpacer.TextSize = new System.Drawing.Size(0, 0);
        // 
        // resetButton
        // 
        this.resetButton.Location = new System.Drawing.Point(11, 241);
        this.resetButton.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
        this.resetButton.Name = "resetButton";
        this.resetButton.Size = new System.Drawing.Size(52, 22);
        this.resetButton.StyleController = this.layoutControl;
        this.resetButton.TabIndex = 9;
        this.resetButton.Text = "恢复默认";
        this.resetButton.Click += new System.EventHandler(this.onResetDefaults);
        // 
        // applyButton
        // 
        this.applyButton.DialogResult = System.Windows.Forms.DialogResult.OK;
        this.applyButton.Location = new System.Drawing.Point(309, 241);
        this.applyButton.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
        this.applyButton.Name = "applyButton";
        this.applyButton.Size = new System.Drawing.Size(56, 17);
        this.applyButton.StyleController = this.layoutControl;
        this.applyButton.TabIndex = 5;
        this.applyButton.Text = "应用";
        this.applyButton.Click += new System.EventHandler(this.onAssistSave);
        // 
        // exitButton
        // 
        this.exitButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.exitButton.Location = new System.Drawing.Point(378, 241);
        this.exitButton.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
        this.exitButton.Name = "exitButton";
        this.exitButton.Size = new System.Drawing.Size(56, 17);
        this.exitButton.StyleController = this.layoutControl;
        this.exitButton.TabIndex = 6;
        this.exitButton.Text = "退出";
        // 
        // rootGroup
        // 
        this.rootGroup.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
        this.rootGroup.GroupBordersVisible = false;
        this.rootGroup.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
        this.applyButtonItem,
        this.exitButtonItem,
        this.buttonSpacer,
        this.bottomSpacer,
        this.resetButtonItem,
        this.tabControlItem});
        this.rootGroup.Name = "rootGroup";
        this.rootGroup.Size = new System.Drawing.Size(445, 273);
        this.rootGroup.TextVisible = false;
        // 
        // applyButtonItem
        // 
        this.applyButtonItem.AppearanceItemCaption.Font = new System.Drawing.Font("Tahoma", 8.25F);
        this.applyButtonItem.AppearanceItemCaption.Options.UseFont = true;
        this.applyButtonItem.Control = this.applyButton;
        this.applyButtonItem.ControlAlignment = System.Drawing.ContentAlignment.TopLeft;
        this.applyButtonItem.CustomizationFormText = "emptySpaceItem1";
        this.applyButtonItem.Location = new System.Drawing.Point(298, 231);
        this.applyButtonItem.MaxSize = new System.Drawing.Size(60, 21);
        this.applyButtonItem.MinSize = new System.Drawing.Size(60, 21);
        this.applyButtonItem.Name = "emptySpaceItem1";
        this.applyButtonItem.Size = new System.Drawing.Size(60, 26);
        this.applyButtonItem.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
        this.applyButtonItem.TextLocation = DevExpress.Utils.Locations.Top;
        this.applyButtonItem.TextSize = new System.Drawing.Size(0, 0);
        this.applyButtonItem.TextVisible = false;
        // 
        // exitButtonItem
        // 
        this.exitButtonItem.AppearanceItemCaption.Font = new System.Drawing.Font("Tahoma", 8.25F);
        this.exitButtonItem.AppearanceItemCaption.Options.UseFont = true;
        this.exitButtonItem.Control = this.exitButton;
        this.exitButtonItem.ControlAlignment = System.Drawing.ContentAlignment.TopLeft;
        this.exitButtonItem.CustomizationFormText = "emptySpaceItem2";
        this.exitButtonItem.Location = new System.Drawing.Point(367, 231);
        this.exitButtonItem.MaxSize = new System.Drawing.Size(60, 21);
        this.exitButtonItem.MinSize = new System.Drawing.Size(60, 21);
        this.exitButtonItem.Name = "emptySpaceItem2";
        this.exitButtonItem.Size = new System.Drawing.Size(60, 26);
        this.exitButtonItem.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
        this.exitButtonItem.TextLocation = DevExpress.Utils.Locations.Top;
        this.exitButtonItem.TextSize = new System.Drawing.Size(0, 0);
        this.exitButtonItem.TextVisible = false;
        // 
        // buttonSpacer
        // 
        this.buttonSpacer.AllowHotTrack = false;
        this.buttonSpacer.AppearanceItemCaption.Font = new System.Drawing.Font("Tahoma", 8.25F);
        this.buttonSpacer.AppearanceItemCaption.Options.UseFont = true;
        this.buttonSpacer.CustomizationFormText = "emptySpaceItem3";
        this.buttonSpacer.Location = new System.Drawing.Point(358, 231);
        this.buttonSpacer.MaxSize = new System.Drawing.Size(9, 21);
        this.buttonSpacer.MinSize = new System.Drawing.Size(9, 21);
        this.buttonSpacer.Name = "emptySpaceItem3";
        this.buttonSpacer.Size = new System.Drawing.Size(9, 26);
        this.buttonSpacer.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
        this.buttonSpacer.TextSize = new System.Drawing.Size(0, 0);
        // 
        // bottomSpacer
        // 
        this.bottomSpacer.AllowHotTrack = false;
        this.bottomSpacer.AppearanceItemCaption.Font = new System.Drawing.Font("Tahoma", 8.25F);
        this.bottomSpacer.AppearanceItemCaption.Options.UseFont = true;
        this.bottomSpacer.CustomizationFormText = "emptySpaceItem4";
        this.bottomSpacer.Location = new System.Drawing.Point(56, 231);
        this.bottomSpacer.Name = "emptySpaceItem4";
        this.bottomSpacer.Size = new System.Drawing.Size(242, 26);
        this.bottomSpacer.TextSize = new System.Drawing.Size(0, 0);
        // 
        // resetButtonItem
        // 
        this.resetButtonItem.Control = this.resetButton;
        this.resetButtonItem.Location = new System.Drawing.Point(0, 231);
        this.resetButtonItem.Name = "layoutControlItem4";
        this.resetButtonItem.Size = new System.Drawing.Size(56, 26);
        this.resetButtonItem.TextSize = new System.Drawing.Size(0, 0);
        this.resetButtonItem.TextVisible = false;
        // 
        // tabControlItem
        // 
        this.tabControlItem.Control = this.tabControl;
        this.tabControlItem.Location = new System.Drawing.Point(0, 0);
        this.tabControlItem.Name = "tabControlItem";
        this.tabControlItem.Size = new System.Drawing.Size(427, 231);
        this.tabControlItem.Text = "layoutControlItem5";
        this.tabControlItem.TextSize = new System.Drawing.Size(0, 0);
        this.tabControlItem.TextVisible = false;
        // 
        // xtraFormSettings
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(445, 273);
        this.Controls.Add(this.layoutControl);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
        this.IconOptions.Image = global::PelteDex.Properties.Resources.Collision_Detection_32x32;
        this.IsMdiContainer = true;
        this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
        this.Name = "xtraFormSettings";
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.Text = "layoutControlItem5";
        this.Load += new System.EventHandler(this.onLoad);
        ((System.ComponentModel.ISupportInitialize)(this.layoutControl)).EndInit();
        this.layoutControl.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.tabControl)).EndInit();
        this.tabControl.ResumeLayout(false);
        this.drawingTabPage.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.drawingLayoutControl)).EndInit();
        this.drawingLayoutControl.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.cutFovCheckEdit.Properties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.drawingRootGroup)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.cutFovItem)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.drawingSpacer)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.rootGroup)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.applyButtonItem)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.exitButtonItem)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.buttonSpacer)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.bottomSpacer)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.resetButtonItem)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.tabControlItem)).EndInit();
        this.ResumeLayout(false);

    }

        #endregion
        /// <summary>
        /// Created in InitializeComponent; only cutFovCheckEdit is read or written by the handlers.
        /// </summary>
        private DevExpress.XtraLayout.LayoutControl layoutControl;
        private DevExpress.XtraLayout.LayoutControlGroup rootGroup;
        private DevExpress.XtraEditors.SimpleButton applyButton;
        private DevExpress.XtraEditors.SimpleButton exitButton;
        private DevExpress.XtraLayout.LayoutControlItem applyButtonItem;
        private DevExpress.XtraLayout.LayoutControlItem exitButtonItem;
        private DevExpress.XtraLayout.EmptySpaceItem buttonSpacer;
        private DevExpress.XtraLayout.EmptySpaceItem bottomSpacer;
        private DevExpress.XtraEditors.SimpleButton resetButton;
        private DevExpress.XtraLayout.LayoutControlItem resetButtonItem;
        private DevExpress.XtraTab.XtraTabControl tabControl;
        private DevExpress.XtraTab.XtraTabPage drawingTabPage;
        private DevExpress.XtraLayout.LayoutControl drawingLayoutControl;
        private DevExpress.XtraLayout.LayoutControlGroup drawingRootGroup;
        private DevExpress.XtraLayout.LayoutControlItem tabControlItem;
        private DevExpress.XtraEditors.CheckEdit cutFovCheckEdit;
        private DevExpress.XtraLayout.LayoutControlItem cutFovItem;
        private DevExpress.XtraLayout.EmptySpaceItem drawingSpacer;
    }
}
