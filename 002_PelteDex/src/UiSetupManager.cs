/*
 * Sets up DevExpress controls that the caller passes in. It fills the unit lookups and returns
 * their lists, fills a view-style combo box, hides debug items, and adjusts ribbon items when a
 * product is preselected. It also loads an RTF license document, tints a group header button and
 * writes a version label. The methods share no state beyond the injected logger and utility
 * service, and each works only on the controls given to it. Every method with a body logs a start
 * entry and, on failure, logs the exception message and rethrows with a bare throw, so callers
 * still get the original exception and stack trace.
 */
using PelteDex;
using PelteDex.PridaDor.Functions;
using PelteDex.RenraBex.RenraBex.Core.Utils;
using PelteDex.RenraBex.RenraBex.Interfaces.Managers;
using PelteDex.RenraBex.RenraBex.Interfaces.Services;
using PelteDex.CommonFunctions;
using PelteDex.PluginSettings;
using TelnoBex.Classes;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.ButtonsPanelControl;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.WinExplorer;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.API.Native;
using DevExpress.XtraSplashScreen;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;

/// <summary>
/// Implements the setup interface; the overloads without parameters keep the interface shape, while
/// the overloads that take controls do the real work on the caller's controls.
/// </summary>
internal sealed class UiSetupManager : IUISetupManager
{
    /// <summary>
    /// Used by every method with a body for start, completion, warning and error entries; the
    /// constructor guarantees it is never null.
    /// </summary>
    private readonly ILogger _logger;
    /// <summary>
    /// Supplies display names for enum values in CustomizeImageComboBoxControl; that method still
    /// checks it for null before use.
    /// </summary>
    private readonly IUtilityService _utilityService;

    internal UiSetupManager(ILogger logger, IUtilityService utilityService)
    {
        // Null dependencies fail at construction instead of at the first logging call deep inside
        // a UI setup step.
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        _utilityService = utilityService ?? throw new ArgumentNullException(nameof(utilityService));
    }

    public void InitializeControls()
    {
    }

    public void CustomizeImageComboBox()
    {
    }

    public void SetupForm()
    {
    }

    public void SetGridControlStyle()
    {
        try
        {
            _logger.Info("[SetGridControlStyle] Starting method execution.");
            _logger.Info("[SetGridControlStyle] Method execution completed successfully.");
        }
        catch (Exception ex)
        {
            _logger.Error($"[SetGridControlStyle] Error: {ex.Message}");
            throw;
        }
    }

    public void ApplyAxisSkin()
    {
    }

    public void ConfigureDebugVisibility()
    {
    }

    public void ConfigurePreselectedProductMode()
    {
    }

    public void ConfigureSplashScreen()
    {
        try
        {
            _logger.Info("[ConfigureSplashScreen] Starting method execution.");

            // These are static DevExpress flags, so they affect every wait form and splash form in
            // the process: when either form closes, its parent form is no longer activated.
            SplashScreenManager.ActivateParentOnWaitFormClosing = false;
            SplashScreenManager.ActivateParentOnSplashFormClosing = false;

            _logger.Info("[ConfigureSplashScreen] Method execution completed successfully.");
        }
        catch (Exception ex)
        {
            _logger.Error($"[ConfigureSplashScreen] Error: {ex.Message}");
            throw;
        }
    }

    public void LoadLicenseAgreement()
    {
    }

    public void SetForegroundColorTemperatureButton()
    {
    }

    public void ConfigureRibbonAndBackstage()
    {
        try
        {
            _logger.Info("[ConfigureRibbonAndBackstage] Starting method execution.");
            _logger.Info("[ConfigureRibbonAndBackstage] Method execution completed successfully.");
        }
        catch (Exception ex)
        {
            _logger.Error($"[ConfigureRibbonAndBackstage] Error: {ex.Message}");
            throw;
        }
    }

    public void InitializeDataBinding()
    {
        try
        {
            _logger.Info("[InitializeDataBinding] Starting method execution.");
            _logger.Info("[InitializeDataBinding] Method execution completed successfully.");
        }
        catch (Exception ex)
        {
            _logger.Error($"[InitializeDataBinding] Error: {ex.Message}");
            throw;
        }
    }

    public void ConfigureVersionDisplay()
    {
    }

