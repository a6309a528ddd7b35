/*
 * Shows Site Designer map options as two DevExpress check boxes in a Revit settings panel and
 * keeps them in step with a SiteDesignerSettings model and the static Settings class. Load, save,
 * reset and validation go to a SettingViewHelper, together with callbacks that copy values between
 * the boxes and the model. The helper's change and validation events are raised again as this
 * view's own. Outside a load, each box toggle writes both values straight through, and the
 * _isLoading flag blocks that write while the model is copied onto the boxes. A Reset Features
 * button asks for confirmation, calls SiteDesignerHelpers.ResetStorage on the active document,
 * then reloads the view.
 */
using System;
using System.Windows.Forms;
using PelteDex.PluginSettings.Models;
using PelteDex.PluginSettings.Core.Services;
using PelteDex.PluginSettings.Views.Base;
using Autodesk.Revit.UI;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using DevExpress.Utils;

namespace PelteDex.PluginSettings.Views
{
    /// <summary>
    /// Settings view for Site Designer configuration.
    /// </summary>
    public partial class SiteDesignerSettingsView : UserControl, ISettingView
    {
        #region Private Fields

        /// <summary>
        /// Built in the constructor from the storage service and optional command data; the Reset
        /// Features button reads its CommandData and shows an error when it is null.
        /// </summary>
        private SiteDesignerSettings _model;
        private SettingViewHelper _viewHelper;
        /// <summary>
        /// True only inside UpdateUIFromModel, where it tells both CheckedChanged handlers to skip
        /// the write-back.
        /// </summary>
        private bool _isLoading = false;


        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the SiteDesignerSettingsView class.
        /// </summary>
        /// <param name="storageService">Storage service for settings persistence</param>
        /// <param name="commandData">Command data for Revit operations</param>
        public SiteDesignerSettingsView(ISettingsStorageService storageService, ExternalCommandData commandData = null)
        {
            // Must run first: the check boxes used by the two setup calls below are created here.
            InitializeComponent();
            _model = new SiteDesignerSettings(storageService, commandData);
            
            _viewHelper = new SettingViewHelper(this, _model);
            _viewHelper.SettingsChanged += OnSettingsChanged;
            _viewHelper.ValidationStateChanged += OnValidationStateChanged;
            
            // Handlers are attached before SetupValidation, so a box that was checked at that
            // point would fire its handler with _isLoading false and write false through to the
            // model and Settings.
            SetupEventHandlers();
            SetupValidation();
        }

        #endregion
        #region ISettingView Implementation

        public string ViewName => Settings.SD_ADSS_SETTINGS_TITLE;
        public string ViewDisplayName => Settings.SD_ADSS_SETTINGS_NAME;
        /// <summary>
        /// Returns the control itself, so the host embeds this instance directly.
        /// </summary>
        public UserControl ViewControl => this;
        /// <summary>
        /// Reports false if there is no helper.
        /// </summary>
        public bool HasUnsavedChanges => _viewHelper?.HasUnsavedChanges ?? false;

        public event EventHandler SettingsChanged;
        public event EventHandler ValidationStateChanged;

        #endregion

        #region Event Handlers

        private void SetupEventHandlers()
        {
            chkExportMaps.CheckedChanged += OnExportMapsCheckedChanged;
            chkImportMaps.CheckedChanged += OnImportMapsCheckedChanged;
        }

        /// <summary>
        /// Sets the initial state of the check boxes.
        /// </summary>
        private void SetupValidation()
        {
            chkExportMaps.Checked = false;
            chkImportMaps.Checked = false;
        }

        /// <summary>
        /// Loads settings from the settings manager.
        /// </summary>
        public void LoadSettings()
        {
            // Load settings from the settings manager model
            _model.Load();
            // The model is loaded before the helper runs UpdateUIFromModel, so the boxes show the
            // freshly loaded values.
            _viewHelper.LoadSettings(UpdateUIFromModel);
        }

        /// <summary>
        /// Saves the settings to the settings manager.
        /// </summary>
        public void SaveSettings()
        {
            // Runs before _model.Save, so whatever the helper does with the validation and
            // UI-to-model callbacks happens before the model is persisted.
            _viewHelper.SaveSettings(Settings_Validating, UpdateModelFromUI);
            // Save to the settings manager model
            _model.Save();
        }

