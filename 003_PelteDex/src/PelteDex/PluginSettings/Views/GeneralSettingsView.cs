/*
 * Shows an editor page for a GeneralSettings object built from DevExpress WinForms controls: local
 * folder, default unit system, filter reset, shared-family overwrite, updater suspension and
 * product cache options. The constructor builds the layout and wraps the settings in a
 * SettingViewHelper, whose change and validation events it re-raises. It then fills the unit
 * dropdown and wires the control handlers. Values move two ways. LoadSettingsValues copies
 * settings into controls while isLoading is set. UpdateSettingsFromControls copies controls back
 * and runs on each control change, on save and as the validation callback. The clear-cache button
 * and status label query ProductCacheService directly.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using PelteDex.PluginSettings.Core.Services;
using PelteDex.PluginSettings.Models;
using PelteDex.PluginSettings.Views.Base;
using DevExpress.XtraEditors.Mask;
using PelteDex.CommonFunctions;

namespace PelteDex.PluginSettings.Views
{
    /// <summary>
    /// General settings view
    /// </summary>
    public class GeneralSettingsView : UserControl, ISettingView
    {
        /// <summary>
        /// Model owned by this view and created in the constructor; every control reads from and
        /// writes to this one instance, and Save persists it.
        /// </summary>
        private GeneralSettings settings;
        /// <summary>
        /// Load, reset, validation and HasUnsavedChanges are all delegated to this helper; it is
        /// disposed together with the view.
        /// </summary>
        private SettingViewHelper viewHelper;
        /// <summary>
        /// True only while LoadSettingsValues writes into controls, so the change handlers return
        /// early instead of copying partly loaded control values back into settings.
        /// </summary>
        private bool isLoading = false;

        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraLayout.LayoutControl layoutControl;
        private DevExpress.XtraLayout.LayoutControlGroup Root;
        private DevExpress.XtraEditors.ButtonEdit buttonEditLocalFolder;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemLocalFolder;
        private DevExpress.XtraEditors.CheckEdit checkEditResetFilter;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemResetFilter;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemDefaultSystem;
        private DevExpress.XtraEditors.CheckEdit checkOverride;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemOverride;
        private DevExpress.XtraEditors.CheckEdit checkDisableUpdaters;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemDisableUpdaters;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem;
        private DevExpress.XtraLayout.LayoutControlGroup layoutGroupResetFilter;
        private DevExpress.XtraEditors.LookUpEdit lookUpEditDefaultSystem;
        private DevExpress.XtraEditors.CheckEdit checkEditUsePersistentCache;
        private DevExpress.XtraLayout.LayoutControlGroup layoutGroupProductCache;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemUsePersistentCache;
        private DevExpress.XtraEditors.SpinEdit spinEditCacheExpirationHours;
        private DevExpress.XtraEditors.CheckEdit checkEditLoadOnStartup;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemCacheExpirationHours;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemLoadOnStartup;
        private DevExpress.XtraEditors.SimpleButton simpleButtonClearCache;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemClearCache;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItemCache;
        private DevExpress.XtraEditors.LabelControl labelControlCacheStatus;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemCacheStatus;

        /// <summary>
        /// Event that occurs when settings change
        /// </summary>
        public event EventHandler SettingsChanged;

        /// <summary>
        /// Event that occurs when validation state changes
        /// </summary>
        public event EventHandler ValidationStateChanged;

        /// <summary>
        /// Constructor with dependency injection
        /// </summary>
        /// <param name="storageService">Settings storage service</param>
        /// <param name="commandData">Revit command data</param>
        public GeneralSettingsView(ISettingsStorageService storageService, Autodesk.Revit.UI.ExternalCommandData commandData)
        {
            // Must run first: the setup calls below dereference the editors this method creates.
            InitializeComponent();
            
            // Initialize settings with dependency injection and command data
            this.settings = new GeneralSettings(storageService, commandData);
            // Created after settings because the helper is given that same settings instance.
            this.viewHelper = new SettingViewHelper(this, this.settings);
            
            // Subscribe to events
            this.viewHelper.SettingsChanged += OnSettingsChanged;
            // Both helper events are re-raised through this view's own public events by
            // OnSettingsChanged and OnValidationStateChanged.
            this.viewHelper.ValidationStateChanged += OnValidationStateChanged;
            // Unsubscribed again in Dispose.
            Settings.SettingChanged += Settings_SettingChanged;

            // Setup controls
            SetupAccuracyControls();
            // Runs after SetupAccuracyControls, so the EditValue set there happens before any
            // EditValueChanged handler exists and does not trigger UpdateSettingsFromControls.
            SetupEventHandlers();
        }

        #region ISettingView Implementation

        /// <summary>
        /// Gets the name of the setting view
        /// </summary>
        public string ViewName => "Revit Addin Settings";

        /// <summary>
        /// Gets the display name in the native plugin menu
        /// </summary>
        public string ViewDisplayName => "Revit Addin Settings";

        /// <summary>
        /// Gets the control that represents the setting view
        /// </summary>
        public UserControl ViewControl => this;

        /// <summary>
        /// Gets whether the setting view has unsaved changes
        /// </summary>
        public bool HasUnsavedChanges => viewHelper?.HasUnsavedChanges ?? false;

        #endregion

        #region Event Handlers

        /// <summary>
        /// Handles local settings changes
        /// </summary>
        private void OnSettingsChanged(object sender, EventArgs e)
        {
            // Forwards the original sender and args unchanged, so listeners see the helper's
            // sender rather than this view.
            SettingsChanged?.Invoke(sender, e);
        }

        /// <summary>
        /// Handles validation state changes
        /// </summary>
        private void OnValidationStateChanged(object sender, EventArgs e)
        {
            // Same pass-through as OnSettingsChanged, for validation state.
            ValidationStateChanged?.Invoke(sender, e);
        }

        /// <summary>
        /// Setup accuracy dropdown for Display system
        /// </summary>
        private void SetupAccuracyControls()
        {
            try
            {
                // Each entry uses the same string for display name and value; the editor stores
                // Value as EditValue and shows DisplayName, which CustomDisplayText may override
                // for "Metric".
                var displayUnits = new BindingList<DisplayUnits>
                {
                    new DisplayUnits("Metric", "Metric"),
                    new DisplayUnits("Imperial", "Imperial"),
                    new DisplayUnits("WorkingMetric", "WorkingMetric"),
                    new DisplayUnits("WorkingImperial", "WorkingImperial")
                };
                            
                this.lookUpEditDefaultSystem.Properties.DataSource = displayUnits;
                this.lookUpEditDefaultSystem.Properties.DisplayMember = nameof(DisplayUnits.DisplayName);
                this.lookUpEditDefaultSystem.Properties.ValueMember = nameof(DisplayUnits.Value);
                // A null DefaultSystem falls back to "Metric", the same default used in
                // LoadSettingsValues and UpdateSettingsFromControls.
                this.lookUpEditDefaultSystem.EditValue = settings.DefaultSystem ?? "Metric";
                this.lookUpEditDefaultSystem.AsComboBox(nameof(DisplayUnits.DisplayName), nameof(DisplayUnits.DisplayName), true, false, false);
                // HideTextEditor stops typing into the editor, so only the four listed values can
                // be chosen.
                this.lookUpEditDefaultSystem.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Each editor handler copies the whole UI into settings; all of them except the folder
        /// dialog return immediately while isLoading is true.
        /// </summary>
        private void SetupEventHandlers()
        {
            // Directory picker for local folder
            this.buttonEditLocalFolder.ButtonClick += (_, e) =>
            {
                // The editor's button is a plain EditorButton, whose kind defaults to Ellipsis, so
                // clicking it opens the folder picker.
                if (e.Button.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.Ellipsis)
                {
                    // The dialog starts at the expanded form of the stored folder; the using block
                    // disposes it whether or not a folder is chosen.
                    using (var folderDialog = new FolderBrowserDialog
                    {
                        Description = "Select folder for local Axis Family JSON storage",
                        SelectedPath = settings.GetExpandedLocalFolder()
                    })
                    {
                        if (folderDialog.ShowDialog() == DialogResult.OK)
                        {
                            // Assigning EditValue also raises the EditValueChanged handler below.
                            this.buttonEditLocalFolder.EditValue = folderDialog.SelectedPath;
                            // Unlike other edits, choosing a folder persists at once: all controls
                            // are copied into settings and saved without waiting for SaveSettings.
                            UpdateSettingsFromControls();
                            // Save local folder + default system without opening dialogs.
                            this.settings.Save();
                        }
                    }
                }
            };

            // Typed folder text updates settings in memory only; nothing is written until a save.
            this.buttonEditLocalFolder.EditValueChanged += (_, __) =>
            {
                if (isLoading) return;
                UpdateSettingsFromControls();
            };

            // Reset filter checkbox
            this.checkEditResetFilter.CheckedChanged += (_, __) =>
            {
                if (isLoading) return;
                UpdateSettingsFromControls();
            };

            // Default System dropdown
            this.lookUpEditDefaultSystem.EditValueChanged += (_, __) =>
            {
                if (isLoading) return;
                UpdateSettingsFromControls();
            };

            // Overwrite shared families checkbox
            this.checkOverride.CheckedChanged += (_, __) =>
            {
                if (isLoading) return;
                UpdateSettingsFromControls();
            };

            // Temporarily disable updaters checkbox
            this.checkDisableUpdaters.CheckedChanged += (_, __) =>
            {
                if (isLoading) return;
                UpdateSettingsFromControls();
            };

            // Product cache events
            this.checkEditUsePersistentCache.CheckedChanged += (_, __) =>
            {
                // The status label depends on this checkbox, so it is refreshed here as well as
                // settings updated.
                if (isLoading) return;
                UpdateSettingsFromControls();
                UpdateCacheStatus(); // Update status when cache settings change
            };

            // The layout items for this spin editor, the persistent-cache checkbox and the
            // load-on-startup checkbox are hidden in InitializeComponent, so these values normally
            // arrive only from LoadSettingsValues, where isLoading suppresses the handlers.
            this.spinEditCacheExpirationHours.EditValueChanged += (_, __) =>
            {
                if (isLoading) return;
                UpdateSettingsFromControls();
            };

            this.checkEditLoadOnStartup.CheckedChanged += (_, __) =>
            {
                if (isLoading) return;
                UpdateSettingsFromControls();
            };

            // Wired as a named method; clearing the cache changes no setting and never calls
            // UpdateSettingsFromControls.
            this.simpleButtonClearCache.Click += SimpleButtonClearCache_Click;
        }
        
        #endregion

        #region ISettingView Implementation - Settings Management

        /// <summary>
        /// Setup CustomDisplayText to display the actual unit text based on the model's unit system
        /// </summary>
        private void LookUpEditAccuracy_CustomDisplayText(DevExpress.XtraEditors.Controls.CustomDisplayTextEventArgs e)
        {
            try
            {
                // Only the stored value "Metric" is relabelled, and only when command data and an
                // active UI document exist; the other three entries keep their own names.
                if (settings?.CommandData != null && e.Value != null && e.Value.ToString() == "Metric")
                {
                    var doc = settings.CommandData.Application.ActiveUIDocument?.Document;
                    if (doc != null)
                    {
                        // The label follows the active document: IMPERIAL shows "Imperial" and
                        // METRIC shows "Metric"; for example, an imperial document shows
                        // "Imperial" while the stored value stays "Metric".
                        switch (doc.DisplayUnitSystem)
                        {
                            case Autodesk.Revit.DB.DisplayUnit.IMPERIAL:
                                e.DisplayText = "Imperial";
                                break;
                            case Autodesk.Revit.DB.DisplayUnit.METRIC:
                                e.DisplayText = "Metric";
                                break;
                            // Any other display unit system leaves the text the control already
                            // computed.
                            default:
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Clears all product caches (custom in-memory and SD family cache) for testing/misbehavior
        /// </summary>
        private void SimpleButtonClearCache_Click(object sender, EventArgs e)
        {
            try
            {
                // Size and age are read before confirming so the prompt can show them.
                double cacheSizeMB = PelteDex.CommonFunctions.ProductCacheService.GetCacheSizeMB();
                double cacheAgeHours = PelteDex.CommonFunctions.ProductCacheService.GetCacheAgeHours();
                
                // A negative age means no cache was found, so the prompt omits figures; otherwise,
                // for example, 12.3456 MB and 5.24 hours print as "12.35 MB" and "5.2 hours".
                string cacheInfo = (cacheAgeHours < 0) 
                    ? "This will clear all product caches, including custom in-memory cache and SD family cache.\n\nCache: Not found\n\n" +
                      "This is helpful for testing or when the plugin is not behaving as expected.\n\n" +
                      "Do you want to continue?"
                    : $"This will clear all product caches, including custom in-memory cache and SD family cache.\n\nCache Size: {cacheSizeMB:F2} MB\nCache Age: {cacheAgeHours:F1} hours\n\n" +
                      "This is helpful for testing or when the plugin is not behaving as expected.\n\n" +
                      "Do you want to continue?";
                
                var result = DevExpress.XtraEditors.XtraMessageBox.Show(
                    cacheInfo, 
                    "Clear Product Cache", 
                    System.Windows.Forms.MessageBoxButtons.YesNo, 
                    System.Windows.Forms.MessageBoxIcon.Question);
                
                // Only Yes clears; No leaves caches and the status label untouched.
                if (result == System.Windows.Forms.DialogResult.Yes)
                {
                    // The two caches are cleared in order; if the first call throws, the second is
                    // not reached and the catch below reports the error.
                    PelteDex.CommonFunctions.ProductCacheService.ClearCache();
                    PelteDex.PridaDor.Functions.AllaZa.Functions.SDSettings.SDCache.SDCache.ClearCache();
                    
                    DevExpress.XtraEditors.XtraMessageBox.Show(
                        "All product caches cleared successfully!", 
                        "Success", 
                        System.Windows.Forms.MessageBoxButtons.OK, 
                        System.Windows.Forms.MessageBoxIcon.Information);
                    
                    // Refreshes the label so it reflects the cache state after clearing.
                    UpdateCacheStatus();
                }
            }
            catch (Exception ex)
            {
                // Any exception from the queries, dialogs or clearing ends here as an error box;
                // nothing is rethrown.
                DevExpress.XtraEditors.XtraMessageBox.Show(
                    $"Error clearing cache: {ex.Message}", 
                    "Error", 
                    System.Windows.Forms.MessageBoxButtons.OK, 
                    System.Windows.Forms.MessageBoxIcon.Error);
            }
        }
        
        /// <summary>
        /// Updates the cache status display
        /// </summary>
        private void UpdateCacheStatus()
        {
            try
            {
                // Reads the checkbox, not settings, and returns before any cache query when it is
                // unchecked.
                if (!checkEditUsePersistentCache.Checked)
                {
                    labelControlCacheStatus.Text = "Persistent cache is disabled. Settings update on next startup.";
                    labelControlCacheStatus.Appearance.ForeColor = System.Drawing.Color.Gray;
                    return;
                }
                
                double cacheAgeHours = PelteDex.CommonFunctions.ProductCacheService.GetCacheAgeHours();
                double cacheSizeMB = PelteDex.CommonFunctions.ProductCacheService.GetCacheSizeMB();
                
                // Negative age is the "not found" result; size is not shown in that case.
                if (cacheAgeHours < 0)
                {
                    labelControlCacheStatus.Text = "Cache status: Not found";
                    labelControlCacheStatus.Appearance.ForeColor = System.Drawing.Color.Gray;
                    return;
                }
                
                var expirationHours = settings.CacheExpirationHours;
                // Expired when age reaches the limit: with 168 hours, an age of 170.0 shows orange
                // "Expired", 100.0 shows green with "expires in 68.0h", and exactly 168.0 counts
                // as expired.
                var isExpired = cacheAgeHours >= expirationHours;
                var hoursUntilExpiration = expirationHours - cacheAgeHours;
                
                if (isExpired)
                {
                    labelControlCacheStatus.Text = $"Cache status: Expired ({cacheAgeHours:F1} hours old, {cacheSizeMB:F2} MB)";
                    labelControlCacheStatus.Appearance.ForeColor = System.Drawing.Color.DarkOrange;
                }
                else
                {
                    labelControlCacheStatus.Text = $"Cache status: Valid ({cacheAgeHours:F1} hours old, {cacheSizeMB:F2} MB, expires in {hoursUntilExpiration:F1}h)";
                    labelControlCacheStatus.Appearance.ForeColor = System.Drawing.Color.Green;
                }
            }
            catch (Exception ex)
            {
                // Any failure while reading the cache turns the label red with the exception
                // message.
                labelControlCacheStatus.Text = $"Cache status: Error checking cache ({ex.Message}";
                labelControlCacheStatus.Appearance.ForeColor = System.Drawing.Color.Red;
            }
        }

        /// <summary>
        /// Public method to load settings - implements ISettingView interface
        /// </summary>
        public void LoadSettings()
        {
            // Settings are loaded from storage first, then LoadSettingsValues, the method that
            // copies settings into controls, is handed to the helper.
            this.settings.Load();
            this.viewHelper.LoadSettings(LoadSettingsValues);
        }

        /// <summary>
        /// Saves settings to local storage
        /// </summary>
        public void SaveSettings()
        {
            // Build settings object from current UI state and persist.
            UpdateSettingsFromControls();
            // Copies controls first so the saved data matches the UI even if no change handler
            // fired.
            this.settings.Save();
        }

        /// <summary>
        /// Resets settings
        /// </summary>
        public void ResetSettings()
        {
            // Reset is delegated; LoadSettingsValues is passed so controls can be refreshed from
            // the reset settings.
            this.viewHelper.ResetSettings(LoadSettingsValues);
        }

        /// <summary>
        /// Validates current settings
        /// </summary>
        public bool ValidateSettings()
        {
            // UpdateSettingsFromControls is passed so validation can work on the current UI state
            // rather than the last stored values.
            return viewHelper.ValidateSettings(UpdateSettingsFromControls);
        }

        /// <summary>
        /// Validates current settings with message
        /// </summary>
        public bool ValidateSettings(out string validationMessage)
        {
            return viewHelper.ValidateSettings(UpdateSettingsFromControls, out validationMessage);
        }

        /// <summary>
        /// Loads values from settings into controls
        /// </summary>
        private void LoadSettingsValues()
        {
            // Nothing to show without a model; controls keep their designer defaults.
            if (settings == null) return;
            
            // The flag is cleared in finally, so an exception from a control assignment cannot
            // leave every change handler disabled.
            isLoading = true;
            try
            {
                this.buttonEditLocalFolder.EditValue = settings.LocalFolder;
                checkEditResetFilter.Checked = settings.ResetFilterOnOfflineMode;
                // A null system falls back to "Metric", matching SetupAccuracyControls.
                var defaultSystem = settings.DefaultSystem ?? "Metric";
                this.lookUpEditDefaultSystem.EditValue = defaultSystem;
                checkOverride.Checked = settings.OverwriteSharedFamilies;
                checkDisableUpdaters.Checked = settings.TemporarilyDisableUpdaters;
                checkEditUsePersistentCache.Checked = settings.UsePersistentCache;
                this.spinEditCacheExpirationHours.EditValue = settings.CacheExpirationHours;
                checkEditLoadOnStartup.Checked = settings.LoadProductCacheOnStartup;
                
                // Runs while isLoading is still set and reads the checkbox value just assigned
                // above.
                UpdateCacheStatus(); // Update status label after loading values
            }
            finally
            {
                isLoading = false;
            }
        }

        /// <summary>
        /// Updates settings from UI controls before saving
        /// </summary>
        private void UpdateSettingsFromControls()
        {
            // Copies every control, not just the one that changed, so after any handler settings
            // is a full snapshot of the UI.
            if (settings == null) return;

            // Update values from controls before saving
            settings.LocalFolder = this.buttonEditLocalFolder.EditValue?.ToString() ?? string.Empty;
            settings.ResetFilterOnOfflineMode = checkEditResetFilter.Checked;
            // A null folder becomes an empty string and a null system becomes "Metric".
            settings.DefaultSystem = this.lookUpEditDefaultSystem.EditValue?.ToString() ?? "Metric";
            settings.OverwriteSharedFamilies = checkOverride.Checked;
            settings.TemporarilyDisableUpdaters = checkDisableUpdaters.Checked;
            settings.UsePersistentCache = checkEditUsePersistentCache.Checked;
            // A null spin value becomes 168, the same as the designer default; the editor itself
            // limits input to whole numbers from 1 to 720.
            settings.CacheExpirationHours = Convert.ToInt32(this.spinEditCacheExpirationHours.EditValue ?? 168);
            settings.LoadProductCacheOnStartup = checkEditLoadOnStartup.Checked;
        }

        #endregion

        #region IDisposable Implementation

        /// <summary>
        /// Unsubscribes and disposes the helper and components only on explicit disposal; the base
        /// class is always called.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Settings.SettingChanged -= Settings_SettingChanged;
                viewHelper?.Dispose();
                components?.Dispose();
            }
            base.Dispose(disposing);
        }

        private void Settings_SettingChanged(object sender, SettingsChangedEventArgs e)
        {
            try{
            }catch(Exception ex){
                return;
            }
        }
        #endregion

        #region Component Initialization

        /// <summary>
        /// Builds the layout: a root group holding folder and system rows, two side-by-side
        /// checkboxes, and groups for filter reset and product cache. The three cache option rows
        /// are hidden, so only the clear button and status label show. Both checkboxes default to
        /// checked and the spin defaults to 168. The CustomDisplayText lambda also writes the
        /// resolved text into the Metric entry's DisplayName in the bound list, so the dropdown
        /// matches the editor's label.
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
            DevExpress.Utils.SuperToolTip superToolTip4 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem4 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem4 = new DevExpress.Utils.ToolTipItem();
            this.layoutControl = new DevExpress.XtraLayout.LayoutControl();
            this.labelControlCacheStatus = new DevExpress.XtraEditors.LabelControl();
            this.checkDisableUpdaters = new DevExpress.XtraEditors.CheckEdit();
            this.checkOverride = new DevExpress.XtraEditors.CheckEdit();
            this.checkEditResetFilter = new DevExpress.XtraEditors.CheckEdit();
            this.buttonEditLocalFolder = new DevExpress.XtraEditors.ButtonEdit();
            this.lookUpEditDefaultSystem = new DevExpress.XtraEditors.LookUpEdit();
            this.checkEditUsePersistentCache = new DevExpress.XtraEditors.CheckEdit();
            this.spinEditCacheExpirationHours = new DevExpress.XtraEditors.SpinEdit();
            this.checkEditLoadOnStartup = new DevExpress.XtraEditors.CheckEdit();
            this.simpleButtonClearCache = new DevExpress.XtraEditors.SimpleButton();
            this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutGroupResetFilter = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutItemResetFilter = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutItemLocalFolder = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemDefaultSystem = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemOverride = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemDisableUpdaters = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutGroupProductCache = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutItemUsePersistentCache = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemCacheExpirationHours = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemLoadOnStartup = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemClearCache = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItemCache = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutItemCacheStatus = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl)).BeginInit();
            this.layoutControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkDisableUpdaters.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkOverride.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditResetFilter.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonEditLocalFolder.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lookUpEditDefaultSystem.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditUsePersistentCache.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinEditCacheExpirationHours.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditLoadOnStartup.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupResetFilter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemResetFilter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemLocalFolder)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemDefaultSystem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemOverride)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemDisableUpdaters)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupProductCache)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemUsePersistentCache)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemCacheExpirationHours)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemLoadOnStartup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemClearCache)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItemCache)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemCacheStatus)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControl
            // 
            this.layoutControl.Controls.Add(this.labelControlCacheStatus);
            this.layoutControl.Controls.Add(this.checkDisableUpdaters);
            this.layoutControl.Controls.Add(this.checkOverride);
            this.layoutControl.Controls.Add(this.checkEditResetFilter);
            this.layoutControl.Controls.Add(this.buttonEditLocalFolder);
            this.layoutControl.Controls.Add(this.lookUpEditDefaultSystem);
            this.layoutControl.Controls.Add(this.checkEditUsePersistentCache);
            this.layoutControl.Controls.Add(this.spinEditCacheExpirationHours);
            this.layoutControl.Controls.Add(this.checkEditLoadOnStartup);
            this.layoutControl.Controls.Add(this.simpleButtonClearCache);
            this.layoutControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl.Location = new System.Drawing.Point(0, 0);
            this.layoutControl.Margin = new System.Windows.Forms.Padding(6, 7, 6, 7);
            this.layoutControl.Name = "layoutControl";
            this.layoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(1176, 340, 650, 400);
            this.layoutControl.Root = this.Root;
            this.layoutControl.Size = new System.Drawing.Size(1250, 782);
            this.layoutControl.TabIndex = 0;
            this.layoutControl.Text = "layoutControl";
            // 
            // labelControlCacheStatus
            // 
            this.labelControlCacheStatus.AllowHtmlString = true;
            this.labelControlCacheStatus.Location = new System.Drawing.Point(34, 413);
            this.labelControlCacheStatus.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.labelControlCacheStatus.Name = "labelControlCacheStatus";
            this.labelControlCacheStatus.Size = new System.Drawing.Size(85, 21);
            this.labelControlCacheStatus.StyleController = this.layoutControl;
            this.labelControlCacheStatus.TabIndex = 15;
            this.labelControlCacheStatus.Text = StringLookup.cob(995935335);
            // 
            // checkDisableUpdaters
            // 
            this.checkDisableUpdaters.Location = new System.Drawing.Point(627, 88);
            this.checkDisableUpdaters.Margin = new System.Windows.Forms.Padding(6, 7, 6, 7);
            this.checkDisableUpdaters.Name = "checkDisableUpdaters";
            this.checkDisableUpdaters.Properties.Caption = "Temporarily Disable Updaters";
            this.checkDisableUpdaters.Size = new System.Drawing.Size(606, 27);
            this.checkDisableUpdaters.StyleController = this.layoutControl;
            toolTipTitleItem1.Text = "Temporarily Disable Updaters";
            toolTipItem1.Text = "When checked, disables Revit document updaters for all plugin operations.<br>Updaters are automatically restored after the function completes or when commands are cancelled (ESC key, etc.).<br><br>This prevents updater-related issues during family insertion and modification.";
            superToolTip1.Items.Add(toolTipTitleItem1);
            superToolTip1.Items.Add(toolTipItem1);
            this.checkDisableUpdaters.SuperTip = superToolTip1;
            this.checkDisableUpdaters.TabIndex = 10;
            // 
            // checkOverride
            // 
            this.checkOverride.Location = new System.Drawing.Point(17, 88);
            this.checkOverride.Margin = new System.Windows.Forms.Padding(6, 7, 6, 7);
            this.checkOverride.Name = "checkOverride";
            this.checkOverride.Properties.Caption = "Overwrite Existing Shared Families";
            this.checkOverride.Size = new System.Drawing.Size(604, 27);
            this.checkOverride.StyleController = this.layoutControl;
            toolTipTitleItem2.Text = "Overwrite Existing Shared Families";
            toolTipItem2.Text = "When enabled, allows overwriting existing shared families in candidate folders and the local folder. When disabled, the plugin will always use existing shared families and local files without overwriting.";
            superToolTip2.Items.Add(toolTipTitleItem2);
            superToolTip2.Items.Add(toolTipItem2);
            this.checkOverride.SuperTip = superToolTip2;
            this.checkOverride.TabIndex = 9;
            // 
            // checkEditResetFilter
            // 
            this.checkEditResetFilter.Location = new System.Drawing.Point(34, 172);
            this.checkEditResetFilter.Margin = new System.Windows.Forms.Padding(6, 7, 6, 7);
            this.checkEditResetFilter.Name = "checkEditResetFilter";
            this.checkEditResetFilter.Properties.Caption = StringLookup.cob(995941089);
            this.checkEditResetFilter.Size = new System.Drawing.Size(1182, 27);
            this.checkEditResetFilter.StyleController = this.layoutControl;
            toolTipTitleItem3.Text = StringLookup.cob(995941089);
            toolTipItem3.Text = StringLookup.cob(995941009);
            superToolTip3.Items.Add(toolTipTitleItem3);
            superToolTip3.Items.Add(toolTipItem3);
            this.checkEditResetFilter.SuperTip = superToolTip3;
            this.checkEditResetFilter.TabIndex = 7;
            // 
            // buttonEditLocalFolder
            // 
            this.buttonEditLocalFolder.Location = new System.Drawing.Point(203, 20);
            this.buttonEditLocalFolder.Margin = new System.Windows.Forms.Padding(6, 7, 6, 7);
            this.buttonEditLocalFolder.Name = "buttonEditLocalFolder";
            this.buttonEditLocalFolder.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton()});
            this.buttonEditLocalFolder.Size = new System.Drawing.Size(1030, 28);
            this.buttonEditLocalFolder.StyleController = this.layoutControl;
            this.buttonEditLocalFolder.TabIndex = 4;
            // 
            // lookUpEditDefaultSystem
            // 
            this.lookUpEditDefaultSystem.Location = new System.Drawing.Point(203, 54);
            this.lookUpEditDefaultSystem.Margin = new System.Windows.Forms.Padding(6, 7, 6, 7);
            this.lookUpEditDefaultSystem.Name = "lookUpEditDefaultSystem";
            this.lookUpEditDefaultSystem.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.lookUpEditDefaultSystem.Properties.NullText = string.Empty;
            this.lookUpEditDefaultSystem.Properties.PopupSizeable = false;
            this.lookUpEditDefaultSystem.Size = new System.Drawing.Size(1030, 28);
            this.lookUpEditDefaultSystem.StyleController = this.layoutControl;
            this.lookUpEditDefaultSystem.TabIndex = 8;
            this.lookUpEditDefaultSystem.CustomDisplayText += (sender, e) =>
            {
                LookUpEditAccuracy_CustomDisplayText(e);
                if (settings?.CommandData != null)
                {
                    if (e.Value != null && e.Value.ToString() == "Metric")
                    {
                        var displayUnits = this.lookUpEditDefaultSystem.Properties.DataSource as BindingList<DisplayUnits>;
                        var metricUnit = displayUnits.Where(unit => unit.Value == "Metric").FirstOrDefault();
                        if (metricUnit != null)
                        {
                            metricUnit.DisplayName = e.DisplayText.ToString();
                        }
                    }
                }
            };
            // 
            // checkEditUsePersistentCache
            // 
            this.checkEditUsePersistentCache.EditValue = true;
            this.checkEditUsePersistentCache.Location = new System.Drawing.Point(34, 275);
            this.checkEditUsePersistentCache.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.checkEditUsePersistentCache.Name = "checkEditUsePersistentCache";
            this.checkEditUsePersistentCache.Properties.Caption = StringLookup.cob(995941341);
            this.checkEditUsePersistentCache.Size = new System.Drawing.Size(1182, 27);
            this.checkEditUsePersistentCache.StyleController = this.layoutControl;
            this.checkEditUsePersistentCache.TabIndex = 11;
            // 
            // spinEditCacheExpirationHours
            // 
            this.spinEditCacheExpirationHours.EditValue = new decimal(new int[] { 168, 0, 0, 0 });
            this.spinEditCacheExpirationHours.Location = new System.Drawing.Point(220, 308);
            this.spinEditCacheExpirationHours.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.spinEditCacheExpirationHours.Name = "spinEditCacheExpirationHours";
            this.spinEditCacheExpirationHours.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.spinEditCacheExpirationHours.Properties.IsFloatValue = false;
            this.spinEditCacheExpirationHours.Properties.MaskSettings.Set(StringLookup.cob(996083449), typeof(DevExpress.Data.Mask.NumericMaskManager));
            this.spinEditCacheExpirationHours.Properties.MaskSettings.Set(StringLookup.cob(996083373), StringLookup.cob(995941268));
            this.spinEditCacheExpirationHours.Properties.MaxValue = new decimal(new int[] { 720, 0, 0, 0 });
            this.spinEditCacheExpirationHours.Properties.MinValue = new decimal(new int[] { 1, 0, 0, 0 });
            this.spinEditCacheExpirationHours.Properties.UseMaskAsDisplayFormat = true;
            this.spinEditCacheExpirationHours.Size = new System.Drawing.Size(996, 28);
            this.spinEditCacheExpirationHours.StyleController = this.layoutControl;
            this.spinEditCacheExpirationHours.TabIndex = 12;
            // 
            // checkEditLoadOnStartup
            // 
            this.checkEditLoadOnStartup.EditValue = true;
            this.checkEditLoadOnStartup.Location = new System.Drawing.Point(34, 342);
            this.checkEditLoadOnStartup.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.checkEditLoadOnStartup.Name = "checkEditLoadOnStartup";
            this.checkEditLoadOnStartup.Properties.Caption = StringLookup.cob(995941305);
            this.checkEditLoadOnStartup.Size = new System.Drawing.Size(1182, 27);
            this.checkEditLoadOnStartup.StyleController = this.layoutControl;
            this.checkEditLoadOnStartup.TabIndex = 13;
            // 
            // simpleButtonClearCache
            // 
            this.simpleButtonClearCache.Location = new System.Drawing.Point(777, 375);
            this.simpleButtonClearCache.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.simpleButtonClearCache.Name = "simpleButtonClearCache";
            this.simpleButtonClearCache.Size = new System.Drawing.Size(439, 32);
            this.simpleButtonClearCache.StyleController = this.layoutControl;
            toolTipTitleItem4.Text = "Clear Product Cache";
            toolTipItem4.Text = "Clears all product caches including custom in-memory cache and SD family cache.<br><br>Useful for testing or when the plugin is not behaving as expected.<br><br>All caches will be rebuilt on the next operation.";
            superToolTip4.Items.Add(toolTipTitleItem4);
            superToolTip4.Items.Add(toolTipItem4);
            this.simpleButtonClearCache.SuperTip = superToolTip4;
            this.simpleButtonClearCache.TabIndex = 14;
            this.simpleButtonClearCache.Text = "Clear Product Cache";
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
                this.layoutGroupResetFilter,
                this.emptySpaceItem,
                this.layoutItemLocalFolder,
                this.layoutItemDefaultSystem,
                this.layoutItemOverride,
                this.layoutItemDisableUpdaters,
                this.layoutGroupProductCache});
            this.Root.Name = "Root";
            this.Root.Size = new System.Drawing.Size(1250, 782);
            this.Root.TextVisible = false;
            // 
            // layoutGroupResetFilter
            // 
            this.layoutGroupResetFilter.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
                this.layoutItemResetFilter});
            this.layoutGroupResetFilter.Location = new System.Drawing.Point(0, 101);
            this.layoutGroupResetFilter.Name = "layoutGroupResetFilter";
            this.layoutGroupResetFilter.Size = new System.Drawing.Size(1222, 103);
            this.layoutGroupResetFilter.Text = StringLookup.cob(996109582);
            // 
            // layoutItemResetFilter
            // 
            this.layoutItemResetFilter.Control = this.checkEditResetFilter;
            this.layoutItemResetFilter.Location = new System.Drawing.Point(0, 0);
            this.layoutItemResetFilter.Name = "layoutItemResetFilter";
            this.layoutItemResetFilter.Size = new System.Drawing.Size(1188, 33);
            this.layoutItemResetFilter.TextVisible = false;
            // 
            // emptySpaceItem
            // 
            this.emptySpaceItem.Location = new System.Drawing.Point(0, 439);
            this.emptySpaceItem.Name = "emptySpaceItem";
            this.emptySpaceItem.Size = new System.Drawing.Size(1222, 309);
            // 
            // layoutItemLocalFolder
            // 
            this.layoutItemLocalFolder.Control = this.buttonEditLocalFolder;
            this.layoutItemLocalFolder.Location = new System.Drawing.Point(0, 0);
            this.layoutItemLocalFolder.Name = "layoutItemLocalFolder";
            this.layoutItemLocalFolder.Size = new System.Drawing.Size(1222, 34);
            this.layoutItemLocalFolder.Text = StringLookup.cob(995940513);
            this.layoutItemLocalFolder.TextSize = new System.Drawing.Size(169, 21);
            // 
            // layoutItemDefaultSystem
            // 
            this.layoutItemDefaultSystem.Control = this.lookUpEditDefaultSystem;
            this.layoutItemDefaultSystem.Location = new System.Drawing.Point(0, 34);
            this.layoutItemDefaultSystem.Name = "layoutItemDefaultSystem";
            this.layoutItemDefaultSystem.Size = new System.Drawing.Size(1222, 34);
            this.layoutItemDefaultSystem.Text = StringLookup.cob(995940440);
            this.layoutItemDefaultSystem.TextSize = new System.Drawing.Size(169, 21);
            // 
            // layoutItemOverride
            // 
            this.layoutItemOverride.Control = this.checkOverride;
            this.layoutItemOverride.Location = new System.Drawing.Point(0, 68);
            this.layoutItemOverride.Name = "layoutItemOverride";
            this.layoutItemOverride.Size = new System.Drawing.Size(610, 33);
            this.layoutItemOverride.TextVisible = false;
            // 
            // layoutItemDisableUpdaters
            // 
            this.layoutItemDisableUpdaters.Control = this.checkDisableUpdaters;
            this.layoutItemDisableUpdaters.Location = new System.Drawing.Point(610, 68);
            this.layoutItemDisableUpdaters.Name = "layoutItemDisableUpdaters";
            this.layoutItemDisableUpdaters.Size = new System.Drawing.Size(612, 33);
            this.layoutItemDisableUpdaters.TextVisible = false;
            // 
            // layoutGroupProductCache
            // 
            this.layoutGroupProductCache.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
                this.layoutItemUsePersistentCache,
                this.layoutItemCacheExpirationHours,
                this.layoutItemLoadOnStartup,
                this.layoutItemClearCache,
                this.emptySpaceItemCache,
                this.layoutItemCacheStatus});
            this.layoutGroupProductCache.Location = new System.Drawing.Point(0, 204);
            this.layoutGroupProductCache.Name = "layoutGroupProductCache";
            this.layoutGroupProductCache.Size = new System.Drawing.Size(1222, 235);
            this.layoutGroupProductCache.Text = StringLookup.cob(995940813);
            // 
            // layoutItemUsePersistentCache
            // 
            this.layoutItemUsePersistentCache.Control = this.checkEditUsePersistentCache;
            this.layoutItemUsePersistentCache.Location = new System.Drawing.Point(0, 0);
            this.layoutItemUsePersistentCache.Name = "layoutItemUsePersistentCache";
            this.layoutItemUsePersistentCache.Size = new System.Drawing.Size(1188, 33);
            this.layoutItemUsePersistentCache.TextVisible = false;
            this.layoutItemUsePersistentCache.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // layoutItemCacheExpirationHours
            // 
            this.layoutItemCacheExpirationHours.Control = this.spinEditCacheExpirationHours;
            this.layoutItemCacheExpirationHours.Location = new System.Drawing.Point(0, 33);
            this.layoutItemCacheExpirationHours.Name = "layoutItemCacheExpirationHours";
            this.layoutItemCacheExpirationHours.Size = new System.Drawing.Size(1188, 34);
            this.layoutItemCacheExpirationHours.Text = StringLookup.cob(995940835);
            this.layoutItemCacheExpirationHours.TextSize = new System.Drawing.Size(169, 21);
            this.layoutItemCacheExpirationHours.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // layoutItemLoadOnStartup
            // 
            this.layoutItemLoadOnStartup.Control = this.checkEditLoadOnStartup;
            this.layoutItemLoadOnStartup.Location = new System.Drawing.Point(0, 67);
            this.layoutItemLoadOnStartup.Name = "layoutItemLoadOnStartup";
            this.layoutItemLoadOnStartup.Size = new System.Drawing.Size(1188, 33);
            this.layoutItemLoadOnStartup.TextVisible = false;
            this.layoutItemLoadOnStartup.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // layoutItemClearCache
            // 
            this.layoutItemClearCache.Control = this.simpleButtonClearCache;
            this.layoutItemClearCache.Location = new System.Drawing.Point(743, 100);
            this.layoutItemClearCache.Name = "layoutItemClearCache";
            this.layoutItemClearCache.Size = new System.Drawing.Size(445, 38);
            this.layoutItemClearCache.TextVisible = false;
            // 
            // emptySpaceItemCache
            // 
            this.emptySpaceItemCache.Location = new System.Drawing.Point(0, 100);
            this.emptySpaceItemCache.Name = "emptySpaceItemCache";
            this.emptySpaceItemCache.Size = new System.Drawing.Size(743, 38);
            // 
            // layoutItemCacheStatus
            // 
            this.layoutItemCacheStatus.Control = this.labelControlCacheStatus;
            this.layoutItemCacheStatus.Location = new System.Drawing.Point(0, 138);
            this.layoutItemCacheStatus.Name = "layoutItemCacheStatus";
            this.layoutItemCacheStatus.Size = new System.Drawing.Size(1188, 27);
            this.layoutItemCacheStatus.TextVisible = false;
            // 
            // GeneralSettingsView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(10F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.layoutControl);
            this.Margin = new System.Windows.Forms.Padding(6, 7, 6, 7);
            this.Name = "GeneralSettingsView";
            this.Size = new System.Drawing.Size(1250, 782);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl)).EndInit();
            this.layoutControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.checkDisableUpdaters.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkOverride.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditResetFilter.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonEditLocalFolder.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lookUpEditDefaultSystem.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditUsePersistentCache.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinEditCacheExpirationHours.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditLoadOnStartup.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupResetFilter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemResetFilter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemLocalFolder)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemDefaultSystem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemOverride)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemDisableUpdaters)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupProductCache)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemUsePersistentCache)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemCacheExpirationHours)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemLoadOnStartup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemClearCache)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItemCache)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemCacheStatus)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
