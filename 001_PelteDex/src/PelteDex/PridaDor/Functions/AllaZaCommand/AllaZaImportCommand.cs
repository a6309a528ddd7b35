/*
 * Runs a Revit external command that imports a user-chosen .asdsettings file into the active
 * document's extensible storage, and is enabled only while online with offline mode off. Execute
 * checks connectivity and the design standard, then shows a splash form fed by an
 * SDProgressReporter while SiteDesignerStore processes linked files. It then reports warnings, and
 * saves, reloads and processes the stored settings again so that new IDs are persisted.
 * AecSettings already stored in the document are carried across these saves. ShouldRegenerateUUIDs
 * asks whether to replace "uuid:" link IDs when the document holds no stored items, and
 * RegenerateUUIDsForAecItems does the replacement while keeping parent references consistent.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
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
using App = Autodesk.Revit.ApplicationServices.Application;
using SiteDesignerSettings = PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings.SiteDesignerSettings;
using SiteDesignerData = PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerData.SiteDesignerData;
using SettingsItem = PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings.SettingsItem;

namespace PelteDex.PridaDor.Functions.AllaZaCommand
{
    /// <summary>
    /// With manual transaction mode Revit opens no transaction for the command, so any model
    /// changes must happen in transactions started by the called code.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class AllaZaImportCommand : ExternalCommand, IExternalCommandAvailability
    {
        public UIDocument _doc = null;

        #region internal variables
        /// <summary>
        /// One logger, named after this class, is shared by all instances.
        /// </summary>
        private static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        #endregion

        /// <summary>
        /// Returns true only when a connection is reported and offline mode is off. Settings are
        /// reloaded on every call, so a change to offline mode is seen here. In the tooltip choice
        /// a missing connection takes precedence over offline mode.
        /// </summary>
        public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
        {
            PluginSettings.Settings.Load();
            bool isInternetConnected = API.IsInternetConnected();
            bool isCommandAvailable = isInternetConnected && !PluginSettings.Settings.OfflineMode;

            string toolTipString = isInternetConnected
                ? (PluginSettings.Settings.OfflineMode
                    ? "This tool is currently disabled while the plugin is in Offline Mode. Please connect to visibility.axis.com as well as turn off Offline Mode in the AXIS Camera Settings."
                    : "This tool allows you to import models from Site Designer.")
                : "This tool is currently disabled when having no internet connection.";

            // Any exception while walking the named ribbon tab is swallowed, so the availability
            // result is still returned.
            try
            {
                foreach (var panel in applicationData.GetRibbonPanels("AXIS"))
                {
                    if (panel.Name != "AXIS Camera Station Workflow")
                        continue;

                    foreach (var item in panel.GetItems())
                    {
                        // Every item with this name on the matching panel gets the text, not only
                        // the first one.
                        if (item.Name == "AllaZa Import")
                        {
                            item.ToolTip = toolTipString;
                        }
                    }
                }
            }
            catch
            {
            }

            return isCommandAvailable;
        }
        /// <summary>
        /// Ends early without changing the document when offline, when no design standard is set,
        /// or when the file dialog is cancelled.
        /// </summary>
        public override void Execute()
        {
            ExternalCommandData commandData = ExternalCommandData;
            logger.Info("Site Designer Import");
            LogHelper.CatchManager("Site Designer Import", MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + "." + MethodBase.GetCurrentMethod()?.Name, null, null);

            bool isConnected = API.IsInternetConnected();

            // Repeats the availability check because connectivity can change between the button
            // being enabled and the command running.
            if (!isConnected || PluginSettings.Settings.OfflineMode)
            {
                // When both conditions fail, only the missing connection is named.
                string connectionState = !isConnected ? "internet access" : "Offline Mode active";
                logger.Info($"Skipping SD export - IsInternetConnected={isConnected}, OfflineMode={PluginSettings.Settings.OfflineMode}");

                XtraMessageBox.Show(
                    message: "Cannot import Site Designer file. Please check your connection to AXIS Camera Station Pro:\n\n" +
                            $"• {connectionState}", caption: "Unable to Import",
                    buttons: MessageBoxButtons.OK, icon: MessageBoxIcon.Warning);

                return;
            }

            HelperFunctions.SetDefaultAxisSkin();

            _doc = commandData.Application.ActiveUIDocument;
            var doc = commandData.Application.ActiveUIDocument.Document;
            var currentView = doc.ActiveView;
            // A false result stops the command before any file is chosen.
            var standardHasBeenSet = DesignStandardHelper.EnsureDesignStandardIsSet(commandData, DesignStandardHelper.GetStandardFolderName(), true);
            if (!standardHasBeenSet)
            {
                return;
            }

            var stopwatch = new Stopwatch();
            stopwatch.Start();

            OpenFileDialog openFileDialog = new OpenFileDialog();

            // Only .asdsettings files take the import path below; the other extensions go to the
            // else branch.
            openFileDialog.Filter = "AllaZa Files|*.asdsz;*.daxsd;*.asdsettings";
            openFileDialog.Title = "AllaZa Import";
            var result = openFileDialog.ShowDialog();
            if (result == DialogResult.OK)
            {
                // Get the selected file path
                FileInfo selectedFile = new FileInfo(openFileDialog.FileName);

                // Only proceed if file exists
                if (File.Exists(selectedFile.FullName))
                {
                    // ToLower makes the extension check case-insensitive, so ".ASDSETTINGS" also
                    // matches.
                    if (selectedFile.FullName.ToLower().EndsWith(".asdsettings"))
                    {
                        SiteDesignerSettings siteDesignerSettings = SiteDesignerSettings.Load(selectedFile.FullName);

                        // importReportData receives log items from HandleLinkedFiles through its
                        // ref parameter; its Warning and Error entries are reported afterwards.
                        var importReportData = new ImportExportLogger();
                        var progressReporter = new SDProgressReporter();
                        // Forwards each progress event to the splash form; the null check skips
                        // updates when no splash form is showing.
                        progressReporter.ProgressChanged += (s, e) =>
                        {
                            if (SplashScreenManager.Default != null)
                            {
                                SplashScreenManager.Default.SendCommand(SiteDesignerWaitForm.WaitFormCommand.SetDisplayText, e.Message);
                                SplashScreenManager.Default.SendCommand(SiteDesignerWaitForm.WaitFormCommand.SetProgressText, e.DetailMessage);
                                SplashScreenManager.Default.SendCommand(SiteDesignerWaitForm.WaitFormCommand.SetProgress, e.OverallPercentage);
                            }
                        };

                        // Starting text and a 0–100 progress range are sent before any work
                        // begins, and the reporter itself is handed to the form.
                        SplashScreenManager.ShowForm(null, typeof(SiteDesignerWaitForm), true, true, false);
                        SplashScreenManager.Default?.SendCommand(SiteDesignerWaitForm.WaitFormCommand.SetDisplayText, "Importing Settings...");
                        SplashScreenManager.Default?.SendCommand(SiteDesignerWaitForm.WaitFormCommand.SetProgressText, "Processing .asdsettings file");
                        SplashScreenManager.Default?.SendCommand(SiteDesignerWaitForm.WaitFormCommand.SetMaxValue, 100);
                        SplashScreenManager.Default?.SendCommand(SiteDesignerWaitForm.WaitFormCommand.SetProgress, 0);
                        SplashScreenManager.Default?.SendCommand(SiteDesignerWaitForm.WaitFormCommand.SetProgressReporter, progressReporter);

                        try
                        {
                            // Exceptions other than OperationCanceledException propagate out of
                            // Execute after the finally block closes the splash form.
                            SiteDesignerStore.HandleLinkedFiles(commandData.Application.ActiveUIDocument, siteDesignerSettings, ref importReportData, progressReporter);
                        }
                        catch (OperationCanceledException)
                        {
                            SplashScreenManager.CloseForm();
                            XtraMessageBox.Show(Constant.ImportCanceled, Constant.CaptionInformation, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                        }

                        finally
                        {
                            if (SplashScreenManager.Default != null)
                            {
                                try
                                {
                                    SplashScreenManager.CloseForm();
                                }
                                catch
                                {
                                    // Ignore errors when closing splash screen
                                }
                            }
                        }

                        // Only Warning and Error entries are counted. OK opens the detail form and
                        // Cancel skips it.
                        var importWarnings = importReportData.LogItems.Where(a => a.itemType == SDImportExportLogItemType.Warning || a.itemType == SDImportExportLogItemType.Error).ToList();
                        if (CollectionHelpers.HasItems(importWarnings))
                        {
                            string message = $"{importWarnings.Count} item(s) have issues.  Please see log for details.";

                            var dialogResult = MessageBox.Show(message, "AXIS Import", MessageBoxButtons.OKCancel);
                            if (dialogResult == DialogResult.OK)
                            {
                                using (var frm = new PelteDex.PridaDor.Functions.AllaZa.Forms.frmSDImportWarnings("AXIS Import", importWarnings))
                                {
                                    frm.ShowDialog();
                                }
                            }
                        }

                        // Update and save settings including AEC Settings
                        var loadedSettings =
                        SiteDesignerStore.LoadSettingsXmlFromExtensibleStorage(commandData.Application.ActiveUIDocument);
                        // The AecSettings read from the file are replaced by the ones stored in
                        // the document, or by null when nothing is stored.
                        siteDesignerSettings.AecSettings = loadedSettings?.AecSettings; //ensure Aec Settings is preserved if available

                        // The settings are persisted before the second pass because that pass
                        // reads from storage, not from this object.
                        SiteDesignerStore.SaveSettingsXmlToExtensibleStorage(commandData.Application.ActiveUIDocument, siteDesignerSettings);

                        logger.Info($"Saved SD settings with {siteDesignerSettings.Settings?.items?.All?.Count() ?? 0} items");

                        //Reload so we can add the new items with their IDs

                        var refreshedSettings = SiteDesignerStore.LoadSettingsXmlFromExtensibleStorage(commandData.Application.ActiveUIDocument);
                        // A fresh reporter and logger are used, and no splash form is shown for
                        // this pass.
                        var copyProgressReporter = new SDProgressReporter();
                        var reporter = new ImportExportLogger();
                        // When this returns null, the else branch saves the same settings again
                        // unchanged.
                        var updatedSettings = SiteDesignerStore.HandleLinkedFilesFromSDsettings(commandData.Application.ActiveUIDocument, false, refreshedSettings, ref reporter, copyProgressReporter);

                        if (updatedSettings != null)
                        {
                            //ensure these values are not lost
                            updatedSettings.AecSettings = siteDesignerSettings.AecSettings ?? refreshedSettings?.AecSettings;

                            // Save the settings with new Id's
                            SiteDesignerStore.SaveSettingsXmlToExtensibleStorage(commandData.Application.ActiveUIDocument, updatedSettings);
                        }
                        else
                        {
                            // Save the settings with new Id's
                            SiteDesignerStore.SaveSettingsXmlToExtensibleStorage(commandData.Application.ActiveUIDocument, siteDesignerSettings);
                        }

                        // Notify other plugins (e.g. Billing Counter) that an import has completed
                        Global.OnSiteDesignerImportCompleted();

                    }
                    else
                    {
                        // Load the file
                        var siteDesignerData = SiteDesignerData.Load(selectedFile.FullName);
                    }
                }
            }

            stopwatch.Stop();
        }

        /// <summary>
        /// Returns true only when the document has no stored items, the incoming settings have at
        /// least one linkedId starting with "uuid:", and the user picks Yes; only in that case are
        /// the settings rewritten and saved here. Example: an empty document and 3 such items give
        /// itemCount 3 and a prompt, while a document with any stored item returns false without
        /// prompting.
        /// </summary>
        private bool ShouldRegenerateUUIDs(ExternalCommandData commandData, SiteDesignerSettings settings)
        {
            var existingSettings = SiteDesignerStore.LoadSettingsXmlFromExtensibleStorage(commandData.Application.ActiveUIDocument);
            // Null stored settings and a null or empty item list both count as having no items.
            bool documentHasNoItems = existingSettings == null || (existingSettings.Settings?.items?.All?.Count ?? 0) == 0;
            int itemCount = settings?.Settings?.items?.All?.Count(i => i.linkedId != null && i.linkedId.StartsWith("uuid:")) ?? 0;

            if (!documentHasNoItems || itemCount == 0)
                return false;

            var result = XtraMessageBox.Show(
                $"This Site Designer file contains {itemCount} items with Link IDs that conflict with existing items in this Revit project.\n\n" +
                "To prevent conflicts, we recommend generating new Link IDs for the imported items.\n\n" +
                "Would you like to generate new UUIDs for the imported items?\n\n" +
                "• Yes: Generate new Link IDs (recommended)\n" +
                "• No: Keep existing Link IDs (may cause conflicts)",
                "Link ID Conflict Detected",
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Question);

            if (result == DialogResult.Yes)
            {
                RegenerateUUIDsForAecItems(settings);
                logger.Info($"Regenerated UUIDs for {itemCount} imported items");

                // AecSettings are copied from storage only when stored ones exist; otherwise those
                // from the file are kept.
                if (existingSettings?.AecSettings != null)
                {
                    settings.AecSettings = existingSettings.AecSettings;
                }

                SiteDesignerStore.SaveSettingsXmlToExtensibleStorage(commandData.Application.ActiveUIDocument, settings);
                logger.Info($"Saved settings after regenerating {itemCount} Link IDs");
                return true;
            }
            else
            {
                logger.Info($"Proceeding with original UUIDs for {itemCount} imported items");
                return false;
            }
        }
        /// <summary>
        /// Gives each item whose linkedId starts with "uuid:" a new "uuid:&lt;guid&gt;" ID and
        /// clears its ElementId. It then repoints any ParentLinkId that referred to a replaced ID.
        /// Items with other linkedIds, and children pointing at them, are left unchanged.
        /// </summary>
        private void RegenerateUUIDsForAecItems(SiteDesignerSettings settings)
        {
            if (settings?.Settings?.items == null) return;

            var uuidMapping = new Dictionary<string, string>();

            // First pass: Generate new UUIDs and create mapping
            foreach (var item in settings.Settings.items.All)
            {
                if (item.linkedId != null && item.linkedId.StartsWith("uuid:"))
                {
                    string oldLinkId = item.linkedId;
                    string newLinkId = $"uuid:{Guid.NewGuid()}";

                    // If two items share an old ID, each gets its own new ID, but the mapping
                    // keeps the last one, so children point to that one.
                    uuidMapping[oldLinkId] = newLinkId;
                    logger.Debug($"UUID Mapping: {item.name ?? item.modelShortName} -> {oldLinkId} -> {newLinkId}");

                    // Update item
                    item.linkedId = newLinkId;

                    // Clear ElementId since it's now invalid
                    item.ElementId = null;
                }
            }

            // Second pass: Update parent references
            foreach (var item in settings.Settings.items.All)
            {
                // Example: a parent renamed from "uuid:a" to "uuid:b" turns a child's ParentLinkId
                // "uuid:a" into "uuid:b". A ParentLinkId not in the mapping stays as it is.
                if (!string.IsNullOrEmpty(item.ParentLinkId) && uuidMapping.ContainsKey(item.ParentLinkId))
                {
                    string oldParentId = item.ParentLinkId;
                    item.ParentLinkId = uuidMapping[oldParentId];
                    logger.Debug($"Updated parent reference: {item.name} parent: {oldParentId} -> {item.ParentLinkId}");
                }
            }

            logger.Info($"Regenerated UUIDs for {uuidMapping.Count} items with updated parent references");
        }

    }
}