        /// <summary>
        /// Resets the settings to their default values.
        /// </summary>
        public void ResetSettings()
        {
            // Only the boxes are refreshed from the model here; neither Load nor Save is called on
            // the model.
            _viewHelper.ResetSettings(UpdateUIFromModel);
        }

        /// <summary>
        /// Validates the current settings.
        /// </summary>
        /// <returns>True if settings are valid, false otherwise.</returns>
        public bool ValidateSettings()
        {
            return _viewHelper.ValidateSettings(UpdateModelFromUI);
        }

        /// <summary>
        /// Validates the current settings and returns the validation message.
        /// </summary>
        /// <param name="validationMessage">The validation message if validation fails.</param>
        /// <returns>True if settings are valid, false otherwise.</returns>
        public bool ValidateSettings(out string validationMessage)
        {
            return _viewHelper.ValidateSettings(UpdateModelFromUI, out validationMessage);
        }

        #endregion

        #region Model Updates
        private void UpdateUIFromModel()
        {
            if (_model == null) return;

            // The handlers copy nothing back while the boxes are filled; else the first box's
            // handler would overwrite the model's value for the second with the box's old state.
            _isLoading = true;
            try
            {
                chkExportMaps.Checked = _model.SDAsdsExportMaps;
                chkImportMaps.Checked = _model.SDAsdsImportMaps;
            }
            finally
            {
                // The finally block clears the flag even if a setter throws; otherwise later
                // toggles would stop writing through.
                _isLoading = false;
            }
        }

        private void UpdateModelFromUI()
        {
            if (_model == null) return;
            
            // Both boxes are written on every call. Example: checking Export sets the model's
            // export value to true and rewrites the import value unchanged.
            _model.SDAsdsExportMaps = chkExportMaps.Checked;
            _model.SDAsdsImportMaps = chkImportMaps.Checked;
            
            // The static Settings copy is updated at once, before any Save, so other code that
            // reads Settings sees the box state immediately.
            Settings.SDAsdsExportMaps = chkExportMaps.Checked;
            Settings.SDAsdsImportMaps = chkImportMaps.Checked;
        }

        #endregion

        #region IDisposable

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Managed parts are released only when disposing is true; base.Dispose runs in
                // both cases.
                _viewHelper?.Dispose();
                components?.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
    }

