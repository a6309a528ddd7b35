/*
 * Downloads item images to a local folder, reads family type names and versions from local family
 * files, and colours and labels grid rows by comparing each local file's MD5 hash with the blob's
 * stored ContentMD5. The row-style handlers pass each row to ApplyFileStatusStyle, which sets
 * colours in a fixed order so that the last rule (item id not found in compactItems) overrides the
 * hash-based colours. BuildFileStatusText repeats the same checks as text. The static compactItems
 * list is read by the download loop and by both status methods, so it must be filled before any of
 * them run. The find/replace dialog is kept in a static field and is created again only when it is
 * null or disposed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using PelteDex.CalviRix.Forms.AzureContent;
using PelteDex.CalviRix.HelperClasses;

// ReSharper disable LocalizableElement
// ReSharper disable InconsistentNaming
#pragma warning disable CS0162

namespace CalviRix.Forms
{
    public partial class frmAzureContent : DevExpress.XtraBars.Ribbon.RibbonForm
    {
        private DevExpress.XtraGrid.Views.Grid.GridView imageGridView;
        private DevExpress.XtraBars.BarStaticItem statusItem;
        private DevExpress.XtraBars.BarCheckItem useTxtVersionItem;
        /// <summary>
        /// Read by BuildValidationMessage on the "Type Check" tab, where a family file counts as
        /// having an image only if some item here has a local file with the same Name.
        /// </summary>
        private System.ComponentModel.BindingList<AzureBlobRestAPI.DataTypes.Classes.LanvaBexImageItem> imageItems;
        /// <summary>
        /// Static, so one dialog instance is shared by every frmAzureContent and outlives the form
        /// that created it.
        /// </summary>
        private static PelteDex.CalviRix.Forms.AzureContent.frmAzureFindReplace findReplaceForm;
        /// <summary>
        /// Its id values build the downloaded image file names. ApplyFileStatusStyle and
        /// BuildFileStatusText enumerate it directly when checking ImageId, so it must not be null
        /// when grid rows are styled.
        /// </summary>
        private static System.Collections.Generic.List<TelnoBex.PIAAPI.Classes.DataSource.ItemCompact> compactItems;

        /// <summary>
        /// Downloads one image per compact item into LocalAzureImagesFolder and shows the running
        /// count, the total and the item name in the status bar. Any exception stops the remaining
        /// items and is shown in a message box, and in that case the refresh and the "Ready!!"
        /// caption are skipped.
        /// </summary>
        private void DownloadAzureImages(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            try
            {
                var fileSuffix = StringLookup.cob(996077692);
                var localDirectory = new DirectoryInfo(PelteDex.PluginSettings.Settings.LocalAzureImagesFolder);
                // Create does nothing when the folder already exists. The Exists check then gates
                // the whole loop.
                localDirectory.Create();
                var makeIt = localDirectory.Exists;

                if (makeIt)
                {
                    var progress = 0;
                    foreach (TelnoBex.PIAAPI.Classes.DataSource.ItemCompact c in compactItems)
                    {
                        progress++;
                        statusItem.Caption = $@"{progress}{StringLookup.cob(996068818)}{compactItems.Count}{StringLookup.cob(996057750)}{c.name}";
                        // The id plus the fixed suffix; for example, id 42 gives "42" followed by
                        // that suffix. The same name is used for the local file and the remote
                        // image path.
                        var fileName = $"{c.id}{fileSuffix}";

                        var localFile = new FileInfo(Path.Combine(localDirectory.FullName, fileName));
                        var imageUri = new Uri($@"https://media.example/api/v1/images/{fileName}");
                        var tempFile = Path.Combine(Path.GetTempPath(), Path.GetTempFileName());
                        frmAzureContent.DownloadBlobFile(imageUri, localFile.FullName, tempFile);
                        // The loop runs on the UI thread, so DoEvents lets the caption repaint
                        // between synchronous downloads.
                        System.Windows.Forms.Application.DoEvents();
                    }

                    // Runs once after every item has been attempted, so the grids show the new
                    // local files.
                    RefreshAzureContent(true);
                    statusItem.Caption = @$"{statusItem.Caption} - Ready!!";
                }
            }
            catch (System.Exception ex)
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Downloads synchronously into the temp path, then replaces the target. Errors in either
        /// stage are caught with no report. If the download throws, onCompleted never runs and any
        /// existing target file is left untouched.
        /// </summary>
        private static void DownloadBlobFile(System.Uri uri, string file, string temp)
        {
            using (var client = new System.Net.WebClient())
            {
                try
                {
                    AsyncCompletedEventHandler onCompleted = (completedSender, args) =>
                    {
                        try
                        {
                            // FileInfo.Delete does nothing when the file does not exist, so the
                            // first download of a file works the same as a replacement.
                            var targetFile = new System.IO.FileInfo(file);
                            targetFile.Delete();
                            System.IO.File.Move(temp, file);
                            // GetTempFileName names end in .tmp, so for a target such as "42.png"
                            // the extensions differ and FormatImage is called with the fixed
                            // arguments 500, 375, 96, 96.
                            if (!(System.IO.Path.GetExtension(file).ToLower() == System.IO.Path.GetExtension(temp)
                                                                               .ToLower()))
                            {
                                TelnoBex.PIAAPI.HelperClasses.ImageHelper.FormatImage(file, 500, 375, 96, 96);
                            }
                        }
                        catch
                        {
                        }
                    };

                    var hasUri = uri != null;
                    if (hasUri)
                    {
                        client.DownloadFile(uri, temp);
                        // DownloadFile has already finished here, so the handler is called
                        // directly with null arguments instead of being attached to a completion
                        // event.
                        onCompleted(client, null);
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// For each target collection, fills every file item's FamilyTypeNames and TypeFileVersion
        /// from its matching local family file, then refreshes that collection's grid so the new
        /// values appear. Items with no local match are skipped and keep their previous values.
        /// </summary>
        private void LoadFamilyTypeVersions(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            var internalStopwatch = new System.Diagnostics.Stopwatch();
            internalStopwatch.Start();
            var progress = 0;
            foreach (AzureBlobRestAPI.DataTypes.Classes.LanvaBexItemCollection lanvaBexItemCollection2
                     in GetTargetItemCollections(false))
            {
                var fileCollection = lanvaBexItemCollection2;
                foreach (AzureBlobRestAPI.DataTypes.Classes.LanvaBexFileItem lanvaBexFileItem in fileCollection
                             .Files)
                {
                    progress++;
                    statusItem.Caption = $@"{fileCollection.Container}{StringLookup.cob(996066320)}{progress}{StringLookup.cob(996068818)}{fileCollection.Files.Count}{StringLookup.cob(996057750)}{lanvaBexFileItem.BlobName}";

                    var localFile = FindLocalFamilyFile(lanvaBexFileItem, fileCollection);
                    // Covers both FindLocalFamilyFile returning null and a matching item whose
                    // file is not on disk.
                    if (localFile is null || !localFile.Exists) continue;
                    var fileVersionReadHelper = CalviRix.Class.FamilyTypesFile.Read(localFile);
                    lanvaBexFileItem.FamilyTypeNames = fileVersionReadHelper.FamilyTypeNames;
                    // "Not Supported" is the exact string the "Reports" tab in
                    // BuildValidationMessage checks for, so the two must stay the same.
                    if (fileVersionReadHelper.HasVersion)
                    {
                        lanvaBexFileItem.TypeFileVersion = fileVersionReadHelper.Version;
                    }
                    else
                        lanvaBexFileItem.TypeFileVersion = "Not Supported";
                }

                // Grids are looked up by the collection's Container name. If none matches, the
                // null-conditional call skips the refresh.
                var gridControl = FindGridControlByName(fileCollection.Container);
                gridControl?.RefreshDataSource();
            }

            internalStopwatch.Stop();
            statusItem.Caption = $"{statusItem.Caption} - Ready!!";
        }

        /// <summary>
        /// Returns the item's own local file when its extension contains ".rfa". Otherwise it
        /// returns the first file in the same collection whose blob name contains both the item's
        /// FamilyName and ".rfa", or null if there is none. For example, FamilyName "Door" could
        /// match "Door.rfa" or, if it comes first, "Door-Double.rfa".
        /// </summary>
        private System.IO.FileInfo FindLocalFamilyFile(AzureBlobRestAPI.DataTypes.Classes.LanvaBexFileItem fileItem,
                                                      AzureBlobRestAPI.DataTypes.Classes.LanvaBexItemCollection collection)
        {
            System.IO.FileInfo localFile = null;
            var a1 = fileItem.LocalFile.Extension.Contains(".rfa");

            if (a1)
            {
                localFile = fileItem.LocalFile;
            }
            else
            {
                var firstOrDefault =
                    collection.Files.Where(x => x.BlobName.Contains(fileItem.FamilyName) && x.BlobName.Contains(".rfa"))
                              .FirstOrDefault();
                var flag2 = firstOrDefault != null;

                if (flag2)
                {
                    localFile = firstOrDefault.LocalFile;
                }
            }

            return localFile;
        }

        /// <summary>
        /// Settings are reloaded before the flag is set, so Save writes the loaded values with only
        /// UseTxtVersion changed.
        /// </summary>
        private void SaveTxtVersionSetting(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            PelteDex.PluginSettings.Settings.Load();
            PelteDex.PluginSettings.Settings.UseTxtVersion = this.useTxtVersionItem.Checked;
            PelteDex.PluginSettings.Settings.Save();
        }

        /// <summary>
        /// Reads the row from the imageGridView field rather than from sender, so it only styles
        /// rows of that view.
        /// </summary>
        private void ApplyImageRowStyle(object sender, DevExpress.XtraGrid.Views.Grid.RowStyleEventArgs e)
        {
            var lanvaBexImageItem =
                this.imageGridView.GetRow(e.RowHandle) as AzureBlobRestAPI.DataTypes.Classes.LanvaBexImageItem;

            var flag1 = lanvaBexImageItem != null;

            if (flag1)
            {
                ApplyFileStatusStyle(e, lanvaBexImageItem);
            }
        }

        /// <summary>
        /// Applies the status colours first, then may replace only the background with LightYellow.
        /// A foreground set by ApplyFileStatusStyle is kept.
        /// </summary>
        private void ApplyFileRowStyle(object sender, DevExpress.XtraGrid.Views.Grid.RowStyleEventArgs e)
        {
            var gridView = sender as DevExpress.XtraGrid.Views.Grid.GridView;
            var row = gridView is null ? null : gridView.GetRow(e.RowHandle);
            var lanvaBexItem = row as AzureBlobRestAPI.DataTypes.Classes.LanvaBexFileItem;
            var flag1 = lanvaBexItem != null;
            if (flag1)
            {
                ApplyFileStatusStyle(e, lanvaBexItem);
                var filenameNoExt = System.IO.Path.GetFileNameWithoutExtension(lanvaBexItem.LocalFile.FullName);
                var bindingList = gridView.GridControl?.DataSource as
                    System.ComponentModel.BindingList<AzureBlobRestAPI.DataTypes.Classes.LanvaBexFileItem>;


                // Highlights when either no item in the bound list has a FamilyName that this file
                // name contains without being equal to it, or no item's FamilyName equals the file
                // name after CleanSRLX. For example, with file name "Door-TG" and a list item
                // named "Door", the first Any is true. If the grid's data source is not this
                // BindingList type, there is no highlight.
                bool highlight = bindingList != null && (!bindingList.Any(x =>
                          {
                              var flag5 = string.Equals(filenameNoExt, x.FamilyName,
                                                         System.StringComparison.InvariantCultureIgnoreCase);

                              var flag6 = !flag5 && filenameNoExt.Contains(x.FamilyName);
                              return flag6;
                          }) ||
                         !bindingList.Any(x =>
                             {
                                 var provisionalSrl = filenameNoExt.CleanSRLX(x.FamilyName);
                                 return string.Equals(provisionalSrl, x.FamilyName,
                                                      StringComparison.OrdinalIgnoreCase);
                             }));

                if (highlight)
                {
                    e.Appearance.BackColor = Color.LightYellow;
                }
            }
        }


        /// <summary>
        /// Colours by hash state: red on rose when the local hash differs from the blob, green on
        /// honeydew when it matches, brown on yellow for a local file with no blob name. Any other
        /// row gets no status colour. A file item whose ImageId matches no compact item id is then
        /// set to white on purple, overriding the earlier colours.
        /// </summary>
        private static void ApplyFileStatusStyle(DevExpress.XtraGrid.Views.Grid.RowStyleEventArgs e,
                                                 AzureBlobRestAPI.DataTypes.Classes.LanvaBexItemBase item)
        {
            if (item.LocalFile.Exists && item.Blob.Properties != null)
            {
                // ContentMD5 is base64. The decoded bytes become lowercase hex with the dashes
                // removed; for example, bytes 1A 2B give "1A-2B" and then "1a2b". A match needs
                // CalculateMD5 to return the same lowercase hex form.
                var provisionalFileCheckItemExternalResource2 =
                    BitConverter.ToString(System.Convert.FromBase64String(item.Blob.Properties.ContentMD5))
                                .Replace("-", string.Empty).ToLowerInvariant();
                var calculateMd5 = AzureBlobRestAPI.HelperFunctions.CalculateMD5(item.LocalFile.FullName);
                var flag1 = provisionalFileCheckItemExternalResource2 != calculateMd5;

                if (flag1)
                {
                    e.Appearance.ForeColor = System.Drawing.Color.IndianRed;
                    e.Appearance.BackColor = System.Drawing.Color.MistyRose;
                }
                else
                {
                    e.Appearance.ForeColor = System.Drawing.Color.SeaGreen;
                    e.Appearance.BackColor = System.Drawing.Color.Honeydew;
                }
            }
            else
            {
                var flag2 = item.LocalFile.Exists && string.IsNullOrEmpty(item.Blob?.Name);

                if (flag2)
                {
                    e.Appearance.ForeColor = System.Drawing.Color.Brown;
                    e.Appearance.BackColor = System.Drawing.Color.LightYellow;
                }
            }

            var row = item as AzureBlobRestAPI.DataTypes.Classes.LanvaBexFileItem;
            var flag3 = row != null;
            if (flag3)
            {
                // Compares the id's ToString form with ImageId as strings, so id 42 matches "42"
                // but not "042".
                var itemIdMissing = !compactItems.Where(x => x.id.ToString() == row.ImageId).Any();

                if (itemIdMissing)
                {
                    e.Appearance.ForeColor = System.Drawing.Color.White;
                    e.Appearance.BackColor = System.Drawing.Color.Purple;
                }
                
            }
        }

        /// <summary>
        /// Gives the text form of ApplyFileStatusStyle's checks, in the same order. Results look
        /// like "Good(Up to Date)", "Changed(New Version)/Item Id Not Found" or just "/Item Id Not
        /// Found" when neither hash branch applies. The result is empty when nothing applies.
        /// </summary>
        private static string BuildFileStatusText(AzureBlobRestAPI.DataTypes.Classes.LanvaBexItemBase item)
        {
            var provisionalFileCheck = string.Empty;
            if (item.LocalFile.Exists && (item.Blob.Properties != null))
            {
                var provisionalFileCheckItemExternalResource2 =
                    BitConverter.ToString(System.Convert.FromBase64String(item.Blob.Properties.ContentMD5))
                                .Replace("-", string.Empty).ToLowerInvariant();
                var calculateMd5 = AzureBlobRestAPI.HelperFunctions.CalculateMD5(item.LocalFile.FullName);
                if (provisionalFileCheckItemExternalResource2 != calculateMd5)
                    provisionalFileCheck += "Changed(New Version)";
                else
                    provisionalFileCheck += "Good(Up to Date)";
            }
            else if (item.LocalFile.Exists && string.IsNullOrEmpty(item?.Blob?.Name))
            {
                provisionalFileCheck += "New";
            }


            var row = item as AzureBlobRestAPI.DataTypes.Classes.LanvaBexFileItem;
            var flag3 = row != null;
            if (flag3)
            {
                var itemIdMissing = !compactItems.Where(x => x.id.ToString() == row.ImageId).Any();

                if (itemIdMissing)
                {
                    provisionalFileCheck += "/Item Id Not Found";
                }
                
            }

            return provisionalFileCheck;
        }

        /// <summary>
        /// Tab names pick which checks run, and an unknown tab name returns an empty string.
        /// Messages are joined with no separator, so one tab can produce several phrases run
        /// together.
        /// </summary>
        private string BuildValidationMessage(AzureBlobRestAPI.DataTypes.Classes.LanvaBexFileItem fileItem, string tabName)
        {
            var provisionalValidationErrorDescription = string.Empty;
            var flag1 = tabName == "Images";
            if (flag1)
            {
                var flag2 = !fileItem.LocalFile.Exists;
                if (flag2)
                    provisionalValidationErrorDescription += "File does not exist!";
                else
                    provisionalValidationErrorDescription = provisionalValidationErrorDescription + "Is " +
                                                            fileItem.LocalFile.Name + ".rfa Content?";

                var text = System.IO.Path.GetFileNameWithoutExtension(fileItem.LocalFile.FullName);
                // Case-insensitive suffix test; for example, "Chair-TG" ends with "-tg" and
                // passes, while "Chair" gets "Should be an Image!".
                var flag3 =
                    !text.ToLower().EndsWith("-tg") &&
                    !text.ToLower()
                         .EndsWith(".i");
                if (flag3)
                    provisionalValidationErrorDescription += "Should be an Image!";
            }

            var flag4 = tabName == "Families";
            if (flag4)
            {
                // The reverse of the Images test, applied to FamilyName: a family whose name ends
                // in "-tg" or ".i" is flagged.
                var flag5 = fileItem.FamilyName.ToLower().EndsWith("-tg") ||
                            fileItem.FamilyName.ToLower()
                                    .EndsWith(".i");
                if (flag5)
                    provisionalValidationErrorDescription += "Should be a Family!";
            }

            var flag6 = tabName == "Type Check";
            if (flag6)
            {
                var flag7 = !Enumerable.Where(imageItems, x => x.LocalFile.Name ==
                                                               fileItem.LocalFile.Name).Any();
                if (flag7)
                    provisionalValidationErrorDescription += "No Image - ";
            }

            var flag8 = tabName == "Reports";
            if (flag8)
            {
                var flag9 = !fileItem.LocalFile.Exists;
                if (flag9)
                    provisionalValidationErrorDescription += "File does not exist!";
                // Only detects the marker written by LoadFamilyTypeVersions, so items that were
                // never loaded are not flagged.
                var flag10 = fileItem.TypeFileVersion == "Not Supported";
                if (flag10)
                    provisionalValidationErrorDescription += "Type version not included!";
            }

            return provisionalValidationErrorDescription;
        }

        /// <summary>
        /// Greys the text of the local-path cell when the installer item's file is missing.
        /// Contains matches any column whose field name includes "LocalFile.FullName". Rows come
        /// from imageGridView, not sender.
        /// </summary>
        private void ApplyInstallerCellStyle(object sender, DevExpress.XtraGrid.Views.Grid.RowCellStyleEventArgs e)
        {
            var lanvaBexInstallerItem = this.imageGridView.GetRow(e.RowHandle) as
                AzureBlobRestAPI.DataTypes.Classes.LanvaBexInstallerItem;

            var flag1 = lanvaBexInstallerItem != null;
            if (flag1)
            {
                var flag2 = e.Column.FieldName.Contains("LocalFile.FullName");
                if (flag2)
                {
                    var flag3 = !lanvaBexInstallerItem.LocalFile.Exists;
                    if (flag3)
                    {
                        e.Appearance.ForeColor = System.Drawing.Color.LightGray;
                    }
                }
            }
        }

        /// <summary>
        /// The same as ApplyFileRowStyle but without the LightYellow name-match highlight.
        /// </summary>
        private void ApplyFileRowColors(object sender, DevExpress.XtraGrid.Views.Grid.RowStyleEventArgs e)
        {
            var gridView = sender as DevExpress.XtraGrid.Views.Grid.GridView;
            var row = gridView is null ? null : gridView.GetRow(e.RowHandle);
            var lanvaBexFileItem = row as AzureBlobRestAPI.DataTypes.Classes.LanvaBexFileItem;
            var flag1 = lanvaBexFileItem != null;
            if (flag1)
            {
                ApplyFileStatusStyle(e, lanvaBexFileItem);
            }
        }

        /// <summary>
        /// The same check as ApplyInstallerCellStyle, but for image items.
        /// </summary>
        private void ApplyImageCellStyle(object sender, DevExpress.XtraGrid.Views.Grid.RowCellStyleEventArgs e)
        {
            var lanvaBexImageItem = this.imageGridView.GetRow(e.RowHandle) as
                AzureBlobRestAPI.DataTypes.Classes.LanvaBexImageItem;

            var flag1 = lanvaBexImageItem != null;
            if (flag1)
            {
                var flag2 = e.Column.FieldName.Contains("LocalFile.FullName");
                if (flag2)
                {
                    var flag3 = !lanvaBexImageItem.LocalFile.Exists;
                    if (flag3)
                    {
                        e.Appearance.ForeColor = System.Drawing.Color.LightGray;
                    }
                }
            }
        }

        private void ShowToolTipInfo(object sender, DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
        }

        /// <summary>
        /// The tab change and the refresh button both lead to the same RefreshStatus call.
        /// </summary>
        private void OnTabPageSelected(object sender, DevExpress.XtraTab.TabPageEventArgs e)
        {
            this.RefreshStatus();
        }

        private void OnRefreshItemClick2(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this.RefreshStatus();
        }

        private void HandleCurrentGridClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            var row = -1;
            DevExpress.XtraGrid.GridControl currentGridControl = this.GetCurrentGridControl();
        }

        /// <summary>
        /// Reuses the shared dialog unless it is null or disposed, and opens it on tab 1.
        /// ShowReplaceTab does the same with tab 0.
        /// </summary>
        private void ShowFindTab(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            var flag1 = frmAzureContent.findReplaceForm == null || frmAzureContent.findReplaceForm.IsDisposed;
            if (flag1)
            {
                frmAzureContent.findReplaceForm = new frmAzureFindReplace(this, 1);
            }

            frmAzureContent.findReplaceForm.SetDefaultTab(1);
            // The dialog is hidden first, so each Show(this) call shows a hidden form that this
            // form owns.
            frmAzureContent.findReplaceForm.Visible = false;
            frmAzureContent.findReplaceForm.Show(this);
        }

        private void ShowReplaceTab(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            var flag1 = frmAzureContent.findReplaceForm == null || frmAzureContent.findReplaceForm.IsDisposed;

            if (flag1)
            {
                frmAzureContent.findReplaceForm = new frmAzureFindReplace(this, 1);
            }

            frmAzureContent.findReplaceForm.SetDefaultTab(0);
            frmAzureContent.findReplaceForm.Visible = false;
            frmAzureContent.findReplaceForm.Show(this);
        }
    }
}
