/*
 * Configures the product browser's DevExpress form controls: lookup editors, the view-style combo
 * box, the skin, debug-only and preselected-product buttons, the license viewer, a header-button
 * colour and the version label. Each public method passes its controls straight to a private
 * Internal counterpart, and the class holds no state beyond the injected logger and utility
 * service, so the methods can be called in any order. Every Internal method follows one pattern:
 * it logs a start message, does its work, and logs a completion message. On an exception it logs
 * an error with the exception message and rethrows it to the caller. All message text comes from
 * StringLookup.cob lookups.
 */
using PelteDex;
using PelteDex.RenraBex.RenraBex.Core.Utils;
using PelteDex.RenraBex.RenraBex.Interfaces.Managers;
using PelteDex.RenraBex.RenraBex.Interfaces.Services;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.ButtonsPanelControl;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.WinExplorer;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using DevExpress.XtraSplashScreen;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using PelteDex.PridaDor.Functions;
using PelteDex.CommonFunctions;
using TelnoBex.Classes;
using DevExpress.Utils;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.API.Native;

/// <summary>
/// Manages the UI setup for the product browser.
/// </summary>
internal sealed class UiSetupManager : IUISetupManager
{
    /// <summary>
    /// Used by every Internal method for start, completion, warning and error messages.
    /// </summary>
    private readonly ILogger _logger;
    /// <summary>
    /// Supplies the display names used for the view-style captions in the image combo box.
    /// </summary>
    private readonly IUtilityService _utilityService;

    /// <summary>
    /// Both dependencies are required, and a null for either throws ArgumentNullException before
    /// the object exists.
    /// </summary>
    internal UiSetupManager(ILogger logger, IUtilityService utilityService)
    {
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
        SetGridControlStyleInternal();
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
        ConfigureSplashScreenInternal();
    }

    public void LoadLicenseAgreement()
    {
        
    }

    public void SetForegroundColorTemperatureButton()
    {
        
    }

    public void ConfigureRibbonAndBackstage()
    {
        ConfigureRibbonAndBackstageInternal();
    }

    public void InitializeDataBinding()
    {
        InitializeDataBindingInternal();
    }

    public void ConfigureVersionDisplay()
    {
        
    }

    /// <summary>
    /// Returns the pressure, temperature and length lists in that tuple order. The
    /// system-measurement list is bound to its editor but not returned.
    /// </summary>
    public (BindingList<string>, BindingList<string>, BindingList<string>) InitializeFormControls(
                LookUpEdit lookUpSystemMeasurement,
                LookUpEdit lookUpPressure,
                LookUpEdit lookUpTemperature,
                LookUpEdit lookUpLuminaireLength,
                WinExplorerView winExplorerView,
                ProductNew nullableProduct)
    {
        return InitializeFormControlsInternal(
                lookUpSystemMeasurement,
                lookUpPressure,
                lookUpTemperature,
                lookUpLuminaireLength,
                winExplorerView,
                nullableProduct);
    }

    public void CustomizeImageComboBoxControl(ImageComboBoxEdit imageComboBoxControl)
    {
        CustomizeImageComboBoxInternal(imageComboBoxControl);
    }

    public void ApplyAxisSkinToForm(XtraForm form)
    {
        ApplyNormeLiaToFormInternal(form);
    }

    public void ConfigureDebugVisibilityControls(
                LayoutControlItem exportButtonLayout,
                SimpleLabelItem debugLayoutLabel,
                LayoutControlItem updateDbLayout,
                LayoutControlItem updatePricingLayout,
                BarButtonItem exportShadowAssetButton,
                BarButtonItem exportAnglesButton)
    {
        ConfigureDebugVisibilityControlsInternal(
                exportButtonLayout,
                debugLayoutLabel,
                updateDbLayout,
                updatePricingLayout,
                exportShadowAssetButton,
                exportAnglesButton);
    }

    public void ConfigurePreselectedProductModeControls(
                ProductNew preselectedProduct,
                BarButtonItem saveButton,
                BarButtonItem placeButton,
                BarButtonItem deleteButton,
                BarCheckItem favoriteButton,
                BarButtonItem unsaveButton,
                BarButtonItem placePlaneButton,
                BarCheckItem rotatePlaneButton,
                RibbonControl ribbonControl)
    {
        ConfigurePreselectedProductModeControlsInternal(
                preselectedProduct,
                saveButton,
                placeButton,
                deleteButton,
                favoriteButton,
                unsaveButton,
                placePlaneButton,
                rotatePlaneButton,
                ribbonControl);
    }