    // Extended interface methods with control parameters
    public (BindingList<string> temperatureUnits, BindingList<string> distanceUnits, BindingList<string> angleUnits)
        InitializeFormControls(LookUpEdit systemLookUp, LookUpEdit temperatureUnitsLookUp,
            LookUpEdit distanceUnitsLookUp, LookUpEdit angleUnitsLookUp,
            WinExplorerView winExplorerView, ProductNew selectedProduct)
    {
        try
        {
            _logger.Info("[InitializeFormControls] Starting method execution.");

            // Create systems list
            BindingList<DisplayUnits> systems =
            [
                new($"{DisplayUnits.Metric}", $"{DisplayUnits.Metric}"),
                new($"{DisplayUnits.Imperial}", $"{DisplayUnits.Imperial}"),
                new($"{DisplayUnits.Kelvin}", $"{DisplayUnits.Kelvin}"),
                new($"{DisplayUnits.Fahrenheit}", $"{DisplayUnits.Fahrenheit}"),
            ];

            // DisplayMember and ValueMember both point at Name, so the selected value is the same
            // text the user sees, and EditValue must match one of those names to be shown.
            systemLookUp.Properties.DataSource = systems;
            systemLookUp.Properties.DisplayMember = "Name";
            systemLookUp.Properties.ValueMember = "Name";
            // The default system is set before the AsComboBox call that follows, and the value
            // comes from the global Settings.
            systemLookUp.EditValue = Settings.DefaultSystem;
            systemLookUp.AsComboBox("Name", "Name", true, false, false);

            // Create temperature units list
            BindingList<string> temperatureList =
            [
                AuxFunctions.AllProjectName,
                "°C(SI)",
                "°F(IP3)"
            ];
            // The unit lookups bind plain strings, so no DisplayMember is needed; each starts on
            // its first entry, the shared AllProjectName item.
            temperatureUnitsLookUp.Properties.DataSource = temperatureList;
            temperatureUnitsLookUp.EditValue = temperatureList.First();

            // Create distance units list
            BindingList<string> distanceList =
            [
                AuxFunctions.AllProjectName,
                "mm (Millimeters)",
                "cm (Centimeters)",
                "m (Meters)",
                "in (Inches)"
            ];
            distanceUnitsLookUp.Properties.DataSource = distanceList;
            distanceUnitsLookUp.EditValue = distanceList.First();

            // Create angle units list
            BindingList<string> angles =
            [
                AuxFunctions.AllProjectName,
                "Degrees",
                "Gradians",
                "Radians",
                "Percent"
            ];
            angleUnitsLookUp.Properties.DataSource = angles;
            angleUnitsLookUp.EditValue = angles.First();

            // Single selection is forced only when both a preselected product and a view are
            // supplied; otherwise the view's selection mode is left as it was.
            if (selectedProduct is not null && winExplorerView is not null)
            {
                // Fix selection mode
                winExplorerView.OptionsSelection.MultiSelect = false;
            }

            _logger.Info("[InitializeFormControls] Method execution completed successfully.");
            // The three unit lists are returned because they are the live data sources bound
            // above, so the caller can read them or change them later. The systems list is not
            // returned.
            return (temperatureList, distanceList, angles);
        }
        catch (Exception ex)
        {
            _logger.Error($"[InitializeFormControls] Error: {ex.Message}");
            throw;
        }
    }

    public void CustomizeImageComboBoxControl(ImageComboBoxEdit outageDialogResultsImageComboBox)
    {
        try
        {
            _logger.Info("[CustomizeImageComboBoxControl] Starting method execution.");

            // A missing combo box or utility service only produces a warning and an early return,
            // so the completion entry is not logged.
            if (outageDialogResultsImageComboBox == null || _utilityService == null)
            {
                _logger.Warning("[CustomizeImageComboBoxControl] Required parameters are null.");
                return;
            }

            // Clearing first keeps repeated calls from adding duplicate items.
            outageDialogResultsImageComboBox.Properties.Items.Clear();

            // Use _utilityService to get display names for WinExplorerViewStyle enum values
            foreach (WinExplorerViewStyle value in Enum.GetValues(typeof(WinExplorerViewStyle)))
            {
                // Default is left out as a choice of its own and shows up instead as a suffix on
                // the Large entry below.
                if (value == WinExplorerViewStyle.Default)
                {
                    continue; // Skip the Default value
                }

                // Large is shown as its own display name followed by Default's display name in
                // parentheses. Every other value uses just its own display name, and each item
                // stores the enum value.
                string displayName = value == WinExplorerViewStyle.Large ?
                    _utilityService.GetEnumDisplayName(value) + " (" + _utilityService.GetEnumDisplayName(WinExplorerViewStyle.Default) + ")" :
                    _utilityService.GetEnumDisplayName(value);

                // The returned index of the new item is not needed and is discarded.
                _ = outageDialogResultsImageComboBox.Properties.Items.Add(new ImageComboBoxItem(displayName, value));
            }

            // Set the default selection
            outageDialogResultsImageComboBox.SelectedIndex = 1;

            _logger.Info("[CustomizeImageComboBoxControl] Method execution completed successfully.");
        }
        catch (Exception ex)
        {
            _logger.Error($"[CustomizeImageComboBoxControl] Error: {ex.Message}");
            throw;
        }
    }

