/*
 * Imports an exported site-plan settings file into the active Revit document, and only runs with
 * an internet connection and offline mode turned off. Revit calls the availability check to enable
 * or disable the command; that check also rewrites the ribbon button's tooltip. Execute makes sure
 * a design standard is set, asks for a file, and loads its settings. It applies them under a
 * splash form that a progress reporter keeps updated, then reports any warnings or errors. It
 * stores the settings with the document's existing AEC settings, reloads and re-imports them,
 * stores the result and raises a completion notification. A separate path stores the file settings
 * after a prompt when the document holds none and the file has callouts, first giving the callouts
 * new IDs in two passes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;
using PelteDex.PridaDor.Functions.AllaZa.Classes;
using PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerData;
using PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;
using PelteDex.PridaDor.Functions.AllaZa.Functions;
using PelteDex.PridaDor.Functions.AllaZa.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraSplashScreen;
using log4net;
using RevitToolkit.External;
using System.IO;
using System.Windows.Forms;
using static TelnoBex.API;
using Autodesk.Revit.DB;
using PelteDex.PluginSettings;
using PelteDex.RenraBex.Functions;
using System.Diagnostics;
using Settings = PelteDex.PluginSettings.Settings;


namespace PelteDex.PridaDor.Functions.AllaZaCommand
{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class AllaZaImportCommand : ExternalCommand, IExternalCommandAvailability
    {
        public UIDocument _doc = null;
        public AllaZaImportCommand() { }
        /// <summary>
        /// A single logger named after the declaring type, shared by every instance of the command.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        #region IExternalCommandAvailability
        /// <summary>
        /// Reloads Settings on every call, so a change to offline mode takes effect the next time
        /// Revit asks. Returns true only when connected and offline mode is off.
        /// </summary>
        public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
        {
            // Ensure latest offline mode setting is loaded
            Settings.Load();
            bool internetConnected = IsInternetConnected();
            bool available = internetConnected && !Settings.OfflineMode; // enable only when online and not in offline mode
            // Update button tooltip to reflect current state if possible
            string tooltip = internetConnected
                ? (Settings.OfflineMode ? "AllaZa (Offline Mode)" : "Import the latest AllaZa plan")
                : "Import the latest AllaZa plan (disabled - no internet connection)";

            // Updating the tooltip is best effort: any exception is swallowed, so the availability
            // result is still returned.
            try
            {
                var ribbonItems = applicationData.GetRibbonPanels("Axis Companion");
                foreach (var ribbonItem in ribbonItems)
                {
                    // Only the "Import Plan" item inside the "Site Designer" panel gets the
                    // tooltip; every other panel and item is left unchanged.
                    if (ribbonItem.Name != "Site Designer") continue;
                    foreach (var item in ribbonItem.GetItems())
                        if (item.Name == "Import Plan")
                            item.ToolTip = tooltip;
                }
            }
            catch { }

            return available;
        }
        #endregion
        /// <summary>
        /// Runs the whole import in one pass: gate checks, design standard, file choice, applying
        /// settings under a progress form, the warning report, then a store, reload and re-import
        /// cycle that persists the final settings.
        /// </summary>
        public override void Execute()
        {
            var cData = ExternalCommandData;
            const string methodName = "AllaZaCommand";
            log.Info(methodName);
            Telemetry.TrackEvent(methodName, System.Reflection.MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + "." + System.Reflection.MethodBase.GetCurrentMethod()?.Name, null, null);

            var internetConnected = IsInternetConnected();
            if (!internetConnected || Settings.OfflineMode)
            {
                // When both checks fail, the missing connection is the reason reported.
                string reason = !internetConnected
                    ? "No internet connection."
                    : "Offline mode is enabled.";

                log.Info($"Site Designer Import blocked. Internet connected: {internetConnected}, Offline mode: {Settings.OfflineMode}");
                XtraMessageBox.Show(
                    "The AllaZa import requires an internet connection and cannot run in offline mode.\n\n" + reason + "\n\nPlease check your connection and settings, then try again.",
                    "Site Designer Import",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                return;
            }

            HelperFunctions.SetDefaultAxisSkin();

            _doc = cData.Application.ActiveUIDocument;

            Document? doc = cData.Application.ActiveUIDocument.Document;

            Autodesk.Revit.DB.View? view = cData.Application.ActiveUIDocument.Document.ActiveView;

            // Aborts before any file dialog if the design standard cannot be set.
            var standardLoaded = DesignStandardHelper.EnsureDesignStandardIsSet(cData, "Axis Import Plan");
            if (!standardLoaded) return; // Abort if design standards manipulation failed

            var cmdSw = Stopwatch.StartNew();

            var fd = new OpenFileDialog();
            fd.Filter = "AllaZa exports|*.axisexplor";
            fd.Title = "AllaZa";

            DialogResult dr = fd.ShowDialog();
            if (dr == DialogResult.OK)
            {
                FileInfo fi = new FileInfo(fd.FileName);
            // Returns silently if the chosen file no longer exists.
            if (!File.Exists(fi.FullName)) return;

                // The extension check is case-insensitive because the path is lowered first.
                if (fi.FullName.ToLower().EndsWith(".axisexplor"))
                {
                SiteDesignerSettings? fileSettings = SiteDesignerSettings.Load(fi.FullName);
                var importLog = new ImportExportLog2();
                var progress = new SDProgressReporter();
                // Forwards each progress report to the splash form. The null-conditional on
                // Default means reports sent when no form is showing are ignored.
                progress.ProgressChanged += (s, args) =>
                {
                    SplashScreenManager.Default?.SendCommand(SiteDesignerWaitForm.WaitFormCommand.SetDisplayText, args.Message);
                    SplashScreenManager.Default?.SendCommand(SiteDesignerWaitForm.WaitFormCommand.SetProgressText, args.DetailMessage);
                    SplashScreenManager.Default?.SendCommand(SiteDesignerWaitForm.WaitFormCommand.SetProgress, args.OverallPercentage);
                };

                // The form is shown and given a maximum of 100 before ApplySettings runs, so
                // OverallPercentage is read as a percentage.
                SplashScreenManager.ShowForm(null, typeof(SiteDesignerWaitForm), true, true, false);
                SplashScreenManager.Default?.SendCommand(SiteDesignerWaitForm.WaitFormCommand.SetDisplayText, "Preparing Site Designer");
                SplashScreenManager.Default?.SendCommand(SiteDesignerWaitForm.WaitFormCommand.SetProgressText, "");
                SplashScreenManager.Default?.SendCommand(SiteDesignerWaitForm.WaitFormCommand.SetMaxValue, 100);
                SplashScreenManager.Default?.SendCommand(SiteDesignerWaitForm.WaitFormCommand.SetProgress, 0);
                // Hook up progress reporter so the progress form can use it
                SplashScreenManager.Default?.SendCommand(SiteDesignerWaitForm.WaitFormCommand.SetProgressReporter, progress);
                // If the user cancels, ApplySettings throws OperationCanceledException: the form
                // is closed, a notice is shown and nothing is stored. Any other exception
                // propagates after the finally block closes the form.
                try
                {
                    SiteDesignerHelpers.ApplySettings(cData.Application.ActiveUIDocument, fileSettings, ref importLog, progress);
                }
                catch (OperationCanceledException)
                {
                    SplashScreenManager.CloseForm();
                    XtraMessageBox.Show("Site Designer import was cancelled by the user.", "Site Designer Import", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                finally
                {
                    // Also runs on the cancel path after CloseForm there. Closing again is guarded
                    // by the Default check and a swallowed exception.
                    if (SplashScreenManager.Default != null)
                    {
                        try { SplashScreenManager.CloseForm(); } catch { }
                    }
                }

                // Check for warnings/errors after import
                var logItems = importLog.Entries.Where(x => x.itemType == SDImportExportLogItemType.Warning || x.itemType == SDImportExportLogItemType.Error).ToList();
                // Errors count toward the number in the message along with warnings.
                if (logItems.Any())
                {
                    String message = $"{logItems.Count} warnings encountered during import.\r\n\r\nClick Yes will show a detailed report of all warnings\r\n\r\nClicking No will complete the import ignoring warnings.";
                    // OK opens the detailed report and Cancel skips it. Either way, execution
                    // continues to store the settings.
                    bool showuserWarning = MessageBox.Show(message, "Axis", MessageBoxButtons.OKCancel) == DialogResult.OK;
                    if (showuserWarning)
                    {
                        // Open a form and show the warning
                        using (var frm = new frmSDImportWarnings("Axis", logItems))
                        {
                            frm.ShowDialog();
                        }
                    }
                }

                // Save Revit's persistent settings
                var revitSettings = SiteDesignerHelpers.LoadSettings(cData.Application.ActiveUIDocument);
                // Retain Revit_AECSettings for export purposes
                fileSettings.AecSettings = revitSettings?.AecSettings;
                // The file's AEC settings were just replaced by the document's, or by null if the
                // document holds none, so the stored copy keeps the document's AEC data.
                SiteDesignerHelpers.StoreSettings(cData.Application.ActiveUIDocument, fileSettings);

                // Logs 0 when any level of the item chain is null.
                log.Info($"AllaZaCommand - saving settings with {fileSettings.Settings?.items?.All?.Count() ?? 0} items.");
                var storedSettings = SiteDesignerHelpers.LoadSettings(cData.Application.ActiveUIDocument);
                var reimportLog = new ImportExportLog2();
                var reimportProgress = new SDProgressReporter();
                // Re-imports what was just stored, using a fresh log and a reporter that no form
                // listens to, so problems found here are not shown to the user.
                var reimportedSettings = SiteDesignerHelpers.ImportSiteDesignerSettings(cData.Application.ActiveUIDocument, false, storedSettings, ref reimportLog, reimportProgress);
                if (reimportedSettings != null)
                {
                    // Uses the AEC settings from the first store and falls back to the reloaded
                    // copy's when those are null.
                    reimportedSettings.AecSettings = fileSettings.AecSettings ?? storedSettings?.AecSettings;
                    SiteDesignerHelpers.StoreSettings(cData.Application.ActiveUIDocument, reimportedSettings);
                }
                else
                {
                    // When the re-import yields nothing, the first-stored settings are written
                    // again so the document still ends with the file's settings.
                    SiteDesignerHelpers.StoreSettings(cData.Application.ActiveUIDocument, fileSettings);
                }

                // Raised only after the settings have been stored.
                Global.OnSiteDesignerImportCompleted();
                }
                else
                {
                    // Reading Existing file:
                    var file = SiteDesignerData.Load(fi.FullName);
                }
            }

            cmdSw.Stop();
        }
        // Helper: asks to import callouts when Revit holds no settings yet; returns true if the file settings were stored, false otherwise
        private bool HandleSettingsConflict(ExternalCommandData cData, SiteDesignerSettings fileSettings)
        {
                // The document counts as empty when it has no settings or zero items. The callout
                // count takes items whose linkedId starts with "Callout_".
                var existingSettings = SiteDesignerHelpers.LoadSettings(cData.Application.ActiveUIDocument);
                bool revitIsEmpty = existingSettings == null || (existingSettings.Settings?.items?.All?.Count ?? 0) == 0;
                int callouts = fileSettings?.Settings?.items?.All?.Count(x => x.linkedId?.StartsWith("Callout_") == true) ?? 0;
                // Returns false without prompting when the document already has items or the file
                // has no callouts. Example: an empty document and a file with 3 items, 2 of them
                // callouts, leads to a prompt that mentions 2 areas.
                if (!revitIsEmpty || callouts == 0)
                {
                    return false;
                }
                var result = XtraMessageBox.Show($"You are importing a new site plan with {callouts} areas about to overwrite existing Areas.\n" + "Do you want to proceed with the import?",
                        "AllaZa",
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question);
                if (result == DialogResult.Yes)
                {
                    // New callout IDs are made before storing, so the stored plan does not share
                    // linkedIds with the one it was exported from.
                    FixSDCalloutLinkIds(fileSettings);
                    log.Info($"User chose to OVERWRITE existing site designer settings (File callouts: {callouts}).");
                    // Preserve AEC settings on overwrite
                    if (existingSettings?.AecSettings != null)
                    {
                        // The document's AEC settings replace the file's only when they exist;
                        // otherwise the file's are kept.
                        fileSettings.AecSettings = existingSettings.AecSettings;
                    }
                    SiteDesignerHelpers.StoreSettings(cData.Application.ActiveUIDocument, fileSettings);
                    log.Info($"Successfully replaced Revit settings with file settings (with {callouts} callouts).");
                    return true;
                }
                else
                {
                    log.Info($"User chose to KEEP existing site designer settings (File callouts: {callouts}) - import cancelled.");
                    // Declining leaves the document's settings untouched.
                    return false;
                }
        }
        /*
        To fix import conflicts in SD.axisexplor files, it is necessary to generate new GUIDs for any callouts. 
        One challenge is that child items reference their parents by GUID, so when a parent's GUID is changed, 
        the children's references become outdated and no longer point to the correct parent. 
        Without new IDs, callouts remain associated with their original Site Designer project, 
        and subsequent imports see identical linkedIDs and treat the file as the same plan. 

        The code does 2 passes:
        - In the first pass, it generates a new GUID for each callout item and records the old-to-new mapping. 
        - In the second pass, each item whose parent reference points to a changed GUID is assigned the new parent GUID. 
        */
        private void FixSDCalloutLinkIds(SiteDesignerSettings siteSettings)
        {
            // Returns without changes when there is no item collection.
            if (siteSettings?.Settings?.items == null) return;
            var items = siteSettings.Settings.items.All;
            var guidMap = new Dictionary<string, string>(); // Map old GUID to new GUID

            // First pass: assign new GUIDs to all callout items
            foreach (var item in items)
            {
                if (item.linkedId?.StartsWith("Callout_") == true)
                {
                    string oldId = item.linkedId;
                    // The new ID keeps the "Callout_" prefix, so the item is still counted and
                    // renamed as a callout later.
                    string newId = $"Callout_{Guid.NewGuid()}";
                    // If two callouts share an old ID, each gets its own new ID but the map keeps
                    // only the last one, and children are pointed to that one.
                    guidMap[oldId] = newId;
                    log.Debug($"Updated callout linkedId. Plan: {item.name ?? item.modelShortName ?? "Unknown"}, Old ID: {oldId}, New ID: {newId}");
                    item.linkedId = newId;
                    // Clears the recorded element link, so the callout no longer refers to an
                    // element from an earlier import.
                    item.ElementId = null;
                }
            }

            // Second pass: update all items that reference a changed GUID as their parent
            foreach (var item in items)
            {
                // This must run after the first pass finishes, because the map is only complete
                // then; a child listed before its parent would otherwise keep the old parent ID.
                if (!string.IsNullOrEmpty(item.ParentLinkId) && guidMap.ContainsKey(item.ParentLinkId))
                {
                    string oldParentId = item.ParentLinkId;
                    item.ParentLinkId = guidMap[oldParentId];
                    log.Debug($"Updated callout ParentLinkId. Plan: {item.name ?? "Unknown"}, Old ParentId: {oldParentId}, New ParentId: {item.ParentLinkId}");
                }
            }

            // The count is the number of distinct old callout IDs replaced, not the number of
            // children updated.
            log.Info($"FixSDCalloutLinkIds updated {guidMap.Count} items with new GUIDs.");
        }

        // END OF MAIN CLASS
    }
}
