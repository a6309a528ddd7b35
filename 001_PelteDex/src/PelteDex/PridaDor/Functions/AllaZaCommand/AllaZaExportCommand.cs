/*
 * Exports placed devices from the active Revit model to a JSON file. The export runs only when the
 * machine is online and offline mode is off, and `IsCommandAvailable` applies the same rule to
 * enable the ribbon button. `Execute` runs the steps in a fixed order and stops early at each
 * failed check or user cancel. It collects top-level family instances, logs any existing
 * `SiteDesignerStore` data, and scans for unknown family symbols and unmapped cameras, asking the
 * user before going on. After a save path is chosen, it either reloads and merges the store data
 * or builds new data with `SiteDesignerDataBuilder`, writes it with `ToJson`, and shows a
 * completion box.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Diagnostics;
using DevExpress.XtraSplashScreen;
using log4net;
using Autodesk.Revit.UI;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using RevitToolkit.External;
using PelteDex.Classes.RevitExtensions;
using PelteDex.PridaDor.Functions.AllaZa;
using PelteDex.PridaDor.Functions.AllaZa.Forms;
using TelnoBex;
using PelteDex.RenraBex.Functions;
using System.ComponentModel;
using System.Reflection;
using PelteDex.PridaDor.Functions.AllaZa.Classes;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using System.Drawing;
using Settings = PelteDex.PluginSettings.Settings;
using SiteDesignerSettings = PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings.SiteDesignerSettings;

namespace PelteDex.PridaDor.Functions.AllaZaCommand
{
    /// <summary>
    /// Manual transaction mode leaves opening transactions to the command; the shown code only
    /// reads the document and starts none.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class AllaZaExportCommand : ExternalCommand, IExternalCommandAvailability
    {
        /// <summary>
        /// Set to the active UI document at the start of each export, then used for element
        /// collection, both `SiteDesignerStore.GetSiteDesigner` calls, the view sheet set collector
        /// and the data builder.
        /// </summary>
        public UIDocument _doc = null;

        /// <summary>
        /// The command availability method is called by Revit every time it wants to decide if it should enable or disable a command button.
        /// 
        /// In this case, we disable the 'export' button if internet connectivity is not available or we're in offline mode,
        /// and enable it otherwise. The tooltip of the button is updated to explain the current state.
        /// </summary>
        /// <param name="applicationData">The application data.</param>
        /// <param name="selectedCategories">The visible element categories of the active view as well as the not-visible unsupported categories. </param>
        /// <returns></returns>
        public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
        {
            // Settings are reloaded on every availability query, so a change to offline mode takes
            // effect the next time Revit checks the button.
            Settings.Load();

            var internetAvailable = API.IsInternetConnected();
            // Enabled only when both hold; for example, connected but in offline mode gives false.
            var buttonEnabled = internetAvailable && !Settings.OfflineMode;

            // The connectivity message takes priority over the offline-mode message; the third
            // text is used only when both checks pass.
            var toolTip = !internetAvailable
                ? $"Internet connectivity is not available. Please check your internet connection and try again." 
                : Settings.OfflineMode
                    ? $"You are currently in offline mode. Please go online and try again."
                    : $"The AllaZa Export is not available for this model.";

            // Any exception while walking the ribbon is swallowed so that a tooltip problem never
            // stops the enabled state from being returned.
            try
            {
                // This is required to update the tooltip
                foreach (var rp in applicationData.GetRibbonPanels("Axis"))
                {
                    // Only the "Communities" panel on that tab is searched, and every item named
                    // "Export" in it gets the tooltip.
                    if (rp.Name != "Communities") continue;

                    foreach (var ri in rp.GetItems())
                    {
                        if (ri.Name == "Export")
                        {
                            ri.ToolTip = toolTip;
                        }
                    }
                }
            }
            catch { }

            return buttonEnabled;
        }

        public override void Execute()
        {
            // The logger is keyed by this class, so all export messages share one log source.
            var log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

            // Everything below runs inside one try block, so any exception not caught by an inner
            // handler ends in the critical-error message at the bottom.
            try
            {

                log.Info($"-------- AllaZa Export Command (Site Plan Detailer) --------");
                log.Info("Functionality moved to plugin in Release 1 of Site Plan Detailer plugin.");

                Settings.Load();

                // Repeats the availability check, because the command can still be invoked while
                // the state has changed since Revit last queried the button.
                var internetAvailable = API.IsInternetConnected();
                var isOnline = internetAvailable && !Settings.OfflineMode;

                var offlineReason = !internetAvailable ? "Internet connectivity is not available. Please check your internet connection and try again." :
                                    Settings.OfflineMode ? "You are currently in offline mode. Please go online and try again."
                                                         : "The AllaZa Export is not available for this model.";

                // When offline, the user sees the chosen reason and the command returns before the
                // document is touched.
                if (!isOnline)
                {
                    var offlineMessage = offlineReason;

                    log.Info($"Not online and/or not available - Connected: {internetAvailable}, OfflineMode: {Settings.OfflineMode}");
                    XtraMessageBox.Show(offlineMessage, "Plugin not loaded", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    return;
                }

                var cd = ExternalCommandData;

                // Check Design standards
                log.Info($"Checking for duplicate Design Standards in the model.");
                // The helper shows its own prompt (`showMessage: true`). The export continues only
                // when it returns true; a false result aborts without a further message here.
                var containsMixedDesignStandards = DesignStandardHelper.CheckAndPromptForMixedDesignStandards(cd, "Axis Camera Export", showMessage: true);
                var shouldAbort = containsMixedDesignStandards == false;

                if (shouldAbort)
                {
                    log.Info($"Product Export process will be aborted. Exiting.");
                    return;
                }

                log.Info($"Starting Export process.");

                // Builds a "Namespace.Class.Method" string for the telemetry event; the parameter
                // and metric dictionaries are passed as null.
                var _currentMethodName = $"{MethodBase.GetCurrentMethod()?.DeclaringType?.FullName}.{MethodBase.GetCurrentMethod()?.Name}";

                IDictionary<string, string> _parameters = null;
                IDictionary<string, double> _metrics = null;

                LogHelper.TrackEvent("Starting Export process.", _currentMethodName, _parameters, _metrics);

                // The field is filled here, before any step that reads `_doc`.
                _doc = cd.Application.ActiveUIDocument;

                var doc = cd.Application.ActiveUIDocument.Document;
                var view = doc.ActiveView;

                log.Info($"Current Document Title: {doc.Title}");
                log.Info("Step 1 - Retrieving all PridaDor from the model for export.");

                // Only these two built-in categories are searched for devices to export.
                var builtInCategories = new List<BuiltInCategory>()
                {
                    BuiltInCategory.OST_SecurityDevices,
                    BuiltInCategory.OST_ElectricalEquipment
                };

                var _elements = _doc.Document.GetElements(builtInCategories, true);

                // pridaDor filter out sub-elements, only top level cameras
                var pridaDor = _elements.Where(a => (a as FamilyInstance).IsZenneRia())
                                      .Where(a => (a as FamilyInstance).SuperComponent == null)
                                      .ToList();

                log.Info($"Total PridaDor collected from current document: {pridaDor.Count}");

                // Groups by category name, using "none" when an element has no category, with the
                // largest group first. For example, 12 security devices and 3 electrical items log
                // the security group first.
                var uniqueCameras = pridaDor.GroupBy(c => c.Category?.Name ?? "none").OrderByDescending(a => a.Count());

                log.Info($"---  Info breakdown per unique element type ---");

                foreach (var unique in uniqueCameras)
                {
                    var category = unique.First().Category?.BuiltInCategory.ToString() ?? "none";
                    log.Info($"Key: {unique.Key}, Category: {category}, Count: {unique.Count()}");
                    // Logs at most three sample elements per group as "id/name" pairs.
                    log.Info($"    Sample contains ElementId: {string.Join(", ", unique.Take(3).Select(a => $"{a.Id.GetValue()}/{a.Name}"))}");
                }

                log.Info("Step 1 - Complete.");

                // Import existing site designer mappings
                SiteDesignerSettings siteDesigner = null;
                // A failure while reading existing store data is only logged; the export goes on
                // with `siteDesigner` left null.
                try
                {
                    siteDesigner = SiteDesignerStore.GetSiteDesigner(_doc);
                    log.Info($"GetSiteDesigner complete. Found exiting site designer data: {(siteDesigner != null ? "Yes" : "No")}");
                    if (siteDesigner != null)
                    {
                        // Counts stored items, treating any null link in the chain as zero.
                        var count = siteDesigner.Settings?.items?.All?.Count() ?? 0;
                        log.Info($"Existing SiteDesigner Settings: {count}");

                        if (count > 0)
                        {
                            // Groups stored items by `ItemType` ("Unknown" when null), largest
                            // group first, for the log only.
                            var groups = siteDesigner.Settings.items.All.GroupBy(a => a.ItemType ?? "Unknown").OrderByDescending(a => a.Count());
                            log.Info("Item 'IsCamera' types inside current settings file (TRUE means index is set, counts shown below):");
                            foreach (var g in groups)
                            {
                                log.Info($"    {g.Key} - {g.Count()}");
                            }

                            // Collects stored items whose `linkedId` starts with "#" and logs up
                            // to five of them as warnings; nothing is changed.
                            var hashIds = siteDesigner.Settings.items.All.Where(a => a.linkedId != null && a.linkedId.StartsWith("#")).ToList();
                            var isHashIdsOk = CollectionHelpers.HasItems(hashIds);

                            if (isHashIdsOk)
                            {
                                log.Warn($"Preliminary Check: {hashIds.Count} item(s) with an invalid IsCamera - logging the first few as check.");
                                foreach (var item in hashIds.Take(5))
                                {
                                    log.Warn($"    Item: {item.name}, LinkedId: {item.linkedId}, ElementId: {item.ElementId}" );
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    log.Error($"Error getting existing site designer settings: {ex.Message}", ex);
                }

                // If both existing settings and pridador are empty, then we shouldn't
                // export the data as there's nothing to save out. Better to warn the user and
                // abort rather than save out an empty file.

                var existingSettingsExist = CollectionHelpers.HasItems(pridaDor);

                // Null when no store data was found or any part of the settings chain is null.
                var existingSettingsItems = siteDesigner?.Settings?.items?.All;

                var existingSettingsItemsExist = existingSettingsItems != null && CollectionHelpers.HasItems(existingSettingsItems);

                log.Info($"First check: Existing Settings? {existingSettingsExist}, Second check: Existing Settings Items? {existingSettingsItemsExist}");

                // The export is refused only when the model has no devices and the store has no
                // items; either one alone is enough to go on.
                if (!existingSettingsExist && !existingSettingsItemsExist)
                {
                    log.Info($"No PridaDor found in the model, and no existing settings found. Trying exporting data will be skipped.");
                    XtraMessageBox.Show(
                        "No PridaDor found in the model, and no existing settings found." +
                        "\n\nExport process aborted. Please ensure there are PridaDor in the model or mapped via settings, then try again.",
                        "Site Designer Export",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Information
                    );
                    return;
                }

                log.Info($"Preparing to export data after initial checks. Setting up progress tracker.");

                // Each reported progress change is forwarded to the wait form's display text,
                // detail text and percentage.
                var progressTracker = new SDProgressReporter();

                progressTracker.ProgressChanged += (_, args) =>
                {
                    SplashScreenManager.Default?.SendCommand(SiteDesignerWaitForm.WaitFormCommand.SetDisplayText, args.Message);
                    SplashScreenManager.Default?.SendCommand(SiteDesignerWaitForm.WaitFormCommand.SetProgressText, args.DetailMessage);
                    SplashScreenManager.Default?.SendCommand(SiteDesignerWaitForm.WaitFormCommand.SetProgress, args.OverallPercentage);
                };

                log.Info($"About to call colleciton function - 1");

                // The wait form must be open before the commands below; the null-conditional calls
                // do nothing while no form is shown.
                SplashScreenManager.ShowForm(null, typeof(SiteDesignerWaitForm), true, true, false);

                SplashScreenManager.Default?.SendCommand(SiteDesignerWaitForm.WaitFormCommand.SetDisplayText, "Collecting placed PridaDor...");
                SplashScreenManager.Default?.SendCommand(SiteDesignerWaitForm.WaitFormCommand.SetProgressText, "Gathering PridaDor from model");
                SplashScreenManager.Default?.SendCommand(SiteDesignerWaitForm.WaitFormCommand.SetMaxValue, 100);
                SplashScreenManager.Default?.SendCommand(SiteDesignerWaitForm.WaitFormCommand.SetProgress, 0);
                // Hands the reporter to the wait form as well, so the form can use it during the
                // long-running call.
                SplashScreenManager.Default?.SendCommand(SiteDesignerWaitForm.WaitFormCommand.SetProgressReporter, progressTracker);

                List<FamilySymbol> missingFamilySymbols = new List<FamilySymbol>();
                try
                {
                    log.Info($"Getting all Axis Device Symbols (FamilySymbol) from the model...");

                    // Returns the family symbols of the collected devices that the importer could
                    // not identify. Cancelling through the reporter surfaces as
                    // `OperationCanceledException`.
                    missingFamilySymbols = CameraSettingsImporter.GetSupportedFamilySymbols(pridaDor, progressTracker);

                    log.Info($"Found {missingFamilySymbols.Count} missing family symbols after processing pridador.");
                }
                catch (OperationCanceledException)
                {
                    log.Info($"Operation cancelled by user.");
                    // Each catch closes the form before showing its message box, so the box is not
                    // hidden behind the wait form.
                    SplashScreenManager.CloseForm();

                    XtraMessageBox.Show("Operation cancelled by the user.", "AllaZa Export", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                catch (Exception ex)
                {
                    log.Error($"Error fetching Axis Device Symbols: {ex.Message}", ex);
                    SplashScreenManager.CloseForm();

                    XtraMessageBox.Show($"Error fetching Axis Device Symbols: {ex.Message}" +
                                        $"\n\nA log file containing more details can be found in the %AppData%\\Axis Communications\\Site Plan Detailer folder.",
                                        $"AllaZa Export", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                finally
                {
                    // Always close the form as it's blocking
                    if (SplashScreenManager.Default != null)
                    {
                        try
                        {
                            SplashScreenManager.CloseForm();
                        }
                        catch
                        {
                            // Swallow exceptions during form closure
                        }
                    }
                }

                log.Info($"Performed scan for missing family symbols after processing pridador.");

                var message = string.Empty;

                // Each name is preceded by a line break. For example, symbols "A" and "B" give
                // "\nA\nB", which becomes the list at the end of the dialog text.
                foreach (var missingFamilySymbol in missingFamilySymbols)
                {
                    message += Environment.NewLine + missingFamilySymbol.Name;
                }

                var displayFamilySymbols = missingFamilySymbols.Count > 0;

                if (displayFamilySymbols)
                {
                    // This dialog is shown only when at least one unidentified symbol was found;
                    // with none, the flow goes straight to the mapping check.
                    log.Warn($"There is {missingFamilySymbols.Count} family symbols that appear blank, with unset name - these names are not known.");

                    var message_box_args = new XtraMessageBoxArgs
                    {
                        Caption = "Missing Product Identification",
                        Text = $"Your site contains 1 or more products in a catalog that has not been added to the plugin. " +
                                 $"These products have been assigned a 'blank' product id. Please reference the Export Warning Log file created after export." +
                                 $"{Environment.NewLine}{Environment.NewLine}{Environment.NewLine}" +
                                 $"Missing product names assigned a blank product id:{Environment.NewLine}" +
                                 $"{Environment.NewLine}" +
                                 $"{message}",
                        AllowHtmlText = DefaultBoolean.False,
                        Icon = SystemIcons.Asterisk,
                        Buttons = new DialogResult[] { DialogResult.OK, DialogResult.Cancel },
                    };

                    // `SmartTextWrap` is a static setting shared by every `XtraMessageBox`, so it
                    // is switched on just for this dialog and reset to false right after it
                    // closes.
                    XtraMessageBox.SmartTextWrap = true;
                    message_box_args.DoNotShowAgainCheckBoxVisible = false;
                    // The registry path is `Global.registryPath` with the key name removed, and
                    // the key is set separately, so the box's saved state is stored under that
                    // key.
                    message_box_args.RegistryPath = Global.registryPath.Replace(Global.keyLastStateMessageBox, string.Empty) ?? string.Empty;
                    message_box_args.RegistryKey = Global.keyLastStateMessageBox;
                    // Uses a fallback font built from the default size and style, keeping the
                    // dialog's sizing while changing the face.
                    message_box_args.Appearance.Font = FontApplier.CreateFallbackFont("Segoe UI", message_box_args.Appearance.Font.Size, message_box_args.Appearance.Font.Style);

                    var result = XtraMessageBox.Show(message_box_args);

                    XtraMessageBox.SmartTextWrap = false;

                    // Cancel ends the command; OK continues the export with those products
                    // carrying blank ids.
                    var resultCancelled = result == DialogResult.Cancel;

                    if (resultCancelled)
                    {
                        log.Info($"User cancelled operation due to missing family symbols. Exiting.");
                        return;
                    }

                    log.Info($"User cancelled operation due to missing family symbols.");
                }

                // Performance tracking
                var stopWatch = new Stopwatch();
                // Timing starts here, so the logged duration covers the mapping check, the save
                // dialog and the write, including the time the user spends in dialogs.
                stopWatch.Start();

                log.Info($"Calling FindNotMappedPridaDor");
                // Returns the names of collected devices that have no mapping entry; an empty or
                // null result skips the warning dialog.
                var notFoundCameraNames = CameraSettingsImporter.GetImportWarnings(pridaDor);

                // Log warnings for cameras not in mapping
                if (CollectionHelpers.HasItems(notFoundCameraNames))
                {
                    log.Warn($"Found {notFoundCameraNames.Count} camera(s) not in mapping:");
                    foreach (var notFoundName in notFoundCameraNames)
                    {
                        // Line breaks inside a name are flattened to spaces for the log, but the
                        // dialog below shows the names unchanged.
                        log.Warn("   - " + notFoundName.Replace('\n', ' '));
                    }

                    // Show message to user
                    var message_1 = "The following camera(s) were found in the model but do not match any entries in URL values have been added the settings:\n\n";
                    foreach (var notFoundName in notFoundCameraNames)
                    {
                        message_1 += notFoundName + "\n";
                    }
                    message_1 += "\n\nNo URL values have been added for these cameras.";

                    // OK continues without URL values for the listed devices; Cancel ends the
                    // command.
                    var result = XtraMessageBox.Show(message_1, "Cameras found in URL's missing", System.Windows.Forms.MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                    var cancelled = result == DialogResult.Cancel;

                    if (cancelled)
                    {
                        log.Info($"User cancelled operation due to missing cameras in model lookup. Exiting.");
                        return;
                    }

                    log.Info($"User opted to continue export despite missing cameras in model lookup.");
                }

                // Acquire a file name to save the JSON file to
                log.Info($"Creating SaveFileDialog for export path selection.");
                var saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();

                // The setting chooses which single extension the dialog offers, either .asds or
                // .asd.
                if (Settings.SDAsdsExportImport)
                    saveFileDialog1.Filter = "Json files (*.asds)|*.asds";
                else
                    saveFileDialog1.Filter = "AllaZa files (*.asd)|*.asd";

                saveFileDialog1.Title = "Export Axis Devices to...";

                var saveFolderOk = saveFileDialog1.ShowDialog();

                if (saveFolderOk == DialogResult.OK)
                {
                    log.Info($"Save File Dialog was OK. Saving our JSON file to: {saveFileDialog1.FileName}");

                    // The match ignores case. A file name ending in either extension takes the
                    // merge path; any other name takes the fresh-build path below.
                    var updatesExistingSettings = saveFileDialog1.FileName.ToLower().EndsWith(".asds") || saveFileDialog1.FileName.ToLower().EndsWith(".asd");

                    if (updatesExistingSettings)
                    {
                        log.Info($"Export file type supports merging with existing settings.");
                        // This list and the collected view sheet sets are only created and counted
                        // here; the merge call below does not receive them.
                        var updatedViewSheetSet = new BindingList<ViewSheetSet>();

                        log.Info($"Collecting view sheet sets from the model.");
                        var importElements = new FilteredElementCollector(_doc.Document);
                        var viewSheetSets = importElements.OfClass(typeof(ViewSheetSet)).Cast<ViewSheetSet>().ToList();

                        log.Info($"Detected {viewSheetSets.Count} view sheet sets in the model.");

                        // Passed by reference to the store call, which fills it with warnings and
                        // errors found while matching the settings against the model.
                        var importLogger = new ImportExportLogger();

                        log.Info($"Setting up progress reporter for export process.");
                        // A separate reporter is used for the second wait form, wired to the form
                        // in the same way as the first.
                        var progressTracker2 = new SDProgressReporter();

                        progressTracker2.ProgressChanged += (_, args) =>
                        {
                            SplashScreenManager.Default?.SendCommand(SiteDesignerWaitForm.WaitFormCommand.SetDisplayText, args.Message);
                            SplashScreenManager.Default?.SendCommand(SiteDesignerWaitForm.WaitFormCommand.SetProgressText, args.DetailMessage);
                            SplashScreenManager.Default?.SendCommand(SiteDesignerWaitForm.WaitFormCommand.SetProgress, args.OverallPercentage);
                        };

                        log.Info($"Calling collection function - 1");

                        SplashScreenManager.ShowForm(null, typeof(SiteDesignerWaitForm), true, true, false);

                        SplashScreenManager.Default?.SendCommand(SiteDesignerWaitForm.WaitFormCommand.SetDisplayText, "Parsing the device and sheet data into a JSON format...");
                        SplashScreenManager.Default?.SendCommand(SiteDesignerWaitForm.WaitFormCommand.SetProgressText, "Processing input files and models");
                        SplashScreenManager.Default?.SendCommand(SiteDesignerWaitForm.WaitFormCommand.SetMaxValue, 100);
                        SplashScreenManager.Default?.SendCommand(SiteDesignerWaitForm.WaitFormCommand.SetProgress, 0);
                        SplashScreenManager.Default?.SendCommand(SiteDesignerWaitForm.WaitFormCommand.SetProgressReporter, progressTracker2);

                        SiteDesignerSettings siteDesigner2 = null;
                        try
                        {
                            log.Info($"About to call->");
                            // Reloads the store data with `false` as the second argument, using
                            // the earlier result as a base (which may be null). A null result
                            // closes the form and ends the command without a message.
                            siteDesigner2 = SiteDesignerStore.GetSiteDesigner(_doc, false, siteDesigner, ref importLogger, progressTracker2);

                            if (siteDesigner2 is null)
                            {
                                log.Warn("Failed to retrieve site designer data after import.");
                                SplashScreenManager.CloseForm();
                                return;
                            }

                            log.Info($"After refresh: Loaded {(siteDesigner2.Settings?.items?.All?.Count() ?? 0)} settings items.");
                        }
                        catch (OperationCanceledException)
                        {
                            log.Info($"Operation cancelled by user.");
                            SplashScreenManager.CloseForm();

                            XtraMessageBox.Show("Operation cancelled by the user.", "AllaZa Export", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                        }
                        catch (Exception ex)
                        {
                            log.Error($"Error retrieving Site Designer Data: {ex.Message}", ex);
                            SplashScreenManager.CloseForm();

                            XtraMessageBox.Show("Error retrieving Site Designer Data: " + ex.Message +
                                                $"\n\nA log file containing more details can be found in the %AppData%\\Axis Communications\\Site Plan Detailer folder.",
                                                "AllaZa Export", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                        finally
                        {
                            // Always close the form as it's blocking
                            if (SplashScreenManager.Default != null)
                            {
                                try
                                {
                                    SplashScreenManager.CloseForm();
                                }
                                catch
                                {
                                    // Swallow exceptions during form closure
                                }
                            }
                        }

                        // Check sync warnings
                        var syncDataWarnings = importLogger.LogItems.Where(a => a.itemType == SDImportExportLogItemType.Warning || a.itemType == SDImportExportLogItemType.Error).ToList();
                        var hasSyncWarnings = CollectionHelpers.HasItems(syncDataWarnings);

                        if (hasSyncWarnings)
                        {
                            log.Warn($"{syncDataWarnings.Count} sync warning(s) that safely handled during load.");

                            foreach (var warning in syncDataWarnings)
                            {
                                if (warning.itemType == SDImportExportLogItemType.Error)
                                {
                                    log.Error($"    Error:  {warning.message}");
                                }
                                else
                                {
                                    log.Warn($"   Warning:  {warning.message}");
                                }
                            }

                            // Show message to user
                            var message_1 = $"There are {syncDataWarnings.Count} warning messages related to items found in the settings file and in your Revit file. Would you like to review them?";
                            message_1 += $"\n\nThis warning can occur if you have removed items from your Revit file or the settings file, or modified the Revit ElementId's in your settings file.";
                            message_1 += $"\n\nNew items in the Revit file will not be added to the settings file. Duplicate entries will be skipped.";
                            // OK opens the review dialog and Cancel skips it. The export continues
                            // either way.
                            var response = System.Windows.Forms.MessageBox.Show(message_1, "Revit/Settings file synchronization issues", System.Windows.Forms.MessageBoxButtons.OKCancel);

                            var reviewWarnings = response == DialogResult.OK;

                            if (reviewWarnings)
                            {
                                // The review dialog is modal and disposed when it closes.
                                using (var dialog = new frmSDImportWarnings("Revit/Settings file synchronization issues", syncDataWarnings))
                                {
                                    dialog.ShowDialog();
                                }
                            }
                        }

                        log.Info($"Clearing exiting map array - for safety.");
                        // Empties the maps list before writing, so the exported file contains no
                        // map entries.
                        siteDesigner2.Settings.maps.Clear();

                        log.Info($"Exporting site designer data to JSON file: {saveFileDialog1.FileName}");
                        try
                        {
                            // Write out the JSON file to the chosen location
                            siteDesigner2.ToJson(saveFileDialog1.FileName, JsonFormat.Pretty);
                            log.Info($"Export completed successfully.");
                        }

                        catch (Exception ex)
                        {
                            log.Error($"Error exporting AllaZa file: {ex.Message}", ex);

                            XtraMessageBox.Show($"Error exporting AllaZa file: {ex.Message}",
                                "Export Error", MessageBoxButtons.OK, MessageBoxIcon.Error);

                            return;
                        }
                    }
                    else
                    {
                        // This path builds new data from the document alone and does not use the
                        // store data read earlier.
                        log.Info($"Export file type does not hold existing settings. Building new Site Designer data.");
                        try
                        {
                            var dataBuilder = new SiteDesignerDataBuilder();
                            log.Info($"Building Site Designer data from the model.");
                            var siteDesignerData = dataBuilder.Build(_doc);
                            log.Info($"Exporting site designer data to JSON file: {saveFileDialog1.FileName}");
                            siteDesignerData.ToJson(saveFileDialog1.FileName, JsonFormat.Pretty);
                            log.Info($"Export completed successfully.");
                        }
                        catch (Exception ex)
                        {
                            log.Error($"Error building AllaZa data: {ex.Message}", ex);

                            XtraMessageBox.Show($"Error building AllaZa data: {ex.Message}" +
                                                $"\n\nA log file containing more details can be found in the %AppData%\\Axis Communications\\Site Plan Detailer folder.",
                                                "AllaZa Export", MessageBoxButtons.OK, MessageBoxIcon.Error);

                            return;
                        }
                    }

                    log.Info($"Showing completion message box to user.");
                    // HTML text is enabled so links in the message can be clicked, which routes
                    // them to `OnCompletionHyperlinkClick`.
                    var message_2 = new DevExpress.XtraEditors.XtraMessageBoxArgs();
                    message_2.AllowHtmlText = DevExpress.Utils.DefaultBoolean.True;
                    message_2.HyperlinkClick += OnCompletionHyperlinkClick;
                    message_2.Text = $"Exporting of PridaDor from each PDF sheet in the plan set is complete!" +
                                     $"\nPlease open the AllaZa software to view your results.";
                    message_2.Caption = "AllaZa Export";
                    message_2.Buttons = new DialogResult[] { DialogResult.OK };

                    DevExpress.XtraEditors.XtraMessageBox.Show(message_2);
                }
                else
                {
                    // Cancelling the save dialog writes nothing and skips the completion message,
                    // but the timing and finish lines are still logged.
                    log.Info($"Save File Dialog was cancelled. No file saved.");
                }

                stopWatch.Stop();
                log.Info($"Operation took {stopWatch.Elapsed} to complete.");


                log.Info($"-------- AllaZa Export Command (Site Plan Detailer) Finished --------");

            }
            catch (Exception ex)
            {
                // The message and the stack trace are logged as two separate entries.
                log.Error($"Critical problem encountered during ExportSettings: {ex.Message}", ex);

                log.Error($"Critical problem encountered, offering stack trace: {ex.StackTrace}");

                // Close our progress bar if it's open another type of error still occurs
                try
                {
                    // The wait form may or may not be open at this point, so any error from
                    // closing it is ignored.
                    SplashScreenManager.CloseForm();
                }
                catch { }

                XtraMessageBox.Show($"Critical problem encountered during ExportSettings: {ex.Message}" +
                    $"\n\nA log file containing more details can be found in the %AppData%\\Axis Communications\\Site Plan Detailer folder.",
                    "AllaZa Export", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Opens the clicked link through the shell, so the system's default handler for that link
        /// type is used. A null link becomes an empty string before the start call.
        /// </summary>
        private void OnCompletionHyperlinkClick(object sender, HyperlinkClickEventArgs e)
        {
            string link = e.Link ?? string.Empty;

            ProcessStartInfo processStartInfo = new ProcessStartInfo(link)
            {
                UseShellExecute = true
            };

            Process process = Process.Start(processStartInfo);
        }

        /// <summary>
        /// Persists the message box's state to the registry location set in its arguments when the
        /// box closes.
        /// </summary>
        private void OnMessageBoxClosed(object sender, XtraMessageBoxClosedArgs e)
        {
            e.SaveToRegistry();

            var resultOk = e.DialogResult == DialogResult.OK;

            if (!resultOk)
            {
                var result = e.DialogResult;
            }
        }

        /// <summary>
        /// Restores the message box's saved state from the registry before the box is shown, the
        /// counterpart of `OnMessageBoxClosed`.
        /// </summary>
        private void OnMessageBoxLoad(object sender, XtraMessageBoxLoadArgs e)
        {
            e.RestoreFromRegistry();

            var resultOk = e.DialogResult == DialogResult.OK;

            if (!resultOk)
            {
                var result = e.DialogResult;
            }
        }
    }
}
