/*
 * Handlers on the Azure content form that download the ticked items of the current tab, attach
 * product, family-name and image data to the content items, and toggle ribbon actions when tabs
 * change. The selected tab index picks the collection, the local folder and the version passed to
 * each download: 0 is content items, 1 images, 2 installers. Product and image matching on content
 * items keys each item by its Id, which is filled with a number from CalculateZipSize when empty.
 * Image matching in GetImageMatch and OnMatchImagesClick pairs an item with the image whose file
 * name ends in that same number.
 */
using PelteDex;
using PelteDex.RenraBex;
using TelnoBex;
using TelnoBex.Classes;
using TelnoBex.PIAAPI.Classes.DataSource;
using TelnoBex.PIAAPI.Renverel;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using AzureBlobRestAPI.DataTypes.Classes;
using AzureBlobRestAPI;

namespace CalviRix.Forms
{
    public partial class frmAzureContent : RibbonForm
    {
        private void OnDownloadClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Any exception stops the remaining downloads and shows only its message, but the
            // finally block still refreshes the content view.
            try
            {
                // A progress counter for the first tab; it counts every selected item, including
                // those skipped for a blank blob name, so the caption reads like "downloading file
                // 2 of 5 - name".
                int p = 0;
                List<AzureBlobRestAPI.DataTypes.Classes.LanvaBexItem> selected = new List<AzureBlobRestAPI.DataTypes.Classes.LanvaBexItem>();

                if (this.contentTabs.SelectedTabPageIndex == 0)
                {
                    selected = this.blobItems.Where(x => x.Selected).ToList();

                    // Content downloads go under a subfolder named by ItemVersion, while images
                    // and installers use their fixed folders with no version subfolder.
                    DirectoryInfo di = new DirectoryInfo(Path.Combine(PelteDex.RenraBex.Settings.LocalAzureContentFolder, ItemVersion));

                    // Create does nothing if the folder already exists; the Exists check that
                    // follows skips every download when the folder could not be made.
                    di.Create();

                    if (di.Exists)
                    {
                        foreach (AzureBlobRestAPI.DataTypes.Classes.LanvaBexItem selectedItem in selected)
                        {
                            p++;
                            this.statusItem.Caption = string.Format("downloading file {0} of {1} - {2}", p, selected.Count, selectedItem.BlobName);

                            if (!string.IsNullOrEmpty(selectedItem.BlobName))
                            {
                                FileInfo file = new FileInfo(Path.Combine(di.FullName, selectedItem.BlobName));
                                bool downloaded = false;

                                // The returned metadata replaces the item's own, so the grid shows
                                // what the download reported once RefreshContent runs.
                                selectedItem.Metadata = AzureBlobRestAPI.HelperFunctions.DownloadBlob(ItemVersion, selectedItem, out downloaded);

                                // Pumping the message loop lets the updated caption repaint
                                // between blocking downloads; it also lets other UI events run
                                // mid-loop.
                                System.Windows.Forms.Application.DoEvents();
                            }
                        }
                    }
                }
                else if (this.contentTabs.SelectedTabPageIndex == 1)
                {
                    // Same flow as the first tab, but over image items with ImageVersion and the
                    // images folder.
                    List<AzureBlobRestAPI.DataTypes.Classes.LanvaBexImageItem> selected2 = this.imageItems.Where(x => x.Selected).ToList();

                    DirectoryInfo di1 = new DirectoryInfo(PelteDex.RenraBex.Settings.LocalAzureImagesFolder);

                    di1.Create();

                    if (di1.Exists)
                    {
                        int p1 = 0;
                        foreach (AzureBlobRestAPI.DataTypes.Classes.LanvaBexImageItem selectedItem in selected2)
                        {
                            p1++;
                            this.statusItem.Caption = string.Format("downloading file {0} of {1} - {2}", p1, selected2.Count, selectedItem.BlobName);

                            if (!string.IsNullOrEmpty(selectedItem.BlobName))
                            {
                                FileInfo file = new FileInfo(Path.Combine(di1.FullName, selectedItem.BlobName));
                                bool downloaded = false;

                                selectedItem.Metadata = AzureBlobRestAPI.HelperFunctions.DownloadBlob(ImageVersion, selectedItem, out downloaded);

                                System.Windows.Forms.Application.DoEvents();
                            }
                        }
                    }
                }
                else if (this.contentTabs.SelectedTabPageIndex == 2)
                {
                    // Same flow again for installer items, with InstallerVersion and the installs
                    // folder.
                    List<AzureBlobRestAPI.DataTypes.Classes.LanvaBexInstallerItem> selected2 = this.installerItems.Where(def => def.Selected).ToList();

                    DirectoryInfo di1 = new DirectoryInfo(PelteDex.RenraBex.Settings.LocalAzureInstallsFolder);

                    di1.Create();

                    if (di1.Exists)
                    {
                        int p1 = 0;
                        foreach (AzureBlobRestAPI.DataTypes.Classes.LanvaBexInstallerItem selectedItem in selected2)
                        {
                            p1++;
                            this.statusItem.Caption = string.Format("downloading file {0} of {1} - {2}", p1, selected2.Count, selectedItem.BlobName);

                            if (!string.IsNullOrEmpty(selectedItem.BlobName))
                            {
                                FileInfo file = new FileInfo(Path.Combine(di1.FullName, selectedItem.BlobName));
                                bool downloaded = false;

                                selectedItem.Metadata = AzureBlobRestAPI.HelperFunctions.DownloadBlob(InstallerVersion, selectedItem, out downloaded);

                                System.Windows.Forms.Application.DoEvents();
                            }
                        }
                    }
                }
                // This suffix is added only when the loop finishes without an exception, and it
                // goes after whatever caption was last written, even when nothing was selected.
                this.statusItem.Caption = this.statusItem.Caption + ", click here to download later";
            }
            catch (Exception ex)
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(ex.Message);
            }
            finally
            {
                RefreshContent(false);
            }
        }

        /// <summary>
        /// The ribbon button only runs LoadProducts; all the matching work is there.
        /// </summary>
        private void OnLoadProductsClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            LoadProducts();
        }

        /// <summary>
        /// Fetches the product list from the API and fills Image, FamilyName and Version on the
        /// content items of the first tab. On other tabs the API is still called but no item is
        /// changed. Errors show a message box, and both grids are refreshed either way.
        /// </summary>
        private void LoadProducts()
        {
            try
            {
                string user = string.Empty;
                string whereClause = string.Empty;
                bool product_Compare = false;
                bool tag_Compare = false;
                Dictionary<string, string> APIProductProperties = new Dictionary<string, string>(); //this should hold data of the Azure attributes and their values
                Dictionary<string, string> APITagProperties = new Dictionary<string, string>(); //this should hold data of the Azure attributes and their values

                // Either registry value may be absent; Convert.ToString turns a null into an empty
                // string, while the ?. calls pass null on.
                object registryServer = RegisterBase.ReadFromLocalMachineRegistry(Global.registryPath, RegisterEntries.APISERVER);
                object registryVersion = RegisterBase.ReadFromLocalMachineRegistry(Global.registryPath, RegisterEntries.APIREVITVERSION);

                // The token is fetched first because both later API calls take it, and GetProducts
                // also needs the config returned by GetConfig.
                Token token = API.GetToken("YOUR_API_USER", "YOUR_API_PASSWORD", PelteDex.Properties.Settings.Default.apiTokenURL);
                Config config = API.GetConfig(token, ref whereClause, Global.apiConfigURL, false, Convert.ToString(registryServer), ref APIProductProperties, registryVersion?.ToString());
                List<ProductNew> allProducts = API.GetProducts(token, ref user, config, Global.apiProductsURL, false, Convert.ToString(registryServer), ref APITagProperties, ref product_Compare, ref tag_Compare, registryServer?.ToString());

                if (this.contentTabs.SelectedTabPageIndex == 0)
                {
                    // If any item is ticked, only ticked items are processed; with none ticked,
                    // every item is visited, but only those with an empty Id get their Id and
                    // product data rebuilt.
                    bool anySelected = this.blobItems.Where(x => x.Selected).Count() > 0;

                    foreach (AzureBlobRestAPI.DataTypes.Classes.LanvaBexItem installerasset in blobItems)
                    {
                        if (anySelected && !installerasset.Selected)
                        {
                            continue;
                        }

                        // Ticked items always have their Id recomputed, so a stale Id is replaced;
                        // unticked items keep an Id they already have.
                        if (installerasset.Selected || string.IsNullOrEmpty(installerasset.Id))
                        {
                            long inputSize = CalculateZipSize(installerasset.LocalFile);
                            installerasset.Id = inputSize.ToString();

                            // Products are matched by comparing their Size text to the computed
                            // number, for example an Id of "1048576" picks products whose Size is
                            // "1048576".
                            List<ProductNew> products = (from product1 in allProducts where product1.Size == Convert.ToString(inputSize) select product1).ToList();

                            if (products != null)
                            {
                                if (products.Count > 0)
                                {
                                    // The Filename lookups below dereference Files, so this runs
                                    // only when every candidate has one.
                                    if (products.All(x => x.Files != null))
                                    {
                                        if (installerasset?.LocalFile?.Name != null)
                                        {
                                            ProductNew product = null;
                                            // The local file name, lowercased, chooses which
                                            // product filename to look for; a name with neither
                                            // "desktop" nor "installationpackage" leaves product
                                            // null and the item unchanged here.
                                            if (installerasset.LocalFile.Name.ToLower().Contains("desktop"))
                                            {
                                                product = products.Where(a => a.Files.Filename.ToLower().Contains("desktop")).FirstOrDefault();
                                            }
                                            else if (installerasset.LocalFile.Name.ToLower().Contains("installationpackage"))
                                            {
                                                product = products.Where(a => a.Files.Filename.ToLower().Contains("installationpackage")).FirstOrDefault();
                                            }

                                            if (product != null)
                                            {
                                                installerasset.Image = product.Image;
                                                installerasset.FamilyName = product.Files.Filename;
                                            }
                                        }
                                    }
                                }
                            }

                            // If no product gave a FamilyName, a compact item with the same Id can
                            // supply one, built by revit._filename from its category and name.
                            ItemCompact compact = CompactItems.Where(item => item.id == installerasset.Id).FirstOrDefault();
                            if (compact != null && string.IsNullOrEmpty(installerasset.FamilyName) && compact.name != null)
                            {
                                installerasset.FamilyName = revit._filename(compact.Category, compact.name);
                                // Spaces become underscores, so "Door Single" becomes
                                // "Door_Single"; if the built name is empty, the compact item's
                                // own name with underscores is used.
                                installerasset.FamilyName = installerasset.FamilyName.Replace(' ', '_');
                                if (string.IsNullOrEmpty(installerasset.FamilyName))
                                {
                                    installerasset.FamilyName = compact?.name?.Replace(' ', '_');
                                }
                            }
                        }

                        // Runs for every visited item, not only those rebuilt above, so any item
                        // still without an image gets a filename-based match.
                        if (string.IsNullOrEmpty(installerasset.Image))
                        {
                            installerasset.Image = GetImageMatch(installerasset);
                        }

                        // Items with no version take the current ItemVersion.
                        if (string.IsNullOrEmpty(installerasset.Version))
                        {
                            installerasset.Version = ItemVersion;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(ex.Message);
            }

            this.ItemGrid.RefreshDataSource();
            this.imagesGrid.RefreshDataSource();
        }

        /// <summary>
        /// Returns the blob name of the image whose numeric file-name part equals the item's Id, or
        /// an empty string when there is no match or the item already has an Image. It may set
        /// file.Id as a side effect.
        /// </summary>
        public string GetImageMatch(LanvaBexItem file)
        {
            Dictionary<string, string> matchedlist = new Dictionary<string, string>();
            foreach (LanvaBexImageItem image in imageItems)
            {
                LanvaBexImageItem matchImage = image;
                // The match is digits followed by an image extension, and the key is the digits
                // only, e.g. "photo_1234.png" gives "1234".
                System.Text.RegularExpressions.Match m = System.Text.RegularExpressions.Regex.Match(matchImage.LocalFile.Name, @"(\d{1,})\.(png|jpg|jpeg|bmp|gif)");
                if (!m.Success)
                {
                    continue;
                }
                else
                {
                    // When several images carry the same number, the first one in imageItems wins.
                    if (!matchedlist.ContainsKey(m.Groups[1].Value))
                    {
                        matchedlist.Add(m.Groups[1].Value, matchImage.BlobName);
                    }
                }
            }

            // Only a null Id is computed here; an empty-string Id is left as is and leads to an
            // empty result.
            if (file.Id == null)
            {
                long inputSize = CalculateZipSize(file.LocalFile);
                file.Id = inputSize.ToString();
            }

            if (string.IsNullOrEmpty(file.Image))
            {
                if (!string.IsNullOrEmpty(file.Id))
                {
                    string imagematch = string.Empty;
                    if (matchedlist.TryGetValue(file.Id, out imagematch))
                    {
                        return imagematch;
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Only the first tab's grid works with the two ribbon actions, so they are disabled on the
        /// images and installers tabs; each branch also refreshes the grid being shown.
        /// </summary>
        private void OnTabChanged(object sender, EventArgs e)
        {
            if (this.contentTabs.SelectedTabPageIndex == 0)
            {
                this.FirstActionItem.Enabled = true;
                this.SecondActionItem.Enabled = true;

                this.blobGridView.RefreshData();
            }
            else if (this.contentTabs.SelectedTabPageIndex == 1)
            {
                this.FirstActionItem.Enabled = false;
                this.SecondActionItem.Enabled = false;
                this.imagesGridView.RefreshData();
            }
            else if (this.contentTabs.SelectedTabPageIndex == 2)
            {
                this.FirstActionItem.Enabled = false;
                this.SecondActionItem.Enabled = false;
                this.InstallersView.RefreshData();
            }
        }

        /// <summary>
        /// Does what GetImageMatch does, but for all content items at once, writing the match
        /// straight into Image. The number-to-image map is built once instead of once per item.
        /// </summary>
        private void OnMatchImagesClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            Dictionary<string, string> matchedlist = new Dictionary<string, string>();
            foreach (LanvaBexImageItem image in imageItems)
            {
                System.Text.RegularExpressions.Match m = System.Text.RegularExpressions.Regex.Match(image.LocalFile.Name, @"(\d{1,})\.(png|jpg|jpeg|bmp|gif)");
                if (!m.Success)
                {
                    continue;
                }

                if (!matchedlist.ContainsKey(m.Groups[1].Value))
                {
                    matchedlist.Add(m.Groups[1].Value, image.BlobName);
                }
            }

            foreach (LanvaBexItem item in blobItems)
            {
                if (item.Id == null)
                {
                    long inputSize = CalculateZipSize(item.LocalFile);
                    item.Id = inputSize.ToString();
                }

                // Existing images are never overwritten, and an item whose Id is empty is skipped.
                if (string.IsNullOrEmpty(item.Image) && !string.IsNullOrEmpty(item.Id))
                {
                    string imagematch = string.Empty;
                    if (matchedlist.TryGetValue(item.Id, out imagematch))
                    {
                        item.Image = imagematch;
                    }
                }
            }

            // Item properties were changed in place, so the view is refreshed to show the new
            // image names.
            this.blobGridView.RefreshData();
        }

        private void OnWatcherError(object sender, System.IO.ErrorEventArgs e)
        {
        }

        private void OnFileRenamed(object sender, RenamedEventArgs e)
        {
        }

        private void OnFileChanged(object sender, FileSystemEventArgs e)
        {
        }

        private void OnFileCreated(object sender, FileSystemEventArgs e)
        {
        }

        private void OnFileDeleted(object sender, FileSystemEventArgs e)
        {
        }

        private void OnSecondaryWatcherError(object sender, System.IO.ErrorEventArgs e)
        {
        }

        private void OnFileChangeDetected(object sender, FileSystemEventArgs e)
        {
        }

        private void OnFileEventRaised(object sender, FileSystemEventArgs e)
        {
        }
    }
}
