/*
 * Toolbar actions and grid styling for a ribbon form that lists blob-backed items. The download
 * action fetches one hash JSON file per PiaItems entry through a temp file, and the family-types
 * refresh reads each item's types text file into its FamilyTypeNames and TypeFileVersion fields.
 * The style handlers color rows and cells by comparing the blob's ContentMD5 with an MD5 of the
 * local copy, by checking PiaItems for a matching category id, and by file-name prefix rules. The
 * tooltip builders repeat the same checks as text. State shared across these members includes
 * PiaItems (read by the static helpers too), imageItems, statusItem and the reused
 * FindReplaceForm.
 */
using CalviRix.Class;
using AzureBlobRestAPI.DataTypes.Classes;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTab;
using TelnoBex.PIAAPI.Classes.DataSource;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using PluginSettings = PelteDex.PluginSettings;

namespace CalviRix.Forms
{
    public partial class frmAzureContent : DevExpress.XtraBars.Ribbon.RibbonForm
    {
        /// <summary>
        /// Downloads one blob per PiaItems entry, named from the item id plus "_hash.json" (id 42
        /// gives "42_hash.json"). The URL is the InstallerFilesURL setting with the blob name
        /// appended by plain string concatenation, so that setting must already end where the blob
        /// name should start.
        /// </summary>
        private void OnDownloadClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                string hashFileSuffix = "_hash.json";

                DirectoryInfo dirInfo = new DirectoryInfo(PelteDex.PluginSettings.Settings.LocalAzureImagesFolder);
                // Create does nothing if the folder is already there and throws if it cannot be
                // made; a throw lands in the catch below. If Exists reads false, the method
                // returns with no message and no status change.
                dirInfo.Create();
                if (dirInfo.Exists == false)
                {
                    return;
                }

                int i = 0;
                foreach (var item in PiaItems)
                {
                    i += 1;
                    // The counter is 1-based, so the third of ten items shows "3/10: name".
                    statusItem.Caption = $"{i}/{PiaItems.Count}: {item.name}";

                    string blobName = item.id + hashFileSuffix;
                    FileInfo destination = new FileInfo(Path.Combine(dirInfo.FullName, blobName));
                    Uri url = new Uri(PelteDex.Properties.Settings.Default.InstallerFilesURL + blobName);

                    // GetTempFileName already returns a full path and creates an empty file there;
                    // Path.Combine with a rooted second argument returns that argument, so
                    // tempFile is that same path.
                    string tempFile = Path.Combine(Path.GetTempPath(), Path.GetTempFileName());
                    // DownloadToFile swallows its own errors, so one failed item does not stop the
                    // loop or reach the message box below.
                    DownloadToFile(url, destination.FullName, tempFile);

                    // Downloads run synchronously on the UI thread; pumping messages here lets the
                    // status caption repaint and keeps the form responsive between items.
                    Application.DoEvents();

                }

                // The refresh and the COMPLETE suffix run only when the whole loop finished
                // without an exception.
                RefreshContent(true);

