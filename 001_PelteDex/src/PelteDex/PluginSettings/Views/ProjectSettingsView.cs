/*
 * Shows a settings page for the active Revit project: document name, path and status, a choice of
 * design standard, a choice of floor-plan view template, and migration of products that still need
 * adoption. The constructor builds the controls and creates a ProjectSettings model and a
 * SettingViewHelper; the helper's load, save, reset and validate calls take this view's callbacks.
 * A design standard pick is saved through projectSettings.Save, and a template pick is written to
 * the document's site designer settings. The shared _isUpdating flag and the baselines
 * _initialDesignStandard and viewTemplateOriginValue keep the handlers from treating code-set
 * values as user edits.
 */
using PelteDex.PridaDor.Functions.AllaZa.Classes;
using PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;
using SiteDesignerSettings = PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings.SiteDesignerSettings;
using PelteDex.RenraBex;
using PelteDex.RenraBex.Functions;
using PelteDex.CommonFunctions;
using PelteDex.Classes.RevitExtensions;
using PelteDex.PluginSettings.Core.Enums;
using PelteDex.PluginSettings.Core.Helpers;
using PelteDex.PluginSettings.Core.Services;
using PelteDex.PluginSettings.Models;
using PelteDex.PluginSettings.Views.Base;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using DevExpress.XtraSplashScreen;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Color = System.Drawing.Color;
using Point = System.Drawing.Point;
using Rectangle = System.Drawing.Rectangle;
using Form = System.Windows.Forms.Form;
using View = Autodesk.Revit.DB.View;

namespace PelteDex.PluginSettings.Views
{
    /// <summary>
    /// Settings page exposed through ISettingView. The host reads ViewName and ViewControl and
    /// drives the page with LoadSettings, SaveSettings, ResetSettings and RefreshData.
    /// </summary>
    public class ProjectSettingsView : UserControl, ISettingView
    {
        /// <summary>
        /// Created once in the constructor and handed to viewHelper, so the view and the helper
        /// work on the same model instance.
        /// </summary>
        private ProjectSettings? projectSettings;
        private SettingViewHelper? viewHelper;
        /// <summary>
        /// Wait-form manager kept between migrations. GetSplashScreenManager rebuilds it when the
        /// form hosting this control differs from the one recorded in _splashParentForm.
        /// </summary>
        private DevExpress.XtraSplashScreen.SplashScreenManager? _splashScreenManager;
        private Form? _splashParentForm;

        /// <summary>
        /// True while code fills the controls. Both EditValueChanged handlers return at once when
        /// it is set, so values assigned by code are not saved as edits. Every method that sets it
        /// clears it again in a finally block.
        /// </summary>
        private bool _isUpdating = false;
        /// <summary>
        /// Design standard last loaded or saved. LueDesignOption_EditValueChanged acts only when
        /// the new pick differs from it, and None stands for a project without settings.
        /// </summary>
        private DesignStandard _initialDesignStandard = DesignStandard.None;
        /// <summary>
        /// Filled by LoadSiteDesigner, which always leaves a non-null instance. IsMatchingItem and
        /// the template handler read its AecSettings.ViewTemplateId.
        /// </summary>
        private SiteDesignerSettings _siteDesignerSettings = null;
        
        /// <summary>
        /// Items for the view template box. Index 0 is a null entry so the user can choose no
        /// template.
        /// </summary>
        private BindingList<ViewTemplateData> bindingList = new BindingList<ViewTemplateData>();
        /// <summary>
        /// Template id last written to or read from the document, or InvalidElementId. The template
        /// handler writes only when the picked id differs from it.
        /// </summary>
        private ElementId viewTemplateOriginValue = ElementId.InvalidElementId;

        private IContainer components = null;
        private DXValidationProvider dxValidationProvider;
        private LayoutControl layoutControl;
        private LookUpEdit lueDesignOption;
        private LabelControl lcProjectFile;
        private LabelControl lcProjectLocation;
        private LabelControl lcStatus;
        private LabelControl lcWarningDescription;
        private SimpleButton btnMigrateProducts;
        private LayoutControlGroup layoutRoot;
        private LayoutControlGroup lcgProjectInformation;
        private LayoutControlItem lciProjectFile;
        private LayoutControlItem lciProjectLocation;
        private LayoutControlItem lciStatus;
        private LayoutControlGroup lcgDesignStandard;
        private LayoutControlItem lciDesignOption;
        private LookUpEdit glueViewTemplate;
        private LayoutControlGroup lforSavePath;
        private LayoutControlItem lciViewTemplate;
        private LayoutControlItem lfbWarningDescription;
        private LayoutControlItem lfbWarningTitle;
        private LayoutControlItem layoutControlItem1;
        private LabelControl lcDesignStandardInfo;
        private LayoutControlItem lciDesignStandardInfo;
        private EmptySpaceItem emptySpaceItem1;

        /// <summary>
        /// Order matters here. The controls must exist before SetupUI and SetupTemplateData fill
        /// them. SetupEventHandlers runs only after the initial values are set, so the first fill
        /// raises no save. The static Settings.SettingChanged subscription is removed in Dispose.
        /// </summary>
        public ProjectSettingsView(PluginSettings.Core.Services.ISettingsStorageService storageService, ExternalCommandData commandData)
        {
            InitializeComponent();

            projectSettings = new ProjectSettings(storageService, commandData);
            viewHelper = new SettingViewHelper(this, projectSettings);

            viewHelper.SettingsChanged += ViewHelper_SettingsChanged;
            // Validation changes from the helper are raised again as this view's own event, with
            // the helper's sender and arguments.
            viewHelper.ValidationStateChanged += (s, e) => ValidationStateChanged?.Invoke(s, e);

            // This is a static event, so the handler keeps this control reachable until Dispose
            // detaches it.
            Settings.SettingChanged += OnGlobalSettingChanged;

            SetupUI();
            SetupValidation();
            SetupTemplateData();
            SetupEventHandlers();
            SetupProjectInformation();
            UpdateProjectInformationPanel();
            RefreshProjectInformationWarning();
            
            // The view template group is shown only when Settings.SDAsdsExportImport is set. The
            // flag is read once, at construction.
            if (!Settings.SDAsdsExportImport)
            {
                lforSavePath.Visibility = LayoutVisibility.Never;
            }
        }

        /// <summary>
        /// Key the host uses to identify this page. ViewDisplayName is the caption shown for it.
        /// </summary>
        public string ViewName => "ProjectSettings";
        public string ViewDisplayName => "Project Settings";

        public UserControl ViewControl => this;

        /// <summary>
        /// Reports false until viewHelper exists.
        /// </summary>
        public bool HasUnsavedChanges => viewHelper?.HasUnsavedChanges ?? false;

        public event EventHandler? SettingsChanged;
        public event EventHandler? ValidationStateChanged;