    public void ApplyAxisSkinToForm(XtraForm form)
    {
        try
        {
            _logger.Info("[ApplyAxisSkinToForm] Starting method execution.");

            // A null form is skipped silently, with no warning.
            if (form != null)
            {
                HelperFunctions.SetDefaultAxisSkin(false, form);
            }

            _logger.Info("[ApplyAxisSkinToForm] Method execution completed successfully.");
        }
        catch (Exception ex)
        {
            _logger.Error($"[ApplyAxisSkinToForm] Error: {ex.Message}");
            throw;
        }
    }

    public void ConfigureDebugVisibilityControls(LayoutControlItem debugClassInfoLayoutControlItem,
        SimpleLabelItem slDebugMode, LayoutControlItem MessageIndicatorLayoutControlItem,
        LayoutControlItem GetUserDetailsLayoutControlItem, BarButtonItem testAzureBarButtonItem,
        BarButtonItem testAuxBarButtonItem)
    {
        try
        {
            _logger.Info("[ConfigureDebugVisibilityControls] Starting method execution.");

            // Each item is hidden without any condition and only if it was passed. Layout items
            // use LayoutVisibility, and bar items use BarItemVisibility.
            if (debugClassInfoLayoutControlItem != null)
            {
                debugClassInfoLayoutControlItem.Visibility = LayoutVisibility.Never;
            }

            if (slDebugMode != null)
            {
                slDebugMode.Visibility = LayoutVisibility.Never;
            }

            if (MessageIndicatorLayoutControlItem != null)
            {
                MessageIndicatorLayoutControlItem.Visibility = LayoutVisibility.Never;
            }

            if (GetUserDetailsLayoutControlItem != null)
            {
                GetUserDetailsLayoutControlItem.Visibility = LayoutVisibility.Never;
            }

            if (testAzureBarButtonItem != null)
            {
                testAzureBarButtonItem.Visibility = BarItemVisibility.Never;
            }

            if (testAuxBarButtonItem != null)
            {
                testAuxBarButtonItem.Visibility = BarItemVisibility.Never;
            }

            _logger.Info("[ConfigureDebugVisibilityControls] Method execution completed successfully.");
        }
        catch (Exception ex)
        {
            _logger.Error($"[ConfigureDebugVisibilityControls] Error: {ex.Message}");
            throw;
        }
    }

    public void ConfigurePreselectedProductModeControls(ProductNew selectedProduct,
        BarButtonItem HelpTestModeBarButtonItem, BarButtonItem barButtonItemPreselectedCameraMode,
        BarButtonItem barButtonItemSelectedProduct, BarCheckItem barCheckItemShowPreviewPanel,
        BarButtonItem barButtonItemDownloadFiles, BarButtonItem barButtonItemPreferences,
        BarCheckItem BarCheckItemGridMode, RibbonControl ribbon)
    {
        try
        {
            _logger.Info("[ConfigurePreselectedProductModeControls] Starting method execution.");

            // Nothing changes when no product is preselected. Items hidden by an earlier call are
            // not restored here.
            if (selectedProduct != null)
            {
                if (HelpTestModeBarButtonItem != null)
                {
                    // In preselected mode the help test item is the only one made visible, while
                    // the other bar items are hidden.
                    HelpTestModeBarButtonItem.Visibility = BarItemVisibility.Always;
                }

                if (barButtonItemPreselectedCameraMode != null)
                {
                    barButtonItemPreselectedCameraMode.Visibility = BarItemVisibility.Never;
                }

                if (barButtonItemSelectedProduct != null)
                {
                    barButtonItemSelectedProduct.Visibility = BarItemVisibility.Never;
                }

                if (barCheckItemShowPreviewPanel != null)
                {
                    barCheckItemShowPreviewPanel.Visibility = BarItemVisibility.Never;
                }

                if (barButtonItemDownloadFiles != null)
                {
                    barButtonItemDownloadFiles.Visibility = BarItemVisibility.Never;
                }

                if (barButtonItemPreferences != null)
                {
                    barButtonItemPreferences.Visibility = BarItemVisibility.Never;
                }

                if (BarCheckItemGridMode != null)
                {
                    BarCheckItemGridMode.Visibility = BarItemVisibility.Never;
                }

                if (ribbon != null)
                {
                    // Hiding the application button removes the ribbon's entry point to the
                    // backstage view.
                    ribbon.ShowApplicationButton = DefaultBoolean.False;
                }
            }

            _logger.Info("[ConfigurePreselectedProductModeControls] Method execution completed successfully.");
        }
        catch (Exception ex)
        {
            _logger.Error($"[ConfigurePreselectedProductModeControls] Error: {ex.Message}");
            throw;
        }
    }

