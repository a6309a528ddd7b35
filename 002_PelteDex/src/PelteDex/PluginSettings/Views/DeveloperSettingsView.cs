/*
 * Presents a developer settings page with two check boxes and three yes/no radio groups, and keeps
 * them in step with a DeveloperSettings model and the static Settings class. Stored values flow
 * through LoadSettings into the model and then into the controls via UpdateUIFromSettings. User
 * edits flow back through the change handlers, which copy every control into the model and into
 * Settings at once. The isUpdatingUI flag is shared state that stops those handlers from writing
 * back while the model is being pushed into the controls. Load, reset and validation go through a
 * SettingViewHelper, whose events are re-raised as this view's own.
 */
using PelteDex.PluginSettings.Core.Services;
using PelteDex.PluginSettings.Models;
using PelteDex.PluginSettings.Views.Base;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using System;
using System.Windows.Forms;
using Padding = System.Windows.Forms.Padding;

namespace PelteDex.PluginSettings.Views
{
    /// <summary>
    /// 开发者设置页面
    /// </summary>
    public class DeveloperSettingsView : UserControl, ISettingView
    {
        /// <summary>
        /// Model built around the storage service passed to the constructor; every read and write
        /// of a setting on this page goes through it.
        /// </summary>
        private DeveloperSettings developerSettings;
        private SettingViewHelper viewHelper;
        /// <summary>
        /// True only while UpdateUIFromSettings is assigning control values, so the change handlers
        /// return without copying half-updated controls back into the model.
        /// </summary>
        private bool isUpdatingUI = false;

        private System.ComponentModel.IContainer components = null;
        private LayoutControl layoutControl;
        private CheckEdit chkLegacyDesignStandardMode;
        private CheckEdit chkShowDeveloperButtons;
        private RadioGroup radUseAxisFileBlob;
        private RadioGroup radUseRedisCache;
        private RadioGroup radOnlyLoadableFamilies;
        private LayoutControlGroup rootGroup;
        private LayoutControlGroup groupApplicationOptions;
        private LayoutControlItem layoutItemLegacyDesignStandardMode;
        private LayoutControlItem layoutItemShowDeveloperButtons;
        private LayoutControlGroup groupDataOptions;
        private LayoutControlItem layoutItemUseAxisFileBlob;
        private LayoutControlItem layoutItemUseRedisCache;
        private LayoutControlItem layoutItemOnlyLoadableFamilies;
        
        public DeveloperSettingsView(ISettingsStorageService storageService, Autodesk.Revit.UI.ExternalCommandData commandData = null)
        {
            // The controls must exist before BindEvents attaches handlers to them, so this call
            // has to come first.
            InitializeComponent();
            
            // 初始化设置模型 - 传递commandData
            developerSettings = new DeveloperSettings(storageService, commandData);
            
            // 初始化视图助手
            viewHelper = new SettingViewHelper(this, developerSettings);
            // Forwarding the helper's events lets a hosting container treat this view like any
            // other ISettingView.
            viewHelper.SettingsChanged += OnSettingsChanged;
            viewHelper.ValidationStateChanged += OnValidationStateChanged;
            
            // 绑定事件处理程序
            BindEvents();
        }
        #region ISettingView 实现
        public string ViewName => "DeveloperSettings";
        public string ViewDisplayName => "开发者设置";
        public UserControl ViewControl => this;
        /// <summary>
        /// Falls back to false while viewHelper is null.
        /// </summary>
        public bool HasUnsavedChanges => viewHelper?.HasUnsavedChanges ?? false;

        public event EventHandler SettingsChanged;
        public event EventHandler ValidationStateChanged;
        #endregion

        /// <summary>
        /// 绑定UI事件
        /// </summary>
        private void BindEvents()
        {
            chkLegacyDesignStandardMode.CheckedChanged += OnLegacyDesignStandardModeChanged;
            chkShowDeveloperButtons.CheckedChanged += OnShowDevtoperButtonChanged;

            // The radio groups route to UpdateSingleProperty, which also refreshes option
            // availability, while the check boxes route to the full UpdateSettingsFromUI.
            radUseAxisFileBlob.SelectedIndexChanged += (s, e) => OnUseAxisFileBlobChanged(s, e);
            radUseRedisCache.SelectedIndexChanged += (s, e) => OnUseRedisCacheChanged(s, e);
            radOnlyLoadableFamilies.SelectedIndexChanged += (s, e) => OnOnlyLoadableFamiliesChanged(s, e);
        }

