/*
 * Fills in display metadata for local content files and drives the ribbon commands that select and
 * delete items across the form's tabs. PopulateAzureFiles fetches a token, config and product list
 * from the API, then walks each collection from GetItems. For each file it assigns an Id from
 * ComputeParameterHash and derives its image, family name, family file name and version from
 * matching products, PiaItems entries and image items found through GetImageMatch. The selection
 * and delete handlers share one dispatch: when GetItems(true) returns collections they act on
 * those collections' files, otherwise on imageItems or installerItems depending on the selected
 * tab's caption. Each handler ends by refreshing the affected grid or status caption, and deletion
 * finishes by reloading content through LoadContent.
 */
using PelteDex;
using PelteDex.RenraBex;
using TelnoBex;
using TelnoBex.Classes;
using TelnoBex.PIAAPI.Classes.DataSource;
using AzureBlobRestAPI;
using AzureBlobRestAPI.DataTypes.Classes;
using DevExpress.Data.Filtering;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTab;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using DuoVia.FuzzyStrings;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RestSharp;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraLayout;
using AzureBlobRestAPI.DataTypes;
using System.Diagnostics;
using HelperFunctions = AzureBlobRestAPI.HelperFunctions;
using Path = System.IO.Path;
using Point = System.Drawing.Point;
using Process = System.Diagnostics.Process;

