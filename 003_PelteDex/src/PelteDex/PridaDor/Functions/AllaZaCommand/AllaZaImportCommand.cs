/*
 * Revit command that imports a Site Designer .axdo file into the Site Designer data stored in the
 * active document. IsCommandAvailable enables the ribbon button only when an internet connection
 * exists and OfflineMode is off, and sets the button's tooltip to match. Execute repeats that
 * check, requires a design standard and lets the user pick a file. It then runs
 * SettingsLoader.ImportAxdoAsync behind a cancellable DevExpress wait form that an
 * SDProgressReporter feeds, offers to show logged warnings, and writes the imported settings to
 * the model with the previous AecSettings kept. The stored data is then reloaded, refreshed and
 * saved again before Global.OnSiteDesignerImportCompleted is called. CheckAndHandleExistingData
 * and InjectLinkedIdsForAllQueryItems handle replacing existing data and giving query items fresh
 * linked ids with their child references remapped.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text.Json;
using System.Windows.Forms;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using PelteDex.PridaDor.Functions.AllaZa;
using PelteDex.PridaDor.Functions.AllaZa.Classes;
using PelteDex.PridaDor.Functions.AllaZa.Forms;
using PelteDex.RenraBex.Functions;
using TelnoBex;
using DevExpress.XtraEditors;
using DevExpress.XtraSplashScreen;
using log4net;
using RevitToolkit.External;
using PelteDex.PluginSettings;
using System.Reflection;
using System.Collections.Generic;
using Dimension = Autodesk.Revit.DB.Dimension;
using System.Linq;
using PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerData;
using SiteDesignerSettings = PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings.SiteDesignerSettings;

namespace PelteDex.PridaDor.Functions.AllaZaCommand
{
    /// <summary>
    /// Manual transaction mode means Revit opens no transaction around this command, so any model
    /// change has to happen inside transactions that the called helpers open themselves.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class AllaZaImportCommand : ExternalCommand, IExternalCommandAvailability
    {
        /// <summary>
        /// Holds the active UIDocument once Execute has run past the connection check; it stays
        /// null before that and on the offline path.
        /// </summary>
        public UIDocument _doc = null;

        public AllaZaImportCommand()
        {
        }

        /// <summary>
        /// Class-wide logger used by InjectLinkedIdsForAllQueryItems; Execute and
        /// CheckAndHandleExistingData declare local loggers of the same name that hide it.
        /// </summary>
        private static readonly log4net.ILog fur = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Revit calls this to enable or grey out the button, so it reloads Settings each time to
        /// pick up OfflineMode changes. For example, connected with OfflineMode off gives true and
        /// the legacy-mode tooltip, while disconnected gives false and "No internet connection."
        /// whatever OfflineMode is.
        /// </summary>
        public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
        {
            // Laden Sie die Einstellungen, um den aktuellen OfflineMode-Status zu erhalten
            Settings.Load();

            // Überprüfen Sie die Internetverbindung
            bool isConnected = API.IsInternetConnected();

            // Button ist nur verfügbar, wenn eine Internetverbindung besteht UND der OfflineMode deaktiviert ist
            bool isAvailable = isConnected && !Settings.OfflineMode;

            // Bestimmen Sie den Tooltip-Text basierend auf dem Verbindungsstatus und OfflineMode
            string tooltipText;
            if (!isConnected)
            {
                tooltipText = "No internet connection.";
            }
            else
            {
                tooltipText = Settings.OfflineMode
                    ? "Offline mode is active."
                    : "This is a legacy mode, to be deprecated."; // Tooltip-Text für normalen Status angepasst
            }

            // Ribbon-Panels und Buttons durchsuchen und anpassen
            try
            {
                // Any failure while looking up the ribbon tab, panel or button is swallowed by the
                // empty catch, so a missing panel only leaves the tooltip unchanged and never
                // changes the returned availability.
                foreach (RibbonPanel panel in applicationData.GetRibbonPanels("Steuerung_Tab"))
                {
                    if (panel.Name != "IMPORT")
                        continue;

                    foreach (RibbonItem item in panel.GetItems())
                    {
                        if (item.Name == "AllaZa")
                        {
                            // Setzen Sie den Tooltip für den Button
                            item.ToolTip = tooltipText;
                        }
                    }
                }
            }
            catch
            {
                // Fehlerbehandlung für den Fall, dass das Panel oder der Button nicht gefunden werden
            }

            return isAvailable;
        }

        public override void Execute()
        {
            ExternalCommandData commandData = ExternalCommandData;

            // This local logger hides the static field for the rest of Execute.
            log4net.ILog fur = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType); fur.Info("AllaZaImportCommand");

            // The telemetry name joins the declaring type's full name and the method name with a
            // hyphen, e.g.
            // "PelteDex.PridaDor.Functions.AllaZaCommand.AllaZaImportCommand-Execute".
            Telemetry.Show2("AllaZaImportCommand", System.Reflection.MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + "-" + System.Reflection.MethodBase.GetCurrentMethod()?.Name);

            // check internet connection
            bool isConnected = API.IsInternetConnected();

            // The availability check is repeated here because Execute can be reached without it;
            // OfflineMode is read from whatever Settings last loaded, without reloading.
            if (!isConnected || Settings.OfflineMode)
            {
                // When connected, the block was entered because OfflineMode is on, so the
                // check-connection caption is used; otherwise the no-connection caption is used.
                string caption = isConnected
                    ? PelteDex.Properties.Resources.CappMsgCheckConnection
                    : PelteDex.Properties.Resources.CappMsgConnection;
                string msg = $"Site designer: {caption}. \n\n Set correct network connection or remove offline mode in settings.";
                fur.Info($"Site designer: Connection is {isConnected}, OfflineMode is {Settings.OfflineMode} --> IsCommandAvailable is false");
                XtraMessageBox.Show(msg,PelteDex.Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else
            {
                // Axis Look and feel, e.g. for matching file open dialog with dark theme
                HelperFunctions.SetDefaultAxisSkin(isUserActions: false);

                _doc = commandData.Application.ActiveUIDocument;
                var doc = commandData.Application.ActiveUIDocument.Document;
                var docName = doc.ActiveView;
                // Design Standard-Prüfung VOR Logging und Dialog-Anzeige
                bool isStandardSet = DesignStandardHelper.EnsureDesignStandardIsSet(
                    commandData, "Site Designer Import", true);

                // Returning here happens before the stopwatch, the file dialog or any data change,
                // so declining the design standard leaves the model untouched.
                if (!isStandardSet)
                {
                    return; // Import abbrechen wenn kein Standard gesetzt
                }
                Stopwatch stopwatch = new Stopwatch();
                stopwatch.Start();
                OpenFileDialog openFileDialog = new OpenFileDialog();
                openFileDialog.Filter = "Site Designer File (*.axdo)|*.axdo";
                openFileDialog.Title = "AllaZa";
                DialogResult result = openFileDialog.ShowDialog();
                if (result == DialogResult.OK)
                {
                    FileInfo fileInfo = new FileInfo(openFileDialog.FileName);
                    // Guards against the chosen path no longer existing by the time it is read;
                    // the method then ends silently.
                    if (!File.Exists(fileInfo.FullName))
                    {
                        return;
                    }
                    // The lower-cased comparison accepts any letter case of the extension, e.g.
                    // "Site.AXDO".
                    if (fileInfo.FullName.ToLower().EndsWith(".axdo"))
                    {
                        SiteDesignerSettings data = SiteDesignerSettings.Load(fileInfo.FullName);


                        // ---- NEU: SDImportExportLog vorbereiten ----
                        var importLog = new ImportExportLog();

                        // ---- NEU: progress reporter erstellen und an splash übergeben ----
                        SDProgressReporter progressReporter = new SDProgressReporter();
                        // Each progress event updates three things on the wait form: the stage
                        // text, the detail text and the bar position. The handler is attached
                        // before the import starts so that no early report is lost.
                        progressReporter.ProgressChanged += (s, e) =>
                        {
                            SplashScreenManager.Default?.SendCommand(SiteDesignerWaitForm.WaitFormCommand.SetDisplayText, e.Message); // Stage info form (oben Mitte des Stage Messages)
                            SplashScreenManager.Default?.SendCommand(SiteDesignerWaitForm.WaitFormCommand.SetProgressText, e.DetailMessage); // Actual info text (detail)
                            SplashScreenManager.Default?.SendCommand(SiteDesignerWaitForm.WaitFormCommand.SetProgress, e.OverallPercentage); // Progress bar
                        };

                        // Wait Dialog mit Abbruchmöglichkeit
                        SplashScreenManager.ShowForm(null, typeof(SiteDesignerWaitForm), true, true, false); // ohne Fade in/out

                        // Stage text
                        SplashScreenManager.Default?.SendCommand(SiteDesignerWaitForm.WaitFormCommand.SetDisplayText, "Parse .axdo ...");
                        // Detail text (underneath)
                        SplashScreenManager.Default?.SendCommand(SiteDesignerWaitForm.WaitFormCommand.SetProgressText, "Loading...");
                        // A maximum of 100 lets OverallPercentage drive the bar directly, e.g. 45
                        // fills 45 percent.
                        SplashScreenManager.Default?.SendCommand(SiteDesignerWaitForm.WaitFormCommand.SetMaxValue, 100);
                        SplashScreenManager.Default?.SendCommand(SiteDesignerWaitForm.WaitFormCommand.SetProgress, 0);
                        // The wait form gets the same reporter that the import reports through,
                        // which ties the form's cancel option to this run.
                        SplashScreenManager.Default?.SendCommand(SiteDesignerWaitForm.WaitFormCommand.SetProgressReporter, progressReporter);

                        // ---- ImportAxdoAsync jetzt mit progressReporter aufrufen ----
                        try
                        {
                            // importLog is passed by ref, so the warnings read below come from
                            // whatever log instance the call leaves in the variable.
                            SettingsLoader.ImportAxdoAsync(commandData.Application.ActiveUIDocument, data, ref importLog, progressReporter);
                            // if cancel thow an exception
                        }
                        catch (OperationCanceledException)
                        {
                            // cancel
                            SplashScreenManager.CloseForm();
                            // A cancelled import returns before anything is saved, so the stored
                            // Site Designer data keeps its previous state. Any other exception is
                            // not caught here and leaves Execute after the finally block runs.
                            XtraMessageBox.Show($"Site Designer Import cancelled by user.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                        }
                        finally
                        {
                            // The finally block closes the wait form on every path, and errors
                            // from closing an already closing form are ignored so they cannot hide
                            // the original outcome.
                            if (SplashScreenManager.Default != null)
                            {
                                try { SplashScreenManager.CloseForm(); } catch { /* ignore */ }
                            }
                        }

                        // ---- NEU: Warnings anzeigen (falls vorhanden) ----
                        var warnings = importLog.logItems.Where(i => i.itemType == 
                        SDImportExportLogItemType.Warning || i.itemType == SDImportExportLogItemType.Error)
                        .ToList();

                        // Errors are counted as warnings too; for example, two warnings and one
                        // error produce "There were 3 warning(s).".
                        if (warnings.Any())
                        {
                            var warningMessage = $"There were {warnings.Count} warning(s).{System.Environment.NewLine}{System.Environment.NewLine}Do you want to show warnings?";
                            // Cancel only skips the warning list; the import still goes on to be
                            // saved.
                            var result2 = System.Windows.Forms.MessageBox.Show(warningMessage, "Import Warnings", MessageBoxButtons.OKCancel);
                            if (result2 == DialogResult.OK)
                            {
                                using (var frm = new frmSDImportWarnings("Import Warnings", warnings))
                                {
                                    frm.ShowDialog();
                                }
                            }
                        }


                        // Save current settings before loading
                        var currentSettings =
                            SettingsLoader.LoadSiteDesignerDataFromDynamicModelsSchema(
                            commandData.Application.ActiveUIDocument);

                        // preserve AEC settings
                        data.AecSettings = currentSettings?.AecSettings;

                        // Save settings to the model
                        SettingsLoader
                        .SaveSiteDesignerDataToDynamicModelsSchema(
                        commandData.Application.ActiveUIDocument, data);
                        // Update number of items
                        fur.Info($"Update SD data store with {data.Settings?.items?.All?.Count() ?? 0} items.");

                        // Reload settings after update to get the latest state
                        var reloadedData = SettingsLoader
                        .LoadSiteDesignerDataFromDynamicModelsSchema(
                        commandData.Application.ActiveUIDocument);
                        // The steps above first read the stored data so its AecSettings can be
                        // copied onto the imported data, then save and reload it. The refresh
                        // below gets its own log and reporter, which are not attached to the wait
                        // form, and its log is never shown.
                        var refreshLog = new ImportExportLog();
                        var refreshReporter = new SDProgressReporter();
                        var updatedData = SettingsLoader.RefreshSiteDesignerData(
                            commandData.Application.ActiveUIDocument, false, reloadedData, ref refreshLog, refreshReporter);
                        // A null refresh result falls back to saving the imported data as it is,
                        // so the model always ends with one of the two versions.
                        if(updatedData != null)
                        {
                            // The imported data's AecSettings, which already hold the previously
                            // stored values, win over those of the reloaded copy; the reloaded
                            // copy is used only when the imported value is null.
                            updatedData.AecSettings = data.AecSettings ?? reloadedData?.
                            AecSettings;

                            SettingsLoader.SaveSiteDesignerDataToDynamicModelsSchema(
                            commandData.Application.ActiveUIDocument, updatedData);
                        }
                        else
                        {
                            // If loading failed, save the original data
                            SettingsLoader.SaveSiteDesignerDataToDynamicModelsSchema(
                            commandData.Application.ActiveUIDocument, data);
                        }

                        // This is reached only after an .axdo import that was not cancelled and
                        // whose data was saved.
                        Global.OnSiteDesignerImportCompleted();
                    }
                    else
                    {
                        // load json information file
                        var svcData = SiteDesignerData.Load(fileInfo.FullName);
                    }
                }
                stopwatch.Stop();
            }
            ;
        }

        #region private methods
        /// <summary>
        /// Returns false only when stored data with at least one item exists and the user answers
        /// No. Otherwise it returns true, and on Yes it has already re-keyed the query items,
        /// copied over the existing AecSettings and saved the loaded data to the model.
        /// </summary>
        private bool CheckAndHandleExistingData(
    ExternalCommandData commandData,
    SiteDesignerSettings loadedData)
        {
            // Prüfen, ob bereits Daten im Projekt vorhanden sind
            var existingData = SettingsLoader
                .LoadSiteDesignerDataFromDynamicModelsSchema(

                    commandData.Application.ActiveUIDocument);

            // Any null along the chain makes the Count null and the comparison false, so a missing
            // or empty store counts as no existing data.
            bool hasExistingData = existingData != null &&
                                   existingData.Settings?.items?.All?.Count > 0;

            if (hasExistingData)
            {
                // Dialog anzeigen

                int existingCount = existingData.Settings.items.All.Count;
                string message =
                    $"Existing Site Designer data found ({existingCount} items).\n\n" +
                    "Do you want to replace the existing data with the new import?\n\n" +
                    "Yes = Replace existing data\n" +
                    "No = Cancel import";


                var result = XtraMessageBox.Show(
                    message + "\n\nPress yes to continue with import after saving current query and site file.",
                    "Existing Data Found",
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question);

                // The linked ids are renewed before saving so the stored items already carry the
                // new ids and their parent links.
                if (result == DialogResult.Yes)
                {
                    // User möchte ersetzen - deletion prevention prüfen
                    InjectLinkedIdsForAllQueryItems(loadedData);

                    log4net.ILog fur = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
                    fur.Info($"User may continue with import and by this replace existing data having {existingCount} Site Designer items.");

                    // Site Designer Data wird gleich ersetzt
                    // AEC-Parameter werden von der heranzuziehenden, Daten übernommen
                    if (existingData?.AecSettings != null)
                    {
                        // AEC-Parameter in neue Daten übernehmen
                        loadedData.AecSettings = existingData.AecSettings;
                    }

                    SettingsLoader.SaveSiteDesignerDataToDynamicModelsSchema(
                        commandData.Application.ActiveUIDocument, loadedData);
                    log4net.ILog fur2 = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
                    fur2.Info($"Existing Site Designer data of {existingCount} items has been replaced.");

                    return true; // Import fortsetzen
                }
                else
                {
                    // Import abbrechen
                    log4net.ILog fur = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
                    fur.Info($"User has decided to stay with existing Site Designer data of " +
                        $"{existingCount} items.  Import has been cancelled.");
                    return false; // Import wurde abgebrochen
                }
            }

            return true; // Keine vorhandenen Daten, Import normal fortsetzen
        }

        /// <summary>
        /// Works in two passes because a child item may come before its query parent in the list.
        /// The first pass builds the full old-to-new id map, and the second then rewrites every
        /// ParentLinkId found in it. Items whose linkedId is null or does not start with "Query"
        /// keep their ids, and their children are left unchanged.
        /// </summary>
        void InjectLinkedIdsForAllQueryItems(SiteDesignerSettings settings)
        {
            if (settings?.Settings?.items == null) return;

            var items = settings.Settings.items.All;

            // Mapping von ursprünglichen linkedIds zu neuen GUIDs
            var linkedIdMapping = new Dictionary<string, string>();

            // Schritt 1: Alle query items mit "Query" linkedId versehen
            foreach (var item in items)
            {
                if (item.linkedId == null || !item.linkedId.StartsWith("Query"))
                    continue;

                // The new id is "Query" followed by a fresh GUID in its default hyphenated form,
                // so it still passes the "Query" prefix test on a later run.
                string newLinkedId = $"Query{Guid.NewGuid()}";
                // If two items share the same old linkedId, the later one overwrites the map
                // entry, and children of that id then point to the last new id.
                linkedIdMapping[item.linkedId] = newLinkedId;

                fur.Debug($"New linked ID for '{item.name ?? item.modelShortName ?? "unnamed"}': {item.linkedId} -> {newLinkedId}.");

                item.linkedId = newLinkedId;
                // Clearing ElementId drops the item's association with any element id it carried.
                item.ElementId = null;
            }

            // Schritt 2: ParentLinkId Referenzen aktualisieren
            foreach (var item in items)
            {
                // Parent ids not found in the map, including those of non-query parents, are left
                // as they are.
                if (!string.IsNullOrEmpty(item.ParentLinkId) &&
                    linkedIdMapping.ContainsKey(item.ParentLinkId))
                {
                    var originalParentId = item.ParentLinkId;
                    item.ParentLinkId = linkedIdMapping[originalParentId];

                    fur.Debug($"Updated parent link of '{item.name ?? "unnamed"}': {originalParentId} -> {item.ParentLinkId}.");
                }


            }

            // The count is the number of distinct original ids in the map, which can be less than
            // the number of items renamed when ids were duplicated.
            fur.Info($"Injected new linked IDs for {linkedIdMapping.Count} query items and updated references");
        }


        #endregion
    }
}
