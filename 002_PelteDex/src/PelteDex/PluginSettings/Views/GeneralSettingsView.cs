/*
 * Settings tab, built on a WinForms UserControl with DevExpress editors, that edits the general
 * plugin options: sync folder, display unit system, shared family overwrite, updater disabling,
 * offline filter reset and product cache options. The constructor builds a GeneralSettings model
 * from the storage service and command data and wraps it in a SettingViewHelper, whose events this
 * view re-raises as its own. Each control change copies every control value into the model through
 * UpdateSettingsModelFromProperties, and UpdatePropertiesFromModel pushes model values back into
 * the controls under the _isUpdating flag so those programmatic changes are not copied back. Load,
 * reset and validate go through the helper, which receives one of these two methods as a callback.
 * The cache status label is rebuilt from ProductCacheService figures and the model's expiration
 * hours.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using PelteDex.CommonFunctions;
using PelteDex.PluginSettings.Core.Services;
using PelteDex.PluginSettings.Models;
using PelteDex.PluginSettings.Views.Base;
using DevExpress.Utils.ToolTipControllers;
using DevExpress.XtraEditors.Controls;

namespace PelteDex.PluginSettings.Views
{
    /// <summary>
    /// Serves as an ISettingView, so the hosting settings dialog can name the tab, embed
    /// ViewControl, query HasUnsavedChanges and subscribe to its two events.
    /// </summary>
    public class GeneralSettingsView : UserControl, ISettingView
    {
        /// <summary>
        /// Set while model values are pushed into the controls. Every change handler checks it
        /// because each handler copies all controls into the model. Without the guard, setting the
        /// folder box first would copy the still-stale checkboxes and lookup back over the freshly
        /// loaded model.
        /// </summary>
        private bool _isUpdating = false;
        private GeneralSettings _settingsModel;
        private SettingViewHelper _viewHelper;

        public GeneralSettingsView(ISettingsStorageService storageService, Autodesk.Revit.UI.ExternalCommandData commandData)
        {
            // Must run first, because every later step in the constructor touches the
            // designer-created controls.
            InitializeComponent();
            _settingsModel = new GeneralSettings(storageService, commandData);
            
            // Inicializálás a helper osztállyal
            _viewHelper = new SettingViewHelper(this, _settingsModel);
            // Both helper events are only forwarded to this view's own events; see
            // OnHelperSettingsChanged and OnHelperValidationStateChanged.
            _viewHelper.SettingsChanged += OnHelperSettingsChanged;
            _viewHelper.ValidationStateChanged += OnHelperValidationStateChanged;

            // Beállítás változás figyelése
            Settings.SettingChanged += OnSettingChanged;

            // InitializeChoices runs before AddEvents, so assigning the lookup's initial EditValue
            // there does not reach LkpDisplayUnits_EditValueChanged and does not trigger a model
            // update.
            InitializeChoices();
            AddEvents();
        }

        /// <summary>
        /// A nézet egyedi azonosítója
        /// </summary>
        public string ViewName => "GeneralSettings";

        /// <summary>
        /// A nézet megjelenített neve a tabok felett
        /// </summary>
        public string ViewDisplayName => "AXIS beállítások";

        /// <summary>
        /// A nézethez tartozó WinForms UserControl
        /// </summary>
        public UserControl ViewControl => this;

        /// <summary>
        /// Visszaadja a nézet aktuális állapotát mentve-e van e
        /// </summary>
        public bool HasUnsavedChanges => _viewHelper?.HasUnsavedChanges ?? false;
        /// <summary>
        /// Jelzi, ha változtak a beállítások
        /// </summary>
        public event EventHandler SettingsChanged;

        /// <summary>
        /// Jelzi, ha változott a validálás állapota
        /// </summary>
        public event EventHandler ValidationStateChanged;

        /// <summary>
        /// Inicializálja a mértékegységet
        /// </summary>
        private void InitializeChoices()
        {
            // Any exception while configuring the lookup is caught and dropped, leaving the editor
            // as the designer created it.
            try
            {
                // Each option uses the same string as value and display name. "Alapértelmezett" is
                // the fallback everywhere a null unit system appears, and
                // LkpDisplayUnitsFormatting may later rewrite that item's DisplayName.
                BindingList<DisplayUnits> unitOptions = new BindingList<DisplayUnits>
                    {
                        new DisplayUnits("Alapértelmezett", "Alapértelmezett"),
                        new DisplayUnits("Anyagi-jellemzők", "Anyagi-jellemzők"),
                        new DisplayUnits("Imperiális", "Imperiális"),
                        new DisplayUnits("Metrikus", "Metrikus")
                    };

                // Kritikus: Először beállítjuk a data source-t és a megjelenítendő mezőket
                lkpDisplayUnits.Properties.DataSource = unitOptions;
                // These name properties of DisplayUnits: DisplayName is what the user sees, Value
                // is what lands in EditValue and, from there, in DefaultSystem.
                lkpDisplayUnits.Properties.DisplayMember = "DisplayName";
                lkpDisplayUnits.Properties.ValueMember = "Value";

                // Csak ezután állítjuk be az értéket (a DataSource beállítása után)
                lkpDisplayUnits.EditValue = _settingsModel.DefaultSystem ?? "Alapértelmezett";
                lkpDisplayUnits.AsComboBox("DisplayName", "DisplayName", true, false, false);

                // With the text editor hidden, the lookup behaves as a pick-only dropdown and
                // typed text cannot produce a value outside the four options.
                this.lkpDisplayUnits.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            }
            catch (Exception ex)
            { }
        }

        /// <summary>
        /// Eseménykezelők hozzáadása a vezérlőkhöz
        /// </summary>
        private void AddEvents()
        {
            // Szinkronizációs útvonal választó
            btnSyncFolder.ButtonClick += (a, b) =>
            {
                // Only the ellipsis button opens the dialog. The designer adds one default
                // EditorButton to this edit.
                if (b.Button.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.Ellipsis)
                {
                    using (var folderDialog = new FolderBrowserDialog())
                    {
                        folderDialog.Description = "Válassza ki a szinkronizációs mappát!!!";
                        // The dialog opens at the folder path the model returns, rather than at
                        // the raw text in the box.
                        folderDialog.SelectedPath = _settingsModel.GetExpandedLocalFolder();

                        if (folderDialog.ShowDialog() == DialogResult.OK)
                        {
                            // Assigning EditValue already fires BtnSyncFolder_EditValueChanged,
                            // which updates the model. The explicit copy and Save then persist
                            // straight away, whereas the other controls only change the model
                            // until SaveSettings is called.
                            btnSyncFolder.EditValue = folderDialog.SelectedPath;
                            UpdateSettingsModelFromProperties();
                            _settingsModel.Save();
                        }
                    }
                }
            };

            // TextEdit események
            btnSyncFolder.EditValueChanged += BtnSyncFolder_EditValueChanged;

            // Checkbox események
            chkResetFilterOffline.CheckedChanged += ChkResetFilterOffline_CheckedChanged;

            // LookUpEdit események
            lkpDisplayUnits.EditValueChanged += LkpDisplayUnits_EditValueChanged;

            // Checkbox események
            chkOverwriteFamilies.CheckedChanged += ChkOverwriteFamilies_CheckedChanged;

            chkTemporarilyDisableUpdaters.CheckedChanged += ChkTemporarilyDisableUpdaters_CheckedChanged;

            // Cache események
            chkUsePersistentCache.CheckedChanged += ChkUsePersistentCache_CheckedChanged;

            edtCacheExpiration.EditValueChanged += EdtCacheExpiration_EditValueChanged;

            chkLoadProductsOnStartup.CheckedChanged += ChkLoadProductsOnStartup_CheckedChanged;

            // Cache törlés gomb
            btnClearCache.Click += (a, b) =>
            {
                try
                {
                    // Both figures are read before asking, so the confirmation can show size and
                    // age. A negative age is treated as "no cache exists".
                    double cacheSizeMB = PelteDex.CommonFunctions.ProductCacheService.GetCacheSizeMB();
                    double ageHours = PelteDex.CommonFunctions.ProductCacheService.GetCacheAgeHours();

                    string infoMessage = ageHours < 0 
                        ? "A termékadatok gyorsítótára üres vagy nem létezik."
                        : $"Gyorsítótárazott adatok:\n• Méret: {cacheSizeMB:F2} MB\n• Életkor: {ageHours:F1} óra\n\nBiztosan törölni szeretnéd?";

                    var result = DevExpress.XtraEditors.XtraMessageBox.Show(
                        infoMessage,
                        "Gyorsítótár törlése",
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question);

                    // On Yes both the product cache and the SDCache are cleared, then the status
                    // label is rebuilt.
                    if (result == DialogResult.Yes)
                    {
                        PelteDex.CommonFunctions.ProductCacheService.ClearCache();
                        
                        // SDCache törlése is
                        PelteDex.PridaDor.Functions.AllaZa.Functions.SDSettings.SDCache.SDCache.ClearCache();
                        
                        DevExpress.XtraEditors.XtraMessageBox.Show(
                            "Az AXIS product és Site Designer cache törölve.",
                            "Sikeres törlés",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Information);
                        UpdateCacheInfo();
                    }
                }
                catch (Exception ex)
                {
                    // An exception from reading, clearing or refreshing ends here and is shown
                    // with its message in an error box.
                    DevExpress.XtraEditors.XtraMessageBox.Show(
                        $"Hiba a cache törlése közben: {ex.Message}",
                        "Hiba",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                }
            };
        }

        /// <summary>
        /// Reads stored values into the model first, then hands UpdatePropertiesFromModel to the
        /// helper to fill the controls.
        /// </summary>
        public void LoadSettings()
        {
            _settingsModel.Load();
            _viewHelper.LoadSettings(UpdatePropertiesFromModel);
        }

        /// <summary>
        /// Copies the controls into the model again before saving, so the saved values match what
        /// is on screen even if a change event did not run.
        /// </summary>
        public void SaveSettings()
        {
            UpdateSettingsModelFromProperties();
            _settingsModel.Save();
        }

        /// <summary>
        /// The helper performs the reset and receives UpdatePropertiesFromModel to refresh the
        /// controls afterwards.
        /// </summary>
        public void ResetSettings()
        {
            _viewHelper.ResetSettings(UpdatePropertiesFromModel);
        }

        /// <summary>
        /// Control values are copied into the model before the helper validates, so validation sees
        /// the current UI state.
        /// </summary>
        public bool ValidateSettings()
        {
            return _viewHelper.ValidateSettings(UpdateSettingsModelFromProperties);
        }

        public bool ValidateSettings(out string validationMessage)
        {
            return _viewHelper.ValidateSettings(UpdateSettingsModelFromProperties, out validationMessage);
        }

        /// <summary>
        /// Beállítja a vezérlők értékeit a beállítási objektum alapján
        /// </summary>
        private void UpdatePropertiesFromModel()
        {
            // Without a model there is nothing to show; the controls keep their current values.
            if (_settingsModel == null)
                return;

            // The finally block always clears the flag, even if a setter throws; otherwise every
            // later user edit would be ignored.
            _isUpdating = true;
            try
            {
                btnSyncFolder.EditValue = _settingsModel.LocalFolder;
                chkResetFilterOffline.Checked = _settingsModel.ResetFilterOnOfflineMode;
                // A null unit system is shown as the default option rather than as the lookup's
                // empty NullText.
                lkpDisplayUnits.EditValue = _settingsModel.DefaultSystem ?? "Alapértelmezett";
                chkOverwriteFamilies.Checked = _settingsModel.OverwriteSharedFamilies;
                chkTemporarilyDisableUpdaters.Checked = _settingsModel.TemporarilyDisableUpdaters;
                chkUsePersistentCache.Checked = _settingsModel.UsePersistentCache;
                // The spin edit accepts 1 to 720 (set in InitializeComponent), so stored hours
                // outside that range are subject to the editor's own limits.
                edtCacheExpiration.EditValue = _settingsModel.CacheExpirationHours;
                chkLoadProductsOnStartup.Checked = _settingsModel.LoadProductCacheOnStartup;
                
                // Runs while the flag is set; it reads chkUsePersistentCache, which has just been
                // assigned, so the label matches the loaded model.
                UpdateCacheInfo();
            }
            finally
            {
                _isUpdating = false;
            }
        }

        /// <summary>
        /// Frissíti az alapértelmezett beállítási objektumot a vezérlők értékei alapján
        /// </summary>
        private void UpdateSettingsModelFromProperties()
        {
            if (_settingsModel == null)
                return;

            // An empty folder box is stored as an empty string, never as null.
            _settingsModel.LocalFolder = btnSyncFolder.EditValue?.ToString() ?? string.Empty;
            _settingsModel.ResetFilterOnOfflineMode = chkResetFilterOffline.Checked;
            _settingsModel.DefaultSystem = lkpDisplayUnits.EditValue?.ToString() ?? "Alapértelmezett";
            _settingsModel.OverwriteSharedFamilies = chkOverwriteFamilies.Checked;
            _settingsModel.TemporarilyDisableUpdaters = chkTemporarilyDisableUpdaters.Checked;
            _settingsModel.UsePersistentCache = chkUsePersistentCache.Checked;
            // The spin edit holds a decimal and Convert.ToInt32 turns it into whole hours. A null
            // value falls back to 168, the same default the designer gives the editor.
            _settingsModel.CacheExpirationHours = Convert.ToInt32(edtCacheExpiration.EditValue ?? 168);
            _settingsModel.LoadProductCacheOnStartup = chkLoadProductsOnStartup.Checked;
        }

        /// <summary>
        /// Removes the Settings.SettingChanged handler added in the constructor, then disposes the
        /// helper and the designer components before the base cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Settings.SettingChanged -= OnSettingChanged;
                _viewHelper?.Dispose();
                components?.Dispose();
            }
            base.Dispose(disposing);
        }

        private void OnSettingChanged(object sender, SettingsChangedEventArgs e)
        {
            try
            {
            }
            catch (Exception ex)
            { }
        }

        /// <summary>
        /// Wired to CustomDisplayText in InitializeComponent. ShowDisplayNameToolTip may first
        /// replace the default item's text with the active document's unit system. That text is
        /// then written into the default item's DisplayName, so the list itself shows it too: a
        /// metric document turns "Alapértelmezett" into "Metrikus".
        /// </summary>
        private void LkpDisplayUnitsFormatting(object sender, CustomDisplayTextEventArgs e)
        {

            // This must be added otherwise the tooltip will only show the Value property
            ShowDisplayNameToolTip(e);

            // Ez teszi lehetővé, hogy a lista fixen tartalmazza Dokumentumbeállításokat akkor is, ha nincs megnyitva Revit dokument
            if (_settingsModel?.CommandData != null)
            {
                // Only the default item is renamed; the other three options always show their
                // fixed names.
                if (e.Value != null && e.Value.ToString() == "Alapértelmezett")
                {
                    var source = lkpDisplayUnits.Properties.DataSource as BindingList<DisplayUnits>;
                    DisplayUnits displayItem = source?.Where(v => v.Value == "Alapértelmezett").FirstOrDefault();
                    if (displayItem != null)
                    {
                        // This changes the shared DisplayUnits object in the bound list, so the
                        // new name persists until another formatting pass overwrites it.
                        displayItem.DisplayName = e.DisplayText.ToString();
                    }
                }
            }
        }

        /// <summary>
        /// Sets the display text of the default item to the active document's display unit system
        /// </summary>
        /// <param name="e"></param>
        private void ShowDisplayNameToolTip(CustomDisplayTextEventArgs e)
        {
            try
            {
                // Applies only when command data exists and the value is the default option; all
                // other values keep the text the control computed.
                if (_settingsModel?.CommandData != null
                && e.Value != null
                && e.Value.ToString() == "Alapértelmezett")
                {
                    // Uses the display unit system of the active document, if one is open
                    Document doc = _settingsModel.CommandData.Application.ActiveUIDocument?.Document;

                    // With no active document, the default option keeps its plain
                    // "Alapértelmezett" text.
                    if (doc == null)
                        return;

                    // Only METRIC and IMPERIAL are mapped; any other DisplayUnit value leaves
                    // DisplayText unchanged.
                    switch (doc.DisplayUnitSystem)
                    {
                        case DisplayUnit.METRIC:
                            {
                                e.DisplayText = "Metrikus";
                                break;
                            }
                        case DisplayUnit.IMPERIAL:
                            {
                                e.DisplayText = "Imperiális";
                                break;
                            }
                        default:
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                
            }
        }

        /// <summary>
        /// Frissíti a cache információkat a UI-on
        /// </summary>
        private void UpdateCacheInfo()
        {
            try
            {
                // When disk caching is off, the label shows a gray notice and the cache service is
                // not queried at all.
                if (!chkUsePersistentCache.Checked)
                {
                    lblCacheInfo.Text = "Lemezes gyorsítótár letiltva<br>A neten frissítési beállítás aktívva van";
                    lblCacheInfo.Appearance.ForeColor = System.Drawing.Color.Gray;
                    return;
                }

                double ageHours = PelteDex.CommonFunctions.ProductCacheService.GetCacheAgeHours();
                double cacheSizeMB = PelteDex.CommonFunctions.ProductCacheService.GetCacheSizeMB();

                // A negative age means no cache has been saved.
                if (ageHours < 0)
                {
                    lblCacheInfo.Text = "Nincs lementett gyorsítótár.";
                    lblCacheInfo.Appearance.ForeColor = System.Drawing.Color.Gray;
                    return;
                }

                // Example: with 168 hours allowed and an age of 100.5, the cache is not expired
                // and 67.5 hours remain, shown in green. An age of 200 reaches the limit, so the
                // label turns dark orange. The <br> tags render as line breaks because
                // AllowHtmlString is set on the label.
                int maxAge = _settingsModel.CacheExpirationHours;
                bool isExpired = ageHours >= maxAge;
                double timeLeft = maxAge - ageHours;

                if (isExpired)
                {
                    lblCacheInfo.Text = $"Elavult gyorsítótár<br>Életkor: {ageHours:F1} óra, Méret: {cacheSizeMB:F2} MB";
                    lblCacheInfo.Appearance.ForeColor = System.Drawing.Color.DarkOrange;
                }
                else
                {
                    lblCacheInfo.Text = $"Aktív gyorsítótár<br>Életkor: {ageHours:F1} óra, Méret: {cacheSizeMB:F2} MB, Frissítés hátra: {timeLeft:F1} óra";
                    lblCacheInfo.Appearance.ForeColor = System.Drawing.Color.Green;
                }
            }
            catch (Exception ex)
            {
                // A failure from the cache service is shown in the label itself in red instead of
                // propagating.
                lblCacheInfo.Text = $"Hiba a cache info lekérdezésekor: {ex.Message}";
                lblCacheInfo.Appearance.ForeColor = System.Drawing.Color.Red;
            }
        }

        /// <summary>
        /// Re-raised with the helper's original sender and arguments.
        /// </summary>
        private void OnHelperSettingsChanged(object sender, EventArgs e)
        {
            SettingsChanged?.Invoke(sender, e);
        }

        private void OnHelperValidationStateChanged(object sender, EventArgs e)
        {
            ValidationStateChanged?.Invoke(sender, e);
        }

        // Event handler metódusok
        private void BtnSyncFolder_EditValueChanged(object sender, EventArgs e)
        {
            // Like every handler below, this copies all control values into the model, not just
            // the one that changed.
            if (!_isUpdating) UpdateSettingsModelFromProperties();
        }

        private void ChkResetFilterOffline_CheckedChanged(object sender, EventArgs e) 
        { 
            if (!_isUpdating) UpdateSettingsModelFromProperties(); 
        }

        private void LkpDisplayUnits_EditValueChanged(object sender, EventArgs e) 
        { 
            if (!_isUpdating) UpdateSettingsModelFromProperties(); 
        }

        private void ChkOverwriteFamilies_CheckedChanged(object sender, EventArgs e) 
        { 
            if (!_isUpdating) UpdateSettingsModelFromProperties(); 
        }

        private void ChkTemporarilyDisableUpdaters_CheckedChanged(object sender, EventArgs e) 
        { 
            if (!_isUpdating) UpdateSettingsModelFromProperties(); 
        }

        private void ChkUsePersistentCache_CheckedChanged(object sender, EventArgs e) 
        { 
            if (!_isUpdating) 
            {
                UpdateSettingsModelFromProperties();
                // The label is refreshed as well, because UpdateCacheInfo branches on this
                // checkbox.
                UpdateCacheInfo();
            }
        }

        private void EdtCacheExpiration_EditValueChanged(object sender, EventArgs e) 
        { 
            if (!_isUpdating) 
            {
                UpdateSettingsModelFromProperties();
            }
        }

        private void ChkLoadProductsOnStartup_CheckedChanged(object sender, EventArgs e)
        {
            if (!_isUpdating) UpdateSettingsModelFromProperties();
        }

        #region Component Designer generated code

        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup Root;
        private DevExpress.XtraEditors.ButtonEdit btnSyncFolder;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemSyncFolder;
        private DevExpress.XtraEditors.CheckEdit chkResetFilterOffline;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemResetFilterOffline;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemDisplayUnits;
        private DevExpress.XtraEditors.CheckEdit chkOverwriteFamilies;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemOverwriteFamilies;
        private DevExpress.XtraEditors.CheckEdit chkTemporarilyDisableUpdaters;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemDisableUpdaters;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutGroupOffline;
        private DevExpress.XtraEditors.LookUpEdit lkpDisplayUnits;
        private DevExpress.XtraEditors.CheckEdit chkUsePersistentCache;
        private DevExpress.XtraLayout.LayoutControlGroup layoutGroupCache;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemUsePersistentCache;
        private DevExpress.XtraEditors.SpinEdit edtCacheExpiration;
        private DevExpress.XtraEditors.CheckEdit chkLoadProductsOnStartup;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemCacheExpiration;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemLoadProducts;
        private DevExpress.XtraEditors.SimpleButton btnClearCache;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemClearCache;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.XtraEditors.LabelControl lblCacheInfo;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemCacheInfo;

        /// <summary>
        /// Designer layout: the sync folder and unit lookup span the top row, the two family and
        /// updater checkboxes share the next row, then come the offline group and the cache group.
        /// The persistent-cache checkbox, expiration spin edit (1–720, default 168) and
        /// startup-load checkbox are laid out with Visibility Never, so users cannot change those
        /// values here and they follow whatever the model loads. The lookup's CustomDisplayText is
        /// hooked up here, not in AddEvents.
        /// </summary>
        private void InitializeComponent()
        {
            DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem1 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GeneralSettingsView));
            DevExpress.Utils.SuperToolTip superToolTip2 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem2 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem2 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip3 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem3 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem3 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip4 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem4 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem4 = new DevExpress.Utils.ToolTipItem();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.lblCacheInfo = new DevExpress.XtraEditors.LabelControl();
            this.chkTemporarilyDisableUpdaters = new DevExpress.XtraEditors.CheckEdit();
            this.chkOverwriteFamilies = new DevExpress.XtraEditors.CheckEdit();
            this.chkResetFilterOffline = new DevExpress.XtraEditors.CheckEdit();
            this.btnSyncFolder = new DevExpress.XtraEditors.ButtonEdit();
            this.lkpDisplayUnits = new DevExpress.XtraEditors.LookUpEdit();
            this.chkUsePersistentCache = new DevExpress.XtraEditors.CheckEdit();
            this.edtCacheExpiration = new DevExpress.XtraEditors.SpinEdit();
            this.chkLoadProductsOnStartup = new DevExpress.XtraEditors.CheckEdit();
            this.btnClearCache = new DevExpress.XtraEditors.SimpleButton();
            this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutGroupOffline = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutItemResetFilterOffline = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutItemSyncFolder = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemDisplayUnits = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemOverwriteFamilies = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemDisableUpdaters = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutGroupCache = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutItemUsePersistentCache = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemCacheExpiration = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemLoadProducts = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemClearCache = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutItemCacheInfo = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkTemporarilyDisableUpdaters.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkOverwriteFamilies.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkResetFilterOffline.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnSyncFolder.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lkpDisplayUnits.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkUsePersistentCache.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtCacheExpiration.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkLoadProductsOnStartup.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupOffline)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemResetFilterOffline)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemSyncFolder)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemDisplayUnits)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemOverwriteFamilies)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemDisableUpdaters)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupCache)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemUsePersistentCache)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemCacheExpiration)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemLoadProducts)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemClearCache)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemCacheInfo)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControl1
            // 
            this.layoutControl1.Controls.Add(this.lblCacheInfo);
            this.layoutControl1.Controls.Add(this.chkTemporarilyDisableUpdaters);
            this.layoutControl1.Controls.Add(this.chkOverwriteFamilies);
            this.layoutControl1.Controls.Add(this.chkResetFilterOffline);
            this.layoutControl1.Controls.Add(this.btnSyncFolder);
            this.layoutControl1.Controls.Add(this.lkpDisplayUnits);
            this.layoutControl1.Controls.Add(this.chkUsePersistentCache);
            this.layoutControl1.Controls.Add(this.edtCacheExpiration);
            this.layoutControl1.Controls.Add(this.chkLoadProductsOnStartup);
            this.layoutControl1.Controls.Add(this.btnClearCache);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(0, 0);
            this.layoutControl1.Margin = new System.Windows.Forms.Padding(6, 7, 6, 7);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(1176, 340, 650, 400);
            this.layoutControl1.Root = this.Root;
            this.layoutControl1.Size = new System.Drawing.Size(1250, 782);
            this.layoutControl1.TabIndex = 0;
            this.layoutControl1.Text = "layoutControl1";
            // 
            // lblCacheInfo
            // 
            this.lblCacheInfo.AllowHtmlString = true;
            this.lblCacheInfo.Location = new System.Drawing.Point(34, 413);
            this.lblCacheInfo.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.lblCacheInfo.Name = "lblCacheInfo";
            this.lblCacheInfo.Size = new System.Drawing.Size(85, 21);
            this.lblCacheInfo.StyleController = this.layoutControl1;
            this.lblCacheInfo.TabIndex = 15;
            this.lblCacheInfo.Text = "Gyorsítótár állapota";
            // 
            // chkTemporarilyDisableUpdaters
            // 
            this.chkTemporarilyDisableUpdaters.Location = new System.Drawing.Point(627, 88);
            this.chkTemporarilyDisableUpdaters.Margin = new System.Windows.Forms.Padding(6, 7, 6, 7);
            this.chkTemporarilyDisableUpdaters.Name = "chkTemporarilyDisableUpdaters";
            this.chkTemporarilyDisableUpdaters.Properties.Caption = "Frissítők ideiglenes letiltása";
            this.chkTemporarilyDisableUpdaters.Size = new System.Drawing.Size(606, 27);
            this.chkTemporarilyDisableUpdaters.StyleController = this.layoutControl1;
            toolTipTitleItem1.Text = "Frissítők ideiglenes letiltása";
            toolTipItem1.Text = resources.GetString("toolTipItem1.Text");
            superToolTip1.Items.Add(toolTipTitleItem1);
            superToolTip1.Items.Add(toolTipItem1);
            this.chkTemporarilyDisableUpdaters.SuperTip = superToolTip1;
            this.chkTemporarilyDisableUpdaters.TabIndex = 10;
            // 
            // chkOverwriteFamilies
            // 
            this.chkOverwriteFamilies.Location = new System.Drawing.Point(17, 88);
            this.chkOverwriteFamilies.Margin = new System.Windows.Forms.Padding(6, 7, 6, 7);
            this.chkOverwriteFamilies.Name = "chkOverwriteFamilies";
            this.chkOverwriteFamilies.Properties.Caption = "Megosztott családok felülírása";
            this.chkOverwriteFamilies.Size = new System.Drawing.Size(604, 27);
            this.chkOverwriteFamilies.StyleController = this.layoutControl1;
            toolTipTitleItem2.Text = "Megosztott családok felülírása";
            toolTipItem2.Text = "Betöltéskor felülírja a projektben már meglévő megosztott családokat.";
            superToolTip2.Items.Add(toolTipTitleItem2);
            superToolTip2.Items.Add(toolTipItem2);
            this.chkOverwriteFamilies.SuperTip = superToolTip2;
            this.chkOverwriteFamilies.TabIndex = 9;
            // 
            // chkResetFilterOffline
            // 
            this.chkResetFilterOffline.Location = new System.Drawing.Point(34, 172);
            this.chkResetFilterOffline.Margin = new System.Windows.Forms.Padding(6, 7, 6, 7);
            this.chkResetFilterOffline.Name = "chkResetFilterOffline";
            this.chkResetFilterOffline.Properties.Caption = "Szűrő visszaállítása offline módban";
            this.chkResetFilterOffline.Size = new System.Drawing.Size(1182, 27);
            this.chkResetFilterOffline.StyleController = this.layoutControl1;
            toolTipTitleItem3.Text = "Szűrő visszaállítása offline módban";
            toolTipItem3.Text = "Offline módban visszaállítja a szűrési beállításokat.";
            superToolTip3.Items.Add(toolTipTitleItem3);
            superToolTip3.Items.Add(toolTipItem3);
            this.chkResetFilterOffline.SuperTip = superToolTip3;
            this.chkResetFilterOffline.TabIndex = 7;
            // 
            // btnSyncFolder
            // 
            this.btnSyncFolder.Location = new System.Drawing.Point(203, 20);
            this.btnSyncFolder.Margin = new System.Windows.Forms.Padding(6, 7, 6, 7);
            this.btnSyncFolder.Name = "btnSyncFolder";
            this.btnSyncFolder.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.btnSyncFolder.Size = new System.Drawing.Size(1030, 28);
            this.btnSyncFolder.StyleController = this.layoutControl1;
            this.btnSyncFolder.TabIndex = 4;
            // 
            // lkpDisplayUnits
            // 
            this.lkpDisplayUnits.Location = new System.Drawing.Point(203, 54);
            this.lkpDisplayUnits.Margin = new System.Windows.Forms.Padding(6, 7, 6, 7);
            this.lkpDisplayUnits.Name = "lkpDisplayUnits";
            this.lkpDisplayUnits.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.lkpDisplayUnits.Properties.NullText = "";
            this.lkpDisplayUnits.Properties.PopupSizeable = false;
            this.lkpDisplayUnits.Size = new System.Drawing.Size(1030, 28);
            this.lkpDisplayUnits.StyleController = this.layoutControl1;
            this.lkpDisplayUnits.TabIndex = 8;
            this.lkpDisplayUnits.CustomDisplayText += new DevExpress.XtraEditors.Controls.CustomDisplayTextEventHandler(this.LkpDisplayUnitsFormatting);
            // 
            // chkUsePersistentCache
            // 
            this.chkUsePersistentCache.EditValue = true;
            this.chkUsePersistentCache.Location = new System.Drawing.Point(34, 275);
            this.chkUsePersistentCache.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.chkUsePersistentCache.Name = "chkUsePersistentCache";
            this.chkUsePersistentCache.Properties.Caption = "Lemezes gyorsítótár használata";
            this.chkUsePersistentCache.Size = new System.Drawing.Size(1182, 27);
            this.chkUsePersistentCache.StyleController = this.layoutControl1;
            this.chkUsePersistentCache.TabIndex = 11;
            // 
            // edtCacheExpiration
            // 
            this.edtCacheExpiration.EditValue = new decimal(new int[] {
            168,
            0,
            0,
            0});
            this.edtCacheExpiration.Location = new System.Drawing.Point(220, 308);
            this.edtCacheExpiration.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.edtCacheExpiration.Name = "edtCacheExpiration";
            this.edtCacheExpiration.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.edtCacheExpiration.Properties.IsFloatValue = false;
            this.edtCacheExpiration.Properties.MaskSettings.Set("MaskManagerType", typeof(DevExpress.Data.Mask.NumericMaskManager));
            this.edtCacheExpiration.Properties.MaskSettings.Set("mask", "d");
            this.edtCacheExpiration.Properties.MaxValue = new decimal(new int[] {
            720,
            0,
            0,
            0});
            this.edtCacheExpiration.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.edtCacheExpiration.Properties.UseMaskAsDisplayFormat = true;
            this.edtCacheExpiration.Size = new System.Drawing.Size(996, 28);
            this.edtCacheExpiration.StyleController = this.layoutControl1;
            this.edtCacheExpiration.TabIndex = 12;
            // 
            // chkLoadProductsOnStartup
            // 
            this.chkLoadProductsOnStartup.EditValue = true;
            this.chkLoadProductsOnStartup.Location = new System.Drawing.Point(34, 342);
            this.chkLoadProductsOnStartup.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.chkLoadProductsOnStartup.Name = "chkLoadProductsOnStartup";
            this.chkLoadProductsOnStartup.Properties.Caption = "Termékadatok betöltése indításkor";
            this.chkLoadProductsOnStartup.Size = new System.Drawing.Size(1182, 27);
            this.chkLoadProductsOnStartup.StyleController = this.layoutControl1;
            this.chkLoadProductsOnStartup.TabIndex = 13;
            // 
            // btnClearCache
            // 
            this.btnClearCache.Location = new System.Drawing.Point(777, 375);
            this.btnClearCache.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.btnClearCache.Name = "btnClearCache";
            this.btnClearCache.Size = new System.Drawing.Size(439, 32);
            this.btnClearCache.StyleController = this.layoutControl1;
            toolTipTitleItem4.Text = "Gyorsítótár törlése";
            toolTipItem4.Text = "Törli a lementett termékadatokat és a Site Designer gyorsítótárát.";
            superToolTip4.Items.Add(toolTipTitleItem4);
            superToolTip4.Items.Add(toolTipItem4);
            this.btnClearCache.SuperTip = superToolTip4;
            this.btnClearCache.TabIndex = 14;
            this.btnClearCache.Text = "Gyorsítótár törlése";
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutGroupOffline,
            this.emptySpaceItem1,
            this.layoutItemSyncFolder,
            this.layoutItemDisplayUnits,
            this.layoutItemOverwriteFamilies,
            this.layoutItemDisableUpdaters,
            this.layoutGroupCache});
            this.Root.Name = "Root";
            this.Root.Size = new System.Drawing.Size(1250, 782);
            this.Root.TextVisible = false;
            // 
            // layoutGroupOffline
            // 
            this.layoutGroupOffline.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutItemResetFilterOffline});
            this.layoutGroupOffline.Location = new System.Drawing.Point(0, 101);
            this.layoutGroupOffline.Name = "layoutGroupOffline";
            this.layoutGroupOffline.Size = new System.Drawing.Size(1222, 103);
            this.layoutGroupOffline.Text = "Offline mód";
            // 
            // layoutItemResetFilterOffline
            // 
            this.layoutItemResetFilterOffline.Control = this.chkResetFilterOffline;
            this.layoutItemResetFilterOffline.Location = new System.Drawing.Point(0, 0);
            this.layoutItemResetFilterOffline.Name = "layoutItemResetFilterOffline";
            this.layoutItemResetFilterOffline.Size = new System.Drawing.Size(1188, 33);
            this.layoutItemResetFilterOffline.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.Location = new System.Drawing.Point(0, 439);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(1222, 309);
            // 
            // layoutItemSyncFolder
            // 
            this.layoutItemSyncFolder.Control = this.btnSyncFolder;
            this.layoutItemSyncFolder.Location = new System.Drawing.Point(0, 0);
            this.layoutItemSyncFolder.Name = "layoutItemSyncFolder";
            this.layoutItemSyncFolder.Size = new System.Drawing.Size(1222, 34);
            this.layoutItemSyncFolder.Text = "Szinkronizációs mappa";
            this.layoutItemSyncFolder.TextSize = new System.Drawing.Size(169, 21);
            // 
            // layoutItemDisplayUnits
            // 
            this.layoutItemDisplayUnits.Control = this.lkpDisplayUnits;
            this.layoutItemDisplayUnits.Location = new System.Drawing.Point(0, 34);
            this.layoutItemDisplayUnits.Name = "layoutItemDisplayUnits";
            this.layoutItemDisplayUnits.Size = new System.Drawing.Size(1222, 34);
            this.layoutItemDisplayUnits.Text = "Mértékegység";
            this.layoutItemDisplayUnits.TextSize = new System.Drawing.Size(169, 21);
            // 
            // layoutItemOverwriteFamilies
            // 
            this.layoutItemOverwriteFamilies.Control = this.chkOverwriteFamilies;
            this.layoutItemOverwriteFamilies.Location = new System.Drawing.Point(0, 68);
            this.layoutItemOverwriteFamilies.Name = "layoutItemOverwriteFamilies";
            this.layoutItemOverwriteFamilies.Size = new System.Drawing.Size(610, 33);
            this.layoutItemOverwriteFamilies.TextVisible = false;
            // 
            // layoutItemDisableUpdaters
            // 
            this.layoutItemDisableUpdaters.Control = this.chkTemporarilyDisableUpdaters;
            this.layoutItemDisableUpdaters.Location = new System.Drawing.Point(610, 68);
            this.layoutItemDisableUpdaters.Name = "layoutItemDisableUpdaters";
            this.layoutItemDisableUpdaters.Size = new System.Drawing.Size(612, 33);
            this.layoutItemDisableUpdaters.TextVisible = false;
            // 
            // layoutGroupCache
            // 
            this.layoutGroupCache.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutItemUsePersistentCache,
            this.layoutItemCacheExpiration,
            this.layoutItemLoadProducts,
            this.layoutItemClearCache,
            this.emptySpaceItem2,
            this.layoutItemCacheInfo});
            this.layoutGroupCache.Location = new System.Drawing.Point(0, 204);
            this.layoutGroupCache.Name = "layoutGroupCache";
            this.layoutGroupCache.Size = new System.Drawing.Size(1222, 235);
            this.layoutGroupCache.Text = "Gyorsítótár";
            // 
            // layoutItemUsePersistentCache
            // 
            this.layoutItemUsePersistentCache.Control = this.chkUsePersistentCache;
            this.layoutItemUsePersistentCache.Location = new System.Drawing.Point(0, 0);
            this.layoutItemUsePersistentCache.Name = "layoutItemUsePersistentCache";
            this.layoutItemUsePersistentCache.Size = new System.Drawing.Size(1188, 33);
            this.layoutItemUsePersistentCache.TextVisible = false;
            this.layoutItemUsePersistentCache.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // layoutItemCacheExpiration
            // 
            this.layoutItemCacheExpiration.Control = this.edtCacheExpiration;
            this.layoutItemCacheExpiration.Location = new System.Drawing.Point(0, 33);
            this.layoutItemCacheExpiration.Name = "layoutItemCacheExpiration";
            this.layoutItemCacheExpiration.Size = new System.Drawing.Size(1188, 34);
            this.layoutItemCacheExpiration.Text = "Lejárat (óra)";
            this.layoutItemCacheExpiration.TextSize = new System.Drawing.Size(169, 21);
            this.layoutItemCacheExpiration.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // layoutItemLoadProducts
            // 
            this.layoutItemLoadProducts.Control = this.chkLoadProductsOnStartup;
            this.layoutItemLoadProducts.Location = new System.Drawing.Point(0, 67);
            this.layoutItemLoadProducts.Name = "layoutItemLoadProducts";
            this.layoutItemLoadProducts.Size = new System.Drawing.Size(1188, 33);
            this.layoutItemLoadProducts.TextVisible = false;
            this.layoutItemLoadProducts.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // layoutItemClearCache
            // 
            this.layoutItemClearCache.Control = this.btnClearCache;
            this.layoutItemClearCache.Location = new System.Drawing.Point(743, 100);
            this.layoutItemClearCache.Name = "layoutItemClearCache";
            this.layoutItemClearCache.Size = new System.Drawing.Size(445, 38);
            this.layoutItemClearCache.TextVisible = false;
            // 
            // emptySpaceItem2
            // 
            this.emptySpaceItem2.Location = new System.Drawing.Point(0, 100);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem2.Size = new System.Drawing.Size(743, 38);
            // 
            // layoutItemCacheInfo
            // 
            this.layoutItemCacheInfo.Control = this.lblCacheInfo;
            this.layoutItemCacheInfo.Location = new System.Drawing.Point(0, 138);
            this.layoutItemCacheInfo.Name = "layoutItemCacheInfo";
            this.layoutItemCacheInfo.Size = new System.Drawing.Size(1188, 27);
            this.layoutItemCacheInfo.TextVisible = false;
            // 
            // GeneralSettingsView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(10F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.layoutControl1);
            this.Margin = new System.Windows.Forms.Padding(6, 7, 6, 7);
            this.Name = "GeneralSettingsView";
            this.Size = new System.Drawing.Size(1250, 782);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkTemporarilyDisableUpdaters.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkOverwriteFamilies.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkResetFilterOffline.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnSyncFolder.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lkpDisplayUnits.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkUsePersistentCache.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtCacheExpiration.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkLoadProductsOnStartup.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupOffline)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemResetFilterOffline)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemSyncFolder)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemDisplayUnits)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemOverwriteFamilies)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemDisableUpdaters)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupCache)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemUsePersistentCache)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemCacheExpiration)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemLoadProducts)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemClearCache)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemCacheInfo)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