    public void LoadLicenseAgreementIntoControl(RichEditControl richEditControl, SimpleButton acceptLicenseButton)
    {
        LoadLicenseAgreementIntoControlInternal(richEditControl, acceptLicenseButton);
    }

    public void SetForegroundColorTemperatureButtonControl(LayoutControlGroup colorTemperatureLayoutGroup)
    {
        SetForegroundColorTemperatureButtonInternal(colorTemperatureLayoutGroup);
    }

    public void ConfigureVersionDisplayControl(LabelControl appVersionLabel)
    {
        ConfigureVersionDisplayInternal(appVersionLabel);
    }

    private void SetGridControlStyleInternal()
    {
        try
        {
            // Only logs two messages; a failure in either logger call is logged as an error and
            // rethrown.
            _logger.Info(StringLookup.cob(996098371));
            _logger.Info(StringLookup.cob(996098425));
        }
        catch (Exception ex)
        {
            _logger.Error(StringLookup.cob(996098347) + ex.Message);
            throw;
        }
    }

    private void ConfigureSplashScreenInternal()
    {
        try
        {
            _logger.Info(StringLookup.cob(996099816));
            // These are static SplashScreenManager settings, so turning parent activation off on
            // wait-form and splash-form closing affects every splash or wait form in the process,
            // not just this form.
            SplashScreenManager.ActivateParentOnWaitFormClosing = false;
            SplashScreenManager.ActivateParentOnSplashFormClosing = false;
            _logger.Info(StringLookup.cob(996099745));
        }
        catch (Exception ex)
        {
            _logger.Error(StringLookup.cob(996099679) + ex.Message);
            throw;
        }
    }

    private void ConfigureRibbonAndBackstageInternal()
    {
        try
        {
            // Only logs two messages here; there is no ribbon or backstage work, just the usual
            // error log and rethrow.
            _logger.Info(StringLookup.cob(996099615));
            _logger.Info(StringLookup.cob(996100059));
        }
        catch (Exception ex)
        {
            _logger.Error(StringLookup.cob(996100004) + ex.Message);
            throw;
        }
    }

    private void InitializeDataBindingInternal()
    {
        try
        {
            // Like the other logging-only methods, it writes two messages and rethrows after
            // logging any failure.
            _logger.Info(StringLookup.cob(996099947));
            _logger.Info(StringLookup.cob(996099872));
        }
        catch (Exception ex)
        {
            _logger.Error(StringLookup.cob(996099294) + ex.Message);
            throw;
        }
    }