                statusItem.Caption = statusItem.Caption + ": COMPLETE";
            }
            catch (Exception ex)
            {
                // Any exception that escapes the loop, such as a folder or URI error, ends the
                // remaining downloads and is shown as a message.
                DevExpress.XtraEditors.XtraMessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Downloads into tempFile, then has the completion handler move the result to
        /// destinationFile. Every exception is swallowed, so if DownloadFile throws, the copy step
        /// is never reached.
        /// </summary>
        private static void DownloadToFile(Uri url, string destinationFile, string tempFile)
        {
            // The handler's sourcePath and targetPath must be set before OnCopyCompleted is
            // called, because that call is what copies the file.
            FileCopyCompletionHandler handler = new FileCopyCompletionHandler();
            handler.sourcePath = tempFile;
            handler.targetPath = destinationFile;

            using (WebClient client = new WebClient())
            {
                try
                {
                    // A null url skips both the download and the copy.
                    if (url != null)
                    {
                        // The download is written to the temp path. The synchronous DownloadFile
                        // raises no DownloadFileCompleted, so the handler is called here to copy it
                        // to the destination, its targetPath.
                        client.DownloadFile(url, handler.sourcePath);
                        handler.OnCopyCompleted(client, new AsyncCompletedEventArgs(null, false, null));
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// For every file in every collection, finds the matching types text file, reads it and
        /// stores its type names and version on the item. Items without a readable file keep their
        /// earlier values. A file without a version gets the "[no version]" marker, which
        /// StyleFileCell and GetColumnTooltip look for.
        /// </summary>
        private void RefreshFamilyTypes(object sender, ItemClickEventArgs e)
        {
            Stopwatch stopwatch = new Stopwatch();
            stopwatch.Start();

            int i = 0;
            foreach (LanvaBexItemCollection topLevel in GetItemCollections(false))
            {

                foreach (LanvaBexFileItem item in topLevel.Files)
                {
                    i += 1;
                    statusItem.Caption = $"{topLevel.Container}/{i}/{topLevel.Files.Count}: {item.BlobName}";

                    // Null means no types file could be matched for this item; see
                    // GetLocalFamilyFile.
                    FileInfo typesFile = GetLocalFamilyFile(item, topLevel);

                    if (typesFile == null) continue;
                    if (typesFile.Exists == false) continue;

                    FamilyTypesFile contents = FamilyTypesFile.Read(typesFile);
                    item.FamilyTypeNames = contents.FamilyTypeNames;
                    if (contents.HasVersion)
                    {
                        item.TypeFileVersion = contents.Version;
                    }
                    else
                    {
                        // This exact string is the marker tested elsewhere, so it must stay
                        // identical in all three places.
                        item.TypeFileVersion = "[no version]";
                    }
                }

                // The grid is found by the collection's container name and refreshed so the new
                // values show; if no grid has that name, nothing happens.
                FindGridControlByName(topLevel.Container)?.RefreshDataSource();
            }
            stopwatch.Stop();
            statusItem.Caption = statusItem.Caption + ": COMPLETE";
        }

        /// <summary>
        /// An item whose local file extension contains "txt" is its own types file. Any other item
        /// is matched to a file in the same collection named "_AxisTypeNames/" plus its blob name
        /// without folder or extension plus ".txt". For example, "fam_Door.rfa" maps to
        /// "_AxisTypeNames/fam_Door.txt". With several matches the first one wins, and with none
        /// the result is null.
        /// </summary>
        private FileInfo GetLocalFamilyFile(LanvaBexFileItem item, LanvaBexItemCollection topLevel)
        {
            FileInfo typesFile = null;

            if (item.LocalFile.Extension.Contains("txt"))
            {
                typesFile = item.LocalFile;
            }
            else
            {
                var txtFile = topLevel.Files.Where(x => x.BlobName == $"_AxisTypeNames/{Path.GetFileNameWithoutExtension(item.BlobName)}.txt").FirstOrDefault();

                if (txtFile != null)
                {
                    typesFile = txtFile.LocalFile;
                }
            }

            return typesFile;
        }

        private void SaveSettingsClick(object sender, ItemClickEventArgs e)
        {
            // Settings are reloaded first so the save writes the current stored values plus the
            // checkbox state, not stale in-memory values.
            PelteDex.PluginSettings.Settings.Load();
            PelteDex.RenraBex.Settings.UseTxtVersion = useFileVersion.Checked;
            PelteDex.PluginSettings.Settings.Save();
        }

        /// <summary>
        /// Reads the row from imagesView whatever grid raised the event; rows that are not image
        /// items keep their default style.
        /// </summary>
        private void StyleImageRow(object sender, RowStyleEventArgs e)
        {
            LanvaBexImageItem azureBlob = imagesView.GetRow(e.RowHandle) as LanvaBexImageItem;
            if (azureBlob == null) return;
            ApplyFileStatusColor(e, azureBlob);
        }

        /// <summary>
        /// Applies the status colors, then turns the background light yellow when no item in the
        /// bound list has a FamilyName equal to this row's local file name, or when every item
        /// does. A one-item list whose name matches therefore turns yellow, because no item
        /// differs. Only the background is replaced; the status foreground stays.
        /// </summary>
        private void HighlightDuplicateRows(object sender, RowStyleEventArgs e)
        {
            GridView grid = sender as GridView;
            LanvaBexFileItem azureBlob = grid?.GetRow(e.RowHandle) as LanvaBexFileItem;
            if (azureBlob == null) return;

            ApplyFileStatusColor(e, azureBlob);

            //check for errors
            {
                string fileName = Path.GetFileNameWithoutExtension(azureBlob.LocalFile.FullName);
                // If the grid's data source is not a BindingList of file items, the yellow check
                // is skipped.
                BindingList<LanvaBexFileItem> bindingList = grid.GridControl?.DataSource as BindingList<LanvaBexFileItem>;


                if (bindingList != null && (!bindingList.Any(x => x.FamilyName == fileName) || !bindingList.Any(x => x.FamilyName != fileName)))
                {
                    e.Appearance.BackColor = Color.LightYellow;
                }
            }


        }

        /// <summary>
        /// Chooses one of three row colorings: red when the local file's MD5 differs from the
        /// blob's, green when they match, and brown on yellow for a local file with no blob name.
        /// The purple check runs last and overrides them when the item's family category id matches
        /// no PiaItems id. Ids are compared as strings. Each call reads and hashes the whole local
        /// file.
        /// </summary>
        private static void ApplyFileStatusColor(RowStyleEventArgs e, LanvaBexItemBase azureBlob)
        {

            if (azureBlob.LocalFile.Exists && azureBlob.Blob?.Properties != null)
            {
                // ContentMD5 holds base64 digest bytes; they become lowercase hex with no dashes,
                // so bytes 0x0A 0xFF give "0a" plus "ff", that is "0aff".
                string blobHash = BitConverter.ToString(Convert.FromBase64String(azureBlob.Blob.Properties.ContentMD5)).Replace("-", string.Empty).ToLowerInvariant();
                string localHash = AzureBlobRestAPI.HelperFunctions.CalculateMD5(azureBlob.LocalFile.FullName);

                bool modified = blobHash != localHash;

                if (modified == true)
                {
                    e.Appearance.ForeColor = Color.IndianRed;
                    e.Appearance.BackColor = Color.MistyRose;
                }
                else
                {
                    e.Appearance.ForeColor = Color.SeaGreen;
                    e.Appearance.BackColor = Color.Honeydew;
                }
            }
            else if (azureBlob.LocalFile.Exists && string.IsNullOrEmpty(azureBlob?.Blob?.Name))
            {
                //local file but no azure file
                e.Appearance.ForeColor = Color.Brown;
                e.Appearance.BackColor = Color.LightYellow;
            }

            LanvaBexFileItem azureBlobFile = azureBlob as LanvaBexFileItem;
            if (azureBlobFile?.FamilySample != null)
            {
                bool missing = !PiaItems
                                    .Where(x => x.id.ToString() == azureBlobFile.FamilySample.Family.Category.Id.ToString())
                                    .Any();

                if (missing == true)
                {
                    e.Appearance.ForeColor = Color.White;
                    e.Appearance.BackColor = Color.Purple;
                }
            }



        }

        /// <summary>
        /// Builds the status text for the same cases ApplyFileStatusColor colors, in the same
        /// order. Messages are joined with no separator, and the result is empty when no case
        /// applies.
        /// </summary>
        static string GetFileStatusText(LanvaBexItemBase azureBlob)
        {
            string tooltip = string.Empty;

            if (azureBlob.LocalFile.Exists && azureBlob.Blob.Properties != null)
            {
                //File is downloaded on the local computer

                string blobMiniHash = BitConverter.ToString(System.Convert.FromBase64String(azureBlob.Blob.Properties.ContentMD5)).Replace("-", string.Empty).ToLowerInvariant();
                string localFileMiniHash = AzureBlobRestAPI.HelperFunctions.CalculateMD5(azureBlob.LocalFile.FullName);


                bool modified = blobMiniHash != localFileMiniHash;

                if (modified == true)
                {
                    tooltip += "Local file modified (it differs from the azure-hosted file), consider downloading new version.";
                }
                else
                {
                    tooltip += "Local file matches web-hosted file.";
                }
            }
            else if (azureBlob.LocalFile.Exists && string.IsNullOrEmpty(azureBlob?.Blob?.Name))
            {
                //local file but no azure file
                tooltip += "This is a local file only; it does not exist on the internet.";
            }

            LanvaBexFileItem azureBlobFile = azureBlob as LanvaBexFileItem;
            if (azureBlobFile?.FamilySample != null)
            {
                bool missing = !PiaItems
                                    .Where(x => x.id.ToString() == azureBlobFile.FamilySample.Family.Category.Id.ToString())
                                    .Any();

                if (missing == true)
                {
                    tooltip += "This file does not have a locally-available corresponding installer file.";
                }
            }

            return tooltip;

        }

        /// <summary>
        /// Greys the text in any column whose field name contains lowercase "loc" when the
        /// installer item's local file is absent. The row is read from imagesView, as in the image
        /// handlers.
        /// </summary>
        private void StyleInstallerCell(object sender, RowCellStyleEventArgs e)
        {
            LanvaBexInstallerItem azureBlob = imagesView.GetRow(e.RowHandle) as LanvaBexInstallerItem;
            if (azureBlob == null) return;
            if (e.Column.FieldName.Contains("loc"))
            {
                if (azureBlob.LocalFile.Exists == false)
                {
                    e.Appearance.ForeColor = Color.LightGray;
                }
            }
        }

        private void StyleImageCell(object sender, RowCellStyleEventArgs e)
        {
            LanvaBexImageItem azureBlob = imagesView.GetRow(e.RowHandle) as LanvaBexImageItem;
            if (azureBlob == null) return;
            if (e.Column.FieldName.Contains("loc"))
            {
                if (azureBlob.LocalFile.Exists == false)
                {
                    e.Appearance.ForeColor = Color.LightGray;
                }
            }
        }

        /// <summary>
        /// Shared row handler for any file grid: it resolves the row from the sending view and
        /// applies the status colors.
        /// </summary>
        private void ApplyRowStatus(object sender, RowStyleEventArgs e)
        {
            if (sender is GridView view)
            {
                LanvaBexFileItem blob = view.GetRow(e.RowHandle) as LanvaBexFileItem;
                if (blob == null) return;
                ApplyFileStatusColor(e, blob);
            }
        }

        /// <summary>
        /// Styles single cells of file grids, one block per column field name. Only one block
        /// matches each cell.
        /// </summary>
        private void StyleFileCell(object sender, RowCellStyleEventArgs e)
        {
            if (sender is GridView view)
            {
                LanvaBexFileItem azureBlob = view.GetRow(e.RowHandle) as LanvaBexFileItem;
                if (azureBlob == null) return;

                if (e.Column.FieldName == "BlobName")
                {
                    if (azureBlob.LocalFile.Exists == false)
                    {
                        // Grey text marks a blob that has not been downloaded; the prefix test
                        // below can still add a red background.
                        e.Appearance.ForeColor = Color.LightGray;
                    }

                    //required prefixes:
                    var prefix = Path.GetFileNameWithoutExtension(azureBlob.LocalFile.FullName);
                    // Lowercasing makes the test case-insensitive. The background is red unless
                    // the file name begins with "fam_" or "bnd_".
                    bool hasRequiredPrefix = prefix.ToLower().StartsWith("fam_") || prefix.ToLower().StartsWith("bnd_");
                    if (hasRequiredPrefix == false)
                    {
                        e.Appearance.BackColor = Color.Red;
                    }
                }
                // The existing comment notes that a restricted FamilyName takes precedence over
                // the overridden blue.
                if (e.Column.FieldName == "FamilyName")
                {
                    // Here a FamilyName ending in
                    // "fam_" or "bnd_" is red. The overridden blue applies only when the name is
                    // not red.
                    bool isRestrictedName = azureBlob.FamilyName.ToLower().EndsWith("fam_") || azureBlob.FamilyName.ToLower().EndsWith("bnd_");
                    if (isRestrictedName == true)
                    {
                        e.Appearance.BackColor = Color.Red;
                    }
                    else if (azureBlob.FamilyNameOverridden == true)
                    {
                        e.Appearance.BackColor = Color.LightBlue;
                    }
                }
                // Salmon means no entry in imageItems has the blob name this item points to as its
                // image.
                if (e.Column.FieldName == "LocalImgSource")
                {
                    if (imageItems.Any(x => x.BlobName == azureBlob.ImgBlobName) == false)
                    {
                        e.Appearance.BackColor = Color.Salmon;
                    }
                }

                //azure files
                if (e.Column.FieldName == "LocalFile")
                {
                    // Yellow marks a missing local file. The version check comes after it, so "[no
                    // version]" turns the cell salmon even when the file is missing.
                    if (azureBlob.LocalFile.Exists == false)
                    {
                        e.Appearance.BackColor = Color.LightYellow;
                    }
                    if (azureBlob.TypeFileVersion == "[no version]")
                    {
                        e.Appearance.BackColor = Color.Salmon;
                    }
                }

            }

        }




        /// <summary>
        /// Returns tooltip text for one column, running the same checks as StyleFileCell for that
        /// field. The text carries markup such as &lt;color=r,g,b&gt; and &lt;br&gt;. Fields with
        /// no matching check get an empty string.
        /// </summary>
        string GetColumnTooltip(LanvaBexFileItem azureBlob, string field)
        {
            string tooltip = string.Empty;

            if (field == "BlobName")
            {
                if (azureBlob.LocalFile.Exists == false)
                {
                    tooltip += "<color=255,0,0>This file is an Azure-only file, it has not been downloaded locally.<br>";
                }
                else
                {
                    tooltip = tooltip + "File " + azureBlob.LocalFile.Name + " location on your computer: <br>";
                }
                //required prefixes:
                var prefix = Path.GetFileNameWithoutExtension(azureBlob.LocalFile.FullName);
                // Same case-insensitive test as in StyleFileCell: "Bnd_Wall.rfa" passes,
                // "Door.rfa" gets the warning.
                bool hasRequiredPrefix = prefix.ToLower().StartsWith("fam_") || prefix.ToLower().StartsWith("bnd_");
                if (hasRequiredPrefix == false)
                {
                    tooltip += "<br><color=255,0,0> Filenames must begin with 'Fam_' or 'Bnd_'.";
                }
            }

            if (field == "FamilyName")
            {
                bool isRestrictedName = azureBlob.FamilyName.ToLower().EndsWith("fam_") || azureBlob.FamilyName.ToLower().EndsWith("bnd_");
                if (isRestrictedName == true)
                {

                    tooltip += "<color=255,0,0>Restricted family name.<br>";
                }
            }

            if (field == "LocalImgSource")
            {
                if (imageItems.Any(x => x.BlobName == azureBlob.ImgBlobName) == false)
                {
                    tooltip += "<color=255,0,0>Error: image file not found - <br>The local images folder does not seem to contain this image.<br><br>Check the mapping edit tab at right to verify that the image sources are properly redirected to the local images cache.";
                }
            }
            if (field == "LocalFile")
            {
                if (azureBlob.LocalFile.Exists == false)
                {
                    tooltip += "<color=255,0,0>This file is an Azure-only file, it has not been downloaded locally.<br>";
                }
                if (azureBlob.TypeFileVersion == "[no version]")
                {
                    tooltip += "<color=255,0,0>This file is missing the version number at the end of the Types file.<br><color=0,0,0>Use 'Check Family Lists' to apply a version number at the end of the Types found in the family.<br><br>";
                }
            }


            return tooltip;
        }

        private void OnToolTipRequested(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
        }

        /// <summary>
        /// Switching tabs updates the status caption for the newly shown page.
        /// </summary>
        private void OnTabPageSelected(object sender, TabPageEventArgs e)
        {
            RefreshStatusCaption();
        }

        private void OnRefreshClick(object sender, ItemClickEventArgs e)
        {
            RefreshStatusCaption();
        }

        private void OnGridActionClick(object sender, ItemClickEventArgs e)
        {
            GridControl gridControl = GetCurrentGridControl();
        }

        /// <summary>
        /// Keeps one find/replace window. A new one is made only when none exists or the last one
        /// was closed and disposed; otherwise the same instance is reused. Find opens it on tab 1.
        /// </summary>
        private void OnFindClick(object sender, ItemClickEventArgs e)
        {
            if (FindReplaceForm == null || FindReplaceForm.IsDisposed)
            {
                FindReplaceForm = new PelteDex.CalviRix.Forms.AzureContent.frmAzureFindReplace(this, 1);
            }

            FindReplaceForm.SetDefaultTab(1);

            // The window is hidden and then shown again with this form as owner, so a window
            // already on screen is redisplayed with the chosen default tab.
            FindReplaceForm.Visible = false;
            FindReplaceForm.Show(this);
        }

        /// <summary>
        /// Same reuse as OnFindClick, but opens the window on tab 0 for replace.
        /// </summary>
        private void OnReplaceClick(object sender, ItemClickEventArgs e)
        {
            if (FindReplaceForm == null || FindReplaceForm.IsDisposed)
            {
                FindReplaceForm = new PelteDex.CalviRix.Forms.AzureContent.frmAzureFindReplace(this, 1);
            }

            FindReplaceForm.SetDefaultTab(0);

            FindReplaceForm.Visible = false;
            FindReplaceForm.Show(this);
        }

        /// <summary>
        /// Reloads PiaItems from the "axis-family-type-lists" container without blocking the UI. On
        /// failure, the exception text goes to the status bar and PiaItems keeps its previous list,
        /// because the assignment never runs.
        /// </summary>
        private async void OnSyncAllClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                PiaItems = await GetFileListAsync("axis-family-type-lists", BlobsModel);
            }
            catch (Exception ex)
            {
                statusItem.Caption = ex.Message;
            }
        }
    }


}
