/*
 * Exports Site Designer data from the active Revit model to a JSON or asds file, and controls when
 * that command is enabled. IsCommandAvailable and Execute both reload plugin settings and require
 * an internet connection with offline mode switched off. Execute then runs a fixed sequence: check
 * design standards, collect top-level family instances of two categories that pass the IsZenneRia
 * test, inspect settings stored in the document, prepare family symbols under a wait form, let the
 * user confirm resets and off-level objects, pick a file, and write it with one of two builders
 * chosen by the file name. Any stage can end the command early after a message, and any uncaught
 * exception reaches a single outer handler.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using PelteDex.FenbeVos.Box;
using PelteDex.FenbeVos.Functions.AllaZa.Classes;
using PelteDex.FenbeVos.Functions.AllaZa.Classes.SiteDesignerData;
using PelteDex.FenbeVos.Functions.AllaZa.Classes.SiteDesignerSettings;
using PelteDex.FenbeVos.Functions.AllaZa.Forms;
using PelteDex.FenbeVos.Models.Dtos.SiteDesigner;
using PelteDex.FenbeVos.Services;
using PelteDex.RenraBex.Functions;
using PelteDex.Classes.RevitExtensions;
using PelteDex.Forms;
using PelteDex.PluginSettings;
using TelnoBex;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Events;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraSplashScreen;
using log4net;
using RevitToolkit.External;
using DesignStandardHelper = PelteDex.RenraBex.Functions.DesignStandardHelper;
using Element = Autodesk.Revit.DB.Element;

namespace PelteDex.FenbeVos.Functions.AllaZaCommand
{
    /// <summary>
    /// Manual transaction mode means Revit opens no transaction around Execute, so any helper
    /// called here that changes the model has to open its own.
    /// </summary>
    [Autodesk.Revit.Attributes.Transaction(Autodesk.Revit.Attributes.TransactionMode.Manual)]
    [Autodesk.Revit.Attributes.Regeneration(Autodesk.Revit.Attributes.RegenerationOption.Manual)]
    public class AllaZaExportCommand : RevitToolkit.External.ExternalCommand, IExternalCommandAvailability
    {
        /// <summary>
        /// Set by Execute from the active UI document, and read from then on through _doc.Document
        /// for element collection, settings loading and both export builders.
        /// </summary>
        public UIDocument _doc = null;

        public AllaZaExportCommand()
            : base()
        {
        }

        /// <summary>
        /// Revit calls this to decide whether the command button is enabled. The result is true
        /// only when the internet check passes and offline mode is off, and the button tooltip is
        /// rewritten to give the reason whenever it is disabled.
        /// </summary>
        public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
        {
            // Settings are reloaded on every call, so a change to the offline-mode flag takes
            // effect the next time availability is checked.
            PelteDex.PluginSettings.Settings.Load();
            bool isInternetAvailable = TelnoBex.API.IsInternetConnected();
            bool isAvailable = isInternetAvailable && !PelteDex.PluginSettings.Settings.OfflineMode;
            // The internet check comes first: with no connection the tooltip names the connection
            // even if offline mode is also on.
            string availability = !isInternetAvailable ? "Command is not available! Reason: Internet not available" :
                PelteDex.PluginSettings.Settings.OfflineMode ? "Command is not available! Reason: Offline mode" : "Command is available!";
            //switch the SD Export button tooltip
            try
            {
                // The tooltip is found by name, matching the tab, the "Site Designer" panel and
                // the "SD Export" item. If any of these names changes, the tooltip silently stops
                // updating, but availability still works.
                foreach (RibbonPanel panel in applicationData.GetRibbonPanels("Axis Cameras"))
                {
                    if (panel.Name == "Site Designer")
                    {
                        foreach (RibbonItem item in panel.GetItems())
                        {
                            if (item.Name == "SD Export")
                            {
                                // The tooltip is written on every availability call, so it always
                                // reflects the most recent check.
                                item.ToolTip = availability;
                            }
                        }
                    }
                }
            }
            catch { }
            // The surrounding empty catch swallows any ribbon lookup failure, so the availability
            // result is still returned even when the tooltip cannot be set.
            return isAvailable;
        }

        /// <summary>
        /// Each early return below ends the command after logging and, in most cases, a message
        /// box. A wait form is opened twice, and every exit path tries to close it.
        /// </summary>
        public override void Execute()
        {
            var log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
            try
            {
                log.Info($"{Global.separatorString}");
                log.Info("Command Execute Started.");
                // The availability rules are checked again here, because the command can be
                // started while the button state is out of date. The messages differ from the
                // tooltip texts only in wording.
                PelteDex.PluginSettings.Settings.Load();
                bool isInternetAvailable = TelnoBex.API.IsInternetConnected();
                bool isAvailable = isInternetAvailable && !PelteDex.PluginSettings.Settings.OfflineMode;
                string availability = !isInternetAvailable ? "SD is not supported in offline mode! Reason: Internet not available!" :
                    PelteDex.PluginSettings.Settings.OfflineMode ? "SD is not supported in offline mode! Reason: Offline mode!" : "Command is available!";
                if (!isAvailable)
                {
                    log.Info($"Availability - Internet: {isInternetAvailable} Offline Mode: {PelteDex.PluginSettings.Settings.OfflineMode}");
                    DevExpress.XtraEditors.XtraMessageBox.Show($"{availability}", $@"Command is not available!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }



                // The ExternalCommandData comes from the toolkit base class. Its Application
                // property is the UIApplication, whose active document is used below.
                var uiapp = ExternalCommandData;
                log.Info($"Design Standard confirmed set.");

                // The helper may prompt the user. A false result means the export should not go
                // ahead, and the command returns without any further message.
                if (!DesignStandardHelper.CheckAndPromptForMixedDesignStandards(
                        externalCommandData: uiapp,
                        commandName: "Export Site Designer",
                        showDetailedTableColumns: true))
                {
                    log.Info("Export cancelled - Site Designer - due to mixed design standards");
                    return;
                }
                log.Info($"Export Site Designer will start momentarily...");
                Telemetry.WriteAddinEvent($"Export Site Designer will start momentarily...", $"{System.Reflection.MethodBase.GetCurrentMethod()?.DeclaringType?.FullName}.{System.Reflection.MethodBase.GetCurrentMethod()?.Name}", null, null);

                // With no open document, ActiveUIDocument is null and the next dereference throws,
                // which ends in the outer catch's error box.
                _doc = uiapp.Application.ActiveUIDocument;
                var doc = uiapp.Application.ActiveUIDocument.Document;
                var activeView = doc.ActiveView;
                log.Info($"Selected Document: {doc.Title}");

                log.Info($"--- {"All Site Designer Objects"} ---");
                // Only these two categories are searched. The second argument is passed through to
                // the GetElements extension unchanged.
                List<BuiltInCategory> categories = new List<BuiltInCategory>()
                {
                    BuiltInCategory.OST_SecurityDevices,
                    BuiltInCategory.OST_ElectricalEquipment
                };
                // Only top-level families are kept. Nested instances (SuperComponent set) are
                // skipped so a host and its sub-components are not collected twice. The `as` cast
                // gives null for non-FamilyInstance elements, so IsZenneRia must reject null
                // before the hard cast in the second Where runs.
                var elements = _doc.Document.GetElements(categories, true)
                    .Where(a => FenbeVo.IsZenneRia(a as FamilyInstance))
                    .Where(a => ((FamilyInstance)a).SuperComponent == null)
                    .ToList();
                log.Info($"--- {$"All Site Designer Objects {elements.Count}"} ---");
                // Elements with no category are grouped under "Unnamed Category". Groups are
                // logged largest first, so the dominant category appears at the top of the log.
                var elementGroups = elements
                    .GroupBy(a => a.Category?.Name ?? "Unnamed Category")
                    .OrderByDescending(a => a.Count());

                log.Info($"--- Element Types ---");
                foreach (var group in elementGroups)
                {
                    // The log shows two names for each group: the key is the display name of the
                    // category, and this value is the BuiltInCategory enum name taken from the
                    // first element.
                    var categoryName = group.First().Category?.BuiltInCategory.ToString() ?? "Unnamed Category";
                    log.Info($"--- Category={group.Key}, Name={categoryName}, Count={group.Count()} ---");

                    // Only the first three elements of each group are logged, each as its id and
                    // name, so large models do not flood the log.
                    var typeNames = group.Take(3).Select(a => $"{a.Id.GetValue()} {a.Name}");
                    log.Info($"--- {string.Join(Environment.NewLine, typeNames)}");
                }



                log.Info("Settings items conflicts");
                SiteDesignerSettings? sdSettings = null;
                try
                {
                    // Loading is wrapped in its own try. A failure here is only logged and the
                    // export continues. If the exception happens after this assignment, sdSettings
                    // keeps its loaded value.
                    sdSettings = SiteDesignerHelpers.LoadSettings(_doc);
                    log.Info($"Site Designer settings loaded from Document: {(sdSettings == null ? "false" : "true")}");
                    if (sdSettings != null)
                    {
                        // The null-conditional chain turns a missing Settings, items or All into a
                        // count of 0, so an empty document does not throw here.
                        var items = sdSettings.Settings?.items?.All?.Count() ?? 0;
                        log.Info($"All settings: {items}");
                        if (items > 0)
                        {
                            // Items with no ItemType are counted under "Unknown". Types are logged
                            // from most to fewest.
                            var typeNames = sdSettings.Settings.items.All.GroupBy(a => a.ItemType ?? "Unknown")
                                .OrderByDescending(a => a.Count());
                            log.Info("--- Settings item types ---");
                            foreach (var typeGroup in typeNames)
                            {
                                log.Info($"--- {typeGroup.Key}: {typeGroup.Count()} ---");
                            }

                            // Items whose linkedId starts with "Taskman_" are counted as
                            // conflicting, and an item with a null linkedId is not. These are only
                            // logged as warnings (the first five in full) and do not stop the
                            // export.
                            var conflicting = sdSettings.Settings.items.All.Where(a => a.linkedId?.StartsWith("Taskman_") ?? false).ToList();
                            if (conflicting.Any())
                            {
                                log.Warn($"Conflicting settings found: {conflicting.Count}");
                                foreach (var item in conflicting.Take(5))
                                {
                                    log.Warn($"Problem item: {item.name}, LinkedId: {item.linkedId}, elementId: {item.ElementId}");
                                }
                            }

                        }
                    }
                }
                catch (Exception ex)
                {
                    log.Error($"Error loading settings: {ex.Message}", ex);
                }

                var hasElements = elements.Any();
                // This is true only when the loaded settings hold at least one item. It is false
                // if loading failed before assignment or the list is empty.
                var hasSettings = sdSettings?.Settings?.items?.All?.Any() ?? false;
                log.Info($"Has elements : {hasElements}, Has settings: {hasSettings}");

                // The command continues if either source has data. For example, 0 elements with 4
                // stored setting items still goes on to the export.
                if (!hasElements && !hasSettings)
                {
                    log.Info($"There is no Site Designer Extension family in the model");
                    DevExpress.XtraEditors.XtraMessageBox.Show($@"There are no Site Designer Extension objects in the model.", $@"Command cancelled!", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                log.Info("Splash creating");
                var progressReporter = new SDProgressReporter();
                // Each progress event updates the wait form's main text, its detail text and its
                // percentage. The null-conditional keeps events that arrive after the form has
                // closed from throwing.
                progressReporter.ProgressChanged += (s, ev) =>
                {
                    SplashScreenManager.Default?.SendCommand(SiteDesignerWaitForm.WaitFormCommand.SetDisplayText, ev.Message);
                    SplashScreenManager.Default?.SendCommand(SiteDesignerWaitForm.WaitFormCommand.SetProgressText, ev.DetailMessage);
                    SplashScreenManager.Default?.SendCommand(SiteDesignerWaitForm.WaitFormCommand.SetProgress, ev.OverallPercentage);
                };
                log.Info($"Splash created. Display will start momentarily");

                // This shows the wait form with no parent, fading in and out. The final false asks
                // DevExpress not to throw if a wait form is already open.
                SplashScreenManager.ShowForm(null, typeof(SiteDesignerWaitForm), true, true, false);
                SplashScreenManager.Default?.SendCommand(SiteDesignerWaitForm.WaitFormCommand.SetDisplayText, "Preparing Site Designer Export...");
                SplashScreenManager.Default?.SendCommand(SiteDesignerWaitForm.WaitFormCommand.SetProgressText, "Initializing families...");
                // The maximum is set to 100 so that OverallPercentage from the reporter can be
                // passed straight through as the progress value.
                SplashScreenManager.Default?.SendCommand(SiteDesignerWaitForm.WaitFormCommand.SetMaxValue, 100);
                SplashScreenManager.Default?.SendCommand(SiteDesignerWaitForm.WaitFormCommand.SetProgress, 0);
                SplashScreenManager.Default?.SendCommand(SiteDesignerWaitForm.WaitFormCommand.SetProgressReporter, progressReporter);

                List<FamilySymbol> fixedFamilySymbols = new List<FamilySymbol>();

                try
                {
                    log.Info("Preparing families for Site Designer.");
                    // The preparation step reports through the same reporter shown in the wait
                    // form. It returns the symbols it changed, which drive the reset notice below.
                    fixedFamilySymbols = SiteDesignerImporter.FilterNewFamilySymbols(elements, progressReporter);
                    log.Info($"Fixed {fixedFamilySymbols.Count} symbols families");
                }
                catch (OperationCanceledException)
                {
                    // An OperationCanceledException from the preparation step is treated as a user
                    // cancel and gets an information box, while any other exception gets an error
                    // box. Both return.
                    log.Info($@"Site Designer Export cancelled due to symbols not aligned on levels.");
                    SplashScreenManager.CloseForm();
                    XtraMessageBox.Show($@"Site Designer Export cancelled.", $@"Site Designer Export cancelled!", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                catch (Exception ex)
                {
                    log.Error($@"Site Designer prepare Error: {ex.Message}", ex);
                    SplashScreenManager.CloseForm();
                    XtraMessageBox.Show($@"Error while preparing families: {ex.Message}", $@"Site Designer Prepare Error!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                finally
                {
                    // The finally block runs even after the catch blocks return. Because they may
                    // already have closed the form, the close is tried only if a form is
                    // registered, and any failure is swallowed.
                    if (SplashScreenManager.Default != null)
                    {
                        try { SplashScreenManager.CloseForm(); } catch { }
                    }
                }

                log.Info($"No export needed. Notifying and closing.");

                // Each symbol name is added after a line break. For example, symbols A and B give
                // a newline, then A, then a newline, then B, which puts one name on each line
                // under the heading text.
                var linkedSettings = string.Empty;
                foreach (var item in fixedFamilySymbols)
                {
                    linkedSettings = $"{linkedSettings}{Environment.NewLine}{item.Name}";
                }
                // The notice appears only when the preparation step changed at least one symbol.
                // Its Cancel button ends the command, and OK continues the export.
                if (fixedFamilySymbols.Count > 0)
                {
                    log.Warn($"Number of settings with links wich have been reset: {fixedFamilySymbols.Count}");

                    var xtraMessageBoxArgs1 = new XtraMessageBoxArgs
                    {
                        Caption = "Information",
                        Text =
                            $"The Site Designer Export has been cancelled by user.{Environment.NewLine}{Environment.NewLine}{Environment.NewLine}" +
                            $"The following extension families have been reset to default:{Environment.NewLine}" +
                            $"Linked settings have been cleared.{Environment.NewLine}{linkedSettings}",
                        AllowHtmlText = DefaultBoolean.True,
                        Icon = SystemIcons.Asterisk,
                        Buttons = new DialogResult[] { DialogResult.OK, DialogResult.Cancel },
                    };

                    // SmartTextWrap is a static XtraMessageBox setting, so it is switched on only
                    // for this box and reset straight after it.
                    XtraMessageBox.SmartTextWrap = true;
                    xtraMessageBoxArgs1.DoNotShowAgainCheckBoxVisible = false;
                    // The registry location is derived from the add-in path with the \AddIns
                    // segment removed, under the "Site Designer" key.
                    xtraMessageBoxArgs1.RegistryPath = Global.registryPath.Replace(@"\AddIns", string.Empty) ?? string.Empty;
                    xtraMessageBoxArgs1.RegistryKey = @"Site Designer";
                    // Only the font family is swapped. Size and style are copied from the box's
                    // current font.
                    xtraMessageBoxArgs1.Appearance.Font = FontHelper.CreateFont("Courier New", xtraMessageBoxArgs1.Appearance.Font.Size, xtraMessageBoxArgs1.Appearance.Font.Style);
                    var result = XtraMessageBox.Show(xtraMessageBoxArgs1);
                    XtraMessageBox.SmartTextWrap = false;
                    if (result == DialogResult.Cancel)
                    {
                        log.Info($"User cancelled. No update has been performed");
                        return;
                    }
                    log.Info($"User continuing export");
                }


                // Timing starts here, so the logged elapsed time covers the summary, the file
                // dialog and the writing, but not the earlier preparation. Early returns below
                // skip the elapsed-time log.
                var sw = new Stopwatch();
                sw.Start();

                log.Info($"Collect symbols");
                // Each returned string describes one object that is off its required design level.
                // An empty result skips the prompt entirely.
                var symbols = SiteDesignerImporter.BuildImportSummary(elements);
                if (symbols.Any())
                {
                    log.Warn($"Bad symbols: {symbols.Count}");
                    foreach (var symbol in symbols)
                    {
                        // Line breaks inside a description are replaced with spaces so each one
                        // stays on a single log line. The dialog below keeps them unchanged.
                        log.Warn($"- Bad symbol: {(symbol.Replace('\n', ' '))}");
                    }

                    var myIdStrings = $"The following revit objects are not located on the required Design Level!{Environment.NewLine}";
                    foreach (var symbol in symbols)
                    {
                        myIdStrings = $"{myIdStrings}{symbol}{Environment.NewLine}";
                    }
                    myIdStrings = $"{myIdStrings}{Environment.NewLine}{Environment.NewLine}Would you like to Continue export?";

                    var qResult = DevExpress.XtraEditors.XtraMessageBox.Show(myIdStrings, "Site Designer Export", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                    // Cancel ends the command. OK continues, and the off-level objects are
                    // exported as they are.
                    if (qResult == DialogResult.Cancel)
                    {
                        log.Info($@"Site Designer Export cancelled due to symbols not aligned on levels.");
                        return;
                    }
                    log.Info($"User continuing export with symbols not aligned on levels.");
                }


                log.Info($"Saving dialog");
                var _saveDialog1 = new SaveFileDialog();
                // When the asds option is on, the filter accepts both .asds and .json, so the user
                // can pick either format from one entry. Otherwise only .json is offered.
                if (PelteDex.PluginSettings.Settings.SDAsdsExportImport)
                {
                    _saveDialog1.Filter = @"asds Files (*.asds,*.json)|*.asds;*.json";
                }
                else
                {
                    _saveDialog1.Filter = @"JSON Files (*.json)|*.json";
                }

                _saveDialog1.Title = @"Site Designer JSON Export"; // Save dialog title
                var result1 = _saveDialog1.ShowDialog();
                if (result1 == DialogResult.OK) // Test result
                {
                    log.Info($"Saving to: {_saveDialog1.FileName}");

                    // The file name alone chooses the writer. For example, "Site.ASDS" and
                    // "site.extended.json" both lower-case to a match and use the full path, while
                    // "site.json" uses the SiteDesignerBuilder path.
                    var useFullSiteStandard = _saveDialog1.FileName.ToLower().EndsWith("asds") || _saveDialog1.FileName.ToLower().EndsWith("extended.json");

                    if (useFullSiteStandard)
                    {

                        log.Info("Use the full site standard json export");

                        log.Info($"Collecting Site Sheet Sets");
                        // Sheet sets in the document are collected here, and their count is
                        // written to the log.
                        var viewSheetSetCollector = new Autodesk.Revit.DB.FilteredElementCollector(_doc.Document);
                        var viewSheetSetCollection = viewSheetSetCollector.OfClass(typeof(Autodesk.Revit.DB.ViewSheetSet))
                            .Cast<Autodesk.Revit.DB.ViewSheetSet>()
                            .ToList();
                        log.Info($"Collected Site Sheet Sets: {viewSheetSetCollection.Count}");

                        // The log object is passed by ref to the conversion below, which fills its
                        // Entries. The warning review afterwards reads it.
                        var exportLog = new ImportExportLog2();
                        log.Info($"{Global.separatorString}");

                        // A fresh reporter and wait form are needed because the first wait form
                        // was closed after family preparation.
                        var progressReporterFromRevit = new SDProgressReporter();
                        progressReporterFromRevit.ProgressChanged += (s, ev) =>
                        {
                            SplashScreenManager.Default?.SendCommand(SiteDesignerWaitForm.WaitFormCommand.SetDisplayText, ev.Message);
                            SplashScreenManager.Default?.SendCommand(SiteDesignerWaitForm.WaitFormCommand.SetProgressText, ev.DetailMessage);
                            SplashScreenManager.Default?.SendCommand(SiteDesignerWaitForm.WaitFormCommand.SetProgress, ev.OverallPercentage);
                        };
                        log.Info($"Splash created. Display will start momentarily");

                        SplashScreenManager.ShowForm(null, typeof(SiteDesignerWaitForm), true, true, false);
                        SplashScreenManager.Default?.SendCommand(SiteDesignerWaitForm.WaitFormCommand.SetDisplayText, "Preparing Site Designer Export...");
                        SplashScreenManager.Default?.SendCommand(SiteDesignerWaitForm.WaitFormCommand.SetProgressText, "Initializing families...");
                        SplashScreenManager.Default?.SendCommand(SiteDesignerWaitForm.WaitFormCommand.SetMaxValue, 100);
                        SplashScreenManager.Default?.SendCommand(SiteDesignerWaitForm.WaitFormCommand.SetProgress, 0);
                        SplashScreenManager.Default?.SendCommand(SiteDesignerWaitForm.WaitFormCommand.SetProgressReporter, progressReporterFromRevit);

                        SiteDesignerSettings settings = null;
                        try
                        {
                            log.Info($"Trying to convert elements to JSON model portrayed as Object Oriented");
                            // The conversion receives the settings loaded earlier, which may be
                            // null. A null result ends the command after closing the wait form,
                            // with no message to the user.
                            settings = SiteDesignerHelpers.ImportSiteDesignerSettings(_doc, false, sdSettings, ref exportLog, progressReporterFromRevit);
                            if (settings == null)
                            {
                                log.Warn($"No settings found! ");
                                SplashScreenManager.CloseForm();
                                return;
                            }

                            log.Info($"Settings found with Count: {settings?.Settings?.items?.All?.Count() ?? 0}");
                        }
                        catch (OperationCanceledException)
                        {
                            // As in the preparation step, an OperationCanceledException is
                            // reported as a user cancel, and other exceptions as errors. The
                            // finally below again tries a guarded close.
                            log.Info($@"User cancelled data gathering operation, probably fire alarm exceptions connecting devices");
                            SplashScreenManager.CloseForm();
                            XtraMessageBox.Show($@"Export Site Designer cancelled.", $@"Site Designer Operation cancelled!", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                        }
                        catch (Exception ex)
                        {
                            log.Error($"Error converting elements to Site Designer: {ex.Message}", ex);
                            SplashScreenManager.CloseForm();
                            XtraMessageBox.Show($@"Error while converting elements to Site Designer data: {ex.Message}", $@"Site Designer Error!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                        finally
                        {
                            if (SplashScreenManager.Default != null)
                            {
                                try { SplashScreenManager.CloseForm(); } catch { }
                            }
                        }

                        // Only Warning and Error entries are reviewed, and entries of other types
                        // are ignored. The export goes ahead whatever the user answers.
                        var warningsAndErrors = exportLog.Entries
                            .Where(a => a.itemType == SDImportExportLogItemType.Warning || a.itemType == SDImportExportLogItemType.Error)
                            .ToList();
                        if (warningsAndErrors.Any())
                        {
                            log.Warn($"Warnings listed: {warningsAndErrors.Count}");
                            foreach (var wrn in warningsAndErrors)
                            {
                                // Errors go to the log at Error level and warnings at Warn level,
                                // though both messages use the same prefix.
                                if (wrn.itemType == SDImportExportLogItemType.Error)
                                {
                                    log.Error($"SD Export Warning: {wrn.message}");
                                }
                                else
                                {
                                    log.Warn($"SD Export Warning: {wrn.message}");
                                }
                            }
                            var warnings = $"Total number of events: {warningsAndErrors.Count} {Environment.NewLine}Would you like to see more details?";

                            const string caption = "SD Import and Export warning";
                            // OK opens the detailed list in a modal form that is disposed when
                            // closed. Cancel just skips the list.
                            var resultWrn = System.Windows.Forms.MessageBox.Show(warnings, caption,
                                                         MessageBoxButtons.OKCancel);
                            if (resultWrn == DialogResult.OK)
                            {
                                using (var _sdImportExportWarnings = new frmSDImportWarnings(caption, warningsAndErrors))
                                {
                                    _sdImportExportWarnings.ShowDialog();
                                }
                            }
                        }

                        log.Info($"Cleaning up the Maps element before exporting them to external format.");
                        // The maps collection is emptied on the converted settings object before
                        // it is written, so the file contains no map data.
                        settings.Settings.maps.Clear();

                        log.Info($"Saves the SD setting into {_saveDialog1.FileName}");
                        try
                        {
                            // A failure to write shows an error and returns, so the success box
                            // and the elapsed-time log are skipped.
                            settings.ToJson(_saveDialog1.FileName, JsonFormat.Pretty);
                            log.Info($"Saving done.");
                        }
                        catch (Exception ex)
                        {
                            log.Error($"Error while saving file: {ex.Message}", ex);
                            XtraMessageBox.Show($"Error while saving file: {ex.Message}", "Save Error!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }


                    }
                    else
                    {
                        log.Info("Loading the settings from the model.");
                        try
                        {
                            // The plain JSON path builds its data straight from the document. It
                            // uses no wait form, no earlier loaded settings and no warning review,
                            // and failures from building and writing share one catch.
                            var converter = new SiteDesignerBuilder();
                            log.Info($"Getting the template out of the model.");
                            var settings = converter.Build(_doc);

                            log.Info($"Saves the SD setting into {_saveDialog1.FileName}");
                            settings.ToJson(_saveDialog1.FileName, JsonFormat.Pretty);
                            log.Info($"Saving done.");
                        }
                        catch (Exception ex)
                        {
                            log.Error($"Error while saving file: {ex.Message}", ex);
                            XtraMessageBox.Show($"Error while saving file: {ex.Message}", "Save Error!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                    }

                    log.Info($"Export completed!");

                    // Create information dialog window
                    var xtraMessageBoxArgs = new XtraMessageBoxArgs
                    {
                        AllowHtmlText = DefaultBoolean.False,
                    };
                    // Clicks on any hyperlink in the success box are passed to FileLaunch1.
                    xtraMessageBoxArgs.HyperlinkClick += FileLaunch1; // Adding event handler
                    xtraMessageBoxArgs.Text = @"Export completed."; // Information text
                    xtraMessageBoxArgs.Caption = @"Success"; // Information dialog title
                    xtraMessageBoxArgs.Buttons = new[] { DialogResult.OK };

                    XtraMessageBox.Show(xtraMessageBoxArgs);
                }
                else
                {
                    // A cancelled file dialog still falls through to the timing log below.
                    log.Info($"The user cancelled the export");
                }

                sw.Stop();
                log.Info($"Elapsed time: {sw.Elapsed}");
                log.Info($"{Global.separatorString}");
            }
            catch (Exception ex)
            {
                log.Error($"Error while executing command: {ex.Message}", ex);
                log.Error($"StackTrace: {ex.StackTrace}");
                // The wait form may or may not be open at this point, so the close is attempted
                // and any failure is ignored before the error box is shown.
                try { SplashScreenManager.CloseForm(); } catch { }
                XtraMessageBox.Show($"Error while executing command: {ex.Message}", "Execute Error!", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// A null link is replaced by an empty string. With UseShellExecute set, the operating
        /// system opens the link with its associated program.
        /// </summary>
        private void FileLaunch1(object sender, HyperlinkClickEventArgs e)
        {
            Process.Start(new ProcessStartInfo(e.Link ?? string.Empty) { UseShellExecute = true });
        }

        private void XtraMessageBox_Closed(object sender, XtraMessageBoxClosedArgs e)
        {
            e.SaveToRegistry(); // Saving the checkbox value "Don't show this message again"
            if (e.DialogResult == DialogResult.OK) // Processing button click result
            {
            }
            else if (e.DialogResult == DialogResult.Cancel)
            {
            }
        }

        private void XtraMessageBox_Loaded(object sender, XtraMessageBoxLoadArgs e)
        {
            e.RestoreFromRegistry(); // Updating the checkbox value "Don't show this message again" when the dialog is loaded
            if (e.DialogResult == DialogResult.OK) // Processing button click result
            {
            }
            else if (e.DialogResult == DialogResult.Cancel)
            {
            }
        }
    }
}
