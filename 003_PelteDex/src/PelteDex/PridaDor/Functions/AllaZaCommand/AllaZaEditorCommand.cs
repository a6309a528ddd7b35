/*
 * Opens a settings form for the AllaZa tool inside Revit, and controls whether its ribbon button
 * is enabled. IsCommandAvailable enables the button only when the connectivity check passes and
 * offline mode is off, and it sets the tooltip of the "Rebar Cage Layout" item to match. Execute
 * repeats that gate, ensures a design standard is set, loads the saved settings and then the
 * config settings under a DevExpress splash screen, and shows or refreshes one modeless
 * SiteDesignerSettingsForm. Each stage runs inside a PerformanceTracker.Measure call. The checks
 * after a stage read variables its lambda assigned, so they rely on Measure having run the action
 * before it returns.
 */
namespace PelteDex.PridaDor.Functions.AllaZaCommand
{
    using Autodesk.Revit.Attributes;
    using Autodesk.Revit.DB;
    using Autodesk.Revit.UI;
    using PelteDex.PridaDor.Functions.AllaZa.Classes;
    using PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;
    using PelteDex.PridaDor.Functions.AllaZa.Forms;
    using PelteDex.ZalbeNo.Functions;
    using DevExpress.XtraEditors;
    using DevExpress.XtraSplashScreen;
    using log4net;
    using RevitToolkit.External;
    using System;
    using System.Diagnostics;
    using System.Linq;
    using System.Windows.Forms;
    using Settings = PelteDex.PluginSettings.Settings;
    using PelteDex.RenraBex.Functions;