namespace CalviRix.Forms
{
    public partial class frmAzureContent : RibbonForm
    {
        /// <summary>
        /// Any exception from the API calls or the per-file work is shown in a message box and ends
        /// processing of all remaining collections. imageGrid is refreshed after the try block
        /// either way, so the image tab reflects whatever images were assigned before the failure.
        /// </summary>
        private void PopulateAzureFiles()
        {
            Stopwatch stopwatch = new Stopwatch();
            stopwatch.Start();
            try
            {
                string message = string.Empty;
                string error = string.Empty;
                bool isCache = false;
                bool hasChange = false;

                Dictionary<string, string> header = new Dictionary<string, string>();
                Dictionary<string, string> products = new Dictionary<string, string>();
                // The user API token and instance come from the local machine registry and may be
                // null; each is converted to a string or passed as null to GetConfig and
                // GetProducts.
                object api_token = RegisterBase.ReadFromLocalMachineRegistry(Global.registryPath, Global.subkeyUserApiToken);
                object api_instance = RegisterBase.ReadFromLocalMachineRegistry(Global.registryPath, Global.subkeyCmpApiInstance);
                Token api_t = API.GetToken(Global.appkey, Global.appclientid, PelteDex.Properties.Settings.Default.apiTokenURL);
                Token token = api_t;
                string api_config = Global.apiConfigURL;
                bool isGet = false;
                string isResultDontCare = "";
                string tokenApiInstance = api_instance == null ? null : api_instance.ToString();
                Config config = API.GetConfig(token: token, message: ref error, api_config: api_config, isGet: isGet, isResultDontCare: isResultDontCare, header: ref header, tokenApiInstance: tokenApiInstance);
                // productsLocal is searched by numeric Id for each processed file below, which is
                // why the file Id must parse as a long.
                List<ProductNew> productsLocal = API.GetProducts(token, ref message, config, Global.apiProductsURL, false, isResultDontCare, ref products, ref isCache, ref hasChange, api_token == null ? null : api_token.ToString()); 

                // Within a collection, selected files narrow the work: if any file is selected
                // only the selected ones are processed, otherwise every file is visited. For
                // example, with three files and one selected, only that file is touched; with none
                // selected, all three at least get the image and version fallbacks.
                foreach (LanvaBexItemCollection item in GetItems(false))
                {
                    bool hasSelectedItems = item.Files.Where(o => o.Selected).Count() > 0;
                    foreach (LanvaBexFileItem file in item.Files)
                    {
                        if (hasSelectedItems && file.Selected == false) { continue; }

                        // Ids are recomputed from the local file only when the file is selected or
                        // has no Id yet, so an unselected file that already carries an Id keeps it
                        // and skips product and PiaItems matching.
                        if (file.Selected || string.IsNullOrEmpty(file.Id))
                        {
                            long hash = ComputeParameterHash(file.LocalFile);
                            file.Id = hash.ToString();

                            // All products whose Id equals the file hash are collected; the match
                            // is used only if every one of them has a Files entry, since the name
                            // checks below read Files.Filename.
                            var isMatchingNamed = productsLocal.Where(f => f.Id == long.Parse(file.Id)).ToList();

                            if (isMatchingNamed != null && isMatchingNamed.Count > 0 && isMatchingNamed.All(o => o.Files != null))
                            {
                                if (file?.LocalFile?.Name != null)
                                { 
                                    ProductNew currentProduct = null;
                                    // Chooses among matching products by a marker in the
                                    // lowercased local file name, taking the first product whose
                                    // lowercased file name carries the same marker. A local name
                                    // with neither marker leaves currentProduct null, so nothing
                                    // is assigned from products.
                                    if (file.LocalFile.Name.ToLower().Contains(Global.RUNTOSSI))
                                    {
                                        currentProduct = isMatchingNamed.Where(a => a.Files.Filename.ToLower().Contains(Global.RUNTOSSI)).FirstOrDefault();
                                    }
                                    else if (file.LocalFile.Name.ToLower().Contains(Global.RUNTOEM))
                                    {
                                        currentProduct = isMatchingNamed.Where(o => o.Files.Filename.ToLower().Contains(Global.RUNTOEM)).FirstOrDefault();
                                    }

                                    if (currentProduct != null)
                                    {
                                        file.Image = currentProduct.Image;
                                        // The family name is the product file name with a
                                        // recognised suffix removed, or the whole file name when
                                        // it ends with neither suffix.
                                        if (currentProduct.Files.Filename.ToLower().EndsWith(Global.RUNTODOTRFA))
                                        {
                                            file.FamilyName = currentProduct.Files.Filename.Replace(Global.RUNTODOTRFA, string.Empty);
                                        }
                                        else if (currentProduct.Files.Filename.ToLower().EndsWith(Global.RUNTODOTRFARETRO))
                                        {
                                            file.FamilyName = currentProduct.Files.Filename.Replace(Global.RUNTODOTRFARETRO, string.Empty);
                                        }
                                        else
                                        {
                                            file.FamilyName = currentProduct.Files.Filename;
                                        }
                                    }
                                }
                            }

                            // PiaItems is a second source, used only when product matching left
                            // FamilyName empty. Its name and category go through _filename, spaces
                            // become underscores, and the raw name with underscores is the
                            // fallback if that result is empty.
                            var contientPoduct = PiaItems.Where(f => f.id == int.Parse(file.Id)).FirstOrDefault();
                            if (contientPoduct != null)
                            {
                                if (string.IsNullOrEmpty(file.FamilyName))
                                {
                                    if (contientPoduct.name != null)
                                    {
                                        file.FamilyName = TelnoBex.PIAAPI.Renverel.revit._filename(contientPoduct.Category, contientPoduct.name);
                                        file.FamilyName = file.FamilyName.Replace(' ', '_');

                                        if (string.IsNullOrEmpty(file.FamilyName))
                                        {
                                            file.FamilyName = contientPoduct?.name?.Replace(' ', '_');
                                        }

                                        // FamilyFileName is the family name plus the suffix chosen
                                        // by which marker the local file name contains; if it
                                        // contains neither, FamilyFileName is left as it was.
                                        if (file?.LocalFile?.Name?.ToLower().Contains(Global.RUNTODOTRFA) == true || file?.LocalFile?.Name?.ToLower().Contains(Global.RUNTODOTRFA) == true)
                                        {
                                            file.FamilyFileName = $"{file.FamilyName}{Global.RUNTODOTRFA}";
                                        }
                                        else if (file?.LocalFile?.Name?.ToLower().Contains(Global.RUNTODOTRFARETRETROFIT) == true || file?.LocalFile?.Name?.ToLower().Contains(Global.RUNTODOTRFARETRO) == true)
                                        {
                                            file.FamilyFileName = $"{file.FamilyName}{Global.RUNTODOTRFARETRO}";
                                        }
                                    }
                                }
                            }
                        }

                        // These fallbacks run for every visited file, selected or not: a missing
                        // image is looked up among image items, and a missing version takes the
                        // collection's container name.
                        if (string.IsNullOrEmpty(file.Image))
                        {
                            file.Image = GetImageMatch(file);
                        }

                        if (string.IsNullOrEmpty(file.Version))
                        {
                            file.Version = item.Container;
                        }
                    }

                    // Each collection's grid is refreshed after its files are updated; the
                    // null-conditional skips a collection with no grid for its container.
                    gridView(item.Container)?.RefreshDataSource();
                }

                stopwatch.Stop();
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show(ex.Message);
            }
            imageGrid.RefreshDataSource();
        }
        /// <summary>
        /// Image items are indexed by the first run of 302 followed by four digits in their local
        /// file name, keeping the first blob name seen for each key. The index is rebuilt on each
        /// call, so PopulateAzureFiles rescans all image items for every file lacking an image. For
        /// example, an image named part_3021234.png maps key 3021234 to its blob name, and a file
        /// whose Id is 3021234 gets that blob name back.
        /// </summary>
        public string GetImageMatch(LanvaBexFileItem file)
        {
            Dictionary<string, string> dict = new Dictionary<string, string>();
            foreach (LanvaBexImageItem img in imageItems)
            {
                Match match = System.Text.RegularExpressions.Regex.Match(img?.LocalFile?.Name ?? string.Empty, @"(302\d{4})");
                if (match.Success)
                {
                    if (!dict.ContainsKey(match.Value))
                    {
                        dict.Add(match.Value, img.BlobName);
                    }
                }
            }

            // A null Id is filled from the local file hash before the lookup, and the caller's
            // file item keeps that Id afterwards.
            if (file.Id == null)
            {
                long hash = ComputeParameterHash(file.LocalFile);
                file.Id = hash.ToString();
            }
            // An empty string is returned when the file already has an image, has no Id, or no
            // image key matches its Id.
            if (string.IsNullOrEmpty(file.Image) && !string.IsNullOrEmpty(file.Id))
            {
                string image = string.Empty;
                if (dict.TryGetValue(file.Id, out image))
                {
                    return image;
                }
            }
            return string.Empty;
        }
        /// <summary>
        /// Tabs are told apart first by whether a content grid view is current, then by caption
        /// text, so renaming the Images or Installers tab pages stops their branches from running.
        /// A tab matching none of the branches leaves the download and delete buttons as they were.
        /// </summary>
        private void OnTabChanged(object sender, EventArgs e)
        {
            if (GetCurrentGridView() != null)
            {
                downloadItem.Enabled = true;
                deleteItem.Enabled = true;
                GetCurrentGridView()?.RefreshData();
            }
            else if (ContentTabs.SelectedTabPage.Text == "Images")
            {
                downloadItem.Enabled = false;
                deleteItem.Enabled = false;
                imageGridView.RefreshData();
            }
            else if (ContentTabs.SelectedTabPage.Text == "Installers")
            {
                downloadItem.Enabled = false;
                deleteItem.Enabled = false;
                InstallsView.RefreshData();
            }
            UpdateStatusCaption();
        }
        private void OnWatcherError(object sender, ErrorEventArgs e)
        {
        }
        private void OnWatcherRenamed(object sender, RenamedEventArgs e)
        {
        }
        private void OnWatcherChanged(object sender, FileSystemEventArgs e)
        {
        }
        private void OnWatcherCreated(object sender, FileSystemEventArgs e)
        {
        }

