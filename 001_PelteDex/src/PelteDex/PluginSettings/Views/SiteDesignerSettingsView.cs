/*
 * Presents the site designer options as a DevExpress settings page: two map check boxes, whose
 * layout items are hidden at runtime, and a Reload Maps button with an explanatory label. The
 * constructor builds a SiteDesignerSettings model from the storage service and optional Revit
 * command data. It then wraps the model in a SettingViewHelper that runs load, save, reset and
 * validation through callbacks into this view. Each check box change copies both values into the
 * model and into the static Settings class, so those values change before SaveSettings persists
 * anything.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using PelteDex.PluginSettings.Core.Services;
using PelteDex.PluginSettings.Models;
using PelteDex.PluginSettings.Views.Base;
using PelteDex.PluginSettings.Views.Extensions;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using Autodesk.Revit.UI;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraBars;
using PelteDex.PridaDor.Functions.AllaZa;

namespace PelteDex.PluginSettings.Views
{
    public partial class SiteDesignerSettingsView : UserControl, ISettingView
    {
        /// <summary>
        /// Model shared with the helper; SaveToSettings writes into it, and LoadSettings and
        /// SaveSettings call its Load and Save around the helper calls.
        /// </summary>
        private SiteDesignerSettings siteDesignerSettings_;
        private SettingViewHelper settingsHelper_;
        /// <summary>
        /// Checked by both check box handlers; while true, box changes are not copied to the model
        /// or to the static Settings.
        /// </summary>
        private bool suppressSettingsChanged = false;

        /// <summary>
        /// commandData defaults to null, and in that case Reload Maps shows an error instead of
        /// queueing anything.
        /// </summary>
        public SiteDesignerSettingsView(ISettingsStorageService storageService, ExternalCommandData commandData = null)
        {
            InitializeComponent();

            // Initialize settings model
            siteDesignerSettings_ = new SiteDesignerSettings(storageService, commandData);

            // Create the settings helper with shared functionality
            settingsHelper_ = new SettingViewHelper(this, siteDesignerSettings_);
            // Re-raises the helper's event with the helper's sender and arguments unchanged, so
            // listeners do not receive this view as sender.
            settingsHelper_.SettingsChanged += (a, b) => SettingsChanged?.Invoke(a, b);
            settingsHelper_.ValidationStateChanged += View_ValidationStateChanged;

            InitializeEventHandlers();
            InitializeValidation();
        }

        public string ViewName => "SiteDesignerSettingsView";
        public string ViewDisplayName => "Site Designer Settings";

        public UserControl ViewControl => this;

        /// <summary>
        /// Reports false rather than throwing while the helper is null.
        /// </summary>
        public bool HasUnsavedChanges => settingsHelper_?.HasUnsavedChanges ?? false;

        public event EventHandler SettingsChanged;
        public event EventHandler ValidationStateChanged;

        private void InitializeEventHandlers()
        {
            SDAsdsExportMapsCheckEdit.CheckedChanged += SDAsdsExportMapsCheckEdit_CheckedChanged;

            SDAsdsImportMapsCheckEdit.CheckedChanged += (a, b) =>
            {
                if (!suppressSettingsChanged) SaveToSettings();
            };
        }

        private void InitializeValidation()
        {
            // Set default values without triggering events
            SDAsdsExportMapsCheckEdit.Checked = false;
            SDAsdsImportMapsCheckEdit.Checked = false;
        }

        #region ISettingView Implementation

        public void LoadSettings()
        {
            // Reads persisted values into the model before the helper's LoadFromSettings callback
            // fills the controls.
            siteDesignerSettings_.Load();
            settingsHelper_.LoadSettings(LoadFromSettings);
        }

        public void SaveSettings()
        {
            // The helper's result is not checked; siteDesignerSettings_.Save() below runs after it
            // returns either way, persisting whatever the model then holds.
            settingsHelper_.SaveSettings(ValidateSettings, () =>
            {
                SaveToSettings();
            });

            // Save to persistence
            siteDesignerSettings_.Save();
        }

        public void ResetSettings()
        {
            // Unlike LoadSettings, no siteDesignerSettings_.Load call precedes this; what the
            // reset restores is decided by the helper.
            settingsHelper_.ResetSettings(LoadFromSettings);
        }

        public bool ValidateSettings()
        {
            // SaveToSettings is the callback here, and every call of it also overwrites the static
            // Settings values, so validation can change them.
            return settingsHelper_.ValidateSettings(SaveToSettings);
        }

        public bool ValidateSettings(out string validationMessage)
        {
            return settingsHelper_.ValidateSettings(SaveToSettings, out validationMessage);
        }

        #endregion

        #region Data Methods

        /// <summary>
        /// Reads the check boxes, not the model, so the controls' state wins whenever this runs;
        /// returns silently if the model is null.
        /// </summary>
        private void SaveToSettings()
        {
            if (siteDesignerSettings_ == null) return;

            siteDesignerSettings_.SDAsdsExportMaps = SDAsdsExportMapsCheckEdit.Checked;
            siteDesignerSettings_.SDAsdsImportMaps = SDAsdsImportMapsCheckEdit.Checked;

            // Backward-compat Settings
            Settings.SDAsdsExportMaps = SDAsdsExportMapsCheckEdit.Checked;
            Settings.SDAsdsImportMaps = SDAsdsImportMapsCheckEdit.Checked;
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The helper is disposed before the designer components and the base control.
                settingsHelper_?.Dispose();
                components?.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Reload maps button handler - uses CommandData.Application.ActiveUIDocument directly
        /// so the current Revit context is used when the button is clicked
        /// </summary>
        private void OnReloadMapsButtonClick(object sender, EventArgs e)
        {
            DialogResult result = DevExpress.XtraEditors.XtraMessageBox.Show("This will clear the cache and re-spawn cached threads for re-caching everything from ASDS. \nAre you sure you wish to proceed?", "Reload Maps",
                MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);

            if (result == DialogResult.Yes)
            {
                try
                {
                    // CommandData is null when the view was built without command data; the else
                    // branch then reports the error and nothing is queued.
                    if (siteDesignerSettings_.CommandData != null)
                    {
                        var uiDocument = siteDesignerSettings_.CommandData.Application.ActiveUIDocument;

                        // Any exception from EnqueueAll or the later calls, including
                        // LoadSettings, is caught below and shown as a message.
                        SiteDesignerStore.EnqueueAll(uiDocument);

                        // Show confirmation
                        DevExpress.XtraEditors.XtraMessageBox.Show("Site texture queue has been updated with current map IDs", "Maps Reloaded",
                            MessageBoxButtons.OK, MessageBoxIcon.Information);

                        // The second message appears only when the store returns non-null active
                        // settings for this document; the first confirmation always shows after
                        // queueing.
                        var siteDesignerSettings = SiteDesignerStore.DockablePaneSiteDesignerActiveSettings(uiDocument);

                        if (siteDesignerSettings != null)
                        {
                            DevExpress.XtraEditors.XtraMessageBox.Show("Queued textures for download.",
                                "Maps Reloaded", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }

                        // Reload settings to refresh the UI
                        LoadSettings();
                    }
                    else
                    {
                        DevExpress.XtraEditors.XtraMessageBox.Show("No Revit document context available for this reload.",
                                                  "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                catch (Exception ex)
                {
                    DevExpress.XtraEditors.XtraMessageBox.Show($"Error reloading maps: {ex.Message}", "Error",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        private void View_ValidationStateChanged(object sender, EventArgs e)
        {
            // Forwards the helper's validation event with its original sender and arguments.
            ValidationStateChanged?.Invoke(sender, e);
        }

        private void SDAsdsExportMapsCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            // Same behaviour as the import box's inline handler registered in
            // InitializeEventHandlers.
            if (!suppressSettingsChanged) SaveToSettings();
        }

        #region Designer

        /// <summary>
        /// Lays out a 467-pixel-wide root holding 447-pixel items, leaving a 10-pixel indent on
        /// each side. The export, import and spacer items have Visibility Never, so at runtime only
        /// the label (y 66), the button (left 223 pixels at y 96, beside a 224-pixel spacer) and
        /// the bottom spacer (y 122, 204 tall, ending at 326) show.
        /// </summary>
        private void InitializeComponent()
        {
            DevExpress.Utils.SuperToolTip reloadMapsSuperToolTip = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.SuperToolTip exportMapsSuperToolTip;
            DevExpress.Utils.SuperToolTip importMapsSuperToolTip;
            DevExpress.Utils.ToolTipTitleItem reloadMapsToolTipTitle = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem reloadMapsToolTipItem = new DevExpress.Utils.ToolTipItem();
            exportMapsSuperToolTip = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem exportMapsToolTipTitle = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem exportMapsToolTipItem = new DevExpress.Utils.ToolTipItem();
            importMapsSuperToolTip = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem importMapsToolTipTitle = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem importMapsToolTipItem = new DevExpress.Utils.ToolTipItem();
            this.layoutControl = new DevExpress.XtraLayout.LayoutControl();
            this.btnReloadMaps_ = new DevExpress.XtraEditors.SimpleButton();
            this.SDAsdsExportMapsCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.SDAsdsImportMapsCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.exportMapsLayoutItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.importMapsLayoutItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.bottomEmptySpaceItem = new DevExpress.XtraLayout.EmptySpaceItem();
            this.reloadMapsLayoutItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.reloadMapsEmptySpaceItem = new DevExpress.XtraLayout.EmptySpaceItem();
            this.checkEditsEmptySpaceItem = new DevExpress.XtraLayout.EmptySpaceItem();
            this.reloadMapsInfoLabel = new DevExpress.XtraEditors.LabelControl();
            this.reloadMapsInfoLayoutItem = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl)).BeginInit();
            this.layoutControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SDAsdsExportMapsCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SDAsdsImportMapsCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.exportMapsLayoutItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.importMapsLayoutItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bottomEmptySpaceItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.reloadMapsLayoutItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.reloadMapsEmptySpaceItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditsEmptySpaceItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.reloadMapsInfoLayoutItem)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControl
            // 
            this.layoutControl.AllowCustomization = false;
            this.layoutControl.Controls.Add(this.reloadMapsInfoLabel);
            this.layoutControl.Controls.Add(this.btnReloadMaps_);
            this.layoutControl.Controls.Add(this.SDAsdsExportMapsCheckEdit);
            this.layoutControl.Controls.Add(this.SDAsdsImportMapsCheckEdit);
            this.layoutControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl.Location = new System.Drawing.Point(0, 0);
            this.layoutControl.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.layoutControl.Name = "layoutControl";
            this.layoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(1259, 313, 650, 400);
            this.layoutControl.Root = this.Root;
            this.layoutControl.Size = new System.Drawing.Size(467, 346);
            this.layoutControl.TabIndex = 0;
            this.layoutControl.Text = "layoutControl";
            // 
            // btnReloadMaps_
            // 
            this.btnReloadMaps_.Location = new System.Drawing.Point(12, 108);
            this.btnReloadMaps_.Name = "btnReloadMaps_";
            this.btnReloadMaps_.Size = new System.Drawing.Size(219, 22);
            this.btnReloadMaps_.StyleController = this.layoutControl;
            reloadMapsToolTipTitle.Text = "Reload Maps";
            reloadMapsToolTipItem.Text = "Clears the site texture cache and queues all site textures for download again.";
            reloadMapsSuperToolTip.Items.Add(reloadMapsToolTipTitle);
            reloadMapsSuperToolTip.Items.Add(reloadMapsToolTipItem);
            this.btnReloadMaps_.SuperTip = reloadMapsSuperToolTip;
            this.btnReloadMaps_.TabIndex = 7;
            this.btnReloadMaps_.Text = "Reload Maps";
            this.btnReloadMaps_.Click += new System.EventHandler(this.OnReloadMapsButtonClick);
            // 
            // SDAsdsExportMapsCheckEdit
            // 
            this.SDAsdsExportMapsCheckEdit.Location = new System.Drawing.Point(12, 12);
            this.SDAsdsExportMapsCheckEdit.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.SDAsdsExportMapsCheckEdit.Name = "SDAsdsExportMapsCheckEdit";
            this.SDAsdsExportMapsCheckEdit.Properties.Caption = "Export site maps";
            this.SDAsdsExportMapsCheckEdit.Size = new System.Drawing.Size(443, 20);
            this.SDAsdsExportMapsCheckEdit.StyleController = this.layoutControl;
            exportMapsToolTipTitle.Text = "Export Site Maps";
            exportMapsToolTipItem.Text = "When checked, site maps are exported with the site design.";
            exportMapsSuperToolTip.Items.Add(exportMapsToolTipTitle);
            exportMapsSuperToolTip.Items.Add(exportMapsToolTipItem);
            this.SDAsdsExportMapsCheckEdit.SuperTip = exportMapsSuperToolTip;
            this.SDAsdsExportMapsCheckEdit.TabIndex = 5;
            this.SDAsdsExportMapsCheckEdit.ToolTip = "Export site maps with the site design";
            // 
            // SDAsdsImportMapsCheckEdit
            // 
            this.SDAsdsImportMapsCheckEdit.Location = new System.Drawing.Point(12, 36);
            this.SDAsdsImportMapsCheckEdit.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.SDAsdsImportMapsCheckEdit.Name = "SDAsdsImportMapsCheckEdit";
            this.SDAsdsImportMapsCheckEdit.Properties.Caption = "Import site maps";
            this.SDAsdsImportMapsCheckEdit.Size = new System.Drawing.Size(443, 20);
            this.SDAsdsImportMapsCheckEdit.StyleController = this.layoutControl;
            importMapsToolTipTitle.Text = "Import Site Maps";
            importMapsToolTipItem.Text = "When checked, site maps are imported with the site design.";
            importMapsSuperToolTip.Items.Add(importMapsToolTipTitle);
            importMapsSuperToolTip.Items.Add(importMapsToolTipItem);
            this.SDAsdsImportMapsCheckEdit.SuperTip = importMapsSuperToolTip;
            this.SDAsdsImportMapsCheckEdit.TabIndex = 6;
            this.SDAsdsImportMapsCheckEdit.ToolTip = "Import site maps with the site design";
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.exportMapsLayoutItem,
            this.importMapsLayoutItem,
            this.bottomEmptySpaceItem,
            this.reloadMapsLayoutItem,
            this.reloadMapsEmptySpaceItem,
            this.checkEditsEmptySpaceItem,
            this.reloadMapsInfoLayoutItem});
            this.Root.Name = "Root";
            this.Root.Size = new System.Drawing.Size(467, 346);
            this.Root.TextVisible = false;
            // 
            // exportMapsLayoutItem
            // 
            this.exportMapsLayoutItem.Control = this.SDAsdsExportMapsCheckEdit;
            this.exportMapsLayoutItem.Location = new System.Drawing.Point(0, 0);
            this.exportMapsLayoutItem.Name = "exportMapsLayoutItem";
            this.exportMapsLayoutItem.Size = new System.Drawing.Size(447, 24);
            this.exportMapsLayoutItem.TextSize = new System.Drawing.Size(0, 0);
            this.exportMapsLayoutItem.TextVisible = false;
            this.exportMapsLayoutItem.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // importMapsLayoutItem
            // 
            this.importMapsLayoutItem.Control = this.SDAsdsImportMapsCheckEdit;
            this.importMapsLayoutItem.Location = new System.Drawing.Point(0, 24);
            this.importMapsLayoutItem.Name = "importMapsLayoutItem";
            this.importMapsLayoutItem.Size = new System.Drawing.Size(447, 24);
            this.importMapsLayoutItem.TextSize = new System.Drawing.Size(0, 0);
            this.importMapsLayoutItem.TextVisible = false;
            this.importMapsLayoutItem.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // bottomEmptySpaceItem
            // 
            this.bottomEmptySpaceItem.AllowHotTrack = false;
            this.bottomEmptySpaceItem.Location = new System.Drawing.Point(0, 122);
            this.bottomEmptySpaceItem.Name = "bottomEmptySpaceItem";
            this.bottomEmptySpaceItem.Size = new System.Drawing.Size(447, 204);
            this.bottomEmptySpaceItem.TextSize = new System.Drawing.Size(0, 0);
            // 
            // reloadMapsLayoutItem
            // 
            this.reloadMapsLayoutItem.Control = this.btnReloadMaps_;
            this.reloadMapsLayoutItem.Location = new System.Drawing.Point(0, 96);
            this.reloadMapsLayoutItem.Name = "reloadMapsLayoutItem";
            this.reloadMapsLayoutItem.Size = new System.Drawing.Size(223, 26);
            this.reloadMapsLayoutItem.TextSize = new System.Drawing.Size(0, 0);
            this.reloadMapsLayoutItem.TextVisible = false;
            // 
            // reloadMapsEmptySpaceItem
            // 
            this.reloadMapsEmptySpaceItem.AllowHotTrack = false;
            this.reloadMapsEmptySpaceItem.Location = new System.Drawing.Point(223, 96);
            this.reloadMapsEmptySpaceItem.Name = "reloadMapsEmptySpaceItem";
            this.reloadMapsEmptySpaceItem.Size = new System.Drawing.Size(224, 26);
            this.reloadMapsEmptySpaceItem.TextSize = new System.Drawing.Size(0, 0);
            // 
            // checkEditsEmptySpaceItem
            // 
            this.checkEditsEmptySpaceItem.AllowHotTrack = false;
            this.checkEditsEmptySpaceItem.Location = new System.Drawing.Point(0, 48);
            this.checkEditsEmptySpaceItem.Name = "checkEditsEmptySpaceItem";
            this.checkEditsEmptySpaceItem.Size = new System.Drawing.Size(447, 18);
            this.checkEditsEmptySpaceItem.TextSize = new System.Drawing.Size(0, 0);
            this.checkEditsEmptySpaceItem.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // reloadMapsInfoLabel
            // 
            this.reloadMapsInfoLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.reloadMapsInfoLabel.Location = new System.Drawing.Point(12, 78);
            this.reloadMapsInfoLabel.Name = "reloadMapsInfoLabel";
            this.reloadMapsInfoLabel.Size = new System.Drawing.Size(443, 26);
            this.reloadMapsInfoLabel.StyleController = this.layoutControl;
            this.reloadMapsInfoLabel.TabIndex = 8;
            this.reloadMapsInfoLabel.Text = "Reload Maps clears the cached site textures and queues them for download again for the active document.";
            // 
            // reloadMapsInfoLayoutItem
            // 
            this.reloadMapsInfoLayoutItem.Control = this.reloadMapsInfoLabel;
            this.reloadMapsInfoLayoutItem.Location = new System.Drawing.Point(0, 66);
            this.reloadMapsInfoLayoutItem.Name = "reloadMapsInfoLayoutItem";
            this.reloadMapsInfoLayoutItem.Size = new System.Drawing.Size(447, 30);
            this.reloadMapsInfoLayoutItem.TextSize = new System.Drawing.Size(0, 0);
            this.reloadMapsInfoLayoutItem.TextVisible = false;
            // 
            // SiteDesignerSettingsView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.layoutControl);
            this.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.Name = "SiteDesignerSettingsView";
            this.Size = new System.Drawing.Size(467, 346);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl)).EndInit();
            this.layoutControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.SDAsdsExportMapsCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SDAsdsImportMapsCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.exportMapsLayoutItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.importMapsLayoutItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bottomEmptySpaceItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.reloadMapsLayoutItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.reloadMapsEmptySpaceItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditsEmptySpaceItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.reloadMapsInfoLayoutItem)).EndInit();
            this.ResumeLayout(false);
        }

        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraLayout.LayoutControl layoutControl;
        /// <summary>
        /// Both check boxes stay live and are read by SaveToSettings even though their layout items
        /// are hidden.
        /// </summary>
        private DevExpress.XtraEditors.CheckEdit SDAsdsExportMapsCheckEdit;
        private DevExpress.XtraEditors.CheckEdit SDAsdsImportMapsCheckEdit;
        private DevExpress.XtraLayout.LayoutControlGroup Root;
        private DevExpress.XtraLayout.LayoutControlItem exportMapsLayoutItem;
        private DevExpress.XtraLayout.LayoutControlItem importMapsLayoutItem;
        private DevExpress.XtraLayout.EmptySpaceItem bottomEmptySpaceItem;
        private DevExpress.XtraEditors.SimpleButton btnReloadMaps_;
        private DevExpress.XtraLayout.LayoutControlItem reloadMapsLayoutItem;
        private DevExpress.XtraLayout.EmptySpaceItem reloadMapsEmptySpaceItem;
        private DevExpress.XtraLayout.EmptySpaceItem checkEditsEmptySpaceItem;
        private DevExpress.XtraEditors.LabelControl reloadMapsInfoLabel;
        private DevExpress.XtraLayout.LayoutControlItem reloadMapsInfoLayoutItem;

        #endregion
    }
}
