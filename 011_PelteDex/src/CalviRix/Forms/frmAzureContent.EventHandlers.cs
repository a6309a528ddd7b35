/*
 * Handlers for a ribbon form that lists blob items in grids, downloads the selected ones into
 * local folders, and fills in display fields for content items. A refresh download either walks
 * the containers returned by GetSelectedItems(true) or, when none are returned, the Images or
 * Installers list chosen by the current tab caption. Search and the image-matching button share
 * one rule: an image belongs to a content item when the text between "resource_" and the next
 * underscore in the image's local file name equals the item's Id. Download progress is written to
 * ggv.Caption, and the form's settings are saved after every refresh attempt.
 */
using AzureBlobRestAPI;
using AzureBlobRestAPI.DataTypes.Classes;
using PelteDex;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace CalviRix.Forms
{
    public partial class frmAzureContent : RibbonForm
    {

        #region ?? Event Handlers
        /// <summary>
        /// Downloads every selected blob of the current view. Each container's files go into a
        /// subfolder named after the container, while images and installers each go into one flat
        /// folder. Any exception ends the whole run at that point and is shown in a message box.
        /// </summary>
        private void _barButtonItem_Refresh(object s, ItemClickEventArgs e)
        {
            try
            {
                LanvaBexItemCollection _revitmetadata;
                DirectoryInfo dir;
                int progress;
                List<LanvaBexItemCollection> containers = GetSelectedItems(true);


                // An empty list means no content container is in play, so the tab caption decides
                // the source. The captions are compared as exact strings, so a tab with any other
                // caption downloads nothing.
                if (containers.Count > 0)
                {
                    foreach (LanvaBexItemCollection _container in containers)
                    {
                        _revitmetadata = _container;

                        List<LanvaBexFileItem> blobitems = _revitmetadata.Files.Where(fps => fps.Selected).ToList();

                        // DirectoryInfo.Create does nothing if the folder already exists, so the
                        // Exists test below fails only if creation had no effect.
                        dir = new DirectoryInfo(System.IO.Path.Combine(PelteDex.RenraBex.Settings.LocalAzureContentFolder, _revitmetadata.Container));
                        dir.Create();

                        if (dir.Exists)
                        {
                            progress = 0;

                            foreach (LanvaBexFileItem blobItem in blobitems)
                            {
                                progress++;
                                // The counter is 1-based, so the third of five files reads
                                // "Downloading file 3 of 5" followed by the blob name.
                                ggv.Caption = string.Format("Downloading file {0} of {1} {2}", progress, blobitems.Count, blobItem.BlobName);

                                // Items without a blob name are skipped but still counted in the
                                // progress numbers.
                                if (!string.IsNullOrEmpty(blobItem.BlobName))
                                {
                                    FileInfo file = new FileInfo(System.IO.Path.Combine(dir.FullName, blobItem.BlobName));

                                    bool Refresh = false;
                                    // The metadata returned by the download replaces the item's
                                    // metadata.
                                    blobItem.Metadata = HelperFunctions.DownloadBlob(_revitmetadata.Container, blobItem, out Refresh, null);
                                    // Pumps pending window messages so the caption update is
                                    // painted between downloads, which would otherwise run without
                                    // a repaint.
                                    Application.DoEvents();
                                }
                            }
                        }
                    }
                }
                else
                {
                    if (ggj.SelectedTabPage.Text == "Images")
                    {
                        List<LanvaBexImageItem> blobitems = gfs.Where(fps => fps.Selected).ToList();

                        dir = new DirectoryInfo(PelteDex.RenraBex.Settings.LocalAzureImagesFolder);
                        dir.Create();

                        if (dir.Exists)
                        {
                            progress = 0;

                            foreach (LanvaBexImageItem blobItem in blobitems)
                            {
                                progress++;
                                ggv.Caption = string.Format("Downloading file {0} of {1} {2}", progress, blobitems.Count, blobItem.BlobName);

                                if (!string.IsNullOrEmpty(blobItem.BlobName))
                                {
                                    FileInfo file = new FileInfo(System.IO.Path.Combine(dir.FullName, blobItem.BlobName));

                                    bool Refresh = false;
                                    blobItem.Metadata = HelperFunctions.DownloadBlob(gfz, blobItem, out Refresh, null);

                                    Application.DoEvents();
                                }
                            }
                        }
                    }
                    else if (ggj.SelectedTabPage.Text == "Installers")
                    {
                        List<LanvaBexInstallerItem> blobitems = gft.Where(fps => fps.Selected).ToList();

                        dir = new DirectoryInfo(PelteDex.RenraBex.Settings.LocalAzureInstallsFolder);
                        dir.Create();

                        if (dir.Exists)
                        {
                            progress = 0;

                            foreach (LanvaBexInstallerItem blobItem in blobitems)
                            {
                                progress++;
                                ggv.Caption = string.Format("Downloading file {0} of {1} {2}", progress, blobitems.Count, blobItem.BlobName);

                                if (!string.IsNullOrEmpty(blobItem.BlobName))
                                {
                                    FileInfo file = new FileInfo(System.IO.Path.Combine(dir.FullName, blobItem.BlobName));

                                    bool Refresh = false;
                                    blobItem.Metadata = HelperFunctions.DownloadBlob(gga, blobItem, out Refresh, null);
                                    Application.DoEvents();
                                }
                            }
                        }

                    }
                }
                // Appended straight onto the last progress text, or onto the previous caption when
                // nothing was downloaded.
                ggv.Caption = ggv.Caption + "Done";
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show(ex.Message);
            }
            finally
            {
                // Runs after success and after a caught exception alike.
                Settings_Save(false);
            }
        }

        /// <summary>
        /// Fills in the family names, file names, images and versions of the content items
        /// </summary>
        private void Search()
        {
            Stopwatch stopwatch = new Stopwatch();
            stopwatch.Start();

            try
            {
                PelteDex.RenraBex.RegisterBase.ReadFromLocalMachineRegistry(Global.registryPath, "ipconfigname");
                PelteDex.RenraBex.RegisterBase.ReadFromLocalMachineRegistry(Global.registryPath, "ipconfigmode");

                List<LanvaBexItemCollection> containers = GetSelectedItems(false);

                foreach (LanvaBexItemCollection _container in containers)
                {
                    LanvaBexItemCollection _revitmetadata = _container;
                    // When no file in a container is selected every file is processed. Once at
                    // least one is selected, only the selected files are processed.
                    bool hasSelection = _revitmetadata.Files.Where(fps => fps.Selected).Count() > 0;

                    foreach (LanvaBexFileItem x in _revitmetadata.Files)
                    {
                        bool include = hasSelection ? x.Selected : true;
                        if (!include)
                        {
                            continue;
                        }

                        // Package lookup runs only for selected files or files that have no Id
                        // yet. Image and version filling below apply to every included file.
                        if (x.Selected || string.IsNullOrEmpty(x.Id))
                        {
                            // The package definition is the first entry in gfu whose slug equals
                            // the blob name. Nothing is filled from it when no entry matches.
                            TelnoBex.PIAAPI.Classes.DataSource.ItemCompact packageDefinition = gfu.Where(a => a.slug == x.BlobName).FirstOrDefault();

                            if (packageDefinition != null)
                            {
                                // An existing family name is kept, so a second search does not
                                // overwrite it.
                                if (string.IsNullOrEmpty(x.FamilyName))
                                {
                                    if (packageDefinition.name != null)
                                    {
                                        x.FamilyName = TelnoBex.PIAAPI.Renverel.revit._filename(packageDefinition.Category, packageDefinition.name);
                                        // Spaces become underscores, so "Office Chair" turns into
                                        // "Office_Chair".
                                        x.FamilyName = x.FamilyName.Replace(' ', '_');
                                        if (string.IsNullOrEmpty(x.FamilyName))
                                        {
                                            // Falls back to the package name with the same space
                                            // replacement when the computed name is empty.
                                            x.FamilyName = packageDefinition?.name?.Replace(' ', '_');
                                        }

                                        // Set the name of the file - Is this a Revit family or a Revit project?
                                        if (x?.LocalFile?.Name?.ToLower().Contains("rfa") == true || x?.LocalFile?.Name?.ToLower().Contains(".rfa") == true)
                                        {
                                            // The "rfa" test also matches anything ".rfa" would,
                                            // and it matches "rfa" anywhere in the lower-cased
                                            // name. "Desk.RFA" gives FamilyName + ".rfa". A name
                                            // containing neither "rfa" nor "rvt" leaves
                                            // FamilyFileName unchanged.
                                            x.FamilyFileName = x.FamilyName + ".rfa";
                                        }
                                        else if (x?.LocalFile?.Name?.ToLower().Contains("rvt") == true || x?.LocalFile?.Name?.ToLower().Contains(".rvt") == true)
                                        {
                                            x.FamilyFileName = x.FamilyName + ".rvt";
                                        }
                                    }
                                }
                            }
                        }

                        // Get the image for the asset
                        if (string.IsNullOrEmpty(x.Image))
                        {
                            // GetImageMatch may also assign x.Id as a side effect when it was
                            // null.
                            x.Image = GetImageMatch(x);
                        }

                        // Add the version string
                        if (string.IsNullOrEmpty(x.Version))
                        {
                            // The version defaults to the container name.
                            x.Version = _revitmetadata.Container;
                        }
                    }

                    // Refreshes the grid bound to this container, if one exists, after its files
                    // have been updated.
                    GridView view = GetGridViewForContainer(_revitmetadata.Container);
                    view?.RefreshDataSource();
                }

                stopwatch.Stop();

            }
            catch (Exception ex)
            {
                XtraMessageBox.Show(ex.Message);

            }
            // Runs even after an exception, so rows changed before the failure are still shown.
            ggm.RefreshDataSource();
        }

        private void _barButtonItem_Search(object s, ItemClickEventArgs e)
        {
            Search();
        }


        /// <summary>
        /// Get the image from the Images Library assembly row
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        public string GetImageMatch(LanvaBexFileItem file)
        {
            LanvaBexImageItem row;
            Dictionary<string, string> imageMatches = new Dictionary<string, string>();

            foreach (LanvaBexImageItem azureBlobImageItem in gfs)
            {
                row = azureBlobImageItem;
                // The lookbehind and lookahead keep "resource_" and the trailing underscore out of
                // the value. "resource_4f2a_front.png" yields "4f2a", and a name without a later
                // underscore yields no match.
                string pattern = @"(?<=resource_)[a-zA-Z0-9]*(?=_)";

                string input = row?.LocalFile?.Name;
                // An image row without a local file is matched against an empty name and gives
                // no key.
                Match match = Regex.Match(input ?? string.Empty, pattern);

                if (match.Success)
                {
                    // When several images share an Id, the first row in gfs wins.
                    if (!imageMatches.ContainsKey(match.Value))
                    {
                        imageMatches.Add(match.Value, row.BlobName);
                    }
                }
            }

            // Only a null Id is derived from the local file. An empty Id is left as is and then
            // skips matching below.
            if (file.Id == null)
            {
                file.Id = GetResourceId(file.LocalFile).ToString();
            }

            if (string.IsNullOrEmpty(file.Image) && !string.IsNullOrEmpty(file.Id))
            {
                string imageFile = string.Empty;
                if (imageMatches.TryGetValue(file.Id, out imageFile))
                {
                    return imageFile;
                }
            }

            return string.Empty;
        }

        private void _tabControl_SelectedPageChanged(object sender, EventArgs e)
        {
            // A grid view exists only for content-container tabs, and only there are ggz and gha
            // enabled. The Images and Installers tabs disable both and refresh their own views.
            if (GetCurrentGridView() != null)
            {
                ggz.Enabled = true;
                gha.Enabled = true;
                GetCurrentGridView()?.RefreshData();
            }
            else if (ggj.SelectedTabPage.Text == "Images")
            {
                ggz.Enabled = false;
                gha.Enabled = false;
                ggn.RefreshData();
            }
            else if (ggj.SelectedTabPage.Text == "Installers")
            {
                ggz.Enabled = false;
                gha.Enabled = false;
                ghr.RefreshData();
            }

            // Runs for every tab change, including tabs that match none of the branches.
            UpdateStatusBar();
        }

        /// <summary>
        /// Assigns the matching images to the content items of the listed containers
        /// </summary>
        private void _barButtonItem_MatchImages(object s, ItemClickEventArgs e)
        {
            Dictionary<string, string> imageMatches = new Dictionary<string, string>();

            foreach (LanvaBexImageItem row in gfs)
            {
                string pattern = @"(?<=resource_)[a-zA-Z0-9]*(?=_)";

                // As in GetImageMatch, an image row without a local file is matched against an
                // empty name and skipped.
                Match match = Regex.Match(row?.LocalFile?.Name ?? string.Empty, pattern);

                // Image rows whose names lack the "resource_<id>_" pattern cannot be matched to
                // any file.
                if (!match.Success)
                {
                    continue;
                }

                if (!imageMatches.ContainsKey(match.Value))
                {
                    imageMatches.Add(match.Value, row.BlobName);
                }
            }

            foreach (LanvaBexItemCollection _container in GetSelectedItems(false))
            {
                foreach (LanvaBexFileItem file in _container.Files)
                {
                    // Missing Ids are derived from the local file here as well, so running this
                    // button first also prepares Ids for a later Search.
                    if (file.Id == null)
                    {
                        file.Id = GetResourceId(file.LocalFile).ToString();
                    }

                    if (string.IsNullOrEmpty(file.Image) && !string.IsNullOrEmpty(file.Id))
                    {
                        string imageFile = string.Empty;
                        if (imageMatches.TryGetValue(file.Id, out imageFile))
                        {
                            file.Image = imageFile;
                        }
                    }
                }

                // Each container's view is refreshed after all of its files are processed, not per
                // file.
                GetViewForContainer(_container.Container)?.RefreshData();
            }
        }

        /// <summary>
        /// This and the following watcher and clear handlers have empty bodies, so any event routed
        /// to them has no effect.
        /// </summary>
        private void WatcherContent_Error(object sender, ErrorEventArgs e)
        {
        }

        private void WatcherContent_Renamed(object sender, RenamedEventArgs e)
        {
        }

        private void WatcherContent_Deleted(object sender, FileSystemEventArgs e)
        {
        }

        private void WatcherContent_Created(object sender, FileSystemEventArgs e)
        {
        }

        private void WatcherContent_Changed(object sender, FileSystemEventArgs e)
        {
        }

        private void watcherContent_Error(object sender, ErrorEventArgs e)
        {
        }

        private void watcherContent_Deleted(object sender, FileSystemEventArgs e)
        {
        }

        private void watcherContent_Created(object sender, FileSystemEventArgs e)
        {
        }

        private void barEditControl_Clear_Click(object sender, EventArgs e)
        {
        }
        #endregion
    }
}