        /// <summary>
        /// 保存设置到文件 - 统一的保存逻辑
        /// </summary>
        private void SaveSettingsToFile()
        {
            try
            {
                developerSettings?.Save();
            }
            catch (Exception)
            {
                // 静默处理保存错误
            }
        }
        /// <summary>
        /// 根据设置更新UI
        /// </summary>
        private void UpdateUIFromSettings()
        {
            if (developerSettings == null) return;

            // 临时禁用事件处理，避免循环更新
            isUpdatingUI = true;
            // The flag is cleared in finally so that an exception while setting a control cannot
            // leave every change handler disabled for the rest of the view's life.
            try
            {
                // 应用程序选项
                chkLegacyDesignStandardMode.Checked = developerSettings.LegacyDesignStandardMode;
                chkShowDeveloperButtons.Checked = developerSettings.ShowDeveloperButtons;

                //Azure Blob
                radUseAxisFileBlob.EditValue = developerSettings.UseAxisFileBlob;

                // Redis缓存
                radUseRedisCache.EditValue = developerSettings.UseRedisCache;

                // 系统族加载
                radOnlyLoadableFamilies.EditValue = developerSettings.OnlyLoadableFamilies;

                // 更新系统族加载选项的可用性
                UpdateVpnOptionAvailability();
            }
            finally
            {
                isUpdatingUI = false;
            }
        }

        /// <summary>
        /// 从UI更新设置到数据模型
        /// </summary>
        private void UpdateSettingsFromUI()
        {
            if (developerSettings == null) return;
            // 应用程序选项
            developerSettings.LegacyDesignStandardMode = chkLegacyDesignStandardMode.Checked;
            developerSettings.ShowDeveloperButtons = chkShowDeveloperButtons.Checked;

            //写入Blob下载方式设置
            developerSettings.UseAxisFileBlob = (bool)(radUseAxisFileBlob.EditValue ?? true);

            // 读/写 Redis缓存设置
            developerSettings.UseRedisCache = (bool)(radUseRedisCache.EditValue ?? true);

            // 读/写 系统族加载范围设置
            developerSettings.OnlyLoadableFamilies = (bool)(radOnlyLoadableFamilies.EditValue ?? true);

            // 静态设置
            Settings.LegacyDesignStandardMode = chkLegacyDesignStandardMode.Checked;
            Settings.ShowDeveloperButtons = chkShowDeveloperButtons.Checked;
            Settings.UseAxisFileBlob = developerSettings.UseAxisFileBlob;
            Settings.UseRedisCache = developerSettings.UseRedisCache;
            Settings.OnlyLoadableFamilies = developerSettings.OnlyLoadableFamilies;

        }

        /// <summary>
        /// 从控件更新属性 - 用于控件变化事件
        /// </summary>
        private void UpdateSingleProperty()
        {
            // Same copy as UpdateSettingsFromUI, except that the two check-box values are not
            // pushed into Settings. For example, picking the false item of radUseRedisCache sets
            // EditValue to false, so UseRedisCache becomes false in both the model and Settings.
            if (developerSettings == null) return;

            // 读取控件的当前状态
            developerSettings.LegacyDesignStandardMode = chkLegacyDesignStandardMode.Checked;
            developerSettings.ShowDeveloperButtons = chkShowDeveloperButtons.Checked;
            developerSettings.UseAxisFileBlob = (bool)(radUseAxisFileBlob.EditValue ?? true);
            developerSettings.UseRedisCache = (bool)(radUseRedisCache.EditValue ?? true);
            developerSettings.OnlyLoadableFamilies = (bool)(radOnlyLoadableFamilies.EditValue ?? true);

            // 更新静态属性
            Settings.UseAxisFileBlob = developerSettings.UseAxisFileBlob;
            Settings.UseRedisCache = developerSettings.UseRedisCache;
            Settings.OnlyLoadableFamilies = developerSettings.OnlyLoadableFamilies;
            
            // 更新系统族加载选项的可用性
            UpdateVpnOptionAvailability();
        }