    /// <summary>
    /// Manual transaction mode means Revit opens no transaction around Execute, so any model change
    /// must open its own.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class AllaZaEditorCommand : ExternalCommand, IExternalCommandAvailability
    {
        /// <summary>
        /// Holds the form this command shows or refreshes. Execute reassigns it from the process's
        /// open forms, so a form left open by an earlier run is reused rather than duplicated.
        /// </summary>
        private SiteDesignerSettingsForm settingsForm = null;

        /// <summary>
        /// Set in Execute from the active UI document and handed to both SettingsLoader calls.
        /// </summary>
        public UIDocument _doc = null;

        public AllaZaEditorCommand()
        {
        }

        /// <summary>
        /// Revit asks this to decide whether the button is enabled. Each call reloads Settings and
        /// checks connectivity again, so the button follows the current state. A tooltip-update
        /// failure never changes the returned result.
        /// </summary>
        public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
        {
            Settings.Load();
            bool internet = TelnoBex.API.IsInternetConnected();
            // Example: connected with OfflineMode false gives true; not connected, or OfflineMode
            // true, gives false.
            bool canShow = internet && !Settings.OfflineMode;

            // Picks one of three tooltips: no connection takes priority, then offline mode, then
            // the enabled case.
            string tip = !internet ? StringLookup.cob(996048673) :
                         Settings.OfflineMode ? StringLookup.cob(996048825) :
                         StringLookup.cob(996048858);
            // GetRibbonPanels throws when the named tab does not exist. The empty catch swallows
            // that, and any other tooltip failure, so availability is still returned.
            try
            {
                foreach (Autodesk.Revit.UI.RibbonPanel panel in applicationData.GetRibbonPanels("Axis"))
                {
                    // Only items in the one panel whose name matches the looked-up string are
                    // touched. Other panels on the tab are skipped.
                    if (panel.Name != StringLookup.cob(996048120))
                        continue;

                    foreach (Autodesk.Revit.UI.RibbonItem item in panel.GetItems())
                    {
                        if (item.Name == "Rebar Cage Layout")
                        {
                            item.ToolTip = tip;
                        }
                    }
                }
            }
            catch { }
            return canShow;
        }



        /// <summary>
        /// Disposes the tracked form and clears the field, so calling it a second time does
        /// nothing.
        /// </summary>
        public void Dispose()
        {
            if (settingsForm != null)
            {
                settingsForm.Dispose();
                settingsForm = null;
            }
        }



        /// <summary>
        /// Every early exit closes the splash screen when one is open, so no wait form is left
        /// behind. Errors raised outside the inner try reach the outer catch at the end, which logs
        /// them and shows a message box.
        /// </summary>
        public override void Execute()
        {
            var logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
            FileLogger.BeginTiming(StringLookup.cob(996046918));
            try
            {
                logger.Info(StringLookup.cob(996048019));
                PerformanceTracker tracker = new PerformanceTracker("SITEDESIGNER_TOTAL");
                tracker.Measure("Load_Settings", () =>
                {
                    logger.Info("AllaZaEditorCommand started (Command timeout patch v1 Revit 2022).");
                    Settings.Load();
                });
                bool canConnect = TelnoBex.API.IsInternetConnected();
                // When there is no connection, this is forced true whatever OfflineMode holds.
                // Only a connected session with OfflineMode off continues.
                bool offlineMode = canConnect ? Settings.OfflineMode : true;
                if (offlineMode)
                {
                    string msg = canConnect ? "AllaZa is currently unavailable (Offline mode is turned off).\n" :
                                              "The AllaZa requires an internet connection.\n";
                    // Log to file
                    logger.Info($"(AllaZaEditorCommand) Connected? {canConnect} - Offline mode? {Settings.OfflineMode}");
                    // The message box is modal, and the command ends right after it without
                    // opening the splash screen.
                    XtraMessageBox.Show(StringLookup.cob(996048209) + msg + "Please check your connection and try again.", StringLookup.cob(996045554), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                tracker.Measure("UI_Setup", () =>
                {
                    logger.Info("AllaZaEditorCommand..(Command timeout patch v2).This is the place to restore the theme.");
                    Telemetry.Show2("AllaZaEditorCommand..(Command timeout patch v2).This is the place to restore the theme.", System.Reflection.MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + StringLookup.cob(996072914) + System.Reflection.MethodBase.GetCurrentMethod()?.Name, null, null);
                    HelperFunctions.SetDefaultAxisSkin(false, null);
                });

                _doc = ExternalCommandData.Application.ActiveUIDocument;
                Document doc = ExternalCommandData.Application.ActiveUIDocument.Document;
                _ = doc.ActiveView;
                logger.Info($"CALL AllaZaEditorCommand. AxisDoc: {doc.Title}");

                // Set the Design Standard

                bool Correcteddesignstandard = false;
                // The flag is assigned inside the lambda and tested below, so it holds the
                // helper's result only once Measure has run the action.
                tracker.Measure("Set_Design_Standard", () =>
                {
                    logger.Info("AllaZaEditorCommand.(Command timeout patch v3)");
                    // showmessage: true lets the helper show its own message, so the false branch
                    // below only logs and returns.
                    Correcteddesignstandard = DesignStandardHelper.EnsureDesignStandardIsSet(ExternalCommandData, "Rebar", showmessage: true);

                });
                // SKIP - IF CORRECCT STANDARD NOT SET - SKIP         
                if (Correcteddesignstandard == false)
                {
                    logger.Info("Returned - Standard NOT Valid to continue again- Message displayed");
                    tracker.LogSummary();

                    return;
                }

                // Get settings bulk and input fields for initial parameters

                ImportExportLog designState = new ImportExportLog();
                // Stays null when loading fails, because the catch below only logs. The null is
                // still passed on to the config load.
                SiteDesignerSettings settings = null;
                tracker.Measure(StringLookup.cob(996045374), () =>
                {
                    logger.Info(StringLookup.cob(996047357));
                    try
                    {
                        settings = SettingsLoader.bjb(_doc);
                        logger.Info(StringLookup.cob(996047279) + (settings != null ? StringLookup.cob(996047184) : StringLookup.cob(996047168)));
                    }
                    catch (Exception ex)
                    {
                        logger.Error(StringLookup.cob(996047204) + ex.Message, ex);
                    }
                });
                logger.Info("Initialize progress reporter");
                // Its ProgressChanged events are forwarded to the splash screen. The
                // null-conditional calls make them no-ops when no splash form is open.
                SDProgressReporter progressReporter = new SDProgressReporter();
                progressReporter.ProgressChanged += (sender, e) =>
                {

                    // Update the splash screen
                    SplashScreenManager.Default?.SendCommand(SiteDesignerWaitForm.WaitFormCommand.SetDisplayText, e.Message);
                    SplashScreenManager.Default?.SendCommand(SiteDesignerWaitForm.WaitFormCommand.SetProgressText, e.DetailMessage);
                    SplashScreenManager.Default?.SendCommand(SiteDesignerWaitForm.WaitFormCommand.SetProgress, e.OverallPercentage);
                };
                logger.Info("SplashScreenManager.ShowForm..");
                // Shows the wait form with no parent form and fade in and out. The last false
                // stops DevExpress throwing if a splash is already open.
                SplashScreenManager.ShowForm(null, typeof(SiteDesignerWaitForm), true, true, false);
                SplashScreenManager.Default?.SendCommand(SiteDesignerWaitForm.WaitFormCommand.SetDisplayText, "Loading AllaZa..");
                SplashScreenManager.Default?.SendCommand(SiteDesignerWaitForm.WaitFormCommand.SetProgressText, "Please wait");
                // A maximum of 100 lets percentage values such as e.OverallPercentage and the
                // fixed 10 used later map straight onto the bar.
                SplashScreenManager.Default?.SendCommand(SiteDesignerWaitForm.WaitFormCommand.SetMaxValue, 100);
                SplashScreenManager.Default?.SendCommand(SiteDesignerWaitForm.WaitFormCommand.SetProgress, 0);
                SplashScreenManager.Default?.SendCommand(SiteDesignerWaitForm.WaitFormCommand.SetProgressReporter, progressReporter);
                SiteDesignerSettings configsettings = null;
                tracker.Measure("Load_Config_Service", () =>
                {
                    logger.Info("load all the current rebar info from the project (startup settings from the service)");
                    try
                    {
                        // Receives the saved settings, which may be null, and the reporter that
                        // drives the splash bar. designState is passed by ref so the loader can
                        // update it.
                        configsettings = SettingsLoader.bip(_doc, false, settings, ref designState, progressReporter);
                        logger.Info($"{StringLookup.cob(996047161)}{configsettings?.Settings?.items?.All?.Count() ?? 0}{StringLookup.cob(996074887)}");
                    }
                    catch (OperationCanceledException)
                    {
                        // Cancellation is logged and rethrown. This call sits outside the inner
                        // try, so the exception reaches the outer catch.
                        logger.Info(StringLookup.cob(996048621));
                        throw;
                    }
                    catch (Exception ex)
                    {
                        logger.Error(StringLookup.cob(996048541) + ex.Message, ex);
                        throw;
                    }
                });

                // A null result ends the command with only a log warning and no message to the
                // user.
                if (configsettings == null)
                {
                    logger.Warn(StringLookup.cob(996045675));
                    SplashScreenManager.CloseForm();
                    tracker.LogSummary();
                    return;
                }

                // The form opens if either source has items. Example: no config items but three
                // saved items still continues, while zero in both shows the message below.
                bool containsLayout = configsettings?.Settings?.items?.All?.Any() == true;
                bool layoutsaved = settings?.Settings?.items?.All?.Any() == true;
                logger.Info($"{StringLookup.cob(996045615)}{containsLayout}{StringLookup.cob(996045004)}{layoutsaved}");

                if (!containsLayout && !layoutsaved)
                {
                    logger.Info("No settings are saved for the project - generating an Error.");

                    SplashScreenManager.CloseForm();
                    XtraMessageBox.Show("No settings Saved for the layout - please try again.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    tracker.LogSummary();
                    return;
                }

                SplashScreenManager.Default?.SendCommand(SiteDesignerWaitForm.WaitFormCommand.SetDisplayText, "Preparing config options");
                SplashScreenManager.Default?.SendCommand(SiteDesignerWaitForm.WaitFormCommand.SetProgressText, "Checking config type . please wait..");
                SplashScreenManager.Default?.SendCommand(SiteDesignerWaitForm.WaitFormCommand.SetMaxValue, 100);
                SplashScreenManager.Default?.SendCommand(SiteDesignerWaitForm.WaitFormCommand.SetProgress, 0);
                // Everything from here to the finally shares one exception scope. The finally
                // closes any splash still showing, including after the returns in the catches.
                try
                {
                    tracker.Measure(StringLookup.cob(996045281), () =>
                    {
                        logger.Info(StringLookup.cob(996047048));
                        // IsFormAlreadyOpen searches Application.OpenForms, so a form left open
                        // from an earlier run is found even if this field was null.
                        this.settingsForm = (SiteDesignerSettingsForm)IsFormAlreadyOpen(typeof(SiteDesignerSettingsForm));
                        logger.Info($"{StringLookup.cob(996046976)}{this.settingsForm != null}");
                    });

                    // Null means no form of this type is open: build one with the loaded config
                    // settings. Otherwise refresh the existing form and focus it.
                    if (this.settingsForm == null)
                    {
                        logger.Info(StringLookup.cob(996045184));
                        SplashScreenManager.Default?.SendCommand(SiteDesignerWaitForm.WaitFormCommand.SetDisplayText, "Preparing config options");
                        SplashScreenManager.Default?.SendCommand(SiteDesignerWaitForm.WaitFormCommand.SetProgressText, "Setup dialog. Please wait");
                        SplashScreenManager.Default?.SendCommand(SiteDesignerWaitForm.WaitFormCommand.SetProgress, 10);

                        tracker.Measure("Open_SettingsForm", () =>
                        {
                            logger.Info("not a new layout - open the windows form with the site designer loaded settings for the layout - open existing layout");


                            // Open settings form from active doc and pass settings on init 
                            this.settingsForm = new SiteDesignerSettingsForm(ExternalCommandData.Application.ActiveUIDocument, configsettings)
                            {
                                commandData = ExternalCommandData,
                                elements = ElementSet
                            };
                            logger.Info("(command timeout check) SiteDesignerSettingsForm (end)");
                        });
                        tracker.Measure(StringLookup.cob(996045121), () =>
                        {
                            // The flag stops the same Idling handler from being added twice. A
                            // duplicate subscription would make Revit call it twice on each idle.
                            if (!this.settingsForm.ApplicationIdleEnabled)
                            {
                                ExternalCommandData.Application.Idling += this.settingsForm.Application_Idling;
                                this.settingsForm.ApplicationIdleEnabled = true;
                            }
                        });
                        tracker.Measure("Window_Setup", () =>
                        {
                            logger.Info("(command timeout check) Process currentProcess = Process.GetCurrentProcess();");
                            // Wraps Revit's main window handle as the owner. Show with an owner is
                            // modeless, so the form stays above Revit while Execute returns.
                            Process currentProcess = Process.GetCurrentProcess();
                            IntPtr handle = currentProcess.MainWindowHandle;
                            JtWindowHandle mainWindowHandle = new JtWindowHandle(handle);
                            // open in top most position                
                            this.settingsForm.Show(mainWindowHandle);
                            // Closes the timing begun at the start of Execute. This happens only
                            // on the new-form path.
                            FileLogger.EndTiming(StringLookup.cob(996046918));
                            logger.Info("CALL AllaZaEditorCommand. Show() window. Exit Method");
                        });
                        SplashScreenManager.CloseForm();
                    }
                    else
                    {
                        logger.Info(StringLookup.cob(996045174));
                        // The splash is closed before the refresh, so the update runs without a
                        // wait form.
                        SplashScreenManager.CloseForm();
                        tracker.Measure("Update_Settings", () =>
                        {
                            logger.Info("(command timeout check) this.fss.UpdateDataSource(ExternalCommandData.Application.ActiveUIDocument, settings);");
                            // Pushes the newly loaded config settings into the open form instead
                            // of creating a second one.
                            this.settingsForm.UpdateDataSource(ExternalCommandData.Application.ActiveUIDocument, configsettings);
                            logger.Info("updated the settings in the form (Startup.Updated settings == window.settings)");
                        });
                        tracker.Measure(StringLookup.cob(996045121), () =>
                        {
                            if (!this.settingsForm.ApplicationIdleEnabled)
                            {
                                ExternalCommandData.Application.Idling += this.settingsForm.Application_Idling;
                                this.settingsForm.ApplicationIdleEnabled = true;
                            }
                        });
                        // focus form:
                        tracker.Measure(StringLookup.cob(996046530), () =>
                        {
                            logger.Info(StringLookup.cob(996046961));
                            Process currentProcess = Process.GetCurrentProcess();
                            IntPtr handle = currentProcess.MainWindowHandle;
                            new JtWindowHandle(handle);
                            // Restores the window from a minimised state before Activate, so it
                            // comes to the front at normal size.
                            this.settingsForm.WindowState = FormWindowState.Normal;
                            this.settingsForm.Activate();
                            logger.Info(StringLookup.cob(996046867));
                        });
                    }
                }
                catch (OperationCanceledException) { logger.Info("Command timed out - t path function Site designer cmd execute."); SplashScreenManager.CloseForm(); XtraMessageBox.Show($"Site Designer load canceled - Problem form Loading. Please exit/retry..", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information); tracker.LogSummary(); return; }
                catch (Exception ex) { logger.Error($"Exception in AllaZaEditorCommand command {ex.Message}", ex); logger.Error($"Exception trace  {ex.StackTrace}"); SplashScreenManager.CloseForm(); XtraMessageBox.Show($"Site Designer load problem {ex.Message}. Please try again..", "Information", MessageBoxButtons.OK, MessageBoxIcon.Error); return; }
                finally
                {
                    // Default is null when no splash is open. The inner try also swallows a close
                    // failure so it cannot mask the result of the block above.
                    if (SplashScreenManager.Default != null)
                    {
                        try
                        {
                            SplashScreenManager.CloseForm();
                        }
                        catch { }
                    }

                }
                tracker.LogSummary();
                PerformanceTracker.GetLogFilePath();

                logger.Info("finish rebar cage wpf - debugging exit point");
            }
            catch (Exception ex) { logger.Error($"Exception in AllaZaEditorCommand command {ex.Message}", ex); logger.Error($"Exception trace  {ex.StackTrace}"); try { SplashScreenManager.CloseForm(); } catch { } XtraMessageBox.Show($"Site Designer load problem {ex.Message}. Please try again..", "Information", MessageBoxButtons.OK, MessageBoxIcon.Error); }
        }

        /// <summary>
        /// Compares exact runtime types, so a subclass of FormType does not match. Returns the
        /// first match in OpenForms order, or null when none is open.
        /// </summary>
        public static System.Windows.Forms.Form IsFormAlreadyOpen(Type FormType)
        {
            foreach (System.Windows.Forms.Form OpenForm in System.Windows.Forms.Application.OpenForms)
                if (OpenForm.GetType() == FormType)
                    return OpenForm;

            return null;
        }
    }
}
