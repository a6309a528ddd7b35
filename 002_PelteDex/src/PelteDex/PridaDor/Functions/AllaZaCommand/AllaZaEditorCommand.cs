/*
 * Runs a Revit external command that opens or refreshes a modeless settings editor for the active
 * document. Availability is decided from an internet check and the offline-mode setting, and the
 * ribbon tooltip is updated to match. Execute walks a fixed sequence: reload plugin settings, stop
 * early when offline, apply the skin, require a design standard, read any settings stored in the
 * document, then rebuild settings from the document behind a DevExpress wait form fed by a
 * progress reporter. If either the stored or the rebuilt settings hold items, it shows a new
 * SiteDesignerSettingsForm or refreshes the open one, hooking the form's Idling handler to the
 * application. Each stage is timed through a PerformanceTracker and logged through log4net.
 */
using PelteDex.PridaDor.Functions.AllaZa.Forms;
using TelnoBex;
using DevExpress.XtraEditors;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using PelteDex.PridaDor.Functions.AllaZa.Classes;
using PelteDex.PluginSettings;
using RevitToolkit.External;
using System.Diagnostics;
using System.Linq;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Reflection;
using PelteDex.RenraBex.Functions;
using DevExpress.XtraSplashScreen;
using HelperFunctions = PelteDex.PridaDor.Functions.HelperFunctions;
using Settings = PelteDex.PluginSettings.Settings;
using Form = System.Windows.Forms.Form;
using SiteDesignerSettingsData = PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings.SiteDesignerSettings;