    private (BindingList<string>, BindingList<string>, BindingList<string>) InitializeFormControlsInternal(
                LookUpEdit lookUpSystemMeasurement,
                LookUpEdit lookUpPressure,
                LookUpEdit lookUpTemperature,
                LookUpEdit lookUpLuminaireLength,
                WinExplorerView winExplorerView,
                ProductNew nullableProduct)
    {
        // The four lookup editors are dereferenced without null checks. A null editor throws
        // NullReferenceException, which is logged and rethrown, and any editors configured before
        // it keep their new data source.
        try
        {
            _logger.Info(StringLookup.cob(996099230));

            var systemUnits = new BindingList<DisplayUnits>();
            // Each DisplayUnits entry gets the same looked-up string for both of its constructor
            // arguments. The editor's display and value members therefore come from one source
            // string per entry.
            systemUnits.Add(new DisplayUnits(StringLookup.cob(996132862), StringLookup.cob(996132862)));
            systemUnits.Add(new DisplayUnits(StringLookup.cob(996065394), StringLookup.cob(996065394)));
            systemUnits.Add(new DisplayUnits(StringLookup.cob(996118298), StringLookup.cob(996118298)));
            systemUnits.Add(new DisplayUnits(StringLookup.cob(996114589), StringLookup.cob(996114589)));
            // The editor shows the member named by the first lookup and stores the member named by
            // the second. Its initial value comes from Settings.DefaultSystem, so that setting
            // should match one of the entries' values to appear selected.
            lookUpSystemMeasurement.Properties.DataSource = systemUnits;
            lookUpSystemMeasurement.Properties.DisplayMember = StringLookup.cob(996099162);
            lookUpSystemMeasurement.Properties.ValueMember = StringLookup.cob(996099188);
            lookUpSystemMeasurement.EditValue = PelteDex.RenraBex.Settings.DefaultSystem;
            lookUpSystemMeasurement.AsComboBox(StringLookup.cob(996099162), StringLookup.cob(996099162), true, false, false);

            var pressureOptions = new BindingList<string>();
            // The pressure, temperature and length lists all begin with the same lookup entry
            // (996131163). Because each editor's EditValue is set to its list's First(), all three
            // start on that shared leading entry.
            pressureOptions.Add(StringLookup.cob(996131163));
            pressureOptions.Add(StringLookup.cob(996060481));
            pressureOptions.Add(StringLookup.cob(996060503));
            // These string lists have no DisplayMember or ValueMember set, so each string serves
            // as both the shown text and the edit value.
            lookUpPressure.Properties.DataSource = pressureOptions;
            lookUpPressure.EditValue = pressureOptions.First();

            var temperatureOptions = new BindingList<string>();
            temperatureOptions.Add(StringLookup.cob(996131163));
            temperatureOptions.Add(StringLookup.cob(996099192));
            temperatureOptions.Add(StringLookup.cob(996099085));
            temperatureOptions.Add(StringLookup.cob(996099094));
            temperatureOptions.Add(StringLookup.cob(996099098));
            lookUpTemperature.Properties.DataSource = temperatureOptions;
            lookUpTemperature.EditValue = temperatureOptions.First();

            var lengthOptions = new BindingList<string>();
            lengthOptions.Add(StringLookup.cob(996131163));
            lengthOptions.Add(StringLookup.cob(996099113));
            lengthOptions.Add(StringLookup.cob(996099527));
            lengthOptions.Add(StringLookup.cob(996099548));
            lengthOptions.Add(StringLookup.cob(996099573));
            lookUpLuminaireLength.Properties.DataSource = lengthOptions;
            lookUpLuminaireLength.EditValue = lengthOptions.First();

            // Single selection is forced only when a product was passed in and the view exists.
            // With a null product the view's MultiSelect setting is left unchanged.
            if (nullableProduct != null && winExplorerView != null)
            {
                winExplorerView.OptionsSelection.MultiSelect = false;
            }

            _logger.Info(StringLookup.cob(996099462));
            // The returned lists are the same instances bound as data sources, so adding or
            // removing items in them through the caller changes the editors' choices.
            return (pressureOptions, temperatureOptions, lengthOptions);
        }
        catch (Exception ex)
        {
            _logger.Error(StringLookup.cob(996099405) + ex.Message);
            throw;
        }
    }

    private void CustomizeImageComboBoxInternal(ImageComboBoxEdit imageComboBoxControl)
    {
        try
        {
            _logger.Info(StringLookup.cob(996099343));

            // A missing control or utility service only logs a warning and returns, so the combo
            // box keeps whatever items it already had.
            if (imageComboBoxControl == null || _utilityService == null)
            {
                _logger.Warning(StringLookup.cob(996104915));
                return;
            }

            // Clearing first lets repeated calls rebuild the list rather than append duplicate
            // entries.
            imageComboBoxControl.Properties.Items.Clear();

            // Enum.GetValues returns the members in ascending order of their underlying values,
            // which fixes the order of the combo box items.
            foreach (WinExplorerViewStyle style in Enum.GetValues(typeof(WinExplorerViewStyle)))
            {
                // Default gets no item of its own. Its display name appears inside the Large
                // item's caption instead.
                if (style == WinExplorerViewStyle.Default)
                {
                    continue;
                }

                // For Large, the caption is Large's display name, then a looked-up string, then
                // Default's display name, then a second looked-up string. The item's value is
                // still Large, so choosing it yields Large and not Default.
                string caption = style == WinExplorerViewStyle.Large
                    ? _utilityService.GetEnumDisplayName(style) + StringLookup.cob(996077517) + _utilityService.GetEnumDisplayName(WinExplorerViewStyle.Default) + StringLookup.cob(996077524)
                    : _utilityService.GetEnumDisplayName(style);
                imageComboBoxControl.Properties.Items.Add(new ImageComboBoxItem(caption, style));
            }

            // Selects the second item of the rebuilt list, meaning the second enum member after
            // Default is skipped. Which style that is depends on the enum's member order.
            imageComboBoxControl.SelectedIndex = 1;
            _logger.Info(StringLookup.cob(996104856));
        }
        catch (Exception ex)
        {
            _logger.Error(StringLookup.cob(996104815) + ex.Message);
            throw;
        }
    }

