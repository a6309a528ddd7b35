/*
 * Part of the product selector form that loads the product catalog, keeps local product files and
 * preview images up to date, and drives several grid and layout controls. LoadProducts fills the
 * shared Products list, either through ProductCatalog or, when UseClassicApi is set, through the
 * web API with a JSON cache on disk as a fallback. The selection helpers combine grid rows with
 * the Selected flags on Products and localProducts, and the file helpers return local paths,
 * fetching files first when they are missing. The remaining handlers set button states, unit
 * display text and saved settings in response to control events.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;

using PelteDex.Properties;
using TelnoBex;
using TelnoBex.Classes;

using DevExpress.Utils;
using DevExpress.XtraBars.Docking2010;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.ButtonsPanelControl;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.WinExplorer;
using DevExpress.XtraLayout;

using log4net;

namespace PelteDex
{
    public partial class frmProductSelector : RibbonForm
    {
        /// <summary>
        /// Compares the cloud copy of an image with the local file. When the API returns no base64
        /// text, it falls back to an asynchronous download from downloadLocation. It returns true
        /// only when an existing local file was overwritten with different cloud content, or when
        /// the fallback download was started. Writing a file that did not exist yet returns false,
        /// and so does a local file that already matches the cloud.
        /// </summary>
        private static bool EnsureImageFile(string fileUrl, Uri downloadLocation, string localPath, string fileName)
        {
            string cloudBase64;
            var localString = string.Empty;
            // An empty URL means there is nothing to look up, so no API call is made.
            if (string.IsNullOrEmpty(fileUrl))
            {
                return false;
            }
            else
            {
                cloudBase64 = API.GetImageBase64String(fileUrl);
                if (!string.IsNullOrEmpty(cloudBase64))
                {
                    if (!File.Exists(localPath) && !string.IsNullOrEmpty(cloudBase64))
                    {
                        SetBase64ToFile(localPath, cloudBase64);
                    }
                    else if (!File.Exists(localPath) && string.IsNullOrEmpty(cloudBase64))
                    {
                        ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                        log.Info(("Image does not exists in local or online data source. This item will not be loading. Image source file name: " + fileUrl));
                    }
                    else if (File.Exists(localPath))
                    {
                        // The local bytes are base64-encoded so they can be compared directly with
                        // the string the API returned.
                        var localByteArray = File.ReadAllBytes(localPath);
                        localString = Convert.ToBase64String(localByteArray, 0, localByteArray.Length);
                        if (cloudBase64 != localString && !string.IsNullOrEmpty(cloudBase64))
                        {
                            SetBase64ToFile(localPath, cloudBase64);
                            return true;
                        }
                    }

                    return false;
                }
                else
                {
                    // Reached only when the API gave back nothing. The file is then fetched from
                    // downloadLocation instead of being decoded.
                    return StartDownload(downloadLocation, localPath, fileName);
                }
            }
        }

        /// <summary>
        /// Returns true as soon as DownloadFileAsync has been called without throwing, before the
        /// transfer finishes. Errors during the transfer are only logged by the completion handler
        /// and never reach the caller.
        /// </summary>
        private static bool StartDownload(Uri url, string destinationPath, string fileName)
        {
            using (var client = new System.Net.WebClient())
            {
                try
                {
                    client.DownloadFileCompleted += (sender, args) =>
                    {
                        if (args.Error != null)
                        {
                            try
                            {
                                // The inner exception's message is logged when one exists;
                                // otherwise the outer message is used. Both include the
                                // destination path and the file name.
                                if (args.Error.InnerException != null)
                                {
                                    ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                                    log.Info((args.Error.InnerException.Message + ("  Destination path: " + (destinationPath + ("  File Name: " + fileName)))));
                                }
                                else
                                {
                                    ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                                    log.Info((args.Error.Message + ("  Destination path: " + (destinationPath + ("  File Name: " + fileName)))));
                                }
                            }
                            catch
                            {
                            }
                        }
                    };
                    // The file is written to destinationPath. fileName only appears in the log
                    // text.
                    client.DownloadFileAsync(url, destinationPath);
                }
                catch
                {
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Builds the set of products to sync from three sources: ProductNew rows selected in the
        /// ctx grid, Products entries with Selected set, and localProducts entries with Selected
        /// set. That set is passed to SyncProducts along with prs and the shared error list.
        /// </summary>
        private void BindSelectedProducts(string prs, ref List<string> errors)
        {
            List<ProductNew> items = new List<ProductNew>();
            // Grid rows that are not ProductNew, such as group rows, are skipped by the type check
            // below.
            foreach (int selectedRowHandle in ctx.GetSelectedRows())
            {
                if (ctx.GetRow(selectedRowHandle) is ProductNew)
                {
                    var product = ctx.GetRow(selectedRowHandle) as ProductNew;
                    var dirtyProduct = Products.Where(p => p.Files.PreviewIcon.Equals(product.Files.PreviewIcon,
                                          StringComparison.OrdinalIgnoreCase)
                                      && p.Files.Filename.Equals(product.Files.Filename, StringComparison.OrdinalIgnoreCase))
                      .FirstOrDefault();

                    var cleanProduct = localProducts.Where(p => p.Files.PreviewIcon.Equals(product.Files.PreviewIcon,
                                          StringComparison.OrdinalIgnoreCase)
                                      && p.Files.Filename.Equals(product.Files.Filename, StringComparison.OrdinalIgnoreCase))
                      .FirstOrDefault();
                    if (cleanProduct != null && dirtyProduct != null)
                    {
                        items.Add(product);
                    }
                    else
                    {
                        items.Add(product);
                    }
                }
            }

            List<ProductNew> dirtyProducts = Products.Where(p => p.Selected == true).ToList();
            List<ProductNew> cleanProducts = localProducts.Where(p => p.Selected).ToList();
            items.AddRange(dirtyProducts);
            items.AddRange(cleanProducts);
            // Because of duplicated files between local stash and online pics we need to make sure there aren't duplicates.
            List<ProductNew> cleanedProducts = items.GroupBy(p => new { p.Files.Filename, p.ProductSystem }).Select(g => g.First()).ToList();
            SyncProducts(prs, new BindingList<ProductNew>(cleanedProducts), ref errors);
        }

        /// <summary>
        /// Sets the enabled state of the toolbar items from c. When c is 0, open, browse, download
        /// and export are disabled. When c is 1, browse is enabled along with the others. When c is
        /// greater than 1, browse keeps whatever state it had. In every case importItem is enabled
        /// exactly when isReadOnly is false.
        /// </summary>
        private void UpdateButtonStates(int c)
        {
            if (c != 0)
            {
                downloadItem.Enabled = true;
                if (c > 1)
                {
                    openButton.Enabled = true;
                    exportButton.Enabled = true;
                    if (isReadOnly)
                    {
                        importItem.Enabled = false;
                    }
                    else
                    {
                        importItem.Enabled = true;
                    }
                }
                else
                {
                    openButton.Enabled = true;
                    browseButton.Enabled = true;
                    exportButton.Enabled = true;
                    if (isReadOnly)
                    {
                        importItem.Enabled = false;
                    }
                    else
                    {
                        importItem.Enabled = true;
                    }
                }
            }
            else
            {
                openButton.Enabled = false;
                browseButton.Enabled = false;
                downloadItem.Enabled = false;
                exportButton.Enabled = false;
                if (isReadOnly)
                {
                    importItem.Enabled = false;
                }
                else
                {
                    importItem.Enabled = true;
                }
            }
        }

        /// <summary>
        /// The URL comes from helpLink.Tag, so the Tag must be set before the link is clicked.
        /// Shell execute opens it with the system's default handler.
        /// </summary>
        private void OpenHelpLink(object sender, HyperlinkClickEventArgs e)
        {
            e.Link = helpLink.Tag.ToString();
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(e.Link)
            {
                UseShellExecute = true
            });
        }

        /// <summary>
        /// Returns the expected PDF path under saveFolder, in the form
        /// saveFolder\PDFs\&lt;ProductSystem&gt;\&lt;Filename&gt;.pdf. For example, C:\Data with
        /// system S and file F gives C:\Data\PDFs\S\F.pdf. A missing file is fetched first, but the
        /// path is returned whether or not the fetch produced it. An empty string is returned only
        /// when an exception is thrown.
        /// </summary>
        private static string ResolveProductFile(ProductNew product, WinExplorerView view, string saveFolder, ref List<string> errors)
        {
            string path = string.Empty;
            try
            {
                // A trailing backslash is added so that "C:\Data" and "C:\Data\" build the same
                // path.
                if (!saveFolder.EndsWith(@"\"))
                {
                    saveFolder = saveFolder + @"\";
                }

                path = saveFolder + @"PDFs\" + product.ProductSystem + @"\" + product.Files.Filename + ".pdf";
                if (!File.Exists(path))
                {
                    if (AxisProductBrowser.Settings.UseClassicApi)
                    {
                        DownloadProductFiles(product, view, saveFolder, ref errors);
                    }
                    else
                    {
                        ProductCatalog.GetProductFiles(product);
                    }
                }
            }
            catch
            {
                return string.Empty;
            }

            return path;
        }

        /// <summary>
        /// Uses an as cast, so it returns null when the grid's DataSource is not a
        /// BindingList&lt;ProductNew&gt;.
        /// </summary>
        private BindingList<ProductNew> GetGridProducts()
        {
            BindingList<ProductNew> products = productGrid.DataSource as BindingList<ProductNew>;
            var productsNew = products;
            return productsNew;
        }

        /// <summary>
        /// Fills Products. When UseClassicApi is off, it goes through ProductCatalog via
        /// ReloadProducts. Otherwise it uses the web API, then saves the config and an
        /// online-products JSON file, then merges in local products. If anything throws, the
        /// message is shown and Products is reloaded from that JSON file. If that also fails,
        /// Products becomes an empty list.
        /// </summary>
        private void LoadProducts(Config config, object savePath)
        {
            List<ProductNew> products = new List<ProductNew>();
            var cookies = new Dictionary<string, string>();
            string jsonError = string.Empty;
            try
            {
                if (!AxisProductBrowser.Settings.UseClassicApi)
                {
                    // The csv field is passed as the useDevProducts flag of ReloadProducts.
                    ReloadProducts(csv, ref cookies);
                    if (cookies.Count > 0)
                    {
                        var vendorName = "Dials and Switches";
                        Logger.AddToDataLogger(vendorName, MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + ": " + MethodBase.GetCurrentMethod()?.Name, cookies, null);
                    }
                }
                else
                {
                    var cookieError = false;
                    bool cloudSave = false;

                    // savePath is used only when it is a non-empty string that parses as an
                    // absolute URI; in every other case null is passed.
                    if (savePath is string && !string.IsNullOrEmpty(savePath.ToString()) && Uri.IsWellFormedUriString(savePath.ToString(), UriKind.Absolute))
                    {
                        // User Savepath
                        products = API.GetProducts(API.GetToken(Settings.Default.username, Settings.Default.password, Settings.Default.apiTokenURL), ref jsonError, config, Global.apiProductsURL, csv, Settings.Default.CloudStorageFileName, ref cookies, ref cloudSave, ref cookieError, savePath.ToString());
                    }
                    else
                    {
                        products = API.GetProducts(API.GetToken(Settings.Default.username, Settings.Default.password, Settings.Default.apiTokenURL), ref jsonError, config, Global.apiProductsURL, csv, Settings.Default.CloudStorageFileName, ref cookies, ref cloudSave, ref cookieError, null);
                    }

                    if (!(config == null))
                    {
                        API.SaveConfigJson(config, AxisProductBrowser.Settings.LocalFolder + @"\" + Settings.Default.ConfigFile);
                    }

                    // Panoramic data is merged only when the API returned products and reported no
                    // cookie error.
                    if (products != null && products.Count > 0 && !cookieError)
                    {
                        LoadPanoramicsData(ref products, ref cookies);
                    }

                    string productsOnlineJson = ProductNew.ListToJson(products?.ToList());
                    // Skips writing the cache when serialization produced nothing or only a line
                    // break, so an empty result does not overwrite an existing cache.
                    if (productsOnlineJson != "\r\n" && !string.IsNullOrEmpty(productsOnlineJson))
                    {
                        API.SaveJsonFile(productsOnlineJson, AxisProductBrowser.Settings.LocalFolder + @"\" + Settings.Default.ProductsOnlineFile);
                    }

                    ProductCatalog.LoadLocalProducts(ref products);
                    Products = new BindingList<ProductNew>(products);
                    if (cookies.Count > 0)
                    {
                        var vendorName = "Dials and Switches";
                        Logger.AddToDataLogger(vendorName, MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + ": " + MethodBase.GetCurrentMethod()?.Name, cookies, null);
                    }
                }
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show(ex.Message);
                try
                {
                    string localFolder = AxisProductBrowser.Settings.LocalFolder;
                    if (!localFolder.EndsWith(@"\"))
                    {
                        localFolder += @"\";
                    }

                    // This cached file is the one written above during an earlier successful load.
                    Products = API.LoadJson(localFolder + @"\" + Settings.Default.ProductsOnlineFile);
                }
                catch (Exception exx)
                {
                    ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                    log.Error((exx.Message ?? string.Empty));
                    Products = new BindingList<ProductNew>();
                }
            }
        }

        private void ReloadProducts(bool useDevProducts, ref Dictionary<string, string> cookies)
        {
            Products = ProductCatalog.LoadProducts(useDevProducts, ref cookies);
        }

        /// <summary>
        /// Returns a new list holding the grid products whose Selected flag is set, so changes to
        /// the result do not affect the grid's DataSource. The grid's DataSource must be a
        /// BindingList&lt;ProductNew&gt;.
        /// </summary>
        private BindingList<ProductNew> FilterGridProducts()
        {
            BindingList<ProductNew> products = productGrid.DataSource as BindingList<ProductNew>;
            var filteredProducts = products.Where(p => p.Selected).ToList();
            return new BindingList<ProductNew>(filteredProducts);
        }

        /// <summary>
        /// Looks for the product's file at LocalFolder\&lt;ProductSystem&gt;\&lt;Filename&gt;.pdf
        /// and fetches it if missing. It then reads the file through ConvertCSVtoDataTable and
        /// returns the first row's FileName column, or Family Name when FileName is absent. It
        /// returns an empty string when the file is still missing, there are no rows, neither
        /// column exists, or reading the value throws.
        /// </summary>
        private string GetProductCsvValue(ProductNew product)
        {
            var pdfFile = AxisProductBrowser.Settings.LocalFolder + @"\" + product.ProductSystem + @"\" + product.Files.Filename + ".pdf";
            var fi = new FileInfo(pdfFile);
            if (!fi.Exists) // If the file doesn't exist Download it.
            {
                List<string> handleErrors = new List<string>();
                if (AxisProductBrowser.Settings.UseClassicApi)
                {
                    DownloadProductFiles(product, ctx, AxisProductBrowser.Settings.LocalFolder, ref handleErrors);
                }
                else
                {
                    ProductCatalog.GetProductFiles(product);
                }

                // A new FileInfo is created because the old instance's Exists value was captured
                // before the fetch.
                fi = new FileInfo(pdfFile);
            }

            if (!fi.Exists)
            {
                return string.Empty;
            }
            else
            {
                var csv = ConvertCSVtoDataTable(fi.FullName);
                if (csv.Rows.Count > 0)
                {
                    try
                    {
                        DataColumn pathColumn = csv.Columns.Cast<DataColumn>().Where(c => c.ColumnName.Equals("FileName")).FirstOrDefault();
                        if (pathColumn == null)
                        {
                            pathColumn = csv.Columns.Cast<DataColumn>().Where(c => c.ColumnName.Equals("Family Name")).FirstOrDefault();
                            if (pathColumn == null)
                            {
                                return string.Empty;
                            }
                        }

                        csv.Rows[0][pathColumn].ToString();
                        return csv.Rows[0][pathColumn].ToString();
                    }
                    catch (Exception)
                    {
                        return string.Empty;
                    }
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Merges the item data returned by PIAAPI into products. It then adds one Panoramics entry
        /// to panoramicsList for each distinct non-null PanCameraType. The list is not cleared
        /// here, so new entries are appended to whatever it already holds.
        /// </summary>
        private void LoadPanoramicsData(ref List<ProductNew> products, ref Dictionary<string, string> cookies)
        {
            var items = TelnoBex.PIAAPI.PIAAPI.GetItems(ref cookies);
            TelnoBex.PIAAPI.API.HelperFunctions.AddPIADataToProductsList(items, ref products);
            List<string> cameraTypes = products.Select(p => p.Properties)
                .Where(props => props != null && props.PanCameraType != null)
                .Select(props => props.PanCameraType)
                .ToList();
            foreach (string cameraType in cameraTypes.Distinct())
            {
                if (cameraType != null)
                {
                    panoramicsList.Add(new Panoramics { value = cameraType });
                }
            }
        }

        /// <summary>
        /// Uses the Revit API to decide whether an element is hidden in a view. It counts as hidden
        /// when the element itself is hidden, or when its category or any parent category is not
        /// visible in that view. The walk stops at the first invisible category or at the top of
        /// the category chain.
        /// </summary>
        private static bool IsElementHidden(Autodesk.Revit.DB.Element element, Autodesk.Revit.DB.View view)
        {
            bool hidden = element.IsHidden(view);
            if (!hidden)
            {
                Autodesk.Revit.DB.Category category = element.Category;
                while (category != null && !hidden)
                {
                    hidden = !category.get_Visible(view);
                    category = category.Parent;
                }
            }

            return hidden;
        }

        /// <summary>
        /// Acts only when the clicked button's Tag matches. It then switches to metric display,
        /// updates the caption, relayouts the owning LayoutControl and refreshes the displayed
        /// units. Nothing in this handler sets metricDisplay back to false.
        /// </summary>
        private void ToggleMetricDisplay(object sender, BaseButtonEventArgs e)
        {
            GroupBoxButton button = e.Button as GroupBoxButton;
            if (button.Tag.ToString() == "<units-tag>")
            {
                metricDisplay = true;
                button.Caption = "<units-caption>";
                LayoutControlGroup group = sender as LayoutControlGroup;
                ((LayoutControl)group.Owner).LayoutChanged();
                RefreshDisplayUnits();
            }
        }

        private void HandleEmptyEvent(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// ApplyUnitDisplayText runs first so that e.DisplayText is already filled in. When
        /// CommandData is set, that text is then copied into the DisplayName of the matching unit
        /// in the units lookup's data source, so the dropdown shows the same wording as the
        /// formatted value.
        /// </summary>
        private void FormatUnitDisplayText(object sender, CustomDisplayTextEventArgs e)
        {
            ApplyUnitDisplayText(e);
            if (CommandData != null)
            {
                if (e.Value != null && e.Value.ToString() == "<unit-value>")
                {
                    BindingList<DisplayUnits> units = unitsLookUp.Properties.DataSource as BindingList<DisplayUnits>;
                    DisplayUnits unit = units.Where(u => u.Value == "<unit-value>").FirstOrDefault();
                    if (unit != null)
                    {
                        unit.DisplayName = e.DisplayText.ToString();
                    }
                }
            }
        }

        /// <summary>
        /// Saves the selected system as the default setting and also pushes the same value into
        /// unitsLookUp. The value is null when the selection is not a string.
        /// </summary>
        private void SaveDefaultSystem(object sender, EventArgs e)
        {
            string system = systemLookUp.EditValue as string;
            AxisProductBrowser.Settings.DefaultSystem = system;
            unitsLookUp.EditValue = system;
        }
    }
}