    public void LoadLicenseAgreementIntoControl(RichEditControl licenseMessageBoxRichEditControl, SimpleButton btnPrint)
    {
        try
        {
            _logger.Info("[LoadLicenseAgreementIntoControl] Starting method execution.");

            // Both controls are required because the print button's state comes from the rich edit
            // control after loading.
            if (licenseMessageBoxRichEditControl == null || btnPrint == null)
            {
                _logger.Warning("[LoadLicenseAgreementIntoControl] Required controls are null.");
                return;
            }

            try
            {
                // Load the RTF file
                string path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                // A trailing backslash is added so the file name below can be joined by plain
                // string concatenation.
                if (!path.EndsWith("\\"))
                {
                    path += "\\";
                }

                FileInfo file = new FileInfo(path + "RenraBex.rtf");

                // If the file is missing, the control keeps whatever content it already had and no
                // error is logged.
                if (file.Exists)
                {
                    // Load the RTF file
                    licenseMessageBoxRichEditControl.LoadDocument(file.FullName);

                    // Set the document compatibility mode to Word 2013
                    licenseMessageBoxRichEditControl.Document.CompatibilitySettings.CompatibilityMode =
                        CompatibilityMode.Mode2013;
                }
            }
            catch
            {
                // Any failure while loading or setting compatibility clears the control's text and
                // is swallowed, so the view settings below still apply.
                licenseMessageBoxRichEditControl.ResetText();
            }

            // Configure the view of the control
            licenseMessageBoxRichEditControl.ActiveViewType = RichEditViewType.PrintLayout;
            // The view is set up whether or not the document loaded, and both rulers are hidden.
            licenseMessageBoxRichEditControl.Options.HorizontalRuler.Visibility = RichEditRulerVisibility.Hidden;
            licenseMessageBoxRichEditControl.Options.VerticalRuler.Visibility = RichEditRulerVisibility.Hidden;
            // With skin color adjustment turned off, the document keeps its own colors under any
            // application skin.
            licenseMessageBoxRichEditControl.ActiveView.AdjustColorsToSkins = false;
            // Printing is enabled only when the control reports it is available, checked after the
            // document and view are set.
            btnPrint.Enabled = licenseMessageBoxRichEditControl.IsPrintingAvailable;

            _logger.Info("[LoadLicenseAgreementIntoControl] Method execution completed successfully.");
        }
        catch (Exception ex)
        {
            _logger.Error($"[LoadLicenseAgreementIntoControl] Error: {ex.Message}");
            throw;
        }
    }

    public void SetForegroundColorTemperatureButtonControl(LayoutControlGroup lcgScaleFactor)
    {
        try
        {
            _logger.Info("[SetForegroundColorTemperatureButtonControl] Starting method execution.");

            // The null-conditional chain and the as cast leave manualButton null when the group is
            // null, has no header buttons, or its first button is not a GroupBoxButton. In each of
            // those cases nothing is recolored.
            GroupBoxButton manualButton = lcgScaleFactor?.CustomHeaderButtons?
                .FirstOrDefault() as GroupBoxButton;

            if (manualButton != null)
            {
                // Only the first header button is recolored, using a color parsed from the HTML
                // hex string.
                manualButton.Appearance.ForeColor = ColorTranslator.FromHtml("#5A5A5A");
            }

            _logger.Info("[SetForegroundColorTemperatureButtonControl] Method execution completed successfully.");
        }
        catch (Exception ex)
        {
            _logger.Error($"[SetForegroundColorTemperatureButtonControl] Error: {ex.Message}");
            throw;
        }
    }

    public void ConfigureVersionDisplayControl(LabelControl lblVersion)
    {
        try
        {
            _logger.Info("[ConfigureVersionDisplayControl] Starting method execution.");

            // A missing label only produces a warning and an early return, so the completion entry
            // is not logged.
            if (lblVersion == null)
            {
                _logger.Warning("[ConfigureVersionDisplayControl] Version label control is null.");
                return;
            }

            try
            {
                Version assemblyVersion = Assembly.GetExecutingAssembly().GetName().Version;
                // The normalized version is used only as the fallback when no installed product
                // code is found. The label always shows the raw assembly version after the
                // separator.
                Version v = UpdateChecker.NormalizeVersion(assemblyVersion);

                string productCode = UpdateChecker.FindInstalledProductCode() ?? v.ToString();

                // The label reads as the product code (or the normalized version) followed by a
                // bar and the full assembly version.
                lblVersion.Text = $"Built for Revit {productCode} | {assemblyVersion}";
            }
            catch
            {
                // Fallback if there's an error
                lblVersion.Text = "Built for Revit 2027 | v3.0";
            }

            // Errors from reading the version or the product code never reach the outer catch,
            // because the inner catch replaces the label with fixed fallback text.
            _logger.Info("[ConfigureVersionDisplayControl] Method execution completed successfully.");
        }
        catch (Exception ex)
        {
            _logger.Error($"[ConfigureVersionDisplayControl] Error: {ex.Message}");
            throw;
        }
    }
}
