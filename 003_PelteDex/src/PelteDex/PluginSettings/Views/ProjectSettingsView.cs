/*
 * Hosts a settings page that shows the active Revit document's file, path and settings status. It
 * lets the user pick a design standard for that document and, optionally, a floor-plan view
 * template stored in the document's site designer settings. Load, save, reset and validation run
 * through a SettingViewHelper that calls back into LoadSettingsIntoForm and
 * UpdateSettingsFromForm, while picks in either combo are saved at once by the EditValueChanged
 * handlers. The isLoading flag is set while controls are filled by code, so those handlers ignore
 * the change events this produces. A global Settings.SettingChanged subscription keeps the combo
 * in step with design standard changes made elsewhere, and an adoption area scans the document's
 * families and can run a migration behind a progress wait form.
 */
using PelteDex.PridaDor.Functions.AllaZa.Classes;
using PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;
using PelteDex.RenraBex;
using PelteDex.RenraBex.Functions;
using PelteDex.ZalbeNo.Core.Services;
using PelteDex.ZalbeNo.Settings;
using PelteDex.Classes.RevitExtensions;
using PelteDex.CommonFunctions;
using PelteDex.PluginSettings.Core.Enums;
using PelteDex.PluginSettings.Core.Helpers;
using PelteDex.PluginSettings.Core.Services;
using PelteDex.PluginSettings.Models;
using PelteDex.PluginSettings.Views.Base;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraLayout.Utils;
using DevExpress.XtraSplashScreen;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace PelteDex.PluginSettings.Views
{
    /// <summary>
    /// Implements ISettingView so a tabbed host can query its name, unsaved state and validity, and
    /// can drive load, save and reset. It builds and owns its own ProjectSettings instance from the
    /// storage service and command data passed to the constructor.
    /// </summary>
    public class ProjectSettingsView : UserControl, ISettingView
    {
        #region Private Methods
        /// <summary>
        /// Model for the active document's design standard. Every status and load method reads it;
        /// UpdateSettingsFromForm and the Legacy fallback in Settings_SettingChanged write it.
        /// </summary>
        private ProjectSettings projectSettings;
        /// <summary>
        /// Runs the load, save, reset and validate cycles with this view's callbacks and tracks
        /// unsaved changes; it is disposed together with the view.
        /// </summary>
        private SettingViewHelper settingViewHelper;
        /// <summary>
        /// Wait form manager, created on demand by GetOrCreateSplashScreenManager and rebuilt
        /// whenever the hosting form changes.
        /// </summary>
        SplashScreenManager? splashScreenManager;
        /// <summary>
        /// The form that splashScreenManager was created for; it is compared with FindForm() to
        /// detect that the control now sits on a different form.
        /// </summary>
        System.Windows.Forms.Form? ownerForm;

        /// <summary>
        /// Designer-created controls; InitializeComponent builds them and arranges them in the
        /// layout groups.
        /// </summary>
        private DevExpress.XtraEditors.DXErrorProvider.DXValidationProvider dxValidationProvider_DesignStandard;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraEditors.LookUpEdit lookUpEdit_DesignStandard;
        private DevExpress.XtraEditors.LabelControl lbl_CurrentFile;
        private DevExpress.XtraEditors.LabelControl lbl_FilePath;
        private DevExpress.XtraEditors.LabelControl lbl_SettingsStatus;
        private DevExpress.XtraEditors.LabelControl lbl_AdoptionStatus;
        private DevExpress.XtraEditors.SimpleButton simpleButton_FixAdoption;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup_Root;
        private DevExpress.XtraLayout.LayoutControlGroup lcg_CurrentFile;
        private DevExpress.XtraLayout.LayoutControlItem lci_CurrentFile;
        private DevExpress.XtraLayout.LayoutControlItem lci_FilePath;
        private DevExpress.XtraLayout.LayoutControlItem lci_SettingsStatus;
        private DevExpress.XtraLayout.LayoutControlGroup lcg_DesignStandard;
        private DevExpress.XtraLayout.LayoutControlItem lci_DesignStandard;
        private DevExpress.XtraEditors.LookUpEdit lookUpEdit_ViewTemplate;
        private DevExpress.XtraLayout.LayoutControlGroup lcg_AECBACExport;
        private DevExpress.XtraLayout.LayoutControlItem lci_ViewTemplate;
        /// <summary>
        /// Layout item that hosts lbl_AdoptionStatus; UpdateAdoptionStatus shows or hides it
        /// together with btn_FixAdoption.
        /// </summary>
        private DevExpress.XtraLayout.LayoutControlItem group_AdoptionError;
        /// <summary>
        /// Layout item wrapping simpleButton_FixAdoption, so setting its Visibility shows or hides
        /// the button.
        /// </summary>
        private DevExpress.XtraLayout.LayoutControlItem btn_FixAdoption;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraEditors.LabelControl lbl_AdoptionDescription;
        private DevExpress.XtraLayout.LayoutControlItem lci_AdoptionDescription;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;

        // Suppresses change handling while values are being loaded into the controls
        bool isLoading = false;
        // Cache the resolved design standard used to populate the UI
        DesignStandard loadedDesignStandard = DesignStandard.None;
        /// <summary>
        /// Site designer settings that LoadTab2Settings reads from the active document. Its
        /// AecSettings.ViewTemplateId holds the chosen template as a raw id value and is written
        /// back when the template combo changes.
        /// </summary>
        SiteDesignerSettings? aecSettings = null;
        /// <summary>
        /// Data source of the template combo. Entry zero is always null so the user can pick no
        /// template; the document's floor-plan templates follow it.
        /// </summary>
        BindingList<ViewTemplateData?> viewTemplates = new BindingList<ViewTemplateData?>();
        /// <summary>
        /// Id of the template currently stored in aecSettings. A new pick is compared with it so
        /// that choosing the same template does not rewrite the document settings. InvalidElementId
        /// means no template.
        /// </summary>
        ElementId aecViewTemplateId = ElementId.InvalidElementId;

        /// <summary>
        /// Container for designer components such as the validation provider; Dispose releases it.
        /// </summary>
        IContainer? components = null;

        public ProjectSettingsView(ISettingsStorageService storageService, ExternalCommandData commandData)
        {
            // Must run first, because every later step reads or configures controls created here.
            InitializeComponent();

            // Initialize core components
            projectSettings = new ProjectSettings(storageService, commandData);
            // Created after projectSettings because the helper works on that same instance.
            settingViewHelper = new SettingViewHelper(this, projectSettings);

            // Re-raises the helper's change notification from this view, so hosts only need to
            // subscribe to the ISettingView event.
            settingViewHelper.SettingsChanged += (s, e) => SettingsChanged?.Invoke(s, e);
            settingViewHelper.ValidationStateChanged += SettingViewHelper_ValidationStateChanged;

            // Subscribe to global Settings events to refresh if document context changes
            Settings.SettingChanged += Settings_SettingChanged;

            // Setup UI
            LoadDesignStandards();
            // Attaches the IsNotBlank rule. LoadDesignStandards runs first, so the combo already
            // has its items and its initial value.
            CreateValidationRules();
            BindViewTemplates();
            // The handlers are subscribed only after both combos are populated, so the initial
            // filling does not trigger a save.
            AttachEventHandlers();
            HideFixAdoptionButton();
            // The file labels and the adoption banner reflect whichever document is active when
            // the view is built.
            UpdateCurrentFileInfo();
            UpdateAdoptionStatus();
            // When the SDAsdsExportImport switch is off, the whole view template group is hidden.
            // The combo is still bound, but the user cannot reach it.
            if (Settings.SDAsdsExportImport == false)
            {
                lcg_AECBACExport.Visibility = LayoutVisibility.Never;
            }

        }

        public string ViewName => nameof(ProjectSettingsView);
        public string ViewDisplayName => Language.Tr(Reg.P.Text.DoriDocument);
        public UserControl ViewControl => this;
        /// <summary>
        /// Reports false instead of throwing when no helper exists.
        /// </summary>
        public bool HasUnsavedChanges => settingViewHelper?.HasUnsavedChanges ?? false;

        /// <summary>
        /// Raised when the helper reports a change and after a view template pick is written to the
        /// document.
        /// </summary>
        public event EventHandler? SettingsChanged;
        /// <summary>
        /// Raised through SettingViewHelper_ValidationStateChanged, which forwards the helper's
        /// validation changes.
        /// </summary>
        public event EventHandler? ValidationStateChanged;

        /// <summary>
        /// The button item starts hidden; UpdateAdoptionStatus shows it again when the scan finds
        /// families needing adoption.
        /// </summary>
        private void HideFixAdoptionButton()
        {
            btn_FixAdoption.Visibility = LayoutVisibility.Never;
        }

        private void BindViewTemplates()
        {
            // Rebuilds the template list from the active document and preselects the template
            // saved in its site designer settings. With no document, the combo is disabled and
            // left empty. Any exception is swallowed and leaves the combo in whatever state it had
            // reached; isLoading is reset in the finally block in every case.
            try
            {
                isLoading = true;

                // Clearing the data source and the columns first lets repeated calls repopulate
                // the combo without columns left over from the previous binding.
                lookUpEdit_ViewTemplate.Properties.DataSource = null;
                lookUpEdit_ViewTemplate.Properties.Columns.Clear();

                Document? currentDoc = projectSettings.GetActiveDocument();
                if (currentDoc == null)
                {
                    lookUpEdit_ViewTemplate.Enabled = false;
                    return;
                }

                // Reloads aecSettings from the document so the preselection below matches the
                // stored id.
                LoadTab2Settings();

                IEnumerable<Autodesk.Revit.DB.View> viewTemplates = new FilteredElementCollector(currentDoc).OfClass(typeof(Autodesk.Revit.DB.View))
                            .Cast<Autodesk.Revit.DB.View>();

                // Only views flagged as templates with type FloorPlan are offered, sorted by name.
                // For example, templates 'B Plan' and 'A Plan' plus a ceiling plan template yield
                // 'A Plan' then 'B Plan'.
                ICollection<Autodesk.Revit.DB.View> viewTemplateList = viewTemplates.Where(a => a.IsTemplate && a.ViewType == ViewType.FloorPlan)
                    .OrderBy(a => a.Name)
                    .ToList();

                // The same BindingList instance is cleared and refilled rather than replaced, and
                // it is assigned back as the data source below.
                this.viewTemplates.Clear();
                // The leading null entry is the no-template choice; when it is selected, EditValue
                // is null and the editor shows NullText.
                this.viewTemplates.Add(null);

                foreach (Autodesk.Revit.DB.View viewTemplate in viewTemplateList)
                {
                    var viewTemplateData = new ViewTemplateData(viewTemplate);
                    this.viewTemplates.Add(viewTemplateData);
                }

                lookUpEdit_ViewTemplate.Properties.DataSource = this.viewTemplates;

                // No ValueMember is set, so EditValue is the ViewTemplateData object itself;
                // ViewTemplate_EditValueChanged relies on this when it casts EditValue.
                lookUpEdit_ViewTemplate.Properties.DisplayMember = nameof(ViewTemplateData.Name);

                lookUpEdit_ViewTemplate.Properties.TextEditStyle = TextEditStyles.HideTextEditor;
                lookUpEdit_ViewTemplate.Properties.NullText = Language.Tr(Reg.P.Label.SelectViewTemplate);
                // Cleared before matching, so a stored id that no longer matches any template
                // leaves the combo empty.
                lookUpEdit_ViewTemplate.EditValue = null;

                // A stored id equal to the invalid id value means nothing was saved, and the
                // search is skipped. Otherwise the first entry with a matching id value is taken.
                // If aecSettings is null, the left side is null and so unequal, and the search
                // finds no entry.
                ViewTemplateData? loadedView = aecSettings?.AecSettings?.ViewTemplateId != ElementId.InvalidElementId.GetValue()
                    ? this.viewTemplates.Where(a => a != null && a.Id.GetValue() == aecSettings?.AecSettings?.ViewTemplateId)
                    .FirstOrDefault()
                    : null;


                // aecViewTemplateId mirrors what is displayed, so a later pick is compared with
                // the shown template. A stored id with no matching template resets it to invalid.
                if (loadedView != null)
                {
                    lookUpEdit_ViewTemplate.EditValue = loadedView;
                    aecViewTemplateId = loadedView.Id;
                }
                else
                {
                    aecViewTemplateId = ElementId.InvalidElementId;
                }

                // In a read-only document the stored template is still shown but cannot be
                // changed.
                lookUpEdit_ViewTemplate.Enabled = !DocumentContextService.IsDocumentReadOnly(currentDoc);
            }
            catch (Exception)
            {
            }
            finally
            {
                // Reset in finally so that the early return for a missing document, and any
                // exception, still let the change handlers run again afterwards.
                isLoading = false;
            }
        }

        /// <summary>
        /// Subscribes to value changes of the view template and design standard editors.
        /// </summary>
        private void AttachEventHandlers()
        {
            lookUpEdit_ViewTemplate.EditValueChanged += ViewTemplate_EditValueChanged;

            lookUpEdit_DesignStandard.EditValueChanged += DesignStandard_EditValueChanged_New;
        }

        /// <summary>
        /// Updates the current file information display.
        /// </summary>
        private void UpdateCurrentFileInfo()
        {
            // The status follows a priority order: read-only first, then missing settings, then
            // the saved standard. A read-only document therefore shows the red view-only text even
            // when it has settings, and its design standard combo is disabled.
            Document? doc = projectSettings.GetActiveDocument();
            if (doc != null)
            {
                lbl_CurrentFile.Text = Language.Tr(Reg.P.Label.CurrentFileFmt) + DocumentContextService.GetDocumentDisplayName(doc);
                // An unsaved project has an empty PathName, so the unsaved-project text follows
                // the path label instead of a path.
                lbl_FilePath.Text = Language.Tr(Reg.P.Label.PathFmt) + (string.IsNullOrEmpty(doc.PathName) ? Language.Tr(Reg.P.Label.UnsavedProject) : doc.PathName);

                // Whether explicit project settings exist decides between the orange no-settings
                // status and the green status that names the saved standard.
                bool hasSettings = DocumentContextService.HasProjectSettings(projectSettings.CommandData);
                bool readOnly = DocumentContextService.IsDocumentReadOnly(doc);

                lookUpEdit_DesignStandard.Enabled = !readOnly;
                if (readOnly)
                {
                    lbl_SettingsStatus.Text = Language.Tr(Reg.P.Status.ViewOnlyDocument);
                    lbl_SettingsStatus.ForeColor = System.Drawing.Color.Red;
                }
                else if (!hasSettings)
                {
                    lbl_SettingsStatus.Text = Language.Tr(Reg.P.Status.NoProjectSettings);
                    lbl_SettingsStatus.ForeColor = System.Drawing.Color.Orange;
                }
                else
                {
                    // The standard is read from the UI application's active document; if any link
                    // in the null-conditional chain is missing, GetDesignStandard receives null.
                    DesignStandard contextStandard = DocumentContextService.GetDesignStandard(projectSettings?.CommandData?.Application?.ActiveUIDocument?.Document);
                    lbl_SettingsStatus.Text = string.Format(Language.Tr(Reg.P.Status.ProjectSettingsFmt), EnumDisplayHelper.GetDisplayName(contextStandard));
                    lbl_SettingsStatus.ForeColor = System.Drawing.Color.Green;
                }

            }
            else
            {
                // With no document open, the labels fall back to placeholder texts and the combo
                // is disabled, so no standard can be picked.
                lbl_CurrentFile.Text = Language.Tr(Reg.P.Label.NoFileOpen);
                lbl_FilePath.Text = Language.Tr(Reg.P.Label.PathFmt);
                lbl_SettingsStatus.Text = Language.Tr(Reg.P.Status.NoProjectSettings);
                lbl_SettingsStatus.ForeColor = System.Drawing.Color.Orange;
                lookUpEdit_DesignStandard.Enabled = false;
            }
        }

        /// <summary>
        /// Infer the design standard from the current document Display Units System.
        /// Metric -> Dori, Imperial -> Pcvs, otherwise None.
        /// </summary>
        private DesignStandard InferDesignStandardFromDocument(Document doc)
        {
            try
            {
                // Any exception while reading DisplayUnitSystem is turned into None by the catch
                // below.
                var dus = doc.DisplayUnitSystem;
                switch (dus)
                {
                    case DisplayUnit.METRIC:
                        return DesignStandard.Dori;
                    case DisplayUnit.IMPERIAL:
                        return DesignStandard.Pcvs;
                    default:
                        return DesignStandard.None;
                }
            }
            catch
            {
                return DesignStandard.None;
            }
        }

        /// <summary>
        /// Uses the same switch on DisplayUnitSystem as InferDesignStandardFromDocument but returns
        /// a unit label: METRIC gives the meters text, IMPERIAL the feet text, and any other value
        /// or a read failure the unknown text.
        /// </summary>
        private string GetDocumentUnitsLabelFromDocument(Document doc)
        {
            try
            {
                var dus = doc.DisplayUnitSystem;
                switch (dus)
                {
                    case DisplayUnit.METRIC:
                        return Language.Tr(Reg.P.Units.Meters);
                    case DisplayUnit.IMPERIAL:
                        return Language.Tr(Reg.P.Units.Feet);
                    default:
                        return Language.Tr(Reg.P.Units.Unknown);
                }
            }
            catch
            {
                return Language.Tr(Reg.P.Units.Unknown);
            }
        }

        /// <summary>
        /// Loads the current settings into the form controls.
        /// </summary>
        public void LoadSettings()
        {
            // The helper calls LoadSettingsIntoForm back to fill the controls.
            settingViewHelper.LoadSettings(LoadSettingsIntoForm);
        }

        /// <summary>
        /// Saves the form settings to the project settings.
        /// </summary>
        public void SaveSettings()
        {
            // The helper receives a validation callback and UpdateSettingsFromForm, which copies
            // the combo value into projectSettings before it is stored.
            settingViewHelper.SaveSettings(() => ValidateSettings(), UpdateSettingsFromForm);
        }

        /// <summary>
        /// Resets settings to default values.
        /// </summary>
        public void ResetSettings()
        {
            // Reuses LoadSettingsIntoForm to display whatever values the helper restores.
            settingViewHelper.ResetSettings(LoadSettingsIntoForm);
        }

        /// <summary>
        /// Validates the form settings.
        /// </summary>
        /// <returns>True if settings are valid, false otherwise</returns>
        public bool ValidateSettings()
        {
            // Passes UpdateSettingsFromForm so the model reflects the combo before the helper
            // checks it.
            return settingViewHelper.ValidateSettings(UpdateSettingsFromForm);
        }

        /// <summary>
        /// Validates the form settings and returns validation message.
        /// </summary>
        /// <param name="validationMessage">Validation message</param>
        /// <returns>True if settings are valid, false otherwise</returns>
        public bool ValidateSettings(out string validationMessage)
        {
            // Works like the parameterless overload, but the helper also returns the reason
            // validation failed.
            return settingViewHelper.ValidateSettings(UpdateSettingsFromForm, out validationMessage);
        }

        /// <summary>
        /// Loads the current project settings into the form controls.
        /// </summary>
        private void LoadSettingsIntoForm()
        {
            // Restores the combo from the document's explicit settings, then reloads the site
            // designer settings and rebinds the template list. It also updates the file labels and
            // re-runs validation, so a blank combo shows its warning.
            if (projectSettings != null)
            {
                try
                {
                    isLoading = true;

                    // When the document has no explicit settings, the control stays empty and the
                    // loaded value is None, as in LoadDesignStandards.
                    bool hasExplicit = DocumentContextService.HasProjectSettings(projectSettings.CommandData);
                    if (hasExplicit)
                    {
                        DesignStandard ctx = DocumentContextService.GetDesignStandard(projectSettings?.CommandData?.Application?.ActiveUIDocument?.Document);
                        // EditValue is the enum name because the combo's ValueMember is each
                        // entry's string Value. loadedDesignStandard records the same standard so
                        // the change handler can tell a real user change from this load.
                        lookUpEdit_DesignStandard.EditValue = ctx.ToString();
                        loadedDesignStandard = ctx;
                    }
                    else
                    {
                        lookUpEdit_DesignStandard.EditValue = null;
                        loadedDesignStandard = DesignStandard.None;
                    }

                    // BindViewTemplates reads aecSettings from the document again, so the template
                    // selection matches the stored id.
                    LoadTab2Settings();
                    BindViewTemplates();
                    UpdateCurrentFileInfo();
                    UpdateDesignStandardValidation();
                }
                finally
                {
                    isLoading = false;
                }
            }
        }

        private void LoadTab2Settings()
        {

            // Reads the active document's site designer settings into aecSettings, falling back to
            // a new instance when nothing is stored or when reading throws. On the document path
            // and the exception path, AecSettings is created when absent, so ViewTemplateId can
            // then be read and written. The no-document path assigns a bare instance.
            try
            {
                Document? currentDoc = projectSettings.GetActiveDocument();
                if (currentDoc == null)
                {
                    aecSettings = new SiteDesignerSettings();
                    return;
                }
                else
                {
                    // SettingsLoader reads through a UIDocument, so a wrapper is built around the
                    // document.
                    UIDocument uiDoc = new(currentDoc);
                    SiteDesignerSettings? settings2 = SettingsLoader.ReadSiteDesignerSettings(uiDoc);
                    if (settings2 != null)
                    {
                        aecSettings = settings2;
                    }
                    else
                    {
                        aecSettings = new SiteDesignerSettings();
                    }

                    if (aecSettings.AecSettings == null)
                    {
                        aecSettings.AecSettings = new AecSettings();
                    }

                }

            }
            catch (Exception)
            {
                aecSettings = new SiteDesignerSettings();
                if (aecSettings.AecSettings == null)
                {
                    aecSettings.AecSettings = new AecSettings();
                }
            }

        }

        /// <summary>
        /// Updates the ProjectSettings object from the form controls.
        /// </summary>
        private void UpdateSettingsFromForm()
        {
            // Copies the combo's enum name into projectSettings.DesignStandard. Empty or
            // unparsable text leaves the model untouched and raises nothing. A parsed value that
            // differs from the model's current one raises a project setting change carrying the
            // old and new values plus the document title and path. For example, with model Pcvs
            // and combo text 'DoriLegacy', the model becomes DoriLegacy and a Pcvs to DoriLegacy
            // change is reported.
            if (projectSettings != null)
            {
                // Save design standard to project settings / document
                string? designStandardStr = lookUpEdit_DesignStandard.EditValue?.ToString();
                // Captured before the assignment so the notification can report the previous
                // value.
                DesignStandard oldStandard = projectSettings.DesignStandard;
                if (!string.IsNullOrEmpty(designStandardStr) && Enum.TryParse(designStandardStr, out DesignStandard standard))
                {
                    projectSettings.DesignStandard = standard;

                    // Log the change if it differs from what was loaded
                    if (oldStandard != standard)
                    {
                        // Get document info with safe fallback
                        Document? doc = projectSettings.GetActiveDocument();
                        // With no document, the title falls back to the no-document text and the
                        // path stays null.
                        string? docTitle = doc?.Title ?? Language.Tr(Reg.P.Label.NoDoc);
                        string? docPath = doc?.PathName;

                        Settings.OnProjectSettingChanged(
                            nameof(ProjectSettings.DesignStandard),
                            oldStandard,
                            standard,
                            docTitle,
                            docPath
                        );
                    }
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Settings.SettingChanged is static, so unless the handler is removed the event keeps
            // this view alive and keeps calling it after its controls are gone. The splash
            // manager, the helper and the designer components are released only on explicit
            // disposal; the base class then disposes the child controls.
            if (disposing)
            {
                // Unsubscribe from static events
                Settings.SettingChanged -= Settings_SettingChanged;

                // Dispose controls and services
                splashScreenManager?.Dispose();
                settingViewHelper?.Dispose();
                components?.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Refreshes all view data when document context changes.
        /// Called by TabbedSettingsControl when switching back to this tab.
        /// </summary>
        public void RefreshData()
        {
            // Reload all settings in the view
            LoadSettingsIntoForm();
        }
        #endregion

        #region Event Handlers
        private void Settings_SettingChanged(object? sender, SettingsChangedEventArgs e)
        {
            // Handles global design standard changes by rebuilding the combo and reconciling the
            // selection. The text shown before the rebuild is captured first, because
            // LoadDesignStandards resets EditValue. A choice that is still offered is kept. A
            // Legacy choice, or a Legacy model, that is not offered becomes Dori and is written to
            // the model; any other missing choice clears the combo. With nothing selected, the
            // model's value is shown, or the combo stays empty for None. Exceptions are swallowed.
            try
            {
                // Only update for DesignStandard changes
                if (e.PropertyName != nameof(ProjectSettings.DesignStandard))
                    return;

                string? currentEdit = lookUpEdit_DesignStandard.EditValue?.ToString();
                DesignStandard modelStandard = projectSettings.DesignStandard;

                // Rebuild the design standard options
                LoadDesignStandards();

                if (!string.IsNullOrEmpty(currentEdit))
                {
                    // The offered values are the Value strings of the DisplayUnits entries just
                    // built; for example, a prior 'Pcvs' is found and restored.
                    bool isAvailable = lookUpEdit_DesignStandard.Properties.DataSource is BindingList<DisplayUnits> items
                        && items.Any(a => a.Value == currentEdit);

                    if (isAvailable)
                    {
                        // LoadDesignStandards has already reset isLoading, so each EditValue
                        // assignment in this method that changes the value raises
                        // DesignStandard_EditValueChanged_New.
                        lookUpEdit_DesignStandard.EditValue = currentEdit; // keep user's explicit choice
                    }
                    else if (currentEdit == DesignStandard.DoriLegacy.ToString() || modelStandard == DesignStandard.DoriLegacy)
                    {
                        // Legacy selection is no longer offered; switch to Dori
                        lookUpEdit_DesignStandard.EditValue = DesignStandard.Dori.ToString();
                        // The loaded value and the model are both moved to Dori, so later
                        // comparisons treat Dori as the current standard.
                        loadedDesignStandard = DesignStandard.Dori;
                        projectSettings.DesignStandard = DesignStandard.Dori;
                        // The model was set to Dori just before, so UpdateSettingsFromForm finds
                        // no difference and raises no notification of its own.
                        UpdateSettingsFromForm();
                        UpdateDesignStandardValidation();
                    }
                    else
                    {
                        lookUpEdit_DesignStandard.EditValue = null;
                        loadedDesignStandard = DesignStandard.None;
                        UpdateDesignStandardValidation();
                    }
                }
                else
                {
                    // No explicit selection for this document/user; auto-switch
                    DesignStandard effective = projectSettings.DesignStandard;
                    if (effective == DesignStandard.None)
                    {
                        lookUpEdit_DesignStandard.EditValue = null;
                        loadedDesignStandard = DesignStandard.None;
                        UpdateDesignStandardValidation();
                    }
                    else
                    {
                        lookUpEdit_DesignStandard.EditValue = effective.ToString();
                        loadedDesignStandard = effective;
                        UpdateDesignStandardValidation();
                    }
                }
            }
            catch (Exception)
            {
                // Silently fail - don't break UI if settings refresh fails
            }
        }
        /// <summary>
        /// Re-raises with the original sender, so the host sees the helper as the source.
        /// </summary>
        private void SettingViewHelper_ValidationStateChanged(object? sender, EventArgs e)
        {
            // Propagate validation state changes to parent control
            ValidationStateChanged?.Invoke(sender, e);
        }

        private void HandleFixAdoption(object? sender, EventArgs e)
        {
            // Lists the families needing adoption and, if the user answers Yes, opens the ZalbeNo
            // tool window non-modally with the view's command data. At most 15 family names are
            // listed; with 20 families the message shows 15 bullets and a line for the remaining
            // 5. A failure to open the window is reported in a message box; any other exception is
            // swallowed.
            try
            {
                Document? doc = projectSettings.GetActiveDocument();
                if (doc == null)
                {
                    return;
                }

                // The family list and the summary both come from the adoption checker; the summary
                // supplies the count and the document standard shown in the header line.
                List<string> familiesNeedingAdoption = DesignStandardAdoptionChecker.GetFamiliesNeedingAdoption(doc);
                DesignStandardAdoptionSummary summary = DesignStandardAdoptionChecker.GetAdoptionSummary(doc);
                string docStandardDisplay = DesignStandardHelper.GetDesignStandardDisplayName(summary.DocumentDesignStandard);

                StringBuilder confirmMessage = new StringBuilder();
                confirmMessage.AppendLine(string.Format(Language.Tr(Reg.P.Status.AdoptionFoundFmt), summary.ProductsNeedingAdoption, docStandardDisplay));
                confirmMessage.AppendLine();

                List<string> familiesToShow = familiesNeedingAdoption.Take(15).ToList();
                foreach (string family in familiesToShow)
                {
                    confirmMessage.AppendLine(string.Format(Language.Tr(Reg.P.Status.BulletLineFmt), family));
                }
                if (familiesNeedingAdoption.Count > 15)
                {
                    confirmMessage.AppendLine(string.Format(Language.Tr(Reg.P.Status.AndMoreFmt), familiesNeedingAdoption.Count - 15));
                }

                confirmMessage.AppendLine();
                confirmMessage.AppendLine(Language.Tr(Reg.P.Status.OpenUpdateToolPrompt));
                confirmMessage.AppendLine();
                confirmMessage.AppendLine(Language.Tr(Reg.P.Status.OpenUpdateToolQuestion));

                DialogResult openResult = XtraMessageBox.Show(
                    confirmMessage.ToString(),
                    Language.Tr(Reg.S.AxisSettings),
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Information,
                    MessageBoxDefaultButton.Button1
                );
                if (openResult == DialogResult.Yes)
                {
                    // Show the ZalbeNo window
                    try
                    {
                        PelteDex.ZalbeNo.ZalbeNo toolForm = new PelteDex.ZalbeNo.ZalbeNo(projectSettings.CommandData);
                        toolForm.Show();
                    }
                    catch (Exception ex)
                    {
                        DevExpress.XtraEditors.XtraMessageBox.Show(
                            string.Format(Language.Tr(Reg.P.Msg.ErrOpenUpdatesTabFmt), ex.Message),
                            Language.Tr(Reg.S.ErrText),
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Warning);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        private void UpdateAdoptionStatus()
        {
            // Shows or hides the adoption banner and the migrate button according to a fresh
            // adoption summary. No document, no adoption needed, or any exception all clear the
            // text and hide both items, so a failed scan does not leave an old warning on screen.
            try
            {
                Document? doc = projectSettings.GetActiveDocument();
                if (doc == null)
                {
                    lbl_AdoptionStatus.Text = string.Empty;
                    group_AdoptionError.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                    btn_FixAdoption.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                    return;
                }

                // Clear cache and get fresh status
                DesignStandardAdoptionChecker.ClearCache();
                // ClearCache is called first so the summary describes the document as it is now,
                // not as a previous scan found it.
                DesignStandardAdoptionSummary summary = DesignStandardAdoptionChecker.GetAdoptionSummary(doc);

                if (summary.HasAdoptionRequired)
                {
                    int placed = summary.PlacedProductsNeedingAdoption;
                    int unplaced = summary.UnplacedProductsNeedingAdoption;

                    StringBuilder sb = new StringBuilder();
                    sb.Append(string.Format(Language.Tr(Reg.P.Status.AdoptionProductsFamilyFmt), summary.FamilySymbolsNeedingAdoption));

                    // The placed/unplaced breakdown is added only when at least one count is
                    // nonzero. For example, 3 family symbols with 2 placed and 1 unplaced give the
                    // family text, then the breakdown with 2 and 1, then the fix suffix.
                    if (placed > 0 || unplaced > 0)
                    {
                        sb.Append(string.Format(Language.Tr(Reg.P.Status.BreakdownFmt), placed, unplaced));
                    }
                    sb.Append(Language.Tr(Reg.P.Status.FixSuffix));

                    lbl_AdoptionStatus.Text = sb.ToString();
                    lbl_AdoptionStatus.Appearance.ForeColor = System.Drawing.Color.OrangeRed;
                    // The status label item and the migrate button item become visible together.
                    group_AdoptionError.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
                    btn_FixAdoption.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
                }
                else
                {
                    lbl_AdoptionStatus.Text = string.Empty;
                    group_AdoptionError.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                    btn_FixAdoption.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                }
            }
            catch (Exception)
            {
                lbl_AdoptionStatus.Text = string.Empty;
                group_AdoptionError.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                btn_FixAdoption.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            }
        }

        private void BtnMigrateFamilies(object? sender, EventArgs e)
        {
            // Click handler of the fix-adoption button. It scans the families needing adoption,
            // asks for confirmation, and then migrates them while a wait form shows progress. A
            // Locker shared with the wait form and the migration carries the cancel state.
            // Afterwards a summary dialog lists the outcomes and the adoption banner is refreshed.
            try
            {
                Document? doc = projectSettings.GetActiveDocument();
                if (doc == null)
                {
                    return;
                }

                // Scan for families needing migration
                List<string> familiesNeedingMigration = DesignStandardAdoptionChecker.GetFamiliesNeedingAdoption(doc);
                DesignStandardAdoptionSummary summary = DesignStandardAdoptionChecker.GetAdoptionSummary(doc);
                string docStandardDisplay = DesignStandardHelper.GetDesignStandardDisplayName(summary.DocumentDesignStandard);

                // Show confirmation with scan results
                StringBuilder confirmMessage = new StringBuilder();
                confirmMessage.AppendLine(string.Format(Language.Tr(Reg.P.Status.AdoptionFoundFmt), summary.ProductsNeedingAdoption, docStandardDisplay));
                confirmMessage.AppendLine();

                // Only the first 15 names are listed; a list of 18 adds 15 bullets and an 'and
                // more' line for 3.
                List<string> familiesToShow = familiesNeedingMigration.Take(15).ToList();
                foreach (string family in familiesToShow)
                {
                    confirmMessage.AppendLine(string.Format(Language.Tr(Reg.P.Status.BulletLineFmt), family));
                }
                if (familiesNeedingMigration.Count > 15)
                {
                    confirmMessage.AppendLine(string.Format(Language.Tr(Reg.P.Status.AndMoreFmt), familiesNeedingMigration.Count - 15));
                }

                confirmMessage.AppendLine();
                confirmMessage.AppendLine(Language.Tr(Reg.P.Status.MigrationWarning));
                confirmMessage.AppendLine(Language.Tr(Reg.P.Status.MigrationWarningDetails));
                confirmMessage.AppendLine();
                confirmMessage.AppendLine(Language.Tr(Reg.P.Status.MigrationWarning2));

                DialogResult migrateResult = XtraMessageBox.Show(
                    confirmMessage.ToString(),
                    Language.Tr(Reg.S.AxisSettings),
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Information,
                    MessageBoxDefaultButton.Button1
                );
                // Any answer other than Yes ends the handler without changing anything.
                if (migrateResult != DialogResult.Yes)
                    return;

                try
                {
                    // Perform migration with actual progress tracking using parallel locker
                    DesignStandardMigrationService migrationService = new DesignStandardMigrationService();

                    // Create a parallel locker object
                    PelteDex.RenraBex.Locker parallelLocker = new PelteDex.RenraBex.Locker();

                    // Without a hosting form no wait form can be shown, so the migration is not
                    // started.
                    SplashScreenManager? splashManager = GetOrCreateSplashScreenManager();
                    if (splashManager == null)
                        return;

                    // Show wait form with the locker
                    if (!splashManager.IsSplashFormVisible)
                        splashManager.ShowWaitForm();

                    splashManager.SendCommand(PelteDex.RenraBex.WaitForm1.WaitFormCommand.SendObject, parallelLocker);
                    // Progress starts at 0 with the scanned family count as its maximum; the
                    // callback later replaces the maximum with the total reported by the service.
                    splashManager.SendCommand(PelteDex.RenraBex.WaitForm1.WaitFormCommand.SetMaxValue, familiesNeedingMigration.Count);
                    splashManager.SendCommand(PelteDex.RenraBex.WaitForm1.WaitFormCommand.SetProgress, 0);
                    splashManager.SendCommand(PelteDex.RenraBex.WaitForm1.WaitFormCommand.SetProgressText, $"0/{familiesNeedingMigration.Count}");
                    splashManager.SendCommand(PelteDex.RenraBex.WaitForm1.WaitFormCommand.SetDisplayText, Language.Tr(Reg.P.Status.InitializingMigration));

                    try
                    {
                        PelteDex.RenraBex.Functions.DesignStandardMigrationService.MigrationResult? migrationResult = migrationService.MigrateFamilies(
                            doc,
                                (familyName, current, total) =>
                            {
                                // Once the locker reports cancellation, the callback stops
                                // updating the wait form.
                                if (((ILocked)parallelLocker).IsCanceled) return;

                                splashManager.SendCommand(PelteDex.RenraBex.WaitForm1.WaitFormCommand.SetDisplayText,
                                    string.Format(Language.Tr(Reg.P.Status.MigratingCondensedFmt), familyName));
                                splashManager.SendCommand(PelteDex.RenraBex.WaitForm1.WaitFormCommand.SetProgress, current);
                                splashManager.SendCommand(PelteDex.RenraBex.WaitForm1.WaitFormCommand.SetMaxValue, total);
                                // Update the progress text to show current progress
                                splashManager.SendCommand(PelteDex.RenraBex.WaitForm1.WaitFormCommand.SetProgressText, $"{current}/{total}");
                            },
                            parallelLocker);

                        // Close wait form
                        if (splashManager.IsSplashFormVisible)
                            splashManager.CloseWaitForm();

                        // Show results
                        StringBuilder resultMessage = new StringBuilder();
                        // Processed is the sum of migrated, failed and skipped families. For
                        // example, 4 migrated, 1 failed and 2 skipped give 7; on cancellation this
                        // is shown against the service's count of families needing migration.
                        int totalProcessed = migrationResult.FamiliesSuccessfullyMigrated + migrationResult.FamiliesFailed + migrationResult.FamiliesSkipped;
                        int totalNeeding = migrationResult.FamiliesNeedingMigration;

                        // Handle user cancellation
                        if (((ILocked)parallelLocker).IsCanceled)
                        {
                            resultMessage.AppendLine(Language.Tr(Reg.P.Status.MigrationCancelled));
                            resultMessage.AppendLine(string.Format(Language.Tr(Reg.P.Status.MigrationCancelStatsFmt), totalProcessed, totalNeeding));
                        }
                        else
                        {
                            if (migrationResult.IsFullySuccessful)
                            {
                                resultMessage.AppendLine(string.Format(Language.Tr(Reg.P.Status.AdoptionSuccessFmt), migrationResult.FamiliesSuccessfullyMigrated, docStandardDisplay));
                            }
                            else
                            {
                                resultMessage.AppendLine(Language.Tr(Reg.P.Status.AdoptionCompletedHeader));
                                resultMessage.AppendLine(string.Format(Language.Tr(Reg.P.Status.Migrated1Fmt), migrationResult.FamiliesSuccessfullyMigrated));

                                if (migrationResult.FamiliesSkipped > 0)
                                {
                                    resultMessage.AppendLine(string.Format(Language.Tr(Reg.P.Status.Skipped1Fmt), migrationResult.FamiliesSkipped));
                                    // The skipped and failed lists are each capped at 10 names; 13
                                    // skipped families print 10 bullets and an 'and more' line for
                                    // 3.
                                    foreach (string family in migrationResult.SkippedFamilies.Take(10))
                                    {
                                        resultMessage.AppendLine(string.Format(Language.Tr(Reg.P.Status.BulletLineFmt), family));
                                    }
                                    if (migrationResult.SkippedFamilies.Count > 10)
                                    {
                                        resultMessage.AppendLine(string.Format(Language.Tr(Reg.P.Status.AndMoreFmt), migrationResult.SkippedFamilies.Count - 10));
                                    }
                                }

                                if (migrationResult.FamiliesFailed > 0)
                                {
                                    resultMessage.AppendLine(string.Format(Language.Tr(Reg.P.Status.Failed1Fmt), migrationResult.FamiliesFailed));
                                    foreach (string family in migrationResult.FailedFamilies.Take(10))
                                    {
                                        resultMessage.AppendLine(string.Format(Language.Tr(Reg.P.Status.BulletLineFmt), family));
                                    }
                                    if (migrationResult.FailedFamilies.Count > 10)
                                    {
                                        resultMessage.AppendLine(string.Format(Language.Tr(Reg.P.Status.AndMoreFmt), migrationResult.FailedFamilies.Count - 10));
                                    }
                                }

                                // Every error message is appended, with no cap.
                                foreach (string error in migrationResult.Errors)
                                {
                                    resultMessage.AppendLine(string.Format(Language.Tr(Reg.P.Status.ErrorLineFmt), error));
                                }
                            }
                        }

                        // Uses the warning icon when the result has errors or the run was
                        // canceled, and the information icon otherwise.
                        MessageBoxIcon icon = migrationResult.HasErrors || ((ILocked)parallelLocker).IsCanceled ? MessageBoxIcon.Warning : MessageBoxIcon.Information;
                        XtraMessageBox.Show(resultMessage.ToString(), Language.Tr(Reg.P.Label.MigrationResults), MessageBoxButtons.OK, icon);

                        // Refresh status (this will clear the status bar since adoption is now OK)
                        UpdateAdoptionStatus();
                    }
                    catch (Exception)
                    {
                        // The wait form is closed before rethrowing so it does not stay open; the
                        // outer catch then shows the error message.
                        if (splashManager.IsSplashFormVisible)
                            splashManager.CloseWaitForm();
                        throw;
                    }
                }
                catch (Exception ex)
                {
                    // Reports errors raised while creating the service, showing the wait form or
                    // migrating. Failures in the scan and confirmation steps reach the outermost
                    // catch and are dropped without a message.
                    XtraMessageBox.Show(
                        string.Format(Language.Tr(Reg.P.Status.MigrationErrorFmt), ex.Message),
                        Language.Tr(Reg.S.ErrText),
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning
                    );
                }
            }
            catch (Exception)
            {
            }
        }

        private SplashScreenManager? GetOrCreateSplashScreenManager()
        {
            // Returns the wait form manager bound to the form currently hosting this control, or
            // null when the control is not on a form. For a different form, the old manager is
            // disposed before a new one is created.
            System.Windows.Forms.Form? form = FindForm();
            if (form == null)
                return null;

            // If owner form changed, recreate splash manager
            if (splashScreenManager == null || ownerForm != form)
            {
                splashScreenManager?.Dispose();

                // Create splash manager with the actual wait form type
                // Using false, false for isUsingFadeAnimation and useParentSkins to ensure
                // StartWaitForm is sent after wait form is loaded (important for ThemedAssemblyLoading)
                splashScreenManager = new DevExpress.XtraSplashScreen.SplashScreenManager(
                    form, typeof(PelteDex.RenraBex.WaitForm1), false, false);
                // ClosingDelay is given in milliseconds.
                splashScreenManager.ClosingDelay = 500;
                ownerForm = form;
            }

            return splashScreenManager;
        }

        private void LstProduct_OnSelectedIndexChanged(object sender, EventArgs e)
        {
        }
        #endregion

        #region UI/UX Adjustments
        /// <summary>
        /// Loads the design standard options and default selection into the LookUpEdit.
        /// </summary>
        private void LoadDesignStandards()
        {
            try
            {
                // isLoading suppresses the change handler while the data source and EditValue are
                // reassigned below.
                isLoading = true;

                // Reset data source to allow re-population safely in all Revit versions
                lookUpEdit_DesignStandard.Properties.DataSource = null;
                lookUpEdit_DesignStandard.Properties.Columns.Clear();

                // Create data source for LookUpEdit
                BindingList<DisplayUnits> displayItems = new BindingList<DisplayUnits>();

                // Two entries are built, DoriLegacy and Pcvs, each pairing its display name with
                // its enum name as Value; Settings_SettingChanged checks selections against
                // exactly these Value strings.
                DesignStandard[] values = new[] { DesignStandard.DoriLegacy, DesignStandard.Pcvs };
                displayItems.Add(new DisplayUnits(EnumDisplayHelper.GetDisplayName(DesignStandard.DoriLegacy), values[0].ToString()));
                displayItems.Add(new DisplayUnits(EnumDisplayHelper.GetDisplayName(DesignStandard.Pcvs), values[1].ToString()));

                // Assign data source and configure display
                lookUpEdit_DesignStandard.Properties.DataSource = displayItems;
                lookUpEdit_DesignStandard.Properties.DisplayMember = nameof(DisplayUnits.DisplayName); // Display the friendly name
                lookUpEdit_DesignStandard.Properties.ValueMember = nameof(DisplayUnits.Value); // Store the enum string value

                // Show all entries and configure as combo box
                lookUpEdit_DesignStandard.AsComboBox(nameof(DisplayUnits.DisplayName), nameof(DisplayUnits.DisplayName), true, false, false);

                // Configure appearance
                lookUpEdit_DesignStandard.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
                lookUpEdit_DesignStandard.Properties.NullText = Language.Tr(Reg.P.Label.SelectDesignStandard);

                // Select the current document context default when explicit settings exist; allow empty otherwise
                lookUpEdit_DesignStandard.EditValue = null;
                bool hasExplicit = DocumentContextService.HasProjectSettings(projectSettings.CommandData);
                if (hasExplicit)
                {
                    DesignStandard contextStandard = DocumentContextService.GetDesignStandard(projectSettings?.CommandData?.Application?.ActiveUIDocument?.Document);
                    lookUpEdit_DesignStandard.EditValue = contextStandard.ToString();
                    loadedDesignStandard = contextStandard;
                }
                else
                {
                    // With no explicit project settings the combo stays empty and the loaded
                    // value is None, so the first pick of either standard counts as a change.
                    loadedDesignStandard = DesignStandard.None;
                }

                // Runs the IsNotBlank check so an empty combo shows its warning straight away.
                UpdateDesignStandardValidation();
            }
            catch (Exception)
            {
            }
            finally
            {
                isLoading = false;
            }
        }

        /// <summary>
        /// Attaches a warning-level IsNotBlank rule to the design standard combo. The provider runs
        /// in Auto mode, and UpdateDesignStandardValidation also triggers the check explicitly
        /// after changes made by code. Exceptions here are ignored.
        /// </summary>
        private void CreateValidationRules()
        {
            try
            {
                ValidationRule rule = new ValidationRule();
                rule.ErrorType = ErrorType.Warning;
                rule.ErrorText = Language.Tr(Reg.P.Msg.SelectDesignStandard);

                ConditionValidationRule v2 = new ConditionValidationRule();
                v2.ConditionOperator = ConditionOperator.IsNotBlank;
                v2.ErrorType = ErrorType.Warning;
                v2.ErrorText = Language.Tr(Reg.P.Msg.SelectDesignStandard);
                dxValidationProvider_DesignStandard.SetValidationRule(lookUpEdit_DesignStandard, v2);
            }
            catch (Exception)
            {

            }
        }

        private void UpdateDesignStandardValidation()
        {
            try
            {
                // Validates only the design standard combo; any exception from the provider is
                // ignored.
                dxValidationProvider_DesignStandard.Validate(lookUpEdit_DesignStandard);
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Saves a user's design standard pick straight to the document. The combo text is parsed
        /// into oldStandard, which is None for empty or unparsable text, and nothing happens when
        /// it equals loadedDesignStandard. A parsed change updates the model, saves it, records the
        /// new loaded value, raises a notification, and refreshes the labels and the adoption
        /// banner. Clearing the combo only resets the loaded value and raises a change to None.
        /// Save failures are shown in a message box.
        /// </summary>
        private void DesignStandard_EditValueChanged_New(object? sender, EventArgs e)
        {
            // Skip processing while settings are being loaded
            if (isLoading)
                return;

            string? selectedDisplayUnit = lookUpEdit_DesignStandard.EditValue?.ToString();

            DesignStandard oldStandard = DesignStandard.None;

            if (!string.IsNullOrEmpty(selectedDisplayUnit) && Enum.TryParse(selectedDisplayUnit, out DesignStandard standard))
            {
                oldStandard = standard;
            }

            if (oldStandard != loadedDesignStandard)
            {
                // Captured before UpdateSettingsFromForm overwrites the model, so the notification
                // reports the value from before this edit.
                DesignStandard previousStandard = projectSettings.DesignStandard;
                UpdateSettingsFromForm();
                // Parses the same text again; TryParse fails on null, so an empty combo takes the
                // else branch. Example: text 'Pcvs' with loadedDesignStandard DoriLegacy parses
                // and is saved.
                bool tryParseOldValue = Enum.TryParse(selectedDisplayUnit, out DesignStandard oldValue) && !string.IsNullOrEmpty(selectedDisplayUnit);

                if (tryParseOldValue)
                {
                    try
                    {
                        projectSettings.Save();
                        // Set only after Save returns, so if saving throws, the next edit is still
                        // compared with the last saved value.
                        loadedDesignStandard = oldValue;
                        Document? doc = projectSettings.GetActiveDocument();
                        string? docTitle = doc?.Title ?? Language.Tr(Reg.P.Label.NoDoc);
                        string? docPath = doc?.PathName;
                        Settings.OnProjectSettingChanged(
                            nameof(DesignStandard),
                            previousStandard,
                            oldValue,
                            docTitle,
                            docPath
                        );

                        UpdateCurrentFileInfo();
                        UpdateAdoptionStatus(); // Refresh adoption status bar when design standard changes
                        UpdateDesignStandardValidation();
                    }
                    catch (Exception ex)
                    {
                        XtraMessageBox.Show(
                            "The design standard could not be saved: " + ex.Message,
                            Language.Tr(Reg.S.ErrText),
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Warning);
                    }
                }
                else
                {
                    // Unparsable non-empty text matches neither branch and changes nothing.
                    bool isEmptyString = string.IsNullOrEmpty(selectedDisplayUnit);
                    if (isEmptyString)
                    {
                        // UpdateSettingsFromForm ignores empty text, so projectSettings keeps its
                        // previous standard and nothing is saved; only loadedDesignStandard and
                        // the notification move to None.
                        loadedDesignStandard = DesignStandard.None;
                        // Get document info with safe fallback
                        Document? doc = projectSettings.GetActiveDocument();
                        string? docTitle = doc?.Title ?? Language.Tr(Reg.P.Label.NoDoc);
                        string? docPath = doc?.PathName;

                        Settings.OnProjectSettingChanged(
                            nameof(DesignStandard),
                            previousStandard,
                            DesignStandard.None,
                            docTitle,
                            docPath);

                        UpdateAdoptionStatus(); // Clear adoption status when no design standard
                        UpdateDesignStandardValidation();
                    }
                }
            }
        }
        /// <summary>
        /// Writes the picked view template id into the document's site designer settings. The
        /// leading null entry maps to InvalidElementId, so choosing it stores the invalid id value.
        /// Picking the template already held in aecViewTemplateId does nothing. Exceptions are
        /// swallowed.
        /// </summary>
        private void ViewTemplate_EditValueChanged(object? sender, EventArgs e)
        {
            // Skip processing if we're currently loading settings (to prevent double-triggering on init)
            if (isLoading)
                return;

            try
            {
                // Get the ElementId from the selected ViewTemplateData object
                ViewTemplateData? selectedViewTemplateData = lookUpEdit_ViewTemplate.EditValue as ViewTemplateData;
                ElementId? elementId = selectedViewTemplateData?.Id;
                elementId ??= ElementId.InvalidElementId;

                if (aecViewTemplateId.GetValue() != elementId.GetValue())
                {
                    // Save the selected ViewTemplate ID to SiteDesignerSettings AecSettings
                    if (aecSettings?.AecSettings != null)
                    {
                        // Stored as the raw value from GetValue, the same form that
                        // BindViewTemplates compares against.
                        aecSettings.AecSettings.ViewTemplateId = elementId.GetValue();
                    }

                    Document? currentDoc = projectSettings.GetActiveDocument();
                    // aecViewTemplateId advances only when a document exists and the save call
                    // returns, so a pick made without a document is tried again on the next
                    // change.
                    if (currentDoc != null)
                    {
                        UIDocument uiDoc = new UIDocument(currentDoc);
                        SettingsLoader.SaveSiteDesignerSettings(uiDoc, aecSettings!);
                        aecViewTemplateId = elementId;
                        // Tells the host that a setting changed, even though the value is already
                        // stored in the document.
                        SettingsChanged?.Invoke(this, EventArgs.Empty);
                    }
                }
            }
            catch (Exception)
            {

            }
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Builds the control tree: a LayoutControl that fills the view with stacked groups for the
        /// current file details, the design standard with its adoption description, status and fix
        /// button, and the view template export group, followed by empty space. It also wires the
        /// fix button's Click to BtnMigrateFamilies and sets the validation provider to Auto mode.
        /// The BeginInit/EndInit and Suspend/ResumeLayout pairs bracket the setup so layout runs
        /// once at the end.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem1 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.lbl_AdoptionDescription = new DevExpress.XtraEditors.LabelControl();
            this.lookUpEdit_ViewTemplate = new DevExpress.XtraEditors.LookUpEdit();
            this.lookUpEdit_DesignStandard = new DevExpress.XtraEditors.LookUpEdit();
            this.lbl_CurrentFile = new DevExpress.XtraEditors.LabelControl();
            this.lbl_FilePath = new DevExpress.XtraEditors.LabelControl();
            this.lbl_SettingsStatus = new DevExpress.XtraEditors.LabelControl();
            this.lbl_AdoptionStatus = new DevExpress.XtraEditors.LabelControl();
            this.simpleButton_FixAdoption = new DevExpress.XtraEditors.SimpleButton();
            this.layoutControlGroup_Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lcg_CurrentFile = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lci_CurrentFile = new DevExpress.XtraLayout.LayoutControlItem();
            this.lci_FilePath = new DevExpress.XtraLayout.LayoutControlItem();
            this.lci_SettingsStatus = new DevExpress.XtraLayout.LayoutControlItem();
            this.lcg_DesignStandard = new DevExpress.XtraLayout.LayoutControlGroup();
            this.group_AdoptionError = new DevExpress.XtraLayout.LayoutControlItem();
            this.lci_DesignStandard = new DevExpress.XtraLayout.LayoutControlItem();
            this.btn_FixAdoption = new DevExpress.XtraLayout.LayoutControlItem();
            this.lci_AdoptionDescription = new DevExpress.XtraLayout.LayoutControlItem();
            this.lcg_AECBACExport = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lci_ViewTemplate = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.dxValidationProvider_DesignStandard = new DevExpress.XtraEditors.DXErrorProvider.DXValidationProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lookUpEdit_ViewTemplate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lookUpEdit_DesignStandard.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup_Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcg_CurrentFile)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lci_CurrentFile)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lci_FilePath)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lci_SettingsStatus)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcg_DesignStandard)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.group_AdoptionError)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lci_DesignStandard)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn_FixAdoption)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lci_AdoptionDescription)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcg_AECBACExport)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lci_ViewTemplate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dxValidationProvider_DesignStandard)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControl1
            // 
            this.layoutControl1.AllowCustomization = false;
            this.layoutControl1.Controls.Add(this.lbl_AdoptionDescription);
            this.layoutControl1.Controls.Add(this.lookUpEdit_ViewTemplate);
            this.layoutControl1.Controls.Add(this.lookUpEdit_DesignStandard);
            this.layoutControl1.Controls.Add(this.lbl_CurrentFile);
            this.layoutControl1.Controls.Add(this.lbl_FilePath);
            this.layoutControl1.Controls.Add(this.lbl_SettingsStatus);
            this.layoutControl1.Controls.Add(this.lbl_AdoptionStatus);
            this.layoutControl1.Controls.Add(this.simpleButton_FixAdoption);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(0, 0);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(979, 126, 650, 400);
            this.layoutControl1.Root = this.layoutControlGroup_Root;
            this.layoutControl1.Size = new System.Drawing.Size(609, 419);
            this.layoutControl1.TabIndex = 0;
            this.layoutControl1.Text = "layoutControl1";
            // 
            // lbl_AdoptionDescription
            // 
            this.lbl_AdoptionDescription.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lbl_AdoptionDescription.Location = new System.Drawing.Point(24, 141);
            this.lbl_AdoptionDescription.Name = "lbl_AdoptionDescription";
            this.lbl_AdoptionDescription.Size = new System.Drawing.Size(561, 26);
            this.lbl_AdoptionDescription.StyleController = this.layoutControl1;
            this.lbl_AdoptionDescription.TabIndex = 11;
            this.lbl_AdoptionDescription.Text = Language.Tr(Reg.P.Label.AdoptionDescription);
            // 
            // lookUpEdit_ViewTemplate
            // 
            this.lookUpEdit_ViewTemplate.Location = new System.Drawing.Point(140, 271);
            this.lookUpEdit_ViewTemplate.Name = "lookUpEdit_ViewTemplate";
            this.lookUpEdit_ViewTemplate.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.lookUpEdit_ViewTemplate.Properties.NullText = string.Empty;
            this.lookUpEdit_ViewTemplate.Size = new System.Drawing.Size(445, 20);
            this.lookUpEdit_ViewTemplate.StyleController = this.layoutControl1;
            toolTipTitleItem1.Text = Language.Tr(Reg.P.Label.ViewTemplateTipTitle);
            toolTipItem1.Text = Language.Tr(Reg.P.Label.ViewTemplateTipText);
            superToolTip1.Items.Add(toolTipTitleItem1);
            superToolTip1.Items.Add(toolTipItem1);
            this.lookUpEdit_ViewTemplate.SuperTip = superToolTip1;
            this.lookUpEdit_ViewTemplate.TabIndex = 8;
            // 
            // lookUpEdit_DesignStandard
            // 
            this.lookUpEdit_DesignStandard.Location = new System.Drawing.Point(140, 176);
            this.lookUpEdit_DesignStandard.Name = "lookUpEdit_DesignStandard";
            this.lookUpEdit_DesignStandard.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.lookUpEdit_DesignStandard.Properties.NullText = string.Empty;
            this.lookUpEdit_DesignStandard.Size = new System.Drawing.Size(445, 20);
            this.lookUpEdit_DesignStandard.StyleController = this.layoutControl1;
            this.lookUpEdit_DesignStandard.TabIndex = 4;
            // 
            // lbl_CurrentFile
            // 
            this.lbl_CurrentFile.Location = new System.Drawing.Point(24, 45);
            this.lbl_CurrentFile.Name = "lbl_CurrentFile";
            this.lbl_CurrentFile.Size = new System.Drawing.Size(80, 13);
            this.lbl_CurrentFile.StyleController = this.layoutControl1;
            this.lbl_CurrentFile.TabIndex = 5;
            this.lbl_CurrentFile.Text = Language.Tr(Reg.P.Label.CurrentFile);
            // 
            // lbl_FilePath
            // 
            this.lbl_FilePath.Location = new System.Drawing.Point(24, 62);
            this.lbl_FilePath.Name = "lbl_FilePath";
            this.lbl_FilePath.Size = new System.Drawing.Size(91, 13);
            this.lbl_FilePath.StyleController = this.layoutControl1;
            this.lbl_FilePath.TabIndex = 6;
            this.lbl_FilePath.Text = Language.Tr(Reg.P.Label.FilePath);
            // 
            // lbl_SettingsStatus
            // 
            this.lbl_SettingsStatus.Location = new System.Drawing.Point(24, 79);
            this.lbl_SettingsStatus.Name = "lbl_SettingsStatus";
            this.lbl_SettingsStatus.Size = new System.Drawing.Size(31, 13);
            this.lbl_SettingsStatus.StyleController = this.layoutControl1;
            this.lbl_SettingsStatus.TabIndex = 7;
            this.lbl_SettingsStatus.Text = Language.Tr(Reg.P.Label.SettingsStatus);
            // 
            // lbl_AdoptionStatus
            // 
            this.lbl_AdoptionStatus.Appearance.ForeColor = System.Drawing.Color.OrangeRed;
            this.lbl_AdoptionStatus.Appearance.Options.UseForeColor = true;
            this.lbl_AdoptionStatus.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lbl_AdoptionStatus.Location = new System.Drawing.Point(24, 171);
            this.lbl_AdoptionStatus.Name = "lbl_AdoptionStatus";
            this.lbl_AdoptionStatus.Size = new System.Drawing.Size(561, 1);
            this.lbl_AdoptionStatus.StyleController = this.layoutControl1;
            this.lbl_AdoptionStatus.TabIndex = 8;
            // 
            // simpleButton_FixAdoption
            // 
            this.simpleButton_FixAdoption.Location = new System.Drawing.Point(24, 200);
            this.simpleButton_FixAdoption.Name = "simpleButton_FixAdoption";
            this.simpleButton_FixAdoption.Size = new System.Drawing.Size(561, 22);
            this.simpleButton_FixAdoption.StyleController = this.layoutControl1;
            this.simpleButton_FixAdoption.TabIndex = 9;
            this.simpleButton_FixAdoption.Appearance.BackColor = System.Drawing.Color.OrangeRed;
            this.simpleButton_FixAdoption.Text = Language.Tr(Reg.P.Label.FixAdoption);
            this.simpleButton_FixAdoption.Click += new System.EventHandler(this.BtnMigrateFamilies);
            // 
            // layoutControlGroup_Root
            // 
            this.layoutControlGroup_Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup_Root.GroupBordersVisible = false;
            this.layoutControlGroup_Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lcg_CurrentFile,
            this.lcg_DesignStandard,
            this.lcg_AECBACExport,
            this.emptySpaceItem1});
            this.layoutControlGroup_Root.Name = "Root";
            this.layoutControlGroup_Root.Size = new System.Drawing.Size(609, 419);
            this.layoutControlGroup_Root.TextVisible = false;
            // 
            // lcg_CurrentFile
            // 
            this.lcg_CurrentFile.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lci_CurrentFile,
            this.lci_FilePath,
            this.lci_SettingsStatus});
            this.lcg_CurrentFile.Location = new System.Drawing.Point(0, 0);
            this.lcg_CurrentFile.Name = "lcg_CurrentFile";
            this.lcg_CurrentFile.Size = new System.Drawing.Size(589, 96);
            this.lcg_CurrentFile.Text = Language.Tr(Reg.P.Label.CurrentFileGroup);
            // 
            // lci_CurrentFile
            // 
            this.lci_CurrentFile.Control = this.lbl_CurrentFile;
            this.lci_CurrentFile.Location = new System.Drawing.Point(0, 0);
            this.lci_CurrentFile.Name = "lci_CurrentFile";
            this.lci_CurrentFile.Size = new System.Drawing.Size(565, 17);
            this.lci_CurrentFile.TextSize = new System.Drawing.Size(0, 0);
            this.lci_CurrentFile.TextVisible = false;
            // 
            // lci_FilePath
            // 
            this.lci_FilePath.Control = this.lbl_FilePath;
            this.lci_FilePath.Location = new System.Drawing.Point(0, 17);
            this.lci_FilePath.Name = "lci_FilePath";
            this.lci_FilePath.Size = new System.Drawing.Size(565, 17);
            this.lci_FilePath.TextSize = new System.Drawing.Size(0, 0);
            this.lci_FilePath.TextVisible = false;
            // 
            // lci_SettingsStatus
            // 
            this.lci_SettingsStatus.Control = this.lbl_SettingsStatus;
            this.lci_SettingsStatus.Location = new System.Drawing.Point(0, 34);
            this.lci_SettingsStatus.Name = "lci_SettingsStatus";
            this.lci_SettingsStatus.Size = new System.Drawing.Size(565, 17);
            this.lci_SettingsStatus.TextSize = new System.Drawing.Size(0, 0);
            this.lci_SettingsStatus.TextVisible = false;
            // 
            // lcg_DesignStandard
            // 
            this.lcg_DesignStandard.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.group_AdoptionError,
            this.lci_DesignStandard,
            this.btn_FixAdoption,
            this.lci_AdoptionDescription});
            this.lcg_DesignStandard.Location = new System.Drawing.Point(0, 96);
            this.lcg_DesignStandard.Name = "lcg_DesignStandard";
            this.lcg_DesignStandard.Size = new System.Drawing.Size(589, 130);
            this.lcg_DesignStandard.Text = Language.Tr(Reg.P.Label.DesignStandard);
            // 
            // group_AdoptionError
            // 
            this.group_AdoptionError.Control = this.lbl_AdoptionStatus;
            this.group_AdoptionError.Location = new System.Drawing.Point(0, 30);
            this.group_AdoptionError.Name = "group_AdoptionError";
            this.group_AdoptionError.Size = new System.Drawing.Size(565, 5);
            this.group_AdoptionError.TextSize = new System.Drawing.Size(0, 0);
            this.group_AdoptionError.TextVisible = false;
            // 
            // lci_DesignStandard
            // 
            this.lci_DesignStandard.Control = this.lookUpEdit_DesignStandard;
            this.lci_DesignStandard.Location = new System.Drawing.Point(0, 35);
            this.lci_DesignStandard.Name = "lci_DesignStandard";
            this.lci_DesignStandard.Size = new System.Drawing.Size(565, 24);
            this.lci_DesignStandard.Text = Language.Tr(Reg.P.Label.DesignStandard);
            this.lci_DesignStandard.TextSize = new System.Drawing.Size(104, 13);
            // 
            // btn_FixAdoption
            // 
            this.btn_FixAdoption.Control = this.simpleButton_FixAdoption;
            this.btn_FixAdoption.Location = new System.Drawing.Point(0, 59);
            this.btn_FixAdoption.Name = "btn_FixAdoption";
            this.btn_FixAdoption.Size = new System.Drawing.Size(565, 26);
            this.btn_FixAdoption.TextSize = new System.Drawing.Size(0, 0);
            this.btn_FixAdoption.TextVisible = false;
            // 
            // lci_AdoptionDescription
            // 
            this.lci_AdoptionDescription.Control = this.lbl_AdoptionDescription;
            this.lci_AdoptionDescription.Location = new System.Drawing.Point(0, 0);
            this.lci_AdoptionDescription.Name = "lci_AdoptionDescription";
            this.lci_AdoptionDescription.Size = new System.Drawing.Size(565, 30);
            this.lci_AdoptionDescription.TextSize = new System.Drawing.Size(0, 0);
            this.lci_AdoptionDescription.TextVisible = false;
            // 
            // lcg_AECBACExport
            // 
            this.lcg_AECBACExport.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lci_ViewTemplate});
            this.lcg_AECBACExport.Location = new System.Drawing.Point(0, 226);
            this.lcg_AECBACExport.Name = "lcg_AECBACExport";
            this.lcg_AECBACExport.Size = new System.Drawing.Size(589, 69);
            this.lcg_AECBACExport.Text = Language.Tr(Reg.P.Label.AecBacExport);
            // 
            // lci_ViewTemplate
            // 
            this.lci_ViewTemplate.Control = this.lookUpEdit_ViewTemplate;
            this.lci_ViewTemplate.Location = new System.Drawing.Point(0, 0);
            this.lci_ViewTemplate.Name = "lci_ViewTemplate";
            this.lci_ViewTemplate.Size = new System.Drawing.Size(565, 24);
            this.lci_ViewTemplate.Text = Language.Tr(Reg.P.Label.ViewTemplate);
            this.lci_ViewTemplate.TextSize = new System.Drawing.Size(104, 13);
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(50, 20);
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(0, 295);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(589, 104);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // dxValidationProvider_DesignStandard
            // 
            this.dxValidationProvider_DesignStandard.ValidationMode = DevExpress.XtraEditors.DXErrorProvider.ValidationMode.Auto;
            // 
            // ProjectSettingsView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.layoutControl1);
            this.Name = "ProjectSettingsView";
            this.Size = new System.Drawing.Size(609, 419);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.lookUpEdit_ViewTemplate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lookUpEdit_DesignStandard.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup_Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcg_CurrentFile)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lci_CurrentFile)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lci_FilePath)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lci_SettingsStatus)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcg_DesignStandard)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.group_AdoptionError)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lci_DesignStandard)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn_FixAdoption)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lci_AdoptionDescription)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcg_AECBACExport)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lci_ViewTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dxValidationProvider_DesignStandard)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

    }
}
