/*
 * Downloads product files, keeps a local and an online product list in step, and writes both lists
 * and the online config as JSON files in the local folder. feb collects the selected products,
 * drops duplicates and hands them to fdx. fdx downloads each one while driving the wait form's
 * progress. It then moves each handled product into localProducts as a clone of its online entry
 * and saves the JSON files. fef(config, source) and feg refill the shared Products list, fei reads
 * a version value from a downloaded CSV, and fec enables ribbon items by selection count.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using log4net;
using PelteDex.RenraBex;
using TelnoBex;

namespace PelteDex;

public partial class frmProductSelector : RibbonForm
    {
        /// <summary>
        /// Processes the products in order, one download per product, either through fdw (classic
        /// setting on) or through at.sp. The context parameter is not read here. After each product
        /// it checks dmt.IsCanceled and stops once it is set. The flag is reset at the end, so the
        /// next run does not start already cancelled.
        /// </summary>
        private void fdx(string context, BindingList<TelnoBex.Classes.ProductNew> products, ref List<string> downloadedFiles)
        {
            ejh.ShowWaitForm(); // Affiche l'attente
            // Hands dmt to the wait form. The loop below reads its IsCanceled property after each
            // product.
            ejh.SendCommand(WaitForm1.WaitFormCommand.SendObject, dmt);
            ejh.SendCommand(
                WaitForm1.WaitFormCommand.SetMaxValue,
                products.Count); // Indique la taille de la barre de progression

            // Counts finished products, so the bar shows completed work. With three products it
            // starts at 0/3 and reads 1/3 after the first one.
            var progress = 0; // Indique la valeur de défaut la barre de progression
            ejh.SendCommand(WaitForm1.WaitFormCommand.SetProgress, progress);
            ejh.SendCommand(WaitForm1.WaitFormCommand.SetProgressText, $"{progress}/{products.Count}");
            foreach (var product in products)
            {
                ejh.SendCommand(WaitForm1.WaitFormCommand.SetProgress, progress);
                ejh.SendCommand(
                    WaitForm1.WaitFormCommand.SetDisplayText,
                    @"Downloading files... " + product.Name);
                ejh.SendCommand(
                    WaitForm1.WaitFormCommand.SetProgressText,
                    $"{progress}/{products.Count}");
                try
                {
                    // The setting is read again for each product, so a change during the run
                    // affects the products still to come.
                    var useClassicApi = PelteDex.RenraBex.Settings.UseClassicApi;
                    if (useClassicApi)
                    {
                        fdw(product, dno, PelteDex.RenraBex.Settings.LocalFolder, ref downloadedFiles);
                    }
                    else
                    {
                        at.sp(product);
                    }

                    // Looks up the same ID in the online and local lists with a culture-sensitive
                    // comparison, and only the first match in each is used.
                    var onlineMatches = Products.Where(
                        online =>
                            string.Equals(
                                online.ID,
                                product.ID,
                                StringComparison
                                    .CurrentCulture));
                    var onlineProduct = onlineMatches.FirstOrDefault();
                    TelnoBex.Classes.ProductNew localCopy = null;
                    var localMatches = localProducts.Where(
                        local =>
                            string.Equals(
                                local.ID,
                                product.ID,
                                StringComparison.CurrentCulture));
                    var localProduct = localMatches.FirstOrDefault();
                    // The local entry is removed only when an online entry exists, so the Add
                    // below replaces it instead of creating a second entry with the same ID.
                    if (localProduct != null && onlineProduct != null)
                    {
                        localProducts.Remove(localProduct);
                    }

                    // If the product is not in the online list, its local entry stays as it is.
                    if (onlineProduct != null)
                    {
                        // The flag is cleared on the online entry itself, so the Products list
                        // saved at the end records the product as up to date.
                        onlineProduct.UpdateAvailable = false;
                        localCopy = onlineProduct.Clone();
                        // The clone stored in the local list is unselected, so it is not counted
                        // as selected again when feb next gathers flagged items.
                        localCopy.Selected = false;
                        localProducts.Add(localCopy);
                    }
                }
                catch (Exception ex)
                {
                    // Any failure for one product is logged, shown in a message box owned by the
                    // wait form found through fhe, and turns into a cancellation. The loop
                    // therefore stops after this product's progress update.
                    var error = ex;
                    var logger = LogManager.GetLogger(
                        MethodBase.GetCurrentMethod().DeclaringType);
                    logger.Error(error.Message ?? string.Empty);
                    var waitForm = Application.OpenForms.OfType<WaitForm1>()
                        .Where(fhe).FirstOrDefault();
                    // The message box must be shown on the wait form's own thread. When this code
                    // runs elsewhere, BeginInvoke queues the call to that thread instead of
                    // showing it directly.
                    var invokeRequired = waitForm
                                  .InvokeRequired; // Try again on right thread by using
                                                   // BeginInvoke.
                    if (invokeRequired)
                    {
                        waitForm.BeginInvoke(
                            new MethodInvoker(
                                delegate // This causes the anonymous method above to be run on
                                         // the main thread the Form was created on
                                {
                                    XtraMessageBox.Show(
                                        waitForm,
                                        error.Message);
                                }));
                    }
                    else
                    {
                        XtraMessageBox.Show(
                            waitForm,
                            error
                                .Message);
                    }

                    dmt.IsCanceled = true;
                }
                
                // Incremented even after a failure, so the bar counts attempted products rather
                // than successful ones.
                progress++;

                ejh.SendCommand(WaitForm1.WaitFormCommand.SetProgress, progress);
                ejh.SendCommand(
                    WaitForm1.WaitFormCommand.SetDisplayText,
                    @"Downloading files... " + product.Name);
                ejh.SendCommand(WaitForm1.WaitFormCommand.SetProgressText, $"{progress}/{products.Count}");
                // Checked only after the progress update, so the bar reflects the last attempted
                // product before the loop exits.
                if (dmt.IsCanceled)
                {
                    break;                    
                }
                    
            }
            // The three files are written even after a cancellation, so products handled before
            // the stop stay recorded. Each path is LocalFolder, a backslash, then a file name from
            // settings.
            TelnoBex.API.SaveJson(
                localProducts,
                PelteDex.RenraBex.Settings.LocalFolder
                + @"\"
                + PelteDex.Properties.Settings.dkd().ProductsFile);
            TelnoBex.API.SaveJson(
                Products,
                PelteDex.RenraBex.Settings.LocalFolder
                + @"\"
                + PelteDex.Properties.Settings.dkd().ProductsOnlineFile);
            TelnoBex.API.SaveConfigJson(
                OnlineConfig,
                PelteDex.RenraBex.Settings.LocalFolder
                + @"\"
                + PelteDex.Properties.Settings.dkd().ConfigFile);

            ejh.CloseWaitForm();
            // Cleared here so a cancellation or error in this run does not stop the next call
            // straight away.
            dmt.IsCanceled = false;
        }

        /// <summary>
        /// Returns false for an empty id. When the server returns a Base64 image, a missing local
        /// file is written through fgf and false is returned. An existing file that differs from
        /// the server copy is rewritten and true is returned, and an identical file returns false.
        /// When the server returns nothing, the result of the fea download from imageUri is
        /// returned.
        /// </summary>
        private static bool fdz(string id, Uri imageUri, string imagePath, string downloadPath)
        {
            bool result;
            if (string.IsNullOrEmpty(id))
            {
                result = false; // Ne peut pas être appelé sans ID
            }
            else
            {
                var onlineImage = TelnoBex.API.GetImageBase64String(
                    id); // Image Base64 depuis le serveur de produits
                if (!string.IsNullOrEmpty(onlineImage))
                {
                    var localImage = string.Empty;
                    result = false;
                    if (!System.IO.File.Exists(imagePath) && !string.IsNullOrEmpty(onlineImage))
                    {
                        fgf(imagePath, onlineImage); // L'image n'était pas téléchargée mais est disponible
                                                     // en ligne
                    }
                    else if (!System.IO.File.Exists(imagePath) && string.IsNullOrEmpty(onlineImage))
                    {
                        var logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                        logger.Info("Product Preview Image is not available online for the product with ID: " + id);
                    }
                    else if (System.IO.File.Exists(imagePath))
                    {
                        // The local file is Base64-encoded in the same way as the server string,
                        // so identical bytes give identical strings and the != test detects any
                        // change in content.
                        var bytes = System.IO.File.ReadAllBytes(imagePath);
                        localImage = Convert.ToBase64String(
                            bytes,
                            0,
                            bytes
                                .Length); // converting Byte array to Base64 string // sinon, on
                                          // vérifie si l'image téléchargée est toujours la bonne.
                        if (onlineImage != localImage
                            && !string.IsNullOrEmpty(
                                onlineImage)) // si une image PNG existe, mais qu'elle est différente de
                                              // l'original sur le serveur, on la télécharge à nouveau.
                        {
                            fgf(imagePath, onlineImage);
                            result = true;
                        }
                    }
                }
                else
                {
                    result = fea(imageUri, imagePath, downloadPath);
                }
            }

            return result;
        }

        /// <summary>
        /// Starts an asynchronous download of uri to downloadPath and returns without waiting for
        /// it to finish. It returns true once the download has been started, and false only when
        /// starting it throws. The jh instance carries both paths to the completion handler fhj.
        /// </summary>
        private static bool fea(Uri uri, string targetPath, string downloadPath)
        {
            var download = new jh();
            download.fhh = downloadPath;
            download.fhi = targetPath;
            using (var client = new WebClient())
            {
                try
                {
                    // The handler is attached before the download starts so the completion event
                    // cannot fire without it.
                    client.DownloadFileCompleted += download.fhj;
                    client.DownloadFileAsync(
                        uri,
                        download.fhh);
                }
                catch
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Builds the work list from three sources in this order: grid rows, products flagged
        /// Selected online, then local products flagged Selected. Duplicates by ID and
        /// ProductSystem are dropped, keeping the first seen. For example, a product chosen in the
        /// grid and also flagged in Products is kept as the grid instance.
        /// </summary>
        private void feb(string context, ref List<string> downloadedFiles)
        {
            var selection = new List<TelnoBex.Classes.ProductNew>();
            foreach (var rowHandle in dno.GetSelectedRows())
            {
                // Selected rows whose object is not a ProductNew are skipped.
                if (dno.GetRow(rowHandle) is TelnoBex.Classes.ProductNew)
                {
                    var row = new frmProductSelector.kg();
                    row.fpj = dno.GetRow(rowHandle) as TelnoBex.Classes.ProductNew;
                    var onlineProduct = Products.Where(row.fpk).FirstOrDefault();
                    var localProduct = localProducts.Where(row.fpl).FirstOrDefault();
                    if (localProduct != null && onlineProduct != null)
                    {
                        selection.Add(row.fpj);
                    }
                    else
                    {
                        selection.Add(row.fpj);
                    }
                }
            }

            // Flagged items are added even when not selected in the grid, so products marked
            // Selected in either list are downloaded too.
            var selectedOnline = Products.Where(cc => cc.Selected == true).ToList();
            var selectedLocal = localProducts.Where(cc => cc.Selected).ToList();
            selection.AddRange(selectedOnline);
            selection.AddRange(selectedLocal);
            var distinctProducts = selection.GroupBy(ea => new { ea.ID, ea.ProductSystem })
                .Select(el => el.First()).ToList();
            fdx(context, new BindingList<TelnoBex.Classes.ProductNew>(distinctProducts), ref downloadedFiles);
        }

        /// <summary>
        /// With zero selected items it disables dqa, dpv, faz and fal. With one or more it enables
        /// faz, dqa and fal, and it enables dpv only when exactly one is selected; with several,
        /// dpv keeps its current state. dqd depends only on OfflineMode, not on the count: it is
        /// disabled offline and enabled otherwise.
        /// </summary>
        private void fec(int selectedCount)
        {
            if (selectedCount != 0)
            {
                faz.Enabled = true;
                if (selectedCount > 1)
                {
                    dqa.Enabled = true;
                    fal.Enabled = true;
                    if (PelteDex.RenraBex.Settings.OfflineMode)
                    {
                        dqd.Enabled = false;
                    }
                    else
                    {
                        dqd.Enabled = true;
                    }
                }
                else
                {
                    dqa.Enabled = true;
                    dpv.Enabled = true;
                    fal.Enabled = true;
                    if (PelteDex.RenraBex.Settings.OfflineMode)
                    {
                        dqd.Enabled = false;
                    }
                    else
                    {
                        dqd.Enabled = true;
                    }
                }
            }
            else
            {
                dqa.Enabled = false;
                dpv.Enabled = false;
                faz.Enabled = false;
                fal.Enabled = false;
                if (PelteDex.RenraBex.Settings.OfflineMode)
                {
                    dqd.Enabled = false;
                }
                else
                {
                    dqd.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Builds the family path folder\Revit\ProductSystem\Filename.rfa and starts a download
        /// when that file is missing. For folder "C:\Lib", system "Pipes" and file name "Valve" the
        /// result is "C:\Lib\Revit\Pipes\Valve.rfa". The path is returned whether or not the
        /// download produced the file, and an empty string is returned if any step throws.
        /// </summary>
        private static string fee(TelnoBex.Classes.ProductNew product, DevExpress.XtraGrid.Views.WinExplorer.WinExplorerView view, string folder, ref List<string> downloadedFiles)
        {
            string result;
            try
            {
                // Adds a trailing separator so the path parts join correctly whether or not the
                // caller's folder ends in one.
                if (!folder.EndsWith(@"\"))
                {
                    folder += @"\";
                }

                string filePath;
                var familyPath = folder + @"Revit\" + product.ProductSystem + @"\" + product.Files.Filename + @".rfa";
                filePath = familyPath; // Télécharge le fichier en mode Classic.
                if (!System.IO.File.Exists(filePath))
                {
                    var useClassicApi = PelteDex.RenraBex.Settings.UseClassicApi;
                    if (useClassicApi)
                    {
                        fdw(product, view, PelteDex.RenraBex.Settings.LocalFolder, ref downloadedFiles);
                    }
                    else
                    {
                        at.sp(product);
                    }
                }

                result = filePath;
            }
            catch
            {
                result = string.Empty;
            }

            return result;
        }

        /// <summary>
        /// Returns the grid's data source when it is a BindingList of ProductNew, and null for any
        /// other kind of source.
        /// </summary>
        private BindingList<TelnoBex.Classes.ProductNew> fef()
        {
            var dataSource = dnn.DataSource as BindingList<TelnoBex.Classes.ProductNew>;
            return dataSource ?? null;
        }

        /// <summary>
        /// Refreshes Products. With the classic setting off, it loads only when not offline and
        /// connected, through feg, and otherwise leaves Products unchanged. With the setting on, it
        /// fetches a token and the product list, saves the config, reorders the list, saves it and
        /// replaces Products. On any exception it shows the message and reloads Products from the
        /// saved online file, falling back to an empty list.
        /// </summary>
        private void fef(TelnoBex.Classes.Config config, object source)
        {
            var products = new List<TelnoBex.Classes.ProductNew>();
            var messages = new Dictionary<string, string>();
            var responseText = string.Empty;
            string localFolder;
            try
            {
                if (PelteDex.RenraBex.Settings.UseClassicApi == false)
                {
                    if (!PelteDex.RenraBex.Settings.OfflineMode
                        && TelnoBex.API.IsInternetConnected())
                    {
                        feg(
                            dmm,
                            ref messages);

                        // Messages gathered by feg are reported only when there are any.
                        if (messages.Count > 0)
                        {
                            dr.agb(
                                "Application Event : OK",
                                MethodBase.GetCurrentMethod()?.DeclaringType?.FullName
                                + "."
                                + MethodBase.GetCurrentMethod()
                                    ?.Name,
                                messages,
                                null);
                        }
                    }
                }
                else
                {
                    var token = TelnoBex.API.GetToken(
                        "https://autodesk-api.cylafen.com/api/revit/v3/",
                        "Token",
                        PelteDex.Properties.Settings.dkd().apiTokenURL);
                    var licensed = false;
                    var skipReorder = false;
                    // The source is passed on only when it is a non-empty string holding an
                    // absolute, well-formed URI. Otherwise GetProducts receives null.
                    if (source != null && source is string && !string.IsNullOrEmpty(source.ToString())
                        && Uri.IsWellFormedUriString(source.ToString(), UriKind.Absolute))
                    {
                        products = TelnoBex.API.GetProducts(
                            token,
                            ref responseText,
                            config,
                            Global.apiProductsURL,
                            dmm,
                            "product",
                            ref messages,
                            ref licensed,
                            ref skipReorder,
                            source.ToString());
                    }
                    else
                    {
                        products = TelnoBex.API.GetProducts(
                            token,
                            ref responseText,
                            config,
                            Global.apiProductsURL,
                            dmm,
                            "product",
                            ref messages,
                            ref licensed,
                            ref skipReorder,
                            null);
                    }

                    // A null config is not saved, so an earlier config file stays in place.
                    if (config != null)
                    {
                        TelnoBex.API.SaveConfigJson(
                            config,
                            PelteDex.RenraBex.Settings.LocalFolder
                            + @"\"
                            + PelteDex.Properties.Settings.dkd().ConfigFile);
                    }

                    // Reordering through fel runs only for a non-empty list and only when
                    // GetProducts did not set skipReorder.
                    if (products != null && products.Count > 0 && !skipReorder)
                    {
                        fel(
                            ref products,
                            ref messages);
                    }

                    var json = TelnoBex.Classes.ProductNew.ListToJson(products != null ? products.ToList() : null);

                    // An empty result does not overwrite the saved online file. That file is what
                    // the catch block below reloads from.
                    if (json != "[]" && !string.IsNullOrEmpty(json))
                    {
                        TelnoBex.API.SaveJsonFile(
                            json,
                            PelteDex.RenraBex.Settings.LocalFolder
                            + @"\"
                            + PelteDex.Properties.Settings.dkd().ProductsOnlineFile);
                    }

                    // at.so runs on the list before it is wrapped, so Products receives the list
                    // as at.so leaves it.
                    at.so(ref products);
                    Products = new BindingList<TelnoBex.Classes.ProductNew>(products);
                    if (messages.Count > 0)
                    {
                        dr.agb(
                            "Application Event : Non-Critical Message",
                            MethodBase.GetCurrentMethod()?.DeclaringType?.FullName
                            + "."
                            + MethodBase.GetCurrentMethod()
                                ?.Name,
                            messages,
                            null);
                    }
                }
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show(ex.Message);
                try
                {
                    localFolder = PelteDex.RenraBex.Settings.LocalFolder;
                    // Adds a trailing separator if it is missing, before the file name from
                    // settings is appended.
                    if (!localFolder.EndsWith(@"\"))
                    {
                        localFolder += @"\";
                    }

                    Products = TelnoBex.API.LoadJson(
                        localFolder
                        + @"\"
                        + PelteDex.Properties.Settings.dkd().ProductsOnlineFile);
                }
                catch (Exception loadException)
                {
                    var logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                    logger.Error(loadException.Message ?? string.Empty);
                    Products = new BindingList<TelnoBex.Classes.ProductNew>();
                }
            }
        }

        /// <summary>
        /// Replaces Products with the result of at.sm, passing includeAll and the
        /// OnlyLoadableFamilies setting. The caller inspects messages afterwards and reports them
        /// when there are any.
        /// </summary>
        private void feg(bool includeAll, ref Dictionary<string, string> messages)
        {
            Products = at.sm(includeAll, PelteDex.RenraBex.Settings.OnlyLoadableFamilies, ref messages);
        }

        /// <summary>
        /// Filters the grid's current list. It either compares a string built from Platform, a
        /// comma, the comma-joined platform hints and a trailing comma with a fixed value, or
        /// matches Platform against two fixed names. The result is a new list, so filtering does
        /// not change the grid's source list, although the items themselves are shared.
        /// </summary>
        private BindingList<TelnoBex.Classes.ProductNew> feh()
        {
            var dataSource = dnn.DataSource as BindingList<TelnoBex.Classes.ProductNew>;
            var filtered = dataSource.Where(
                    i => string.Equals(
                        i.Platform
                        + ","
                        + string.Join(",", i.SupportedPlatformHints)
                        + ",",
                        "Autodesk,",
                        StringComparison.CurrentCulture)
                         || i.Platform == "Zandera"
                         || i.Platform == "BIM Creativity")
                .ToList();
            return new BindingList<TelnoBex.Classes.ProductNew>(filtered);
        }

        /// <summary>
        /// Reads the value of the first column whose name contains "version" (case-insensitive) in
        /// the first row of LocalFolder\Revit\ProductSystem\Filename.csv. If the CSV is missing, a
        /// download is attempted first. An empty string is returned when there is still no file,
        /// the table has no rows, no column matches, or reading throws.
        /// </summary>
        private string fei(TelnoBex.Classes.ProductNew product)
        {
            var empty = string.Empty;
            var csvPath = PelteDex.RenraBex.Settings.LocalFolder
                    + @"\Revit\"
                    + product.ProductSystem
                    + @"\"
                    + product.Files.Filename
                    + @".csv";
            var csvFile = new FileInfo(csvPath); // Télécharge le fichier en mode Classic.
            if (!csvFile.Exists)
            {
                var downloadedFiles = new List<string>();
                var useClassicApi = PelteDex.RenraBex.Settings.UseClassicApi;
                if (useClassicApi)
                {
                    fdw(product, dno, PelteDex.RenraBex.Settings.LocalFolder, ref downloadedFiles);
                }
                else
                {
                    at.sp(product);
                }

                // FileInfo caches whether the file exists, so a new instance is needed to see a
                // file created by the download.
                csvFile = new FileInfo(csvPath);
            }

            string version;
            if (!csvFile.Exists)
            {
                version = empty;
            }
            else
            {
                var table = ConvertCSVtoDataTable(csvFile.FullName);
                if (table.Rows.Count > 0)
                {
                    try
                    {
                        var column = table.Columns.Cast<DataColumn>()
                            .Where(cc => cc.ColumnName.ToLower().Contains("version")).FirstOrDefault();
                        if (column == null)
                        {
                            column = table.Columns.Cast<DataColumn>().Where(
                                    c => c.ColumnName.ToLower().Contains("revit")
                                         && c.ColumnName.ToLower().Contains("version"))
                                .FirstOrDefault();
                            if (column == null)
                            {
                                version = string.Empty;
                                return version;
                            }
                        }

                        // Only the first data row is read, and later rows are ignored.
                        version = table.Rows[0][column].ToString();
                    }
                    catch (Exception)
                    {
                        version = string.Empty;
                    }
                }
                else
                {
                    version = empty;
                }
            }

            return version;
        }

        /// <summary>
        /// Calls ffc, then fills each filter editor that has no value with the first entry of its
        /// list. Each of those lists must be non-empty when its editor is empty, because First
        /// throws on an empty sequence. The filters are reset through ffg when the setting asks for
        /// it, and ffl runs last, after the defaults are in place.
        /// </summary>
        private void fej(object sender, EventArgs e)
        {
            ffc();
            if (doh.EditValue == null)
            {
                doh.EditValue = seriesList.First();
            }

            if (ezv.EditValue == null)
            {
                ezv.EditValue = officialTypeList.First();
            }

            if (fae.EditValue == null)
            {
                fae.EditValue = panoramicsList.First();
            }

            if (fab.EditValue == null)
            {
                fab.EditValue = analyticsComputeCapabilitiesList.First();
            }

            if (ezy.EditValue == null)
            {
                ezy.EditValue = resolutionsList.First();
            }

            if (PelteDex.RenraBex.Settings.ResetFilterOnOfflineMode)
            {
                ffg();
            }

            ffl();
        }
    }
