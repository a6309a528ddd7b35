/*
 * Backs the Product Browser's folder and file pickers. It lets the user choose a local folder and
 * stores it in plugin settings, and it reads a chosen Site Designer file to collect product ids.
 * Each public method hands off to a private counterpart that logs its input and, when an exception
 * reaches its catch, logs it and returns false or an empty list. The folder picker creates the
 * start folder if needed, then runs the dialog on its own STA thread and waits for it to close.
 * File selection picks a parser by extension and removes duplicate ids before returning.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using PelteDex.RenraBex.RenraBex.Interfaces.Services;
using PelteDex.RenraBex.RenraBex.Core.Utils;
using PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerData;
using PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;
using PelteDex.PluginSettings;

namespace PelteDex.RenraBex.RenraBex.Services
{
    /// <summary>
    /// Service for handling file dialog operations in the Product Browser
    /// </summary>
    internal sealed class FileDialogService : IFileDialogService
    {
        private readonly ILogger _logger;

        /// <summary>
        /// The constructor rejects a null logger, so every method can log without checking first.
        /// </summary>
        internal FileDialogService(ILogger logger)
        {
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        }

        /// <summary>
        /// Returns (true, picked path) only when the user confirms a folder; otherwise it returns
        /// false together with the unchanged currentPath.
        /// </summary>
        public (bool success, string selectedPath) ShowFolderBrowserDialog(string currentPath, ButtonEdit txt_localFolder)
        {
            return ShowFolderBrowserDialogInternal(currentPath, txt_localFolder);
        }

        /// <summary>
        /// When isSiteDesigner is true, no dialog is shown and the result is (false, empty list).
        /// </summary>
        public (bool success, List<long?> newList) HandleSiteDesignerFileSelection(bool isSiteDesigner)
        {
            return HandleSiteDesignerFileSelectionInternal(isSiteDesigner);
        }

        /// <summary>
        /// Returns true only when the value names a directory that already exists.
        /// </summary>
        public bool UpdateLocalFolderSetting(object editValue)
        {
            return UpdateLocalFolderSettingInternal(editValue);
        }

        /// <summary>
        /// Returns ids straight from the parser, with duplicates kept and in file order, unlike
        /// HandleSiteDesignerFileSelection.
        /// </summary>
        public List<long?> ProcessSiteDesignerSettingsFile(string filePath)
        {
            return ProcessSiteDesignerSettingsFileInternal(filePath);
        }

        public List<long?> ProcessSiteDesignerDataFile(string filePath)
        {
            return ProcessSiteDesignerDataFileInternal(filePath);
        }

        /// <summary>
        /// Shows a folder browser dialog and handles the result
        /// </summary>
        private (bool success, string selectedPath) ShowFolderBrowserDialogInternal(string currentPath, ButtonEdit txt_localFolder)
        {
            try
            {
                _logger.Debug("Showing folder browser dialog with current path: " + currentPath);

                // Create the current path folder if it doesn't exist
                DirectoryInfo directoryInfo = null;
                // A null or empty path also fails Exists, and CreateDirectory then throws, so the
                // user sees the message and gets (false, currentPath).
                if (!Directory.Exists(currentPath))
                {
                    try
                    {
                        directoryInfo = Directory.CreateDirectory(currentPath);
                    }
                    catch
                    {
                        DevExpress.XtraEditors.XtraMessageBox.Show("Specified directory '" + currentPath + "' doesn't exist and could not be created!");
                        return (false, currentPath);
                    }
                }
                else
                {
                    directoryInfo = new DirectoryInfo(currentPath);
                }

                if (directoryInfo != null)
                {
                    // Both locals are captured by the thread's lambda. They are read only after
                    // Join, so the values written inside the thread are visible here.
                    bool isUserSelection = false;
                    string newPath = currentPath;

                    // Show the folder browser dialog on a separate STA thread
                    var thread = new System.Threading.Thread(() =>
                    {
                        // The dialog is created and shown on the worker thread, which needs the
                        // STA apartment set below.
                        var fbd = new FolderBrowserDialog();
                        fbd.SelectedPath = currentPath;
                        fbd.RootFolder = Environment.SpecialFolder.MyComputer;
                        fbd.ShowNewFolderButton = true;
                        // Cancel leaves isUserSelection false. Any other result counts as a
                        // selection and takes the dialog's path.
                        if (fbd.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                        {
                            return;
                        }
                        else
                        {
                            newPath = fbd.SelectedPath;
                            isUserSelection = true;
                            // The text box belongs to the UI thread, so from this worker thread
                            // the update is normally posted with BeginInvoke. If the caller is the
                            // UI thread blocked in Join, the posted update runs only after this
                            // method returns.
                            if (txt_localFolder.InvokeRequired)
                            {
                                txt_localFolder.BeginInvoke((MethodInvoker)delegate { txt_localFolder.EditValue = newPath; });
                            }
                            else
                            {
                                txt_localFolder.EditValue = newPath;
                            }
                        }
                    }
                    );
                    // The apartment state must be set before Start, or the dialog cannot be shown
                    // on this thread.
                    thread.SetApartmentState(System.Threading.ApartmentState.STA);
                    thread.Start();
                    // Join blocks the caller until the dialog closes, which makes the method
                    // synchronous for its caller.
                    thread.Join();
                    return (isUserSelection, newPath);
                }
                else
                {
                    DevExpress.XtraEditors.XtraMessageBox.Show("Specified directory '" + currentPath + "' doesn't exist and could not be created!");
                    return (false, currentPath);
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Error showing folder browser dialog: " + ex.Message, ex);
                return (false, currentPath);
            }
        }

        /// <summary>
        /// Handles file selection for site designer settings and data files
        /// </summary>
        private (bool success, List<long?> fileIds) HandleSiteDesignerFileSelectionInternal(bool isSiteDesigner)
        {
            try
            {
                _logger.Debug($"Handling file selection with isSiteDesigner = {isSiteDesigner}");

                List<long?> fileIds = new List<long?>();

                if (isSiteDesigner) return (false, fileIds);

                // The extension check below sends .asd files to the settings parser and every
                // other file to the data parser.
                var openFileDialog = new OpenFileDialog
                {
                    Filter = "Site Designer Files|*.asd|JSON Files|*.json",
                    Title = "Select Site Designer Settings File"
                };

                if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // A name the dialog returns for a file that no longer exists yields (false,
                    // empty list).
                    if (!File.Exists(openFileDialog.FileName))
                        return (false, fileIds);

                    // The check ignores case, so "Plan.ASD" is read as a settings file, while
                    // "plan.json" or any other name goes to the data parser.
                    if (openFileDialog.FileName.ToLower().EndsWith(".asd"))
                    {
                        fileIds = ProcessSiteDesignerSettingsFileInternal(openFileDialog.FileName);
                    }
                    else
                    {
                        fileIds = ProcessSiteDesignerDataFileInternal(openFileDialog.FileName);
                    }
                }

                // Distinct keeps the first occurrence of each id, and null ids collapse into one.
                // For example, [5, 7, 5, null, null] becomes [5, 7, null]. A cancelled dialog
                // leaves the list empty and returns false.
                if (fileIds?.Count > 0)
                {
                    fileIds = fileIds.Distinct().ToList();
                    return (true, fileIds);
                }
                else
                {
                    return (false, fileIds);
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Error handling file selection: " + ex.Message, ex);
                return (false, new List<long?>());
            }
        }

        /// <summary>
        /// Updates the local folder setting with the selected folder
        /// </summary>
        private bool UpdateLocalFolderSettingInternal(object editValue)
        {
            try
            {
                _logger.Debug($"Updating local folder setting with path: {editValue}");
                // The value is taken by its ToString form, so any edit value whose text is an
                // existing directory is accepted.
                if (editValue != null && Directory.Exists(editValue.ToString()))
                {
                    // Only the setting is written here; the text box itself is updated by the
                    // folder dialog.
                    PluginSettings.Settings.LocalFolder = editValue.ToString();
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                _logger.Error("Error updating local folder setting: " + ex.Message, ex);
                return false;
            }
        }

        /// <summary>
        /// Processes the site designer settings file and extracts file IDs
        /// </summary>
        private List<long?> ProcessSiteDesignerSettingsFileInternal(string filePath)
        {
            try
            {
                _logger.Debug("Processing site designer settings file: " + filePath);

                List<long?> fileIds = new List<long?>();

                // A null result from Load gives an empty list rather than null.
                var siteDesignerSettings = SiteDesignerSettings.Load(filePath);
                if (siteDesignerSettings != null)
                {
                    // add both settings items and physical access controller items
                    if (siteDesignerSettings.Settings?.items?.All != null && siteDesignerSettings.Settings?.items?.All.Count > 0)
                    {
                        // add the main settings items
                        fileIds = siteDesignerSettings.Settings?.items?.All.Select(x => x.piaId)?.ToList();

                        // add the accessories of the settings items
                        var physicalAccessControllerItems = siteDesignerSettings?.Settings?.items?.All?
                            .Where(item => item?.accessories != null && item.accessories.Count > 0)?
                            .SelectMany(item => item.accessories.Select(accessory => accessory.piaId))? // Flatten accessories.piaId
                            .ToList();
                        // Combine the lists
                        fileIds.AddRange(physicalAccessControllerItems);

                        // Ids are collected in a fixed order. First comes each item's piaId, then
                        // the piaIds of those items' accessories, then the readers on side A of
                        // every controller door, then those on side B. For example, two items with
                        // one accessory and one side-A reader give four ids.
                        var settingsItems = new List<SettingsItem>();

                        // add the side A readers from physicalAccessControllers
                        var physicalAccessControllerSettingsItems = siteDesignerSettings?.Settings?.items?.physicalAccessControllers?
                            .Where(pac => pac.doors != null && pac.doors.Count > 0)
                            .SelectMany(pac => pac.doors
                                .Where(door => door.sideA != null && door.sideA.readers?.Count > 0)
                                .SelectMany(door => door.sideA.readers)) // Flatten readers
                            .ToList();
                        // add the side B readers from physicalAccessControllers
                        var physicalAccessControllerSettingsItemsSideB = siteDesignerSettings?.Settings?.items?.physicalAccessControllers?
                            .Where(pac => pac.doors != null && pac.doors.Count > 0)
                            .SelectMany(pac => pac.doors
                                .Where(door => door.sideB != null && door.sideB.readers?.Count > 0)
                                .SelectMany(door => door.sideB.readers)) // Flatten readers
                            .ToList();
                        // Combine the lists if physicalAccessControllerSettingsItems is not null
                        if (physicalAccessControllerSettingsItems != null)
                            settingsItems.AddRange(physicalAccessControllerSettingsItems);
                        // Each reader query is null when physicalAccessControllers is missing, so
                        // each list is added only when present. Doors or sides without readers add
                        // nothing.
                        if (physicalAccessControllerSettingsItemsSideB != null)
                            settingsItems.AddRange(physicalAccessControllerSettingsItemsSideB);

                        // add the items from physicalAccessControllers
                        fileIds.AddRange(settingsItems.Select(x => x.piaId));
                    }
                    // Reader ids are read only when items.All is non-empty. A file with
                    // controllers but no items therefore returns an empty list.
                    return fileIds;
                }
                else
                {
                    return new List<long?>();
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Error processing site designer settings file: " + ex.Message, ex);
                return new List<long?>();
            }
        }

        /// <summary>
        /// Processes the site designer data file and extracts file IDs
        /// </summary>
        private List<long?> ProcessSiteDesignerDataFileInternal(string filePath)
        {
            try
            {
                _logger.Debug("Processing site designer data file: " + filePath);

                List<long?> fileIds = new List<long?>();

                SiteDesignerData siteDesignerData = SiteDesignerData.Load(filePath);
                // A null result from Load and an empty Children list both leave hasChildren false.
                var hasChildren = (siteDesignerData?.Children != null) && siteDesignerData?.Children.Count > 0;
                if (hasChildren)
                {
                    // One ProductId per child, in order. Nulls and duplicates are kept here and
                    // only removed when called through HandleSiteDesignerFileSelection.
                    fileIds = siteDesignerData?.Children?.Select(x => x.ProductId)?.ToList();
                }
                // With no children the empty list created above is returned, never null.
                return fileIds;
            }
            catch (Exception ex)
            {
                _logger.Error("Error processing site designer data file: " + ex.Message, ex);
                return new List<long?>();
            }
        }
    }
}
