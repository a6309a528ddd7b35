/*
 * Launches the Site Designer settings editor as a modeless window inside Revit, gated on internet
 * access and the plugin's offline setting. IsCommandAvailable enables the ribbon button and sets
 * its tooltip. Execute loads settings, makes sure a design standard is chosen, and reads the
 * stored template selections and current settings while a splash wait form shows progress. It then
 * either creates the settings form, hooks it to the application Idling event and shows it owned by
 * the Revit main window, or refreshes and reactivates a form that is already open. Every exit path
 * closes the splash form and reports errors in a message box.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;

using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.Attributes;

using RevitToolkit.External;

using DevExpress.XtraSplashScreen;
using DevExpress.XtraEditors;

using log4net;

using System.Windows.Forms;
using Application = System.Windows.Forms.Application;
using System.Linq;
using PelteDex.PluginSettings;
using PelteDex.PridaDor.Functions.AllaZa.Functions;
using PelteDex.PridaDor.Functions.AllaZa.Forms;
using PelteDex.ZalbeNo.Functions;
using TelnoBex;
using PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;
using static PelteDex.PridaDor.Functions.AllaZa.Classes.SDProgressReporter;
using PelteDex.PridaDor.Functions.AllaZa.Classes;

namespace PelteDex.PridaDor.Functions.AllaZaCommand
{
   /// <summary>
   /// Manual transaction mode means Revit opens no transaction around this command, so any model
   /// change has to start its own transaction.
   /// </summary>
   [Transaction(TransactionMode.Manual)]
   [Regeneration(RegenerationOption.Manual)]
   public class AllaZaEditorCommand : ExternalCommand, IExternalCommandAvailability
   {

        /// <summary>
        /// Reassigned on every run from the open-forms lookup, so it points at whichever settings
        /// form is already on screen, if there is one.
        /// </summary>
        PelteDex.PridaDor.Functions.AllaZa.Forms.SiteDesignerSettingsForm _settingsForm = null;
        public UIDocument _doc = null;

        #region IExternalCommandAvailability

        /// <param name="applicationData"></param>
        /// <param name="selectedCategories"></param> 
        public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
        {
            // Settings are reloaded on every availability check so that a change to OfflineMode
            // takes effect on the button without a restart.
            PelteDex.PluginSettings.Settings.Load();

            // Check if online/internet connection is available, if its not availale then this plugin WILL NOT work
            bool internetAccess = TelnoBex.API.IsInternetConnected();

            // Both conditions must hold: a connected machine with OfflineMode on still gets a
            // disabled button.
            bool IsAvailable = (internetAccess &&
                !PelteDex.PluginSettings.Settings.OfflineMode
            );

            // Set tooltip based on availability
            string tooltip = !internetAccess ? CheckForInternetConnections.NoInternetToolTip :
                PelteDex.PluginSettings.Settings.OfflineMode ? CheckForInternetConnections.OfflineModeToolTip : CheckForInternetConnections.WithInternetToolTip;

            // Failures while locating the ribbon item are swallowed, so a missing panel or item
            // only leaves the tooltip unchanged and never changes the availability result.
            try
            {
                // Only panels on the "AXIS Camera" tab whose name matches
                // CheckCameraLocationPlugin.Name are searched, and each item named
                // "AllaZaEditorCommand" in them gets the tooltip.
                foreach (RibbonPanel ribbonPanel in applicationData.GetRibbonPanels("AXIS Camera"))
                {
                    if (ribbonPanel.Name != CheckCameraLocationPlugin.Name)
                    {
                        continue;
                    }

                    foreach (RibbonItem ribbonItem in ribbonPanel.GetItems())
                    {
                        if (ribbonItem.Name == "AllaZaEditorCommand")
                        {
                            ribbonItem.ToolTip = tooltip;
                        }
                    }
                }
            }
            catch { }

            // The result is returned whether or not the tooltip update succeeded.
            return IsAvailable;
        }

        /// <summary>
        /// Releases the cached settings form and clears the field, so a later Execute will look the
        /// form up again or create a new one.
        /// </summary>
        public void Dispose()
        {
            if (_settingsForm != null)
            {
                _settingsForm.Dispose();
                _settingsForm = null;
            }
        }

        /// <summary>
        /// Runs the editor workflow: settings, connectivity, design standard, template read, then
        /// create or reuse the form. Each early return closes the splash form if one was shown.
        /// </summary>
        public override void Execute()
        {
            var logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
            // The timer started here is ended only after a new form has been shown; the reuse path
            // and the early exits do not call EndTimer.
            DiagnosticLog.BeginTimer("RETURN Ok");

            try
            {
                logger.Info("=== AllaZa Editor Command STARTED");

                // ✅ Initialize performance tracking
                var performanceTracker = new PerformanceTracker("AllaZa Editor Command");

                // The lambdas passed to Measure assign captured locals such as hasDesignStandard,
                // initialTemplateSelections and ef, and the following lines read those values, so
                // the code relies on Measure running each action before it returns.
                performanceTracker.Measure("Read Settings", () =>
                {
                    logger.Info("ENTER Settings.Settings.Load()");
                    PelteDex.PluginSettings.Settings.Load();
                });

                bool connected = TelnoBex.API.IsInternetConnected();

                // Offline when there is no connection or OfflineMode is set. Example: connected
                // true and OfflineMode true gives offline true, and the reason text becomes the
                // offline-mode wording.
                bool offline = !connected || PelteDex.PluginSettings.Settings.OfflineMode;

                if (offline)
                {
                    // The missing-connection reason takes precedence; the offline-mode wording is
                    // used only when a connection exists.
                    string reason = (connected == false) ? "not accessible" : "not available to run in Offline Mode ";
                    logger.Info($"RuntimeType = {connected}, PelteDex.PluginSettings.Settings.OfflineMode={PelteDex.PluginSettings.Settings.OfflineMode}");
                    XtraMessageBox.Show(@"No internet access detected!" + " Site Designer is " + reason + ". Please check your internet connection and try again!", "Connection & Service Validation", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                performanceTracker.Measure("Set Default Skin", () =>
                {
                    logger.Info("ENTER SetDefaultAxisSkin");
                    LogHelper.LogEvent("ENTER SetDefaultAxisSkin", System.Reflection.MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + "." + System.Reflection.MethodBase.GetCurrentMethod()?.Name, null, null);
                    HelperFunctions.SetDefaultAxisSkin(false, null);
                });

                _doc = ExternalCommandData.Application.ActiveUIDocument;
                var doc = ExternalCommandData.Application.ActiveUIDocument.Document;

                logger.Info($"Processing document: {doc.Title}");

                // Check for app design standard is set and propt user if not set - added 3/16/2023
                bool hasDesignStandard = false;

                performanceTracker.Measure("Ensure Design Standard",() =>
                {
                    logger.Info("DesignStandardHelper: EnsureDesignStandardIsSet");
                    // Returns false when no design standard ends up set for "AXISCOMSTANDARD"; the
                    // true argument is passed through to that helper unchanged.
                    hasDesignStandard = global::PelteDex.RenraBex.Functions.DesignStandardHelper.EnsureDesignStandardIsSet(
                        ExternalCommandData, "AXISCOMSTANDARD", true);
                });

                // Without a design standard the command stops here, before any splash form is
                // shown, so nothing needs closing.
                if (!hasDesignStandard)
                {
                    logger.Info("No design standard selected - aborting Site Designer Editor command");
                    performanceTracker.LogSummary();
                    return;
                }

                ImportExportLogger init_SD_CountsFromTemplate = new ImportExportLogger();
                SiteDesignerSettings initialTemplateSelections = null;

                performanceTracker.Measure("Get Selections from Template", () =>
                {
                    logger.Info("ENTER Functions.SiteDesignerSettings.GetTemplateSettings");

                    // A failure here is only logged: initialTemplateSelections stays null and is
                    // passed on to ReadTemplate as null.
                    try
                    {
                        initialTemplateSelections = SiteDesignerStore.GetTemplateSettings(_doc);
                        // The suffix is "Frag=NULL, Tag=NULL" only when nothing was returned;
                        // otherwise the message ends after the colon.
                        logger.Info($"RETURNED Functions.SiteDesignerSettings.GetTemplateSettings: {(initialTemplateSelections == null ? "Frag=NULL, Tag=NULL" : "")}");
                    }
                    catch (Exception ex)
                    {
                        logger.Error($"GET TEMPLATE SETTINGS: {ex.Message}", ex);
                    }
                });

                logger.Info("CREATE PROGRESS REPORTER");

                // Create progress reporter for UI updates
                SDProgressReporter progressReporter = new SDProgressReporter();

                // Forwards each progress report to the wait form as title text, detail text and
                // overall percentage. The null-conditional Default keeps the handler harmless when
                // no splash form is open.
                progressReporter.ProgressChanged += (sender, progress) => {
                    SplashScreenManager.Default?.SendCommand(
                        SiteDesignerWaitForm.WaitFormCommand.SetDisplayText, progress.Message);
                    SplashScreenManager.Default?.SendCommand(
                        SiteDesignerWaitForm.WaitFormCommand.SetProgressText, progress.DetailMessage);
                    SplashScreenManager.Default?.SendCommand(
                        SiteDesignerWaitForm.WaitFormCommand.SetProgress, progress.OverallPercentage);
                };

                logger.Info("GET TEMPLATE DATA");

                // SHOW WAIT FORM 
                SplashScreenManager.ShowForm(null, typeof(SiteDesignerWaitForm), useFadeIn: true, topMost: true, throwExceptionIfAlreadyOpen: false);
                // Title, detail text, a 0 to 100 range and a 0 starting value are set before the
                // read; the reporter is also handed to the wait form itself.
                SplashScreenManager.Default?.SendCommand(SiteDesignerWaitForm.WaitFormCommand.SetDisplayText, "Site Designer Initializing...");
                SplashScreenManager.Default?.SendCommand(SiteDesignerWaitForm.WaitFormCommand.SetProgressText, "Initializing Site Designer...\n\nPlease wait.");
                SplashScreenManager.Default?.SendCommand(SiteDesignerWaitForm.WaitFormCommand.SetMaxValue, 100);
                SplashScreenManager.Default?.SendCommand(SiteDesignerWaitForm.WaitFormCommand.SetProgress, 0);
                // The progress reporter is passed to the wait form here and to ReadTemplate below,
                // so both share the same instance.
                SplashScreenManager.Default?.SendCommand(SiteDesignerWaitForm.WaitFormCommand.SetProgressReporter, progressReporter);

                SiteDesignerSettings ef = null;

                performanceTracker.Measure("Read Template", () =>
                {
                    logger.Info("ENTER INIT SETTINGS");

                    // Both catch blocks rethrow. This block runs before the inner try that handles
                    // cancellation, so an exception from ReadTemplate reaches the outer handler at
                    // the end of Execute.
                    try
                    {
                        // Read template data and counts
                        ef = SiteDesignerStore.ReadTemplate(_doc, false, initialTemplateSelections, ref init_SD_CountsFromTemplate, progressReporter);

                        // The null-propagating chain turns a missing Settings, items or All into a
                        // logged count of 0.
                        var esi_count = ef?.Settings?.items?.All?.Count();
                        logger.Info($"**** Start Available Settings CONTENTS  count={esi_count ?? 0}");
                    }
                    catch (OperationCanceledException)
                    {
                        logger.Info("INIT SETTINGS: Cancelled by user");
                        throw;
                    }
                    catch (Exception ex)
                    {
                        logger.Error($"INIT SETTINGS: {ex.Message}", ex);
                        throw;
                    }
                });

                // A null result closes the splash form and exits quietly, logging only a warning
                // and showing no message to the user.
                if (ef == null)
                {
                    logger.Warn("No Site Designer Settings found - exiting Site Designer");
                    SplashScreenManager.CloseForm();
                    performanceTracker.LogSummary();
                    return;
                }

                // Both sources are checked because either one with items is enough to continue.
                // Only ef is handed to the form; the template selections are used solely for this
                // check.
                bool hasSettingsItems = ef.Settings?.items?.All != null && CollectionHelpers.HasItems(ef.Settings.items.All);
                bool hasTemplateItems = initialTemplateSelections?.Settings?.items?.All != null && CollectionHelpers.HasItems(initialTemplateSelections.Settings.items.All);

                logger.Info($"*** Source=SettingSelect HasItems: {hasSettingsItems}, Source=TemplateSelect HasItems: {hasTemplateItems}");

                // With no items in either source the user is told to make new template or family
                // selections, and the command ends.
                if (!hasSettingsItems && !hasTemplateItems)
                {
                    logger.Info("No initial selection made - exiting TemplateSelect");
                    SplashScreenManager.CloseForm();
                    XtraMessageBox.Show(@"No previous template or family selections found. Please make new template and or family selections.", "Select Site Designer Template & Family", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    performanceTracker.LogSummary();
                    return;
                }

                // Update wait form 
                SplashScreenManager.Default?.SendCommand(SiteDesignerWaitForm.WaitFormCommand.SetDisplayText, "Preparing Site Designer Lists...");
                // Resets the wait form to 0 of 100 for the list-preparation phase that follows.
                SplashScreenManager.Default?.SendCommand(SiteDesignerWaitForm.WaitFormCommand.SetProgressText, "Preparing lists...");
                SplashScreenManager.Default?.SendCommand(SiteDesignerWaitForm.WaitFormCommand.SetMaxValue, 100);
                SplashScreenManager.Default?.SendCommand(SiteDesignerWaitForm.WaitFormCommand.SetProgress, 0);

                try
                {
                    // If the settings form is already open then refresh it instead of opening a new form
                    performanceTracker.Measure("Check for Existing Form", () =>
                    {
                        logger.Info("Checking for existing Site Designer Settings Main form");
                        // The lookup matches the exact form type only, so the form is built new
                        // only when no SiteDesignerSettingsForm is already open.
                        _settingsForm = IsFormAlreadyOpen(typeof(SiteDesignerSettingsForm)) as SiteDesignerSettingsForm;
                        logger.Info($"RETURNED: gsd settings form {_settingsForm != null}");
                    });

                    if (_settingsForm == null)
                    {
                        logger.Info("_NEW SITE DESIGNER FORM - launching Site Designer settings window");

                        // UPDATE WAIT FORM 
                        SplashScreenManager.Default?.SendCommand(SiteDesignerWaitForm.WaitFormCommand.SetDisplayText, "Preparing Site Designer Lists...");
                        SplashScreenManager.Default?.SendCommand(SiteDesignerWaitForm.WaitFormCommand.SetProgressText, "Processing lists...");
                        // Progress jumps to 10 before the form constructor runs.
                        SplashScreenManager.Default?.SendCommand(SiteDesignerWaitForm.WaitFormCommand.SetProgress, 10);

                        performanceTracker.Measure("Initialize Main Form", () =>
                        {
                            logger.Info("SD||D|| Initializing SiteDesignerSettingsForm");
                            // commandData and elements are set through the object initializer, so
                            // they are assigned after the constructor has run with the UI document
                            // and ef.
                            _settingsForm = new SiteDesignerSettingsForm(ExternalCommandData.Application.ActiveUIDocument, ef)
                            {
                                commandData = ExternalCommandData,
                                elements = ElementSet
                            };
                            logger.Info($"SD||D|| SiteDesignerSettingsForm initialized");
                        });

                        performanceTracker.Measure("Register Idle Event", () =>
                        {
                            // Start the application idling event
                            if (!_settingsForm.ApplicationIdleEnabled)
                            {
                                // Register and enable the application idling event
                                ExternalCommandData.Application.Idling += new EventHandler<Autodesk.Revit.UI.Events.IdlingEventArgs>(_settingsForm.Application_Idling);
                                // The flag prevents a second subscription; without it the same
                                // handler would run more than once per Idling event. The modeless
                                // form depends on Idling because Revit API calls are only valid
                                // inside an API context.
                                _settingsForm.ApplicationIdleEnabled = true;
                            }
                        });

                        performanceTracker.Measure("Show Form", () =>
                        {
                            logger.Info($"_NEW SITE DESIGNER FORM - calling .Show(jtWindow) to attach it to Autodesk Application with parent window");

                            // The current process's main window handle is wrapped so the form can
                            // be shown with the Revit main window as its owner.
                            Process current = Process.GetCurrentProcess(); // Get current process
                            IntPtr mainWindowHandle = current.MainWindowHandle;
                            JtWindowHandle jtWindow = new JtWindowHandle(mainWindowHandle); // Create JtWindowHandle with the main window handle

                            // Show the form with owner association to the Revit main window handle
                            _settingsForm.Show(jtWindow);

                            // Show returns at once for a modeless form, so this timer measures
                            // only the time up to the form appearing, not how long it stays open.
                            DiagnosticLog.EndTimer("RETURN Ok");
                            logger.Info("_NEW SITE DESIGNER FORM - attached to Revit process main window handle");
                        });

                        // Closed once the new form is visible. The finally block closes it again
                        // if Default is still set.
                        SplashScreenManager.CloseForm();
                    }
                    else
                    {
                        // PARENT FORM ALREADY OPEN - update the form data and bring it back to the front
                        logger.Info("_EXISTING SITE DESIGNER FORM - Site Designer settings window already open");
                        // The splash form is closed before the existing form is refreshed, so the
                        // update runs without a wait form.
                        SplashScreenManager.CloseForm();

                        performanceTracker.Measure("Update Form Data source", () =>
                        {
                            logger.Info($"_EXISTING SITE DESIGNER FORM - launching .updatedatasource to update the form control with new selections");

                            // Loads the newly read settings into the already open form instead of
                            // building another window.
                            _settingsForm.UpdateDataSource(ExternalCommandData.Application.ActiveUIDocument, ef);

                            logger.Info($"_EXISTING SITE DESIGNER FORM - UpdateDataSource to the form control completed.");
                        });

                        // Same guard as the new-form path: the handler is attached only when the
                        // existing form reports it is not yet subscribed.
                        performanceTracker.Measure("Register Idle Event", () =>
                        {
                            // Start the application idling event
                            if (!_settingsForm.ApplicationIdleEnabled)
                            {
                                // Register and enable the application idling event
                                ExternalCommandData.Application.Idling += new EventHandler<Autodesk.Revit.UI.Events.IdlingEventArgs>(_settingsForm.Application_Idling);
                                _settingsForm.ApplicationIdleEnabled = true;
                            }
                        });

                        performanceTracker.Measure("Restore Form", () =>
                        {
                            logger.Info("_EXISTING SITE DESIGNER FORM - restoring Site Designer settings window");
                            // Setting Normal restores a minimized window before Activate brings it
                            // to the front.
                            _settingsForm.WindowState = FormWindowState.Normal;
                            _settingsForm.Activate();
                            logger.Info("_EXISTING SITE DESIGNER FORM - Site Designer settings window activated");
                        });
                    }

                }
                catch (OperationCanceledException)
                {
                    // Cancellations raised while creating or updating the form end here with an
                    // informational message rather than an error.
                    logger.Info("Site Designer Main Form Init: Cancelled by user");
                    SplashScreenManager.CloseForm();
                    XtraMessageBox.Show("Site Designer editor was cancelled by the user.", "Editor Cancelled", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    performanceTracker.LogSummary();
                    return;
                }
                catch (Exception ex)
                {
                    // Failures during form setup are logged with the stack trace and shown to the
                    // user. This path returns without logging the performance summary.
                    logger.Error($"Site Designer METHODS ERROR:: {ex.Message}", ex);
                    logger.Error("Error Stack Trace: " + ex.StackTrace);
                    SplashScreenManager.CloseForm();
                    XtraMessageBox.Show($"Error initializing Site Designer editor:\n\n{ex.Message}" + "\n\nPlease see the log file for details.",
                                       "Custom Settings Editor Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                finally
                {
                    // Ensure wait form is closed
                    if (SplashScreenManager.Default != null)
                    {
                        // The finally block runs on every path, including the returns above, so
                        // the wait form is closed. Exceptions from closing an already closed form
                        // are swallowed.
                        try
                        {
                            SplashScreenManager.CloseForm();
                        }
                        catch { }
                    }
                }

                // print performance summary
                performanceTracker.LogSummary();

                PerformanceTracker.GetLogFilePath();
                logger.Info("Showing the Main Site Designer Form");
            }
            catch (Exception ex)
            {
                // Catches anything that escaped the inner handlers, such as a rethrown failure
                // from reading the template, logs it and reports it to the user.
                logger.Error($"Site Designer Editor Command EXTERNAL ERROR:: {ex.Message}", ex);
                logger.Error($"Error Stack Trace: {ex.StackTrace}");

                // The splash form may or may not be open at this point, so closing it is attempted
                // and any exception from CloseForm is ignored.
                try { SplashScreenManager.CloseForm(); }  // Ensure wait form is closed
                catch { }

                XtraMessageBox.Show($"Unexpected error in Site Designer editor command:\n\n{ex.Message}" + "\n\nPlease see the log file for details.",
                                   "Custom Settings Editor Command Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Scans Application.OpenForms in order and returns the first form whose runtime type
        /// equals FormType exactly, or null when none match; forms of derived types are not
        /// matched.
        /// </summary>
        public static System.Windows.Forms.Form IsFormAlreadyOpen(Type FormType)
        {
            foreach (System.Windows.Forms.Form OpenForm in Application.OpenForms)
                if (OpenForm.GetType() == FormType)
                    return OpenForm;

            return null;
        }
        #endregion

    }
}