        private void OnWatcherDeleted(object sender, FileSystemEventArgs e)
        {
        }
        private void OnSecondaryWatcherError(object sender, ErrorEventArgs e)
        {
        }

        private void OnSecondaryWatcherRenamed(object sender, RenamedEventArgs e)
        {
        }

        private void OnSecondaryWatcherChanged(object sender, FileSystemEventArgs e)
        {
        }

        private void OnSecondaryWatcherCreated(object sender, FileSystemEventArgs e)
        {
        }

        private void OnSecondaryWatcherDeleted(object sender, FileSystemEventArgs e)
        {
        }

        private void OnSecondaryTabChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Selected items are deleted from blob storage one at a time, with cnt running across all
        /// collections. The status caption shows cnt over the total item count, not the selected
        /// count: deleting two of ten files shows 1/10 and then 2/10, each with its blob name.
        /// </summary>
        private void DeleteSelectedItems(object sender, ItemClickEventArgs e)
        {
            LanvaBexItemCollection lanvaBexItem;

            int cnt = 0;
            List<LanvaBexItemCollection> collections = GetItems(true);
            if (collections.Count > 0)
            {
                foreach (LanvaBexItemCollection collection in collections)
                {
                    lanvaBexItem = collection;
                    try
                    {
                        // The selection is copied into a list first so the loop walks a fixed set.
                        // An exception stops the rest of this collection's deletes, but the next
                        // collection is still processed.
                        var toDelete = lanvaBexItem.Files.Where(o => o.Selected).ToList();
                        foreach (LanvaBexFileItem updateToApply in toDelete)
                        {
                            cnt++;
                            statusItem.Caption = $"{cnt}/{lanvaBexItem.Files.Count} {updateToApply.BlobName}";
                            HelperFunctions.DeleteBlob(lanvaBexItem.Container, updateToApply.BlobName);
                            // DoEvents lets the status caption repaint and the UI respond between
                            // blocking delete calls.
                            Application.DoEvents();
                        }
                    }
                    catch (Exception ex)
                    {
                        XtraMessageBox.Show(ex.Message);
                    }
                }
            }
            else if (ContentTabs.SelectedTabPage.Text == "Images")
            {
                try
                {
                    var ToDelete = imageItems.Where(o => o.Selected).ToList();
                    foreach (LanvaBexImageItem updateToApply in ToDelete)
                    {
                        cnt++;
                        // The denominator here comes from GetImageList rather than imageItems; an
                        // exception in this branch ends all remaining image deletes.
                        statusItem.Caption = $"{cnt}/{GetImageList().Count} {updateToApply.BlobName}";
                        HelperFunctions.DeleteBlob(ImagesContainer, updateToApply.BlobName);
                        Application.DoEvents();
                    }

                }
                catch (Exception ex)
                {
                    XtraMessageBox.Show(ex.Message);
                }
            }
            else if (ContentTabs.SelectedTabPage.Text == "Installers")
            {
                try
                {
                    var ToDelete = installerItems.Where(o => o.Selected).ToList();
                    foreach (LanvaBexInstallerItem updateToApply in ToDelete)
                    {
                        cnt++;
                        statusItem.Caption = $"{cnt}/{installerItems.Count} {updateToApply.BlobName}";
                        // Installer blobs are deleted from InstallsContainer, where they are
                        // uploaded.
                        HelperFunctions.DeleteBlob(InstallsContainer, updateToApply.BlobName);
                        Application.DoEvents();
                    }

                }
                catch (Exception ex)
                {
                    XtraMessageBox.Show(ex.Message);
                }
            }
            // Content is reloaded after any branch, even when nothing was selected, and DONE is
            // appended to whatever caption is current after the reload.
            LoadContent(false);
            statusItem.Caption = statusItem.Caption + " DONE!";
        }