namespace PelteDex.PridaDor.Functions.AllaZaCommand
{
    /// <summary>
    /// Manual transaction mode means Revit opens no transaction around Execute, so any model change
    /// must start its own transaction, for example from the form's Idling handler.
    /// </summary>
    [Transaction(mode: TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class AllaZaEditorCommand : ExternalCommand, IExternalCommandAvailability
    {
        #region LOCAL Variables

        /// <summary>
        /// Reassigned on every Execute from the open-forms lookup, so it refers to whichever
        /// SiteDesignerSettingsForm is currently open, or to a newly created one.
        /// </summary>
        SiteDesignerSettingsForm settingsForm;
        /// <summary>
        /// Set to the active UI document in Execute and passed to the settings load and import
        /// helpers.
        /// </summary>
        public UIDocument _doc = null;

        #endregion LOCAL Variables

        #region Constructor

        /// <summary>
        /// Site Designer Constructor
        /// </summary>
        public AllaZaEditorCommand()
        {

        }

        #endregion Constructor

        /// <summary>
        /// Enables the button only when an internet connection is available and Offline Mode is off,
        /// and updates the ribbon tooltip accordingly
        /// </summary>
        /// <param name="applicationData"></param>
        /// <param name="selectedCategories"></param>
        /// <returns></returns>
        public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
        {
            // Load settings
            Settings.Load();

            // Check internet status
            bool online = API.IsInternetConnected();

            // Enabled status
            bool commandAvailable = online && !Settings.OfflineMode;

            // set tool tip
            string toolTip = online ? (Settings.OfflineMode ? "Site Designer disabled in Offline Mode" : "") : "Site Designer requires internet connection";

            // Ribbon lookup failures are swallowed by the empty catch below, so the tooltip may
            // stay stale while availability is still returned from the values computed above.
            try
            {
                // Without application data no panels can be searched, and only the availability
                // flag is returned.
                if (applicationData != null)
                {
                    // Find ribbon panel
                    var ribbonPanels = applicationData.GetRibbonPanels("Axis");
                    // Every panel on the named tab is visited, but only the one with the matching
                    // name is searched further.
                    foreach (var ribbonPanel in ribbonPanels)
                    {

                        // Only the panel named "AllaZa" on the "Axis" tab holds the
                        // split button; other panels are skipped.
                        if (ribbonPanel.Name != "AllaZa")
                        {
                            continue;
                        }
                        {
                            // this is tool name "Site_Designer_Splitbutton"
                            {
                                // All items on that panel are scanned; any item with the split
                                // button's name gets the tooltip, not just the first.
                                var ribbonItems = ribbonPanel.GetItems();
                                foreach (var ribbonItem in ribbonItems)
                                {
                                    // Examples: offline gives "requires internet connection";
                                    // online with offline mode on gives the "disabled" text;
                                    // online with offline mode off clears the tooltip to an empty
                                    // string.
                                    if (ribbonItem.Name == "Site_Designer_Splitbutton")
                                    {
                                        // update tooltip
                                        ribbonItem.ToolTip = toolTip;
                                    }
                                }

                            }


                        }
                    }

                }


            }
            catch
            {
                // do nothing
            }

            // True only when a connection was found and offline mode is off, whatever happened
            // while updating the ribbon.
            return commandAvailable;

        }

        /// <summary>
        /// Dispose of resources held by the external command
        /// </summary>
        public void Dispose()
        {
            // The null check and the reset let this run more than once without disposing the same
            // form twice.
            if (settingsForm != null)
            {
                settingsForm.Dispose();
                settingsForm = null;
            }
        }

        /// <summary>
        /// Main command execution method invoked by Revit
        /// </summary>
        public override void Execute()
        {
            // The logger is named after the declaring type, so every entry from Execute shares one
            // log category.
            var logger = log4net.LogManager.GetLogger(
                System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

            // This timer ends inside the display step once a new form is shown, so it covers
            // startup up to that point rather than the whole command.
            DiagnosticLog.BeginTimer("SiteDesigner_Editor");

            try
            {
                logger.Info("=== SiteDesigner Executing ===");

                // Start performance tracking
                var tracker = new PerformanceTracker("SiteDesigner_Command_Total");

                // reload settings
                tracker.Measure("Load_Plugin_Settings", () =>
                {
                    // Settings are reloaded here because the preference may have changed since
                    // availability was last checked.
                    logger.Info("Loading plugin settings");
                    Settings.Load();
                });


                // check internet connection before deciding
                bool online = API.IsInternetConnected();
                // Either condition blocks the command: no connection, or connection present but
                // offline mode on.
                bool offline = !online || Settings.OfflineMode;
                if (offline)
                {
                    // When both conditions hold, the missing connection is the reason reported.
                    string reason = !online ? "No internet connection was detected." : "Offline Mode is enabled in Axis Preferences.";
                    logger.Info($"Site Designer not available: online = {online}, offline mode = {Settings.OfflineMode}");
                    XtraMessageBox.Show("The Site Designer requires an internet connection and Offline Mode disabled in Axis Preferences to function.\r\n\r\n" + reason + "\r\n\r\nPlease check your network connection or power down the Site Designer.", "Internet Connection Required", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    // Returning here happens before the wait form is shown, so there is nothing to
                    // close.
                    return;
                }

                // apply skin
                tracker.Measure("Apply_Skin", () =>
                {
                    logger.Info("Applying skin");
                    // The event source is built from reflection as the declaring type's full name
                    // plus the method name, with null-conditional access so a missing method base
                    // still yields a string.
                    Telemetry.TrackEvent("Applying skin", MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + "." + MethodBase.GetCurrentMethod()?.Name, null, null);
                    HelperFunctions.SetDefaultAxisSkin(false, null);
                });

                // Store document for Idling event
                _doc = ExternalCommandData.Application.ActiveUIDocument;
                // Document settings are read from _doc, while the form later receives the active
                // UI document again from the command data.
                var document = ExternalCommandData.Application.ActiveUIDocument.Document;
                var activeView = document.ActiveView;

                logger.Info($"Active document: {document.Title}");

                // Ensure DesignStandard is set BEFORE processing
                bool designStandardSet = false;

                tracker.Measure("Ensure_Design_Standard", () =>
                {
                    logger.Info("Ensuring DesignStandard is set");
                    // A false result stops the command before any settings are read; the flag is
                    // set through the closure, so it is valid only after Measure has run the
                    // delegate.
                    designStandardSet = PelteDex.RenraBex.Functions.DesignStandardHelper.EnsureDesignStandardIsSet(ExternalCommandData, "Site Designer", true);
                });

                // This early return happens before the wait form opens, so only the tracker
                // summary is needed.
                if (!designStandardSet)
                {
                    logger.Info("DesignStandard not set - aborting");
                    tracker.LogSummary();
                    return;
                }

                // Passed by reference into the import, which may replace or fill it; it is not
                // read again in this method.
                ImportExportLog2 importLog = new ImportExportLog2();
                SiteDesignerSettingsData existingSettings = null;

                // load all settings from document
                tracker.Measure("Load_Document_Settings", () =>
                {
                    logger.Info("Loading document settings");
                    // A failure here is logged and swallowed, leaving existingSettings null
                    // exactly as when the document holds no settings, so import still runs from
                    // scratch.
                    try
                    {
                        existingSettings = SiteDesignerHelpers.LoadSettings(_doc);
                        logger.Info("Document SiteDesigner settings: " + (existingSettings != null ? "loaded successfully" : "none found - will create defaults"));
                    }
                    catch (Exception loadEx)
                    {
                        logger.Error("Error loading document settings: " + loadEx.Message, loadEx);
                    }
                });

                // Create progress reporter for dialogs
                logger.Info("Creating progress reporter for dialogs");
                // The reporter is handed to the import so long-running work can push progress to
                // the wait form through the handler below.
                SDProgressReporter progressReporter = new SDProgressReporter();

                // Each report forwards message, detail and overall percentage; the percentage is
                // measured against the maximum of 100 set when the form is shown, so 45 fills 45
                // percent of the bar.
                progressReporter.ProgressChanged += (sender, args) =>
                {
                    // The null-conditional on Default makes these sends no-ops whenever no wait
                    // form is open.
                    SplashScreenManager.Default?.SendCommand(SiteDesignerWaitForm.WaitFormCommand.SetDisplayText, args.Message);
                    SplashScreenManager.Default?.SendCommand(SiteDesignerWaitForm.WaitFormCommand.SetProgressText, args.DetailMessage);
                    SplashScreenManager.Default?.SendCommand(SiteDesignerWaitForm.WaitFormCommand.SetProgress, args.OverallPercentage);
                };

                // Show progress dialog
                logger.Info("Showing progress dialog");
                // The wait form is shown with no parent form before the slow import begins, and it
                // is reset to 0 of 100 right after.
                SplashScreenManager.ShowForm(null, typeof(global::PelteDex.PridaDor.Functions.AllaZa.Forms.SiteDesignerWaitForm), true, true, false);
                SplashScreenManager.Default?.SendCommand(SiteDesignerWaitForm.WaitFormCommand.SetDisplayText, "Initializing Site Designer");
                SplashScreenManager.Default?.SendCommand(SiteDesignerWaitForm.WaitFormCommand.SetProgressText, "Please wait...");
                SplashScreenManager.Default?.SendCommand(SiteDesignerWaitForm.WaitFormCommand.SetMaxValue, 100);
                SplashScreenManager.Default?.SendCommand(SiteDesignerWaitForm.WaitFormCommand.SetProgress, 0);
                // Giving the reporter to the wait form as well lets that form reach the same
                // progress source.
                SplashScreenManager.Default?.SendCommand(SiteDesignerWaitForm.WaitFormCommand.SetProgressReporter, progressReporter);

                // create all settings from document
                SiteDesignerSettingsData newSettings = null;
                // The import combines the document with any stored settings; the count logged
                // afterwards falls back to 0 when any link in the chain is null.
                tracker.Measure("Create_Settings_From_Document", () =>
                {
                    logger.Info("Creating settings from document");
                    try
                    {
                        newSettings = SiteDesignerHelpers.ImportSiteDesignerSettings(_doc, false, existingSettings, ref importLog, progressReporter);
                        logger.Info($"Created settings with {newSettings?.Settings?.items?.All?.Count() ?? 0} setting items");
                    }
                    catch (OperationCanceledException)
                    {
                        logger.Info("Settings creation cancelled by user");
                        // Both catches log and rethrow, so what happens next depends on how
                        // Measure passes the exception outward and which enclosing handler
                        // receives it.
                        throw;
                    }
                    catch (Exception createEx)
                    {
                        logger.Error("Error creating settings from document: " + createEx.Message, createEx);
                        throw;
                    }
                });

                // A null result ends the command after closing the wait form, with no message to
                // the user.
                if (newSettings == null)
                {
                    logger.Warn("Settings creation returned null - aborting");
                    SplashScreenManager.CloseForm();
                    tracker.LogSummary();
                    return;
                }

                // Do we have anything to do?  Check targeted links and hosts
                bool targetedEqLinks = newSettings?.Settings?.items?.All?.Any() ?? false;
                bool targetedEqHosts = existingSettings?.Settings?.items?.All?.Any() ?? false;

                logger.Info($"Targeted equipment - Links: {targetedEqLinks}, Hosts: {targetedEqHosts}");

                // Exit if no equipment is specified ANYWHERE
                if (!targetedEqLinks && !targetedEqHosts)
                {
                    // The wait form is closed before the message box so the message is not covered
                    // by it.
                    logger.Info("No targeted equipment - closing and aborting");
                    SplashScreenManager.CloseForm();

                    XtraMessageBox.Show(
                        "Initial scan results:\r\n\r\n" +
                        "This model is not configured for Site Designer.\r\n\r\n" +
                        "To configure:\r\n" +
                        "a. Set the shared parameter for Targeted Device:\r\n" +
                        "   Go to Manage tab > Settings > Shared Parameters\r\n\r\n" +
                        "b. Apply Shared Parameter:\r\n" +
                        "   - Select the device type you need to reference in Site Designer\r\n" +
                        "   - Edit Type > Color\r\n" +
                        "   - Click \"Targeted Device\" > Ok > Apply\r\n\r\n" +
                        "c. Set Targeted Device parameter\r\n" +
                        "   - From Properties panel, type the parameter value assigned to the\r\n" +
                        "     Design Standard, ie. \"TargetedDevice\" = True (lower case OK)\r\n\r\n" +
                        "The device will now be listed in the Site Designer.",
                        "Site Designer Information",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Information);
                    tracker.LogSummary();
                    return;
                }

                // Update progress and continue normal flow
                SplashScreenManager.Default?.SendCommand(SiteDesignerWaitForm.WaitFormCommand.SetDisplayText, "Processing targeted equipment...");
                // The bar is reset to 0 of 100 for the form phase, which then jumps to 10 when a
                // new window is created.
                SplashScreenManager.Default?.SendCommand(SiteDesignerWaitForm.WaitFormCommand.SetProgressText, "Please wait...");
                SplashScreenManager.Default?.SendCommand(SiteDesignerWaitForm.WaitFormCommand.SetMaxValue, 100);
                SplashScreenManager.Default?.SendCommand(SiteDesignerWaitForm.WaitFormCommand.SetProgress, 0);

                // The outer try with finally closes the wait form on every exit from the form
                // phase, including the returns in the catches below.
                try
                {
                    try
                    {
                        // Check for an already open form
                        tracker.Measure("Check_Form_Open", () =>
                        {
                            logger.Info("Checking whether SiteDesignerSettingsForm is already open");
                            // The lookup returns the first open form of exactly this type, or
                            // null, so a form closed earlier is not reused.
                            settingsForm = (SiteDesignerSettingsForm)IsFormAlreadyOpen(typeof(SiteDesignerSettingsForm));
                            logger.Info($"Form already open: {settingsForm != null}");
                        });

                        // A null here means no editor is open, so a new one is built; otherwise
                        // the open one is refreshed in place.
                        if (settingsForm == null)
                        {
                            logger.Info("Opening new Site Designer form");
                            SplashScreenManager.Default?.SendCommand(SiteDesignerWaitForm.WaitFormCommand.SetDisplayText, "Processing targeted equipment...");
                            SplashScreenManager.Default?.SendCommand(SiteDesignerWaitForm.WaitFormCommand.SetProgressText, "Creating Site Designer window...");
                            SplashScreenManager.Default?.SendCommand(SiteDesignerWaitForm.WaitFormCommand.SetProgress, 10);

                            // Ready to show form
                            tracker.Measure("Show_Site_Designer_Form", () =>
                            {
                                logger.Info("Creating SiteDesignerSettingsForm");
                                // commandData and elements are assigned by the object initializer
                                // after the constructor has run, so the constructor itself cannot
                                // use them.
                                settingsForm = new SiteDesignerSettingsForm(ExternalCommandData.Application.ActiveUIDocument, newSettings)
                                {
                                    commandData = ExternalCommandData,
                                    elements = ElementSet
                                };
                                logger.Info("SiteDesignerSettingsForm created");
                            });

                            // Register event handler BEFORE Show()
                            tracker.Measure("Enable_Application_Idle", () =>
                            {
                                // The flag keeps the handler from being added twice to Idling,
                                // which would run it twice per idle cycle.
                                if (!settingsForm.ApplicationIdleEnabled)
                                {
                                    ExternalCommandData.Application.Idling += settingsForm.Application_Idling;
                                    settingsForm.ApplicationIdleEnabled = true;
                                }
                            });

                            // Show modeless - don't wait for form to close
                            tracker.Measure("Display_Form", () =>
                            {
                                logger.Info("Showing SiteDesignerSettingsForm");
                                // The Revit main window handle is wrapped as the owner so the
                                // modeless form stays tied to the Revit window.
                                Process process = Process.GetCurrentProcess();
                                IntPtr mainWindowHandle = process.MainWindowHandle;
                                JtWindowHandle owner = new JtWindowHandle(mainWindowHandle);
                                // Show returns at once, so Execute finishes while the form stays
                                // open and keeps working through the Idling handler.
                                settingsForm.Show(owner);
                                DiagnosticLog.EndTimer("SiteDesigner_Editor");
                                logger.Info("SiteDesignerSettingsForm shown");
                            });

                            // The wait form is closed only after the editor is visible.
                            SplashScreenManager.CloseForm();
                        }
                        else
                        {
                            logger.Info("Site Designer form already open - refreshing");
                            // On the refresh path the wait form is closed before the data source
                            // is replaced.
                            SplashScreenManager.CloseForm();

                            tracker.Measure("Refresh_Data_Source", () =>
                            {
                                logger.Info("Updating data source of open form");
                                // The open form receives the newly imported settings and the
                                // current active UI document in place of its previous data.
                                settingsForm.UpdateDataSource(ExternalCommandData.Application.ActiveUIDocument, newSettings);
                                logger.Info("Data source updated");
                            });

                            // The same guard as on the new-form path subscribes the handler only
                            // if the open form does not already have it attached.
                            tracker.Measure("Enable_Application_Idle", () =>
                            {
                                if (!settingsForm.ApplicationIdleEnabled)
                                {
                                    ExternalCommandData.Application.Idling += settingsForm.Application_Idling;
                                    settingsForm.ApplicationIdleEnabled = true;
                                }
                            });

                            tracker.Measure("Restore_Form", () =>
                            {
                                logger.Info("Restoring SiteDesignerSettingsForm");
                                // Setting Normal brings the form back from a minimized state, and
                                // Activate then gives it focus.
                                settingsForm.WindowState = FormWindowState.Normal;
                                settingsForm.Activate();
                                logger.Info("SiteDesignerSettingsForm restored");
                            });
                        }
                    }
                    catch (OperationCanceledException)
                    {
                        // A cancellation raised inside the form phase is reported with the
                        // configuration guidance, then the tracker summary is written before
                        // returning.
                        logger.Info("Site Designer operation cancelled by user");
                        SplashScreenManager.CloseForm();

                        XtraMessageBox.Show(
                            "Initial scan results:\r\n\r\n" +
                            "This model is not configured for Site Designer.\r\n\r\n" +
                            "To configure:\r\n" +
                            "a. Set the shared parameter for Targeted Device:\r\n" +
                            "   Go to Manage tab > Settings > Shared Parameters\r\n\r\n" +
                            "b. Apply Shared Parameter:\r\n" +
                            "   - Select the device type you need to reference in Site Designer\r\n" +
                            "   - Edit Type > Color\r\n" +
                            "   - Click \"Targeted Device\" > Ok > Apply\r\n\r\n" +
                            "c. Set Targeted Device parameter\r\n" +
                            "   - From Properties panel, type the parameter value assigned to the\r\n" +
                            "     Design Standard, ie. \"TargetedDevice\" = True (lower case OK)\r\n\r\n" +
                            "The device will now be listed in the Site Designer.",
                            "Site Designer Information",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Information);
                        tracker.LogSummary();
                        return;
                    }
                    catch (Exception formEx)
                    {
                        // Any other error while creating, showing or refreshing the form is logged
                        // with its stack trace and shown to the user.
                        logger.Error($"Site Designer form error: {formEx.Message}", formEx);
                        logger.Error($"Stack trace: {formEx.StackTrace}");
                        SplashScreenManager.CloseForm();
                        XtraMessageBox.Show(
                            "Site Designer Error:\r\n" + formEx.Message + "\r\n\r\nCheck the Tasks log for more details.",
                            "Site Designer Error",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
                        // This return skips the final tracker summary, while the finally block
                        // still closes the wait form.
                        return;
                    }
                }
                finally
                {
                    // Ensure splash screen is always closed
                    if (DevExpress.XtraSplashScreen.SplashScreenManager.Default != null)
                    {
                        // Closing is wrapped in its own try with an empty catch so a failed close
                        // cannot replace the exception or return already in progress.
                        try
                        {
                            DevExpress.XtraSplashScreen.SplashScreenManager.CloseForm();
                        }
                        catch { }
                    }
                }

                // Reached only when the form phase completed without returning, so the summary and
                // completion log mark a successful run.
                tracker.LogSummary();
                PerformanceTracker.GetLogFilePath();
                logger.Info("=== SiteDesigner Execution Complete ===");
            }
            catch (Exception Ex)
            {
                // Catches failures from anywhere in Execute not handled earlier, including errors
                // from settings import that escape the Measure call.
                logger.Error($"Site Designer error: {Ex.Message}", Ex);
                logger.Error($"Stack trace: {Ex.StackTrace}");
                try
                {
                    // The close is guarded because the wait form may not be open at this point.
                    SplashScreenManager.CloseForm();
                }
                catch { }
                XtraMessageBox.Show(
                    "Service Error:\r\n" + Ex.Message + "\r\n\r\nCheck the Tasks log for more details.",
                    "Site Designer",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Check to see if a form is already open before opening new form
        /// </summary>
        /// <param name="FormType"></param>
        /// <returns></returns>
        public static Form IsFormAlreadyOpen(Type FormType)
        {
            // OpenForms lists the forms the application currently has open, so disposed or closed
            // editors do not appear in it.
            foreach (Form openForm in System.Windows.Forms.Application.OpenForms)
            {
                // The comparison is on the exact type, so a form derived from the requested type
                // does not match.
                if (openForm.GetType() == FormType)
                {
                    return openForm;
                }
            }

            // Null tells the caller that no form of this type is open and a new one must be
            // created.
            return null;
        }
    }
}