        /// <summary>
        /// lfbWarningTitle is the layout item that holds btnMigrateProducts, so hiding it hides the
        /// migration button.
        /// </summary>
        private void SetupProjectInformation()
        {
            // Hide by default, show only when there are products needing adoption
            lfbWarningTitle.Visibility = LayoutVisibility.Never;
        }

        /// <summary>
        /// Shows or hides the adoption warning and the migration button, based on a fresh adoption
        /// summary. Example: 12 symbols needing adoption, 3 placed and 2 unplaced gives "12
        /// products need adoption to the active Design Standard. (3 placed, 2 unplaced) Use 'Check
        /// Difference' for details." With 0 placed and 0 unplaced the bracket is left out. No
        /// document, no adoption required, or an exception all end with empty text and both items
        /// hidden.
        /// </summary>
        private void RefreshProjectInformationWarning()
        {
            try
            {
                Document? document = projectSettings.GetActiveDocument();
                if (document == null)
                {
                    lcWarningDescription.Text = string.Empty;
                    lfbWarningDescription.Visibility = LayoutVisibility.Never;
                    lfbWarningTitle.Visibility = LayoutVisibility.Never;
                    return;
                }

                // Clear cache to get fresh data, then use quick check purely for warnings
                DesignStandardAdoptionChecker.ClearCache();
                var adoptionSummary = DesignStandardAdoptionChecker.GetAdoptionSummary(document);

                if (adoptionSummary.HasAdoptionRequired)
                {
                    // Products need adoption - show warning with counts
                    int placed = adoptionSummary.PlacedProductsNeedingAdoption;
                    int unplaced = adoptionSummary.UnplacedProductsNeedingAdoption;
                    
                    var warningText = new StringBuilder();
                    warningText.Append($"{adoptionSummary.FamilySymbolsNeedingAdoption} products need adoption to the active Design Standard.");

                    if (placed > 0 || unplaced > 0)
                    {
                        warningText.Append($" ({placed} placed, {unplaced} unplaced)");
                    }
                    warningText.Append(" Use 'Check Difference' for details.");

                    lcWarningDescription.Text = warningText.ToString();
                    lcWarningDescription.Appearance.ForeColor = Color.OrangeRed;
                    lfbWarningDescription.Visibility = LayoutVisibility.Always;
                    lfbWarningTitle.Visibility = LayoutVisibility.Always;
                }
                else
                {
                    // All products comply with design standard
                    lcWarningDescription.Text = string.Empty;
                    lfbWarningDescription.Visibility = LayoutVisibility.Never;
                    lfbWarningTitle.Visibility = LayoutVisibility.Never;
                }
            }
            catch (Exception ex)
            {
                lcWarningDescription.Text = string.Empty;
                lfbWarningDescription.Visibility = LayoutVisibility.Never;
                lfbWarningTitle.Visibility = LayoutVisibility.Never;
            }
        }