        /// <summary>
        /// Every item in the active set is marked selected regardless of its blob state, using the
        /// same collection-then-tab-caption dispatch as deletion.
        /// </summary>
        private void SelectAllItems(object sender, ItemClickEventArgs e)
        {
            List<LanvaBexItemCollection> collections = GetItems(true);
            if (collections.Count > 0)
            {
                foreach (LanvaBexItemCollection collection in collections)
                {
                    foreach (LanvaBexFileItem item in collection.Files)
                    {
                        item.Selected = true;
                    }
                    gridView(collection.Container)?.RefreshDataSource();
                }
            }
            else if (ContentTabs.SelectedTabPage.Text == "Images")
            {
                foreach (LanvaBexImageItem item in imageItems)
                {
                    item.Selected = true;
                }
                imageGrid.RefreshDataSource();
            }
            else if (ContentTabs.SelectedTabPage.Text == "Installers")
            {
                foreach (LanvaBexInstallerItem item in installerItems)
                {
                    item.Selected = true;
                }
                installerGrid.RefreshDataSource();
            }
            UpdateStatusCaption();
        }

        /// <summary>
        /// Selection is rebuilt from blob state rather than flipped: items whose Blob.Name is empty
        /// are selected and all others are cleared. For example, three items of which one has an
        /// empty blob name end with just that one selected, whatever they showed before.
        /// </summary>
        private void ToggleSelection(object sender, ItemClickEventArgs e)
        {
            List<LanvaBexItemCollection> collections = GetItems(true);
            if (collections.Count > 0)
            {
                foreach (LanvaBexItemCollection collection in collections)
                {
                    foreach (LanvaBexFileItem item in collection.Files)
                    {
                        if (string.IsNullOrEmpty(item.Blob.Name))
                        {
                            item.Selected = true;
                        }
                        else
                        {
                            item.Selected = false;
                        }
                    }
                    gridView(collection.Container)?.RefreshDataSource();
                }
            }
            else if (ContentTabs.SelectedTabPage.Text == "Images")
            {
                foreach (LanvaBexImageItem item in imageItems)
                {
                    if (string.IsNullOrEmpty(item.Blob.Name))
                    {
                        item.Selected = true;
                    }
                    else
                    {
                        item.Selected = false;
                    }
                }
                imageGrid.RefreshDataSource();
            }
            else if (ContentTabs.SelectedTabPage.Text == "Installers")
            {
                foreach (LanvaBexInstallerItem item in installerItems)
                {
                    if (string.IsNullOrEmpty(item.Blob.Name))
                    {
                        item.Selected = true;
                    }
                    else
                    {
                        item.Selected = false;
                    }
                }
                installerGrid.RefreshDataSource();
            }
            UpdateStatusCaption();
        }
    }
}