    partial class SiteDesignerSettingsView
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem1 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip2 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem2 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem2 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip3 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem3 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem3 = new DevExpress.Utils.ToolTipItem();
            layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            btnResetFeatures = new SimpleButton();
            chkExportMaps = new CheckEdit();
            chkImportMaps = new CheckEdit();
            layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
            labelControl8 = new LabelControl();
            layoutControlItem8 = new LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)layoutControl1).BeginInit();
            layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)chkExportMaps.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)chkImportMaps.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem3).BeginInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem3).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem8).BeginInit();
            SuspendLayout();
            // 
            // layoutControl1
            // 
            layoutControl1.AllowCustomization = false;
            layoutControl1.Controls.Add(labelControl8);
            layoutControl1.Controls.Add(btnResetFeatures);
            layoutControl1.Controls.Add(chkExportMaps);
            layoutControl1.Controls.Add(chkImportMaps);
            layoutControl1.Dock = DockStyle.Fill;
            layoutControl1.Location = new System.Drawing.Point(0, 0);
            layoutControl1.Margin = new Padding(4, 3, 4, 3);
            layoutControl1.Name = "layoutControl1";
            layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(1259, 313, 650, 400);
            layoutControl1.Root = layoutControlGroup1;
            layoutControl1.Size = new System.Drawing.Size(467, 346);
            layoutControl1.TabIndex = 0;
            layoutControl1.Text = "layoutControl1";
            // 
            // btnResetFeatures
            // 
            btnResetFeatures.Location = new System.Drawing.Point(12, 108);
            btnResetFeatures.Name = "btnResetFeatures";
            btnResetFeatures.Size = new System.Drawing.Size(219, 22);
            btnResetFeatures.StyleController = layoutControl1;
            toolTipTitleItem1.Text = "Reset Features";
            toolTipItem1.Text = "Resets All Features as to if there are completed in PridaDor Site Designer";
            superToolTip1.Items.Add(toolTipTitleItem1);
            superToolTip1.Items.Add(toolTipItem1);
            btnResetFeatures.SuperTip = superToolTip1;
            btnResetFeatures.TabIndex = 7;
            btnResetFeatures.Text = "Reset Features";
            btnResetFeatures.Click += (a, b) =>
            {
                DialogResult result = XtraMessageBox.Show("Are you sure you want to reset all features?", "Reset Confirmation", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                if (result == DialogResult.Yes)
                {
                    try
                    {
                        bool hasCommandData = _model.CommandData != null;
                        if (hasCommandData)
                        {
                            UIDocument uiDocument = _model.CommandData.Application.ActiveUIDocument;
                            SiteDesignerHelpers.ResetStorage(uiDocument);
                            XtraMessageBox.Show("Features have been reset successfully!", "Reset Complete", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            
                            PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings.SiteDesignerSettings reloadedSettings = SiteDesignerHelpers.LoadSettings(uiDocument);
                            if (reloadedSettings != null)
                            {
                                XtraMessageBox.Show("Site Designer settings were not discovered in the project so a new set have been saved from users settings. \n Please review Settingsand save ADSS Settings if desired", "Error Resetting Features", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }

                            LoadSettings();
                        }
                        else
                        {
                            XtraMessageBox.Show("Command data is not available. Cannot reset features.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                    catch (Exception ex)
                    {
                        XtraMessageBox.Show($"Error resetting features: {ex.Message}", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            };

            // 
            // chkExportMaps
            // 
            chkExportMaps.Location = new System.Drawing.Point(12, 12);
            chkExportMaps.Margin = new Padding(4, 3, 4, 3);
            chkExportMaps.Name = "chkExportMaps";
            chkExportMaps.Properties.Caption = "ASDS Export Maps";
            chkExportMaps.Size = new System.Drawing.Size(443, 20);
            chkExportMaps.StyleController = layoutControl1;
            toolTipTitleItem2.Text = "ASDS Export Maps";
            toolTipItem2.Text = "By Selecting this will be used for exporting ADSS maps";
            superToolTip2.Items.Add(toolTipTitleItem2);
            superToolTip2.Items.Add(toolTipItem2);
            chkExportMaps.SuperTip = superToolTip2;
            chkExportMaps.TabIndex = 5;
            chkExportMaps.ToolTip = "Exports AllaZa Maps";
            // 
            // chkImportMaps
            // 
            chkImportMaps.Location = new System.Drawing.Point(12, 36);
            chkImportMaps.Margin = new Padding(4, 3, 4, 3);
            chkImportMaps.Name = "chkImportMaps";
            chkImportMaps.Properties.Caption = "ASDS Import Maps";
            chkImportMaps.Size = new System.Drawing.Size(443, 20);
            chkImportMaps.StyleController = layoutControl1;
            toolTipTitleItem3.Text = "ASDS Import Maps";
            toolTipItem3.Text = "By Selecting this will be used for importing ADSS maps";
            superToolTip3.Items.Add(toolTipTitleItem3);
            superToolTip3.Items.Add(toolTipItem3);
            chkImportMaps.SuperTip = superToolTip3;
            chkImportMaps.TabIndex = 6;
            chkImportMaps.ToolTip = "Imports AllaZa Maps";
            // 
            // layoutControlGroup1
            // 
            layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.False;
            layoutControlGroup1.GroupBordersVisible = false;
            layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutControlItem1, layoutControlItem2, emptySpaceItem1, layoutControlItem3, emptySpaceItem2, emptySpaceItem3, layoutControlItem8 });
            layoutControlGroup1.Name = "layoutControlGroup1";
            layoutControlGroup1.Size = new System.Drawing.Size(467, 346);
            layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            layoutControlItem1.Control = chkExportMaps;
            layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            layoutControlItem1.Name = "layoutControlItem1";
            layoutControlItem1.Size = new System.Drawing.Size(447, 24);
            layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem1.TextVisible = false;
            layoutControlItem1.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
            // 
            // layoutControlItem2
            // 
            layoutControlItem2.Control = chkImportMaps;
            layoutControlItem2.Location = new System.Drawing.Point(0, 24);
            layoutControlItem2.Name = "layoutControlItem2";
            layoutControlItem2.Size = new System.Drawing.Size(447, 24);
            layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem2.TextVisible = false;
            layoutControlItem2.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
            // 
            // emptySpaceItem1
            // 
            emptySpaceItem1.AllowHotTrack = false;
            emptySpaceItem1.Location = new System.Drawing.Point(0, 122);
            emptySpaceItem1.Name = "emptySpaceItem1";
            emptySpaceItem1.Size = new System.Drawing.Size(447, 204);
            emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem3
            // 
            layoutControlItem3.Control = btnResetFeatures;
            layoutControlItem3.Location = new System.Drawing.Point(0, 96);
            layoutControlItem3.Name = "layoutControlItem4";
            layoutControlItem3.Size = new System.Drawing.Size(223, 26);
            layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem3.TextVisible = false;
            // 
            // emptySpaceItem2
            // 
            emptySpaceItem2.AllowHotTrack = false;
            emptySpaceItem2.Location = new System.Drawing.Point(223, 96);
            emptySpaceItem2.Name = "emptySpaceItem2";
            emptySpaceItem2.Size = new System.Drawing.Size(224, 26);
            emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem3
            // 
            emptySpaceItem3.AllowHotTrack = false;
            emptySpaceItem3.Location = new System.Drawing.Point(0, 48);
            emptySpaceItem3.Name = "emptySpaceItem3";
            emptySpaceItem3.Size = new System.Drawing.Size(447, 18);
            emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
            emptySpaceItem3.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
            // 
            // labelControl8
            // 
            labelControl8.AutoSizeMode = LabelAutoSizeMode.Vertical;
            labelControl8.Location = new System.Drawing.Point(12, 78);
            labelControl8.Name = "labelControl8";
            labelControl8.Size = new System.Drawing.Size(443, 26);
            labelControl8.StyleController = layoutControl1;
            labelControl8.TabIndex = 8;
            labelControl8.Text = "Export and/or Import Maps V(X) in Site Designer";
            // 
            // layoutControlItem8
            // 
            layoutControlItem8.Control = labelControl8;
            layoutControlItem8.Location = new System.Drawing.Point(0, 66);
            layoutControlItem8.Name = "layoutControlItem8";
            layoutControlItem8.Size = new System.Drawing.Size(447, 30);
            layoutControlItem8.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem8.TextVisible = false;
            // 
            // SiteDesignerSettingsView
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(layoutControl1);
            Margin = new Padding(4, 3, 4, 3);
            Name = "SiteDesignerSettingsView";
            Size = new System.Drawing.Size(467, 346);
            ((System.ComponentModel.ISupportInitialize)layoutControl1).EndInit();
            layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)chkExportMaps.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)chkImportMaps.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup1).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem1).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem2).EndInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem1).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem3).EndInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem2).EndInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem3).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem8).EndInit();
            ResumeLayout(false);

        }

        #endregion
        #region Event Handlers

        private void OnSettingsChanged(object sender, EventArgs e)
        {
            // The original sender is passed on, so listeners see the helper rather than this view
            // as the source.
            SettingsChanged?.Invoke(sender, e);
        }

        private void OnValidationStateChanged(object sender, EventArgs e)
        {
            ValidationStateChanged?.Invoke(sender, e);
        }

        private void OnExportMapsCheckedChanged(object sender, EventArgs e)
        {
            // Outside UpdateUIFromModel a checkbox toggle writes through to the model and to
            // Settings right away.
            if (!_isLoading) UpdateModelFromUI();
        }

        private void OnImportMapsCheckedChanged(object sender, EventArgs e)
        {
            // Same guarded write-through as the export box.
            if (!_isLoading) UpdateModelFromUI();
        }

        /// <summary>
        /// Wraps ValidateSettings() as a parameterless bool method so it can be handed to the
        /// helper's SaveSettings as the validation step.
        /// </summary>
        private bool Settings_Validating()
        {
            return ValidateSettings();
        }

        #endregion
        private LayoutControl layoutControl1;
        /// <summary>
        /// Bound to SDAsdsExportMaps on both the model and Settings.
        /// </summary>
        private CheckEdit chkExportMaps;
        /// <summary>
        /// Bound to SDAsdsImportMaps on both the model and Settings.
        /// </summary>
        private CheckEdit chkImportMaps;
        private LayoutControlGroup layoutControlGroup1;
        private LayoutControlItem layoutControlItem1;
        private LayoutControlItem layoutControlItem2;
        private EmptySpaceItem emptySpaceItem1;
        private SimpleButton btnResetFeatures;
        private LayoutControlItem layoutControlItem3;
        private EmptySpaceItem emptySpaceItem2;
        private EmptySpaceItem emptySpaceItem3;
        private LabelControl labelControl8;
        private LayoutControlItem layoutControlItem8;
    }
}