        public void LoadSettings()
        {
            // The model reads storage first; the helper then runs UpdateUIFromSettings as its
            // refresh step, so the controls show the freshly loaded values.
            developerSettings.Load();
            viewHelper.LoadSettings(() => UpdateUIFromSettings());
        }

        public void SaveSettings()
        {
            // Controls are copied into the model before saving, so the stored values match what
            // the controls show at this moment.
            UpdateSettingsFromUI();
            // Unlike SaveSettingsToFile, any exception from Save reaches the caller here.
            developerSettings.Save();
        }

        public void ResetSettings()
        {
            // The helper is handed UpdateUIFromSettings so the controls are redrawn from the model
            // after the reset.
            viewHelper.ResetSettings(() => UpdateUIFromSettings());
        }

        public bool ValidateSettings()
        {
            // The callback copies control values into the model and into Settings, so validating
            // also applies the current edits.
            return viewHelper.ValidateSettings(() => UpdateSettingsFromUI());
        }

        public bool ValidateSettings(out string validationMessage)
        {
            return viewHelper.ValidateSettings(() => UpdateSettingsFromUI(), out validationMessage);
        }
        
        /// <summary>
        /// 更新系统族加载选项的可用性
        /// </summary>
        private void UpdateVpnOptionAvailability()
        {
            // Always enables the group; it runs after each UI refresh and each radio change.
            radOnlyLoadableFamilies.Enabled = true;
        }