    private void ApplyNormeLiaToFormInternal(XtraForm form)
    {
        try
        {
            _logger.Info(StringLookup.cob(996104753));

            // A null form is skipped quietly, and the completion message is still logged.
            if (form != null)
            {
                // The first argument, false, is passed as-is to HelperFunctions.SetDefaultAxisSkin
                // together with the form.
                HelperFunctions.SetDefaultAxisSkin(false, form);
            }

            _logger.Info(StringLookup.cob(996105191));
        }
        catch (Exception ex)
        {
            _logger.Error(StringLookup.cob(996105098) + ex.Message);
            throw;
        }
    }

    private void ConfigureDebugVisibilityControlsInternal(
                LayoutControlItem exportButtonLayout,
                SimpleLabelItem debugLayoutLabel,
                LayoutControlItem updateDbLayout,
                LayoutControlItem updatePricingLayout,
                BarButtonItem exportShadowAssetButton,
                BarButtonItem exportAnglesButton)
    {
        // No debug flag is checked here: every supplied item is hidden whenever this runs, so the
        // caller decides when debug controls should be hidden. Nothing in this method shows them
        // again.
        try
        {
            _logger.Info(StringLookup.cob(996105027));

            // Each item is checked on its own, so a null for one parameter skips only that item
            // and the rest are still hidden.
            if (exportButtonLayout != null)
            {
                exportButtonLayout.Visibility = LayoutVisibility.Never;
            }

            if (debugLayoutLabel != null)
            {
                debugLayoutLabel.Visibility = LayoutVisibility.Never;
            }

            if (updateDbLayout != null)
            {
                updateDbLayout.Visibility = LayoutVisibility.Never;
            }

            if (updatePricingLayout != null)
            {
                updatePricingLayout.Visibility = LayoutVisibility.Never;
            }

            // Ribbon bar items use BarItemVisibility, while the layout items above use
            // LayoutVisibility. Both are set to Never.
            if (exportShadowAssetButton != null)
            {
                exportShadowAssetButton.Visibility = BarItemVisibility.Never;
            }

            if (exportAnglesButton != null)
            {
                exportAnglesButton.Visibility = BarItemVisibility.Never;
            }

            _logger.Info(StringLookup.cob(996104974));
        }
        catch (Exception ex)
        {
            _logger.Error(StringLookup.cob(996104394) + ex.Message);
            throw;
        }
    }

    private void ConfigurePreselectedProductModeControlsInternal(
                ProductNew preselectedProduct,
                BarButtonItem saveButton,
                BarButtonItem placeButton,
                BarButtonItem deleteButton,
                BarCheckItem favoriteButton,
                BarButtonItem unsaveButton,
                BarButtonItem placePlaneButton,
                BarCheckItem rotatePlaneButton,
                RibbonControl ribbonControl)
    {
        try
        {
            _logger.Info(StringLookup.cob(996104344));

            // All changes apply only when a preselected product is given. With null, every button
            // and the ribbon are left exactly as they were; nothing is restored or shown.
            if (preselectedProduct != null)
            {
                if (saveButton != null)
                {
                    // Save is the only button made visible in this mode. Placing, deleting,
                    // favouriting, unsaving and the plane actions are hidden.
                    saveButton.Visibility = BarItemVisibility.Always;
                }

                if (placeButton != null)
                {
                    placeButton.Visibility = BarItemVisibility.Never;
                }

                if (deleteButton != null)
                {
                    deleteButton.Visibility = BarItemVisibility.Never;
                }

                if (favoriteButton != null)
                {
                    favoriteButton.Visibility = BarItemVisibility.Never;
                }

                if (unsaveButton != null)
                {
                    unsaveButton.Visibility = BarItemVisibility.Never;
                }

                if (placePlaneButton != null)
                {
                    placePlaneButton.Visibility = BarItemVisibility.Never;
                }

                if (rotatePlaneButton != null)
                {
                    rotatePlaneButton.Visibility = BarItemVisibility.Never;
                }

                if (ribbonControl != null)
                {
                    // Hides the ribbon's application button, which removes that entry point while
                    // a preselected product is shown.
                    ribbonControl.ShowApplicationButton = DefaultBoolean.False;
                }
            }

            _logger.Info(StringLookup.cob(996104308));
        }
        catch (Exception ex)
        {
            _logger.Error(StringLookup.cob(996104641) + ex.Message);
            throw;
        }
    }