        /// <summary>
        /// Flags an empty design standard box as a warning rather than an error.
        /// ValidateDesignStandard runs the rule again after code changes the value.
        /// </summary>
        private void SetupValidation()
        {
            try
            {
                dxValidationProvider.SetValidationRule(lueDesignOption, new ConditionValidationRule()
                {
                    ConditionOperator = ConditionOperator.IsNotBlank,
                    ErrorType = ErrorType.Warning,
                    ErrorText = "This field is required"
                });
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Runs the rule on lueDesignOption only, so its warning icon follows values that code
        /// sets.
        /// </summary>
        private void ValidateDesignStandard()
        {
            try
            {
                dxValidationProvider.Validate(lueDesignOption);
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Rebuilds the design standard list with two entries, DoriLegacy and Iec62676Standard2025,
        /// then selects the standard stored for the document. OnGlobalSettingChanged calls it
        /// again, so the data source and columns are cleared first to avoid duplicate entries.
        /// </summary>
        private void SetupUI()
        {
            BindingList<DisplayUnits> bindingSource;

            try
            {
                // Set before EditValue is reset and restored, so LueDesignOption_EditValueChanged
                // ignores both assignments.
                _isUpdating = true;
                lueDesignOption.Properties.DataSource = null;
                lueDesignOption.Properties.Columns.Clear();

                bindingSource = new BindingList<DisplayUnits>();

                // Display friendly names, but store the enum string value to preserve underlying functionality
                bindingSource.Add(new DisplayUnits(EnumDisplayHelper.GetDisplayName(DesignStandard.DoriLegacy), DesignStandard.DoriLegacy.ToString()));
                bindingSource.Add(new DisplayUnits(EnumDisplayHelper.GetDisplayName(DesignStandard.Iec62676Standard2025), DesignStandard.Iec62676Standard2025.ToString()));

                lueDesignOption.Properties.DataSource = bindingSource;
                lueDesignOption.Properties.DisplayMember = "Value";
                lueDesignOption.Properties.ValueMember = "Key";

                lueDesignOption.AsComboBox("Value", "Value", true, false, false);

                // With typing disabled, the box can hold only a list entry or null.
                lueDesignOption.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
                lueDesignOption.Properties.NullText = "Select Design Standard";

                // Cleared first so a project without settings shows the NullText prompt instead of
                // a stale selection.
                lueDesignOption.EditValue = null;

                // When the project has no settings, the box stays empty and the baseline is
                // None, as in LoadCustomSettings.
                bool hasSettings = DocumentContextService.HasProjectSettings(projectSettings.CommandData);
                if (hasSettings)
                {
                    // EditValue gets the enum name, the same form that SaveCustomSettings and the
                    // change handler parse back with Enum.TryParse.
                    var currentDesignStandard = DocumentContextService.GetDesignStandard(projectSettings?.CommandData?.Application?.ActiveUIDocument?.Document);
                    lueDesignOption.EditValue = currentDesignStandard.ToString();
                    _initialDesignStandard = currentDesignStandard;
                }
                else
                {
                    _initialDesignStandard = DesignStandard.None;
                }

                ValidateDesignStandard();
            }
            catch (Exception ex)
            {
            }
            finally
            {
                _isUpdating = false;
            }
        }


        /// <summary>
        /// Fills the template box with the document's floor-plan view templates, sorted by name,
        /// after a leading null entry. It selects the template whose id matches the stored
        /// AecSettings.ViewTemplateId and records that id in viewTemplateOriginValue, or
        /// InvalidElementId when nothing matches. With no document the box is disabled and its data
        /// source stays null. With a read-only document the box is filled but disabled.
        /// </summary>
        private void SetupTemplateData()
        {
            Document? document = null;
            try
            {
                _isUpdating = true;
                glueViewTemplate.Properties.DataSource = null;
                glueViewTemplate.Properties.Columns.Clear();

                document = projectSettings.GetActiveDocument();
                if (document == null)
                {
                    glueViewTemplate.Enabled = false;
                    return;
                }

                // Loaded only after a document is found. On that path LoadSiteDesigner ensures
                // AecSettings is non-null, which the matching below needs.
                LoadSiteDesigner();

                var views = new FilteredElementCollector(document)
                    .OfClass(typeof(View))
                    .Cast<View>()
                    .Where(v => v.IsTemplate && v.ViewType == ViewType.FloorPlan)
                    .OrderBy(v => v.Name)
                    .ToList();

                bindingList.Clear();

                // add a null value at the start
                bindingList.Add(null);

                foreach (var view in views)
                {
                    bindingList.Add(new ViewTemplateData(view));
                }

                glueViewTemplate.Properties.DataSource = bindingList;
                glueViewTemplate.Properties.DisplayMember = "Name";

                glueViewTemplate.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
                glueViewTemplate.Properties.NullText = "Select a view template to use";

                glueViewTemplate.EditValue = null;

                // An invalid stored id means no template was chosen, so the box keeps its null
                // selection.
                if (_siteDesignerSettings?.AecSettings?.ViewTemplateId != ElementId.InvalidElementId.GetValue())
                {
                    // IsMatchingItem returns false for the leading null entry, so only real
                    // templates can match.
                    var dataItem = bindingList.Where(b => IsMatchingItem(b)).FirstOrDefault();
                    if (dataItem != null)
                    {
                        glueViewTemplate.EditValue = dataItem;
                        // Example: stored id 12345 found in the list selects that template and
                        // makes 12345 the baseline. An id whose template no longer exists finds
                        // nothing, and the baseline becomes invalid.
                        viewTemplateOriginValue = dataItem.Id;
                    }
                    else
                    {
                        viewTemplateOriginValue = ElementId.InvalidElementId;
                    }
                }
                else
                {
                    viewTemplateOriginValue = ElementId.InvalidElementId;
                }

                // A read-only document keeps the list visible but locked.
                glueViewTemplate.Enabled = !DocumentContextService.IsDocumentReadOnly(document);
            }
            catch (Exception ex)
            {
            }
            finally
            {
                _isUpdating = false;
            }
        }

        /// <summary>
        /// Reads the site designer settings saved on the active document into
        /// _siteDesignerSettings. It falls back to a new instance when there is no document,
        /// nothing is saved, or the read throws. The saved-settings and exception paths also ensure
        /// AecSettings is non-null. The no-document path returns a new instance as constructed.
        /// </summary>
        private void LoadSiteDesigner()
        {
            try
            {
                var document = projectSettings.GetActiveDocument();

                if (document == null)
                {
                    _siteDesignerSettings = new SiteDesignerSettings();
                    return;
                }

                // GetSavedSiteDesignerSettings here and SetSiteDesignerSettings in the template
                // handler are both called on a UIDocument built around the document.
                var uiDocument = new UIDocument(document);

                var settings = uiDocument.GetSavedSiteDesignerSettings();

                if (settings != null)
                {
                    _siteDesignerSettings = settings;
                }
                else
                {
                    _siteDesignerSettings = new SiteDesignerSettings();
                }

                if (_siteDesignerSettings.AecSettings == null)
                {
                    _siteDesignerSettings.AecSettings = new AecSettings();
                }
            }
            catch (Exception ex)
            {
                // use defaults
                _siteDesignerSettings = new SiteDesignerSettings();
                if (_siteDesignerSettings.AecSettings == null)
                {
                    _siteDesignerSettings.AecSettings = new AecSettings();
                }
            }
        }

        /// <summary>
        /// Attached last in the constructor, after both boxes have their initial values.
        /// </summary>
        private void SetupEventHandlers()
        {
            // glueViewTemplate [Changed]
            glueViewTemplate.EditValueChanged += GlueViewTemplate_EditValueChanged;
            // lueDesignOption [Changed]
            lueDesignOption.EditValueChanged += LueDesignOption_EditValueChanged;
        }

        /// <summary>
        /// Fills the three information labels and enables the design standard box only for an
        /// editable document. The status takes the first matching case: read-only in red, then no
        /// project settings in orange, then the stored standard's display name in green. With no
        /// document, every label shows a placeholder and the box is disabled.
        /// </summary>
        private void UpdateProjectInformationPanel()
        {
            Document document = projectSettings.GetActiveDocument();
            if (document != null)
            {
                lcProjectFile.Text = "Project File : " + DocumentContextService.GetDocumentDisplayName(document);
                // An unsaved document has an empty PathName, which is shown as "Not saved".
                lcProjectLocation.Text = "Location : " + (string.IsNullOrEmpty(document.PathName) ? "Not saved" : document.PathName);

                bool hasProjectSettings = DocumentContextService.HasProjectSettings(projectSettings.CommandData);
                bool isReadOnly = DocumentContextService.IsDocumentReadOnly(document);

                lueDesignOption.Enabled = !isReadOnly;

                if (isReadOnly)
                {
                    lcStatus.Text = "Status : Read-only document - settings cannot be changed";
                    lcStatus.ForeColor = Color.Red;
                }
                else if (!hasProjectSettings)
                {
                    lcStatus.Text = "Status : Project settings not configured";
                    lcStatus.ForeColor = Color.Orange;
                }
                else
                {
                    var activeDesignStandard =
                        DocumentContextService.GetDesignStandard(projectSettings?.CommandData?.Application?.ActiveUIDocument?.Document);
                    lcStatus.Text = $"Status : {EnumDisplayHelper.GetDisplayName(activeDesignStandard)} Products Project";
                    lcStatus.ForeColor = Color.Green;
                }
            }
            else
            {
                lcProjectFile.Text = "Project File : No active project";
                lcProjectLocation.Text = "Location : None";
                lcStatus.Text = "Status : No project open";
                lcStatus.ForeColor = Color.Orange;
                lueDesignOption.Enabled = false;
            }
        }

        /// <summary>
        /// The helper runs LoadCustomSettings as this view's part of loading.
        /// </summary>
        public void LoadSettings()
        {
            viewHelper.LoadSettings(LoadCustomSettings);
        }

        /// <summary>
        /// Reloads the design standard selection and its baseline, the site designer settings, the
        /// template list, the status panel and the validation state. It serves load, reset and
        /// RefreshData. SetupTemplateData clears _isUpdating in its own finally, so the steps after
        /// it run with the flag already false. Those steps only change labels and validation, not
        /// the editors' values.
        /// </summary>
        private void LoadCustomSettings()
        {
            // Additional custom loading logic specific to ProjectSettingsView
            if (projectSettings != null)
            {
                _isUpdating = true;
                try
                {
                    bool hasSettings = DocumentContextService.HasProjectSettings(projectSettings.CommandData);
                    if (hasSettings)
                    {
                        var currentDesignStandard = DocumentContextService.GetDesignStandard(projectSettings?.CommandData?.Application?.ActiveUIDocument?.Document);
                        lueDesignOption.EditValue = currentDesignStandard.ToString();
                        _initialDesignStandard = currentDesignStandard;
                    }
                    else
                    {
                        lueDesignOption.EditValue = null;
                        _initialDesignStandard = DesignStandard.None;
                    }

                    LoadSiteDesigner();
                    SetupTemplateData();

                    UpdateProjectInformationPanel();
                    ValidateDesignStandard();
                }
                finally
                {
                    _isUpdating = false;
                }
            }
        }

        /// <summary>
        /// The helper receives ValidateSettings and SaveCustomSettings as callbacks.
        /// </summary>
        public void SaveSettings()
        {
            viewHelper.SaveSettings(ValidateSettings, SaveCustomSettings);
        }

        public void ResetSettings()
        {
            viewHelper.ResetSettings(LoadCustomSettings);
        }

        /// <summary>
        /// Both overloads copy the control values into the model before the helper validates.
        /// Validation therefore sees what the user picked rather than the last loaded value.
        /// </summary>
        public bool ValidateSettings()
        {
            return viewHelper.ValidateSettings(() =>
            {
                SaveCustomSettings(); // This ensures UI controls are saved to model before validation
            });
        }

        /// <summary>
        /// Same as the overload above, but it also passes back the helper's validation message.
        /// </summary>
        public bool ValidateSettings(out string validationMessage)
        {
            return viewHelper.ValidateSettings(() =>
            {
                SaveCustomSettings(); // This ensures UI controls are saved to model before validation
            }, out validationMessage);
        }

        /// <summary>
        /// Copies the selected design standard into projectSettings without saving it to the
        /// document. A null or empty selection, or a value that is not a DesignStandard name,
        /// leaves the model unchanged. When the parsed value differs from the model's previous
        /// value, Settings.OnProjectSettingChanged is raised with the old and new standard, the
        /// document title ("Unknown" when there is no document) and the path.
        /// </summary>
        private void SaveCustomSettings()
        {
            if (projectSettings == null) return;

            if (lueDesignOption.EditValue != null)
            {
                string? selectedValue = lueDesignOption.EditValue.ToString();
                var currentDesignStandard = projectSettings.DesignStandard;

                if (!string.IsNullOrEmpty(selectedValue))
                {
                    bool isSuccessful = Enum.TryParse<DesignStandard>(selectedValue, out var newDesignStandard);
                    if (isSuccessful)
                    {
                        var oldDesignStandard = projectSettings.DesignStandard;
                        projectSettings.DesignStandard = newDesignStandard;

                        if (oldDesignStandard != newDesignStandard)
                        {
                            var doc = projectSettings.GetActiveDocument();
                            string docTitle = doc?.Title ?? "Unknown";
                            string docPath = doc?.PathName;
                            Settings.OnProjectSettingChanged("ProjectDesignStandard", oldDesignStandard, newDesignStandard, docTitle, docPath);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Detaches from the static Settings event first, so a later global change does not reach a
        /// disposed control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Settings.SettingChanged -= OnGlobalSettingChanged;
                _splashScreenManager?.Dispose();
                viewHelper?.Dispose();
                components?.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Performs the same reload as LoadSettings, but without going through viewHelper.
        /// </summary>
        public void RefreshData()
        {
            LoadCustomSettings();
        }

        /// <summary>
        /// Reacts to one global setting, picked by property name, by rebuilding the design standard
        /// list and reapplying the selection. A previous selection still in the list is kept. A
        /// DoriLegacy selection, or a model that was on DoriLegacy, moves to Dori and is written to
        /// the model. Any other vanished selection is cleared to None. With nothing selected, the
        /// model's standard is shown again unless it is None.
        /// </summary>
        private void OnGlobalSettingChanged(object? sender, SettingsChangedEventArgs e)
        {
            try
            {
                if (e.PropertyName == StringTable.zs(-511114180))
                {
                    // Captured before SetupUI, because SetupUI resets EditValue to the stored
                    // standard or null.
                    string? selectedValue = lueDesignOption.EditValue?.ToString();
                    var previousDesignStandard = projectSettings.DesignStandard;

                    SetupUI();

                    if (!string.IsNullOrEmpty(selectedValue))
                    {
                        var items = lueDesignOption.Properties.DataSource as BindingList<DisplayUnits>;
                        bool isAvailable = items != null && items.Any(item => item.Value == selectedValue);
                        if (isAvailable)
                        {
                            lueDesignOption.EditValue = selectedValue;
                        }
                        else if (selectedValue == DesignStandard.DoriLegacy.ToString() || previousDesignStandard == DesignStandard.DoriLegacy)
                        {
                            // The model is set to Dori before SaveCustomSettings runs. That call
                            // therefore raises OnProjectSettingChanged only if the box's value
                            // parses to a different standard.
                            string doriValue = DesignStandard.Dori.ToString();
                            lueDesignOption.EditValue = doriValue;
                            _initialDesignStandard = DesignStandard.Dori;
                            projectSettings.DesignStandard = DesignStandard.Dori;
                            SaveCustomSettings();
                            ValidateDesignStandard();
                        }
                        else
                        {
                            lueDesignOption.EditValue = null;
                            _initialDesignStandard = DesignStandard.None;
                            ValidateDesignStandard();
                        }
                    }
                    else
                    {
                        var currentDesignStandard = projectSettings.DesignStandard;
                        if (currentDesignStandard == DesignStandard.None)
                        {
                            lueDesignOption.EditValue = null;
                            _initialDesignStandard = DesignStandard.None;
                            ValidateDesignStandard();
                        }
                        else
                        {
                            lueDesignOption.EditValue = currentDesignStandard.ToString();
                            _initialDesignStandard = currentDesignStandard;
                            ValidateDesignStandard();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Returns a wait-form manager bound to the form that currently hosts this control, or null
        /// when the control is on no form. The cached manager is reused while the parent form stays
        /// the same. Otherwise the old one is disposed and a new one is created with no fades and a
        /// 500 ms closing delay.
        /// </summary>
        private SplashScreenManager? GetSplashScreenManager()
        {
            var parentForm = this.FindForm();
            if (parentForm == null)
                return null;

            if (_splashScreenManager == null || _splashParentForm != parentForm)
            {
                _splashScreenManager?.Dispose();
                _splashScreenManager = new SplashScreenManager(
                        parentForm,
                        typeof(WaitForm1),
                        false, false  // fadeIn, fadeOut
                    )
                {
                    ClosingDelay = 500
                };
                _splashParentForm = parentForm;
            }
            return _splashScreenManager;
        }

        private void ViewHelper_SettingsChanged(object? sender, EventArgs e)
        {
            // Forward the event to parent container
            SettingsChanged?.Invoke(sender, e);
        }

        /// <summary>
        /// Compares a list entry with the stored AecSettings.ViewTemplateId by numeric id value.
        /// The null entry never matches.
        /// </summary>
        private bool IsMatchingItem(ViewTemplateData? viewTemplateData)
        {
            if (viewTemplateData != null)
                return (viewTemplateData.Id.GetValue() == _siteDesignerSettings.AecSettings.ViewTemplateId);
            else
                return false;
        }

        /// <summary>
        /// Writes the user's template choice into the site designer settings on the document. The
        /// null entry becomes InvalidElementId, which records "no template". Nothing happens when
        /// the id equals viewTemplateOriginValue. The in-memory AecSettings changes even without a
        /// document. The baseline and the SettingsChanged notice advance only after a document is
        /// found and SetSiteDesignerSettings returns. If the write throws, the baseline is left
        /// unchanged.
        /// </summary>
        private void GlueViewTemplate_EditValueChanged(object sender, EventArgs e)
        {
            if (_isUpdating) return;
            try
            {
                ViewTemplateData? viewTemplateData = glueViewTemplate.EditValue as ViewTemplateData;
                ElementId? elementId = viewTemplateData?.Id;
                if (elementId == null)
                {
                    elementId = ElementId.InvalidElementId;
                }

                // Compared through GetValue, so two ElementId instances with the same value count
                // as equal. Example: with baseline 12345, picking 12345 again does nothing, while
                // picking the null entry writes the invalid id.
                if (elementId.GetValue() != viewTemplateOriginValue.GetValue())
                {
                    if (_siteDesignerSettings?.AecSettings != null)
                    {
                        _siteDesignerSettings.AecSettings.ViewTemplateId = elementId.GetValue();
                    }

                    var document = projectSettings.GetActiveDocument();
                    if (document != null)
                    {
                        var uiDocument = new UIDocument(document);
                        uiDocument.SetSiteDesignerSettings(_siteDesignerSettings);
                        viewTemplateOriginValue = elementId;

                        // notify parent
                        SettingsChanged?.Invoke(this, EventArgs.Empty);
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Handles a design standard pick by the user that differs from _initialDesignStandard. A
        /// parseable pick is copied into the model and saved with projectSettings.Save. Then the
        /// baseline moves, the change is announced, and the status, warning and validation refresh.
        /// If the save fails, a message is shown and the baseline is kept. Clearing the box moves
        /// the baseline to None and announces a change to None without calling Save.
        /// </summary>
        private void LueDesignOption_EditValueChanged(object sender, EventArgs e)
        {
            if (_isUpdating) return;

            string? selectedValue = lueDesignOption.EditValue?.ToString();
            DesignStandard selectedDesignStandard = DesignStandard.None;
            DesignStandard parsedDesignStandard = DesignStandard.None;
            // An empty or unparseable value counts as None. Clearing the box therefore matters
            // only when the baseline is some other standard.
            bool isParsed = !string.IsNullOrEmpty(selectedValue) && Enum.TryParse<DesignStandard>(selectedValue, out parsedDesignStandard);
            if (isParsed)
            {
                selectedDesignStandard = parsedDesignStandard;
            }

            if (selectedDesignStandard != _initialDesignStandard)
            {
                // Read before SaveCustomSettings overwrites the model, so the event below carries
                // the real previous value.
                var oldDesignStandard = projectSettings.DesignStandard;
                SaveCustomSettings();

                DesignStandard newDesignStandard = DesignStandard.None;
                bool isNewParsed = !string.IsNullOrEmpty(selectedValue) && Enum.TryParse<DesignStandard>(selectedValue, out newDesignStandard);
                if (isNewParsed)
                {
                    try
                    {
                        projectSettings.Save();
                        _initialDesignStandard = newDesignStandard;

                        var doc = projectSettings.GetActiveDocument();
                        string docTitle = doc?.Title ?? "Unknown";
                        string docPath = doc?.PathName;
                        Settings.OnProjectSettingChanged("ProjectDesignStandard", oldDesignStandard, newDesignStandard, docTitle, docPath);

                        UpdateProjectInformationPanel();
                        RefreshProjectInformationWarning();
                        ValidateDesignStandard();
                    }
                    catch (Exception ex)
                    {
                        XtraMessageBox.Show(
                            "The design standard could not be saved: " + ex.Message,
                            "Error",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Warning);
                    }
                }
                else
                {
                    bool isCleared = string.IsNullOrEmpty(selectedValue);
                    if (isCleared)
                    {
                        _initialDesignStandard = DesignStandard.None;

                        var doc = projectSettings.GetActiveDocument();
                        string docTitle = doc?.Title ?? "Unknown";
                        string docPath = doc?.PathName;
                        Settings.OnProjectSettingChanged("ProjectDesignStandard", oldDesignStandard, DesignStandard.None, docTitle, docPath);

                        RefreshProjectInformationWarning();
                        ValidateDesignStandard();
                    }
                }
            }
        }

        /// <summary>
        /// Asks the user to confirm migration, listing up to 15 product names and counting the
        /// rest: 20 names show 15 plus "... and 5 more". It then runs MigrateFamilies behind a wait
        /// form. The progress callback stops updating the form once the shared Locker is canceled.
        /// The result box reports one of three outcomes: a cancel with processed of total, full
        /// success, or partial results with up to 10 skipped and 10 failed names plus the error
        /// lines. The adoption warning is refreshed afterwards.
        /// </summary>
        private void OnMigrationClick(object? sender, EventArgs eventArgs)
        {
            try
            {
                // Get the active document
                Document? doc = projectSettings.GetActiveDocument();
                if (doc == null) return;

                // The list supplies the names and the progress maximum. The summary supplies the
                // count and the standard named in the prompt.
                var productsNeedingAdoption = DesignStandardAdoptionChecker.GetFamiliesNeedingAdoption(doc);
                var adoptionSummary = DesignStandardAdoptionChecker.GetAdoptionSummary(doc);
                string currentStandard = DesignStandardHelper.GetDesignStandardDisplayName(adoptionSummary.DocumentDesignStandard);

                var confirmMessage = new StringBuilder();
                confirmMessage.AppendLine($"Found {adoptionSummary.ProductsNeedingAdoption} product(s) that need migration to {currentStandard}.");
                confirmMessage.AppendLine();

                var productList = productsNeedingAdoption.Take(15).ToList();
                foreach (string product in productList)
                {
                    confirmMessage.AppendLine($"  - {product}");
                }
                if (productsNeedingAdoption.Count > 15)
                {
                    confirmMessage.AppendLine($"  ... and {productsNeedingAdoption.Count - 15} more");
                }

                confirmMessage.AppendLine();
                confirmMessage.AppendLine(StringTable.zs(-511104942));
                confirmMessage.AppendLine(StringTable.zs(-511104810));
                confirmMessage.AppendLine();
                confirmMessage.AppendLine(StringTable.zs(-511104673));

                var confirmResult = XtraMessageBox.Show(
                    confirmMessage.ToString(),
                    "Product Migration Required",
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Information,
                    MessageBoxDefaultButton.Button1);

                if (confirmResult != DialogResult.Yes)
                {
                    return;
                }

                try
                {
                    var migrationService = new DesignStandardMigrationService();
                    var migrationLocker = new Locker();
                    var waitFormManager = GetSplashScreenManager();
                    // Without a hosting form there is nowhere to show progress, so the migration
                    // is not started.
                    if (waitFormManager == null)
                    {
                        return;
                    }

                    if (!waitFormManager.IsSplashFormVisible)
                    {
                        waitFormManager.ShowWaitForm();
                    }

                    // The same Locker goes to the wait form, the service and the callback, so all
                    // three see one cancellation state.
                    waitFormManager.SendCommand(WaitForm1.WaitFormCommand.SendObject, migrationLocker);
                    waitFormManager.SendCommand(WaitForm1.WaitFormCommand.SetMaxValue, productsNeedingAdoption.Count);
                    waitFormManager.SendCommand(WaitForm1.WaitFormCommand.SetProgress, 0);
                    waitFormManager.SendCommand(WaitForm1.WaitFormCommand.SetProgressText, string.Format(StringTable.zs(-511104589), productsNeedingAdoption.Count));
                    waitFormManager.SendCommand(WaitForm1.WaitFormCommand.SetDisplayText, StringTable.zs(-511104607));

                    try
                    {
                        var migrationResult = migrationService.MigrateFamilies(doc, (familyName, current, total) =>
                        {
                            if (migrationLocker.IsCanceled) return;

                            waitFormManager.SendCommand(WaitForm1.WaitFormCommand.SetDisplayText, StringTable.zs(-511103908) + familyName);
                            waitFormManager.SendCommand(WaitForm1.WaitFormCommand.SetProgress, current);
                            waitFormManager.SendCommand(WaitForm1.WaitFormCommand.SetMaxValue, total);
                            waitFormManager.SendCommand(WaitForm1.WaitFormCommand.SetProgressText, string.Format(StringTable.zs(-511035753), current, total));
                        }, migrationLocker);

                        if (waitFormManager.IsSplashFormVisible)
                        {
                            waitFormManager.CloseWaitForm();
                        }

                        var resultMessage = new StringBuilder();
                        // Processed counts migrated, failed and skipped families. Example: 7
                        // migrated, 1 failed and 2 skipped out of 20 needing migration gives 10 of
                        // 20 in the cancel message.
                        int processed = migrationResult.FamiliesSuccessfullyMigrated + migrationResult.FamiliesFailed + migrationResult.FamiliesSkipped;
                        int total = migrationResult.FamiliesNeedingMigration;

                        if (migrationLocker.IsCanceled)
                        {
                            resultMessage.AppendLine(StringTable.zs(-511104635));
                            resultMessage.AppendLine(string.Format(StringTable.zs(-511104545), processed, total));
                        }
                        else if (migrationResult.IsFullySuccessful)
                        {
                            resultMessage.AppendLine(string.Format(StringTable.zs(-511105484), migrationResult.FamiliesSuccessfullyMigrated, currentStandard));
                        }
                        else
                        {
                            resultMessage.AppendLine(StringTable.zs(-511105438));
                            resultMessage.AppendLine(string.Format(StringTable.zs(-511105467), migrationResult.FamiliesSuccessfullyMigrated));

                            if (migrationResult.FamiliesSkipped > 0)
                            {
                                resultMessage.AppendLine(string.Format(StringTable.zs(-511105290), migrationResult.FamiliesSkipped));
                                foreach (string skipped in migrationResult.SkippedFamilies.Take(10))
                                {
                                    resultMessage.AppendLine(StringTable.zs(-511105219) + skipped);
                                }
                                if (migrationResult.SkippedFamilies.Count > 10)
                                {
                                    resultMessage.AppendLine(string.Format(StringTable.zs(-511105236), migrationResult.SkippedFamilies.Count - 10));
                                }
                            }

                            if (migrationResult.FamiliesFailed > 0)
                            {
                                resultMessage.AppendLine(string.Format(StringTable.zs(-511105263), migrationResult.FamiliesFailed));
                                foreach (string failed in migrationResult.FailedFamilies.Take(10))
                                {
                                    resultMessage.AppendLine(StringTable.zs(-511105219) + failed);
                                }
                                if (migrationResult.FailedFamilies.Count > 10)
                                {
                                    resultMessage.AppendLine(string.Format(StringTable.zs(-511105236), migrationResult.FailedFamilies.Count - 10));
                                }
                            }

                            foreach (string error in migrationResult.Errors)
                            {
                                resultMessage.AppendLine(StringTable.zs(-511105186) + error);
                            }
                        }

                        var resultIcon = migrationResult.HasErrors || migrationLocker.IsCanceled
                            ? MessageBoxIcon.Warning
                            : MessageBoxIcon.Information;
                        XtraMessageBox.Show(resultMessage.ToString(), StringTable.zs(-511008496), MessageBoxButtons.OK, resultIcon);

                        RefreshProjectInformationWarning();
                    }
                    catch (Exception)
                    {
                        // Closes the wait form before rethrowing, so it does not stay open while
                        // the outer handler shows the error.
                        if (waitFormManager.IsSplashFormVisible)
                        {
                            waitFormManager.CloseWaitForm();
                        }
                        throw;
                    }
                }
                catch (Exception ex)
                {
                    // Any failure from creating the service through to the result box ends here
                    // and is shown with the exception message.
                    XtraMessageBox.Show(
                        StringTable.zs(-511105202) + ex.Message,
                        "Error",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Creates the controls and places them through layout items in three groups,
        /// lcgProjectInformation, lcgDesignStandard and lforSavePath, above a filler item. Every
        /// BeginInit has a matching EndInit, and layout stays suspended until all properties are
        /// set. lfbWarningDescription holds lcWarningDescription, lfbWarningTitle holds
        /// btnMigrateProducts, and the button's Click is wired here to OnMigrationClick.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            SuperToolTip viewTemplateSuperToolTip = new SuperToolTip();
            ToolTipTitleItem viewTemplateToolTipTitle = new ToolTipTitleItem();
            ToolTipItem viewTemplateToolTipItem = new ToolTipItem();
            layoutControl = new LayoutControl();
            lcDesignStandardInfo = new LabelControl();
            glueViewTemplate = new LookUpEdit();
            lueDesignOption = new LookUpEdit();
            lcProjectFile = new LabelControl();
            lcProjectLocation = new LabelControl();
            lcStatus = new LabelControl();
            lcWarningDescription = new LabelControl();
            btnMigrateProducts = new SimpleButton();
            layoutRoot = new LayoutControlGroup();
            lcgProjectInformation = new LayoutControlGroup();
            lciProjectFile = new LayoutControlItem();
            lciProjectLocation = new LayoutControlItem();
            lciStatus = new LayoutControlItem();
            lcgDesignStandard = new LayoutControlGroup();
            lfbWarningDescription = new LayoutControlItem();
            lciDesignOption = new LayoutControlItem();
            lfbWarningTitle = new LayoutControlItem();
            lciDesignStandardInfo = new LayoutControlItem();
            lforSavePath = new LayoutControlGroup();
            lciViewTemplate = new LayoutControlItem();
            layoutControlItem1 = new LayoutControlItem();
            emptySpaceItem1 = new EmptySpaceItem();
            dxValidationProvider = new DXValidationProvider(components);
            ((ISupportInitialize)layoutControl).BeginInit();
            layoutControl.SuspendLayout();
            ((ISupportInitialize)glueViewTemplate.Properties).BeginInit();
            ((ISupportInitialize)lueDesignOption.Properties).BeginInit();
            ((ISupportInitialize)layoutRoot).BeginInit();
            ((ISupportInitialize)lcgProjectInformation).BeginInit();
            ((ISupportInitialize)lciProjectFile).BeginInit();
            ((ISupportInitialize)lciProjectLocation).BeginInit();
            ((ISupportInitialize)lciStatus).BeginInit();
            ((ISupportInitialize)lcgDesignStandard).BeginInit();
            ((ISupportInitialize)lfbWarningDescription).BeginInit();
            ((ISupportInitialize)lciDesignOption).BeginInit();
            ((ISupportInitialize)lfbWarningTitle).BeginInit();
            ((ISupportInitialize)lciDesignStandardInfo).BeginInit();
            ((ISupportInitialize)lforSavePath).BeginInit();
            ((ISupportInitialize)lciViewTemplate).BeginInit();
            ((ISupportInitialize)layoutControlItem1).BeginInit();
            ((ISupportInitialize)emptySpaceItem1).BeginInit();
            ((ISupportInitialize)dxValidationProvider).BeginInit();
            SuspendLayout();
            // 
            // layoutControl
            // 
            layoutControl.AllowCustomization = false;
            layoutControl.Controls.Add(lcDesignStandardInfo);
            layoutControl.Controls.Add(glueViewTemplate);
            layoutControl.Controls.Add(lueDesignOption);
            layoutControl.Controls.Add(lcProjectFile);
            layoutControl.Controls.Add(lcProjectLocation);
            layoutControl.Controls.Add(lcStatus);
            layoutControl.Controls.Add(lcWarningDescription);
            layoutControl.Controls.Add(btnMigrateProducts);
            layoutControl.Dock = DockStyle.Fill;
            layoutControl.Location = new Point(0, 0);
            layoutControl.Name = StringTable.zs(-510983979);
            layoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new Rectangle(979, 126, 650, 400);
            layoutControl.Root = layoutRoot;
            layoutControl.Size = new Size(609, 419);
            layoutControl.TabIndex = 0;
            layoutControl.Text = StringTable.zs(-510983979);
            // 
            // lcDesignStandardInfo
            // 
            lcDesignStandardInfo.AutoSizeMode = LabelAutoSizeMode.Vertical;
            lcDesignStandardInfo.Location = new Point(24, 141);
            lcDesignStandardInfo.Name = StringTable.zs(-510976104);
            lcDesignStandardInfo.Size = new Size(561, 26);
            lcDesignStandardInfo.StyleController = layoutControl;
            lcDesignStandardInfo.TabIndex = 11;
            lcDesignStandardInfo.Text = StringTable.zs(-511105112);
            // 
            // glueViewTemplate
            // 
            glueViewTemplate.Location = new Point(140, 271);
            glueViewTemplate.Name = StringTable.zs(-511106007);
            glueViewTemplate.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            glueViewTemplate.Properties.NullText = string.Empty;
            glueViewTemplate.Size = new Size(445, 20);
            glueViewTemplate.StyleController = layoutControl;
            viewTemplateToolTipTitle.Text = StringTable.zs(-511106048);
            viewTemplateToolTipItem.Text = StringTable.zs(-511105941);
            viewTemplateSuperToolTip.Items.Add(viewTemplateToolTipTitle);
            viewTemplateSuperToolTip.Items.Add(viewTemplateToolTipItem);
            glueViewTemplate.SuperTip = viewTemplateSuperToolTip;
            glueViewTemplate.TabIndex = 8;
            // 
            // lueDesignOption
            // 
            lueDesignOption.Location = new Point(140, 176);
            lueDesignOption.Name = StringTable.zs(-511105903);
            lueDesignOption.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            lueDesignOption.Properties.NullText = string.Empty;
            lueDesignOption.Size = new Size(445, 20);
            lueDesignOption.StyleController = layoutControl;
            lueDesignOption.TabIndex = 4;
            // 
            // lcProjectFile
            // 
            lcProjectFile.Location = new Point(24, 45);
            lcProjectFile.Name = StringTable.zs(-511105800);
            lcProjectFile.Size = new Size(80, 13);
            lcProjectFile.StyleController = layoutControl;
            lcProjectFile.TabIndex = 5;
            lcProjectFile.Text = StringTable.zs(-511105824);
            // 
            // lcProjectLocation
            // 
            lcProjectLocation.Location = new Point(24, 62);
            lcProjectLocation.Name = StringTable.zs(-511105843);
            lcProjectLocation.Size = new Size(91, 13);
            lcProjectLocation.StyleController = layoutControl;
            lcProjectLocation.TabIndex = 6;
            lcProjectLocation.Text = StringTable.zs(-511105739);
            // 
            // lcStatus
            // 
            lcStatus.Location = new Point(24, 79);
            lcStatus.Name = StringTable.zs(-511105761);
            lcStatus.Size = new Size(31, 13);
            lcStatus.StyleController = layoutControl;
            lcStatus.TabIndex = 7;
            lcStatus.Text = StringTable.zs(-510957477);
            // 
            // lcWarningDescription
            // 
            lcWarningDescription.Appearance.ForeColor = Color.OrangeRed;
            lcWarningDescription.Appearance.Options.UseForeColor = true;
            lcWarningDescription.AutoSizeMode = LabelAutoSizeMode.Vertical;
            lcWarningDescription.Location = new Point(24, 171);
            lcWarningDescription.Name = StringTable.zs(-511105783);
            lcWarningDescription.Size = new Size(561, 1);
            lcWarningDescription.StyleController = layoutControl;
            lcWarningDescription.TabIndex = 8;
            // 
            // btnMigrateProducts
            // 
            btnMigrateProducts.Location = new Point(24, 200);
            btnMigrateProducts.Name = StringTable.zs(-511105684);
            btnMigrateProducts.Size = new Size(561, 22);
            btnMigrateProducts.StyleController = layoutControl;
            btnMigrateProducts.TabIndex = 9;
            btnMigrateProducts.Appearance.BackColor = Color.OrangeRed;
            btnMigrateProducts.Text = StringTable.zs(-511105707);
            btnMigrateProducts.Click += OnMigrationClick;
            // 
            // layoutRoot
            // 
            layoutRoot.EnableIndentsWithoutBorders = DefaultBoolean.True;
            layoutRoot.GroupBordersVisible = false;
            layoutRoot.Items.AddRange(new BaseLayoutItem[] { lcgProjectInformation, lcgDesignStandard, lforSavePath, emptySpaceItem1 });
            layoutRoot.Name = StringTable.zs(-510983773);
            layoutRoot.Size = new Size(609, 419);
            layoutRoot.TextVisible = false;
            // 
            // lcgProjectInformation
            // 
            lcgProjectInformation.Items.AddRange(new BaseLayoutItem[] { lciProjectFile, lciProjectLocation, lciStatus });
            lcgProjectInformation.Location = new Point(0, 0);
            lcgProjectInformation.Name = StringTable.zs(-511105617);
            lcgProjectInformation.Size = new Size(589, 96);
            lcgProjectInformation.Text = StringTable.zs(-511105649);
            // 
            // lciProjectFile
            // 
            lciProjectFile.Control = lcProjectFile;
            lciProjectFile.Location = new Point(0, 0);
            lciProjectFile.Name = StringTable.zs(-511105551);
            lciProjectFile.Size = new Size(565, 17);
            lciProjectFile.TextSize = new Size(0, 0);
            lciProjectFile.TextVisible = false;
            // 
            // lciProjectLocation
            // 
            lciProjectLocation.Control = lcProjectLocation;
            lciProjectLocation.Location = new Point(0, 17);
            lciProjectLocation.Name = StringTable.zs(-511105587);
            lciProjectLocation.Size = new Size(565, 17);
            lciProjectLocation.TextSize = new Size(0, 0);
            lciProjectLocation.TextVisible = false;
            // 
            // lciStatus
            // 
            lciStatus.Control = lcStatus;
            lciStatus.Location = new Point(0, 34);
            lciStatus.Name = StringTable.zs(-511106519);
            lciStatus.Size = new Size(565, 17);
            lciStatus.TextSize = new Size(0, 0);
            lciStatus.TextVisible = false;
            // 
            // lcgDesignStandard
            // 
            lcgDesignStandard.Items.AddRange(new BaseLayoutItem[] { lfbWarningDescription, lciDesignOption, lfbWarningTitle, lciDesignStandardInfo });
            lcgDesignStandard.Location = new Point(0, 96);
            lcgDesignStandard.Name = StringTable.zs(-511106545);
            lcgDesignStandard.Size = new Size(589, 130);
            lcgDesignStandard.Text = StringTable.zs(-511106456);
            // 
            // lfbWarningDescription
            // 
            lfbWarningDescription.Control = lcWarningDescription;
            lfbWarningDescription.Location = new Point(0, 30);
            lfbWarningDescription.Name = StringTable.zs(-511106474);
            lfbWarningDescription.Size = new Size(565, 5);
            lfbWarningDescription.TextSize = new Size(0, 0);
            lfbWarningDescription.TextVisible = false;
            // 
            // lciDesignOption
            // 
            lciDesignOption.Control = lueDesignOption;
            lciDesignOption.Location = new Point(0, 35);
            lciDesignOption.Name = StringTable.zs(-511106387);
            lciDesignOption.Size = new Size(565, 24);
            lciDesignOption.Text = StringTable.zs(-511106456);
            lciDesignOption.TextSize = new Size(104, 13);
            // 
            // lfbWarningTitle
            // 
            lfbWarningTitle.Control = btnMigrateProducts;
            lfbWarningTitle.Location = new Point(0, 59);
            lfbWarningTitle.Name = StringTable.zs(-511106421);
            lfbWarningTitle.Size = new Size(565, 26);
            lfbWarningTitle.TextSize = new Size(0, 0);
            lfbWarningTitle.TextVisible = false;
            // 
            // lciDesignStandardInfo
            // 
            lciDesignStandardInfo.Control = lcDesignStandardInfo;
            lciDesignStandardInfo.Location = new Point(0, 0);
            lciDesignStandardInfo.Name = StringTable.zs(-511047081);
            lciDesignStandardInfo.Size = new Size(565, 30);
            lciDesignStandardInfo.TextSize = new Size(0, 0);
            lciDesignStandardInfo.TextVisible = false;
            // 
            // lforSavePath
            // 
            lforSavePath.Items.AddRange(new BaseLayoutItem[] { lciViewTemplate });
            lforSavePath.Location = new Point(0, 226);
            lforSavePath.Name = StringTable.zs(-511106334);
            lforSavePath.Size = new Size(589, 69);
            lforSavePath.Text = StringTable.zs(-510957736);
            // 
            // lciViewTemplate
            // 
            lciViewTemplate.Control = glueViewTemplate;
            lciViewTemplate.Location = new Point(0, 0);
            lciViewTemplate.Name = StringTable.zs(-510983797);
            lciViewTemplate.Size = new Size(565, 24);
            lciViewTemplate.Text = StringTable.zs(-511106255);
            lciViewTemplate.TextSize = new Size(104, 13);
            // 
            // layoutControlItem1
            // 
            layoutControlItem1.Location = new Point(0, 0);
            layoutControlItem1.Name = StringTable.zs(-510983700);
            layoutControlItem1.Size = new Size(0, 0);
            layoutControlItem1.TextSize = new Size(50, 20);
            // 
            // emptySpaceItem1
            // 
            emptySpaceItem1.AllowHotTrack = false;
            emptySpaceItem1.Location = new Point(0, 295);
            emptySpaceItem1.Name = StringTable.zs(-510983723);
            emptySpaceItem1.Size = new Size(589, 104);
            emptySpaceItem1.TextSize = new Size(0, 0);
            // 
            // dxValidationProvider
            // 
            dxValidationProvider.ValidationMode = ValidationMode.Auto;
            // 
            // ProjectSettingsView
            // 
            AutoScaleDimensions = new SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(layoutControl);
            Name = StringTable.zs(-511106284);
            Size = new Size(609, 419);
            ((ISupportInitialize)layoutControl).EndInit();
            layoutControl.ResumeLayout(false);
            ((ISupportInitialize)glueViewTemplate.Properties).EndInit();
            ((ISupportInitialize)lueDesignOption.Properties).EndInit();
            ((ISupportInitialize)layoutRoot).EndInit();
            ((ISupportInitialize)lcgProjectInformation).EndInit();
            ((ISupportInitialize)lciProjectFile).EndInit();
            ((ISupportInitialize)lciProjectLocation).EndInit();
            ((ISupportInitialize)lciStatus).EndInit();
            ((ISupportInitialize)lcgDesignStandard).EndInit();
            ((ISupportInitialize)lfbWarningDescription).EndInit();
            ((ISupportInitialize)lciDesignOption).EndInit();
            ((ISupportInitialize)lfbWarningTitle).EndInit();
            ((ISupportInitialize)lciDesignStandardInfo).EndInit();
            ((ISupportInitialize)lforSavePath).EndInit();
            ((ISupportInitialize)lciViewTemplate).EndInit();
            ((ISupportInitialize)layoutControlItem1).EndInit();
            ((ISupportInitialize)emptySpaceItem1).EndInit();
            ((ISupportInitialize)dxValidationProvider).EndInit();
            ResumeLayout(false);
        }
    }
}