        /// <summary>
        /// 释放资源
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The helper is disposed before the designer container, and the base control last.
                viewHelper?.Dispose();
                components?.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 初始化界面布局
        /// </summary>
        private void InitializeComponent()
        {
            DevExpress.Utils.SuperToolTip legacyModeSuperToolTip = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem legacyModeToolTipTitle = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem legacyModeToolTipItem = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip developerButtonsSuperToolTip = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem developerButtonsToolTipTitle = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem developerButtonsToolTipItem = new DevExpress.Utils.ToolTipItem();
            layoutControl = new LayoutControl();
            radOnlyLoadableFamilies = new RadioGroup();
            radUseRedisCache = new RadioGroup();
            radUseAxisFileBlob = new RadioGroup();
            chkLegacyDesignStandardMode = new CheckEdit();
            chkShowDeveloperButtons = new CheckEdit();
            rootGroup = new LayoutControlGroup();
            groupApplicationOptions = new LayoutControlGroup();
            layoutItemLegacyDesignStandardMode = new LayoutControlItem();
            layoutItemShowDeveloperButtons = new LayoutControlItem();
            groupDataOptions = new LayoutControlGroup();
            layoutItemUseAxisFileBlob = new LayoutControlItem();
            layoutItemUseRedisCache = new LayoutControlItem();
            layoutItemOnlyLoadableFamilies = new LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)layoutControl).BeginInit();
            layoutControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)radOnlyLoadableFamilies.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)radUseRedisCache.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)radUseAxisFileBlob.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)chkLegacyDesignStandardMode.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)chkShowDeveloperButtons.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)rootGroup).BeginInit();
            ((System.ComponentModel.ISupportInitialize)groupApplicationOptions).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutItemLegacyDesignStandardMode).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutItemShowDeveloperButtons).BeginInit();
            ((System.ComponentModel.ISupportInitialize)groupDataOptions).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutItemUseAxisFileBlob).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutItemUseRedisCache).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutItemOnlyLoadableFamilies).BeginInit();
            SuspendLayout();
            // 
            // layoutControl
            // 
            layoutControl.Controls.Add(radOnlyLoadableFamilies);
            layoutControl.Controls.Add(radUseRedisCache);
            layoutControl.Controls.Add(radUseAxisFileBlob);
            layoutControl.Controls.Add(chkLegacyDesignStandardMode);
            layoutControl.Controls.Add(chkShowDeveloperButtons);
            layoutControl.Dock = DockStyle.Fill;
            layoutControl.Location = new System.Drawing.Point(0, 0);
            layoutControl.Name = StringTable.bwk(-1962640766);
            layoutControl.Root = rootGroup;
            layoutControl.Size = new System.Drawing.Size(600, 351);
            layoutControl.TabIndex = 0;
            layoutControl.Text = StringTable.bwk(-1962640766);
            // 
            // radOnlyLoadableFamilies
            // 
            radOnlyLoadableFamilies.Location = new System.Drawing.Point(127, 224);
            radOnlyLoadableFamilies.Margin = new Padding(4);
            radOnlyLoadableFamilies.Name = StringTable.bwk(-1962511403);
            radOnlyLoadableFamilies.Properties.Items.AddRange(new RadioGroupItem[]
            {
                new RadioGroupItem(true, StringTable.bwk(-1962511436)),
                new RadioGroupItem(false, StringTable.bwk(-1962511487))
            });
            radOnlyLoadableFamilies.Size = new System.Drawing.Size(449, 42);
            radOnlyLoadableFamilies.StyleController = layoutControl;
            radOnlyLoadableFamilies.TabIndex = 8;
            // 
            // radUseRedisCache
            // 
            radUseRedisCache.Location = new System.Drawing.Point(127, 181);
            radUseRedisCache.Margin = new Padding(4);
            radUseRedisCache.Name = StringTable.bwk(-1962511459);
            radUseRedisCache.Properties.Items.AddRange(new RadioGroupItem[]
            {
                new RadioGroupItem(true, StringTable.bwk(-1962511436)),
                new RadioGroupItem(false, StringTable.bwk(-1962511487))
            });
            radUseRedisCache.Size = new System.Drawing.Size(449, 39);
            radUseRedisCache.StyleController = layoutControl;
            radUseRedisCache.TabIndex = 7;
            // 
            // radUseAxisFileBlob
            // 
            radUseAxisFileBlob.Location = new System.Drawing.Point(127, 138);
            radUseAxisFileBlob.Margin = new Padding(4);
            radUseAxisFileBlob.Name = StringTable.bwk(-1962509212);
            radUseAxisFileBlob.Properties.Items.AddRange(new RadioGroupItem[]
            {
                new RadioGroupItem(true, StringTable.bwk(-1962622375)),
                new RadioGroupItem(false, StringTable.bwk(-1962564231))
            });
            radUseAxisFileBlob.Size = new System.Drawing.Size(449, 39);
            radUseAxisFileBlob.StyleController = layoutControl;
            radUseAxisFileBlob.TabIndex = 6;
            // 
            // chkLegacyDesignStandardMode
            // 
            chkLegacyDesignStandardMode.Location = new System.Drawing.Point(24, 45);
            chkLegacyDesignStandardMode.Name = StringTable.bwk(-1962509247);
            chkLegacyDesignStandardMode.Properties.Caption = StringTable.bwk(-1962509255);
            chkLegacyDesignStandardMode.Size = new System.Drawing.Size(552, 20);
            chkLegacyDesignStandardMode.StyleController = layoutControl;
            legacyModeToolTipTitle.Text = StringTable.bwk(-1962509255);
            legacyModeToolTipItem.Text = StringTable.bwk(-1962509281);
            legacyModeSuperToolTip.Items.Add(legacyModeToolTipTitle);
            legacyModeSuperToolTip.Items.Add(legacyModeToolTipItem);
            chkLegacyDesignStandardMode.SuperTip = legacyModeSuperToolTip;
            chkLegacyDesignStandardMode.TabIndex = 4;
            // 
            // chkShowDeveloperButtons
            // 
            chkShowDeveloperButtons.Location = new System.Drawing.Point(24, 69);
            chkShowDeveloperButtons.Name = StringTable.bwk(-1962509166);
            chkShowDeveloperButtons.Properties.Caption = StringTable.bwk(-1962508938);
            chkShowDeveloperButtons.Size = new System.Drawing.Size(552, 20);
            chkShowDeveloperButtons.StyleController = layoutControl;
            developerButtonsToolTipTitle.Text = StringTable.bwk(-1962508938);
            developerButtonsToolTipItem.Text = StringTable.bwk(-1962508975);
            developerButtonsSuperToolTip.Items.Add(developerButtonsToolTipTitle);
            developerButtonsSuperToolTip.Items.Add(developerButtonsToolTipItem);
            chkShowDeveloperButtons.SuperTip = developerButtonsSuperToolTip;
            chkShowDeveloperButtons.TabIndex = 9;
            // 
            // rootGroup
            // 
            rootGroup.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            rootGroup.GroupBordersVisible = false;
            rootGroup.Items.AddRange(new BaseLayoutItem[] { groupApplicationOptions, groupDataOptions });
            rootGroup.Name = StringTable.bwk(-1962640396);
            rootGroup.Size = new System.Drawing.Size(600, 351);
            rootGroup.TextVisible = false;
            // 
            // groupApplicationOptions
            // 
            groupApplicationOptions.Items.AddRange(new BaseLayoutItem[] { layoutItemLegacyDesignStandardMode, layoutItemShowDeveloperButtons });
            groupApplicationOptions.Location = new System.Drawing.Point(0, 0);
            groupApplicationOptions.Name = StringTable.bwk(-1962508848);
            groupApplicationOptions.Size = new System.Drawing.Size(580, 93);
            groupApplicationOptions.Text = "开发者设置";
            // 
            // layoutItemLegacyDesignStandardMode
            // 
            layoutItemLegacyDesignStandardMode.Control = chkLegacyDesignStandardMode;
            layoutItemLegacyDesignStandardMode.Location = new System.Drawing.Point(0, 0);
            layoutItemLegacyDesignStandardMode.Name = StringTable.bwk(-1962640420);
            layoutItemLegacyDesignStandardMode.Size = new System.Drawing.Size(556, 24);
            layoutItemLegacyDesignStandardMode.TextSize = new System.Drawing.Size(0, 0);
            layoutItemLegacyDesignStandardMode.TextVisible = false;
            // 
            // layoutItemShowDeveloperButtons
            // 
            layoutItemShowDeveloperButtons.Control = chkShowDeveloperButtons;
            layoutItemShowDeveloperButtons.Location = new System.Drawing.Point(0, 24);
            layoutItemShowDeveloperButtons.Name = StringTable.bwk(-1962640453);
            layoutItemShowDeveloperButtons.Size = new System.Drawing.Size(556, 24);
            layoutItemShowDeveloperButtons.TextSize = new System.Drawing.Size(0, 0);
            layoutItemShowDeveloperButtons.TextVisible = false;
            // 
            // groupDataOptions
            // 
            groupDataOptions.Items.AddRange(new BaseLayoutItem[] { layoutItemUseAxisFileBlob, layoutItemUseRedisCache, layoutItemOnlyLoadableFamilies });
            groupDataOptions.Location = new System.Drawing.Point(0, 93);
            groupDataOptions.Name = StringTable.bwk(-1962508874);
            groupDataOptions.Size = new System.Drawing.Size(580, 238);
            groupDataOptions.Text = StringTable.bwk(-1962508910);
            // 
            // layoutItemUseAxisFileBlob
            // 
            layoutItemUseAxisFileBlob.Control = radUseAxisFileBlob;
            layoutItemUseAxisFileBlob.Location = new System.Drawing.Point(0, 0);
            layoutItemUseAxisFileBlob.MaxSize = new System.Drawing.Size(0, 43);
            layoutItemUseAxisFileBlob.MinSize = new System.Drawing.Size(159, 43);
            layoutItemUseAxisFileBlob.Name = StringTable.bwk(-1962508678);
            layoutItemUseAxisFileBlob.Size = new System.Drawing.Size(556, 43);
            layoutItemUseAxisFileBlob.SizeConstraintsType = SizeConstraintsType.Custom;
            layoutItemUseAxisFileBlob.Text = StringTable.bwk(-1962508712);
            layoutItemUseAxisFileBlob.TextSize = new System.Drawing.Size(91, 13);
            // 
            // layoutItemUseRedisCache
            // 
            layoutItemUseRedisCache.Control = radUseRedisCache;
            layoutItemUseRedisCache.Location = new System.Drawing.Point(0, 43);
            layoutItemUseRedisCache.MaxSize = new System.Drawing.Size(0, 43);
            layoutItemUseRedisCache.MinSize = new System.Drawing.Size(159, 43);
            layoutItemUseRedisCache.Name = StringTable.bwk(-1962508754);
            layoutItemUseRedisCache.Size = new System.Drawing.Size(556, 43);
            layoutItemUseRedisCache.SizeConstraintsType = SizeConstraintsType.Custom;
            layoutItemUseRedisCache.Text = StringTable.bwk(-1962508791);
            layoutItemUseRedisCache.TextSize = new System.Drawing.Size(91, 13);
            // 
            // layoutItemOnlyLoadableFamilies
            // 
            layoutItemOnlyLoadableFamilies.Control = radOnlyLoadableFamilies;
            layoutItemOnlyLoadableFamilies.Location = new System.Drawing.Point(0, 86);
            layoutItemOnlyLoadableFamilies.MaxSize = new System.Drawing.Size(0, 46);
            layoutItemOnlyLoadableFamilies.MinSize = new System.Drawing.Size(159, 46);
            layoutItemOnlyLoadableFamilies.Name = StringTable.bwk(-1962508775);
            layoutItemOnlyLoadableFamilies.Size = new System.Drawing.Size(556, 107);
            layoutItemOnlyLoadableFamilies.SizeConstraintsType = SizeConstraintsType.Custom;
            layoutItemOnlyLoadableFamilies.Text = StringTable.bwk(-1962508559);
            layoutItemOnlyLoadableFamilies.TextSize = new System.Drawing.Size(91, 13);
            // 
            // DeveloperSettingsView
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(7f, 15f);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(layoutControl);
            Name = StringTable.bwk(-1962508583);
            Size = new System.Drawing.Size(600, 351);
            ((System.ComponentModel.ISupportInitialize)layoutControl).EndInit();
            layoutControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)radOnlyLoadableFamilies.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)radUseRedisCache.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)radUseAxisFileBlob.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)chkLegacyDesignStandardMode.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)chkShowDeveloperButtons.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)rootGroup).EndInit();
            ((System.ComponentModel.ISupportInitialize)groupApplicationOptions).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutItemLegacyDesignStandardMode).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutItemShowDeveloperButtons).EndInit();
            ((System.ComponentModel.ISupportInitialize)groupDataOptions).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutItemUseAxisFileBlob).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutItemUseRedisCache).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutItemOnlyLoadableFamilies).EndInit();
            ResumeLayout(false);
        }

        // 事件处理方法
        private void OnSettingsChanged(object sender, EventArgs e)
        {
            // The helper's sender is passed on unchanged, so listeners receive the helper rather
            // than this view as sender.
            SettingsChanged?.Invoke(sender, e);
        }

        private void OnValidationStateChanged(object sender, EventArgs e)
        {
            ValidationStateChanged?.Invoke(sender, e);
        }

        // 控件变化的事件处理方法
        private void OnLegacyDesignStandardModeChanged(object sender, EventArgs e)
        {
            // Ignored while UpdateUIFromSettings is writing the controls; otherwise a check-box
            // change copies all controls into the model and Settings.
            if (isUpdatingUI) return;
            UpdateSettingsFromUI();
        }

        private void OnShowDevtoperButtonChanged(object sender, EventArgs e)
        {
            if (isUpdatingUI) return;
            UpdateSettingsFromUI();
        }

        private void OnUseAxisFileBlobChanged(object sender, EventArgs e)
        {
            if (isUpdatingUI) return;
            UpdateSingleProperty();
        }

        private void OnUseRedisCacheChanged(object sender, EventArgs e)
        {
            if (isUpdatingUI) return;
            UpdateSingleProperty();
        }

        private void OnOnlyLoadableFamiliesChanged(object sender, EventArgs e)
        {
            if (isUpdatingUI) return;
            UpdateSingleProperty();
        }
    }
}