    private void LoadLicenseAgreementIntoControlInternal(RichEditControl richEditControl, SimpleButton acceptLicenseButton)
    {
        try
        {
            _logger.Info(StringLookup.cob(996104612));

            // Both controls are needed, because the button's enabled state depends on the
            // rich-edit control. If either is null, a warning is logged and neither is touched.
            if (richEditControl == null || acceptLicenseButton == null)
            {
                _logger.Warning(StringLookup.cob(996104551));
                return;
            }

            // This inner try isolates file loading. Any failure here, including
            // Path.GetDirectoryName returning null and EndsWith then throwing, only resets the
            // control's text, and the view setup below still runs.
            try
            {
                string directory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                // Appends the looked-up suffix only when it is missing, so it appears exactly once
                // between the assembly directory and the file name joined below.
                if (!directory.EndsWith(StringLookup.cob(996065932)))
                {
                    directory += StringLookup.cob(996065932);
                }

                var licenseFile = new FileInfo(directory + StringLookup.cob(996104492));
                // If the file does not exist, the control keeps its current content and no error
                // is raised.
                if (licenseFile.Exists)
                {
                    richEditControl.LoadDocument(licenseFile.FullName);
                    // The compatibility mode is set after LoadDocument, so it applies to the
                    // document just loaded.
                    richEditControl.Document.CompatibilitySettings.CompatibilityMode = CompatibilityMode.Word2013;
                }
            }
            catch
            {
                richEditControl.ResetText();
            }

            // These view and ruler settings are applied whether or not a document was loaded.
            richEditControl.ActiveViewType = RichEditViewType.PrintLayout;
            richEditControl.Options.HorizontalRuler.Visibility = RichEditRulerVisibility.Hidden;
            richEditControl.Options.VerticalRuler.Visibility = RichEditRulerVisibility.Hidden;
            richEditControl.ActiveView.AdjustColorsToSkins = false;
            // The accept button's enabled state mirrors whether the control reports printing as
            // available at this point. It is not updated later by this method.
            acceptLicenseButton.Enabled = richEditControl.IsPrintingAvailable;

            _logger.Info(StringLookup.cob(996105942));
        }
        catch (Exception ex)
        {
            _logger.Error(StringLookup.cob(996105878) + ex.Message);
            throw;
        }
    }

    private void SetForegroundColorTemperatureButtonInternal(LayoutControlGroup colorTemperatureLayoutGroup)
    {
        try
        {
            _logger.Info(StringLookup.cob(996105816));

            // Null-conditional access turns a null group or a null header-button collection into
            // no change. A first button that is not a GroupBoxButton is also skipped, because the
            // as cast yields null.
            var headerButton = colorTemperatureLayoutGroup?.CustomHeaderButtons?.FirstOrDefault() as GroupBoxButton;
            if (headerButton != null)
            {
                // ColorTranslator.FromHtml parses the looked-up string as an HTML colour. If the
                // string does not parse, the exception is logged and rethrown by the outer catch.
                headerButton.Appearance.ForeColor = ColorTranslator.FromHtml(StringLookup.cob(996105790));
            }

            _logger.Info(StringLookup.cob(996106188));
        }
        catch (Exception ex)
        {
            _logger.Error(StringLookup.cob(996106150) + ex.Message);
            throw;
        }
    }

    private void ConfigureVersionDisplayInternal(LabelControl appVersionLabel)
    {
        try
        {
            _logger.Info(StringLookup.cob(996105999));

            // A null label logs a warning and returns, so no version text is written.
            if (appVersionLabel == null)
            {
                _logger.Warning(StringLookup.cob(996105417));
                return;
            }

            try
            {
                // This inner try keeps version lookup failures from reaching the outer catch.
                // Instead the label shows the fallback text set in the catch below.
                Version assemblyVersion = Assembly.GetExecutingAssembly().GetName().Version;
                Version normalizedVersion = PelteDex.UpdateChecker.NormalizeVersion(assemblyVersion);
                // The installed product code is preferred when FindInstalledProductCode returns
                // non-null. Otherwise the normalized assembly version's string form is used.
                string displayVersion = PelteDex.UpdateChecker.FindInstalledProductCode() ?? normalizedVersion.ToString();
                // The label combines a prefix, the chosen display version, a separator, and then
                // the raw assembly version rather than the normalized one. Both forms therefore
                // appear when the two differ.
                appVersionLabel.Text = StringLookup.cob(996105355) + displayVersion + StringLookup.cob(996105379) + assemblyVersion;
            }
            catch
            {
                // Any exception while reading or formatting the version replaces the label text
                // with a fixed looked-up string. The completion message is still logged
                // afterwards.
                appVersionLabel.Text = StringLookup.cob(996105284);
            }

            _logger.Info(StringLookup.cob(996105309));
        }
        catch (Exception ex)
        {
            _logger.Error(StringLookup.cob(996105244) + ex.Message);
            throw;
        }
    }
}
