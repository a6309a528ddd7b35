/*
 * Refreshes the product grid, fills in missing product configs, starts background image syncing,
 * and converts strings into series and type objects. LoadGridAsync refreshes the grid on its UI
 * thread and gives each product without a config the shared OfflineConfig. It then starts two
 * chained image passes: first the grid rows, then one product for each distinct image not already
 * on those rows. SyncImageFileAsync builds a local path from a folder and file name and either
 * syncs through the cached path or downloads and verifies the file. The two converters match
 * strings against static lists and fall back to a new object when nothing matches.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.Utils;
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using TelnoBex.Classes;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraPrinting.BarCode;
using DevExpress.Pdf;
using log4net;
using System.ComponentModel;
using System.Collections;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;
using DevExpress.XtraBars;

namespace PelteDex
{
    public partial class frmProductSelector : DevExpress.XtraBars.Ribbon.RibbonForm
    {
        /// <summary>
        /// Returns false if the form becomes busy during the config pass or if an exception occurs.
        /// Returns true once the image passes have been started, before they finish.
        /// </summary>
        public static async Task<bool> LoadGridAsync(frmProductSelector owner, DevExpress.XtraGrid.GridControl gridControl, CancellationToken cancellationToken)
        {
            try
            {
                // The grid may only be refreshed on the thread that owns the control, so a call
                // from a worker thread is marshalled there through Invoke.
                if (gridControl.InvokeRequired)
                {
                    gridControl.Invoke(new MethodInvoker(delegate
                    {
                        gridControl.RefreshDataSource();
                        owner.productView.RefreshData();
                    }));
                }
                else
                {
                    gridControl.RefreshDataSource();
                    owner.productView.RefreshData();
                }
                IEnumerable<IGrouping<string, ProductNew>> productGroups = owner.Products.GroupBy(a => a.Image);
                // isBusy is checked before each product, so the pass can stop partway; products
                // handled before the stop keep the config they were given.
                foreach (ProductNew currentProduct in owner.Products)
                {
                    if (owner.isBusy)
                    {
                        return false;
                    }
                    // Products that already have a config keep it, and nothing changes when
                    // OfflineConfig is null.
                    if ((currentProduct.Config == null) && (frmProductSelector.OfflineConfig != null))
                    {
                        currentProduct.Config = frmProductSelector.OfflineConfig;
                    }
                }
                List<ProductNew> productList = owner.GetGridRows();
                // Builds a case-insensitive set of the images already shown on grid rows, skipping
                // empty names; a row with "A.webp" rules out a product with "a.webp".
                HashSet<string> seenImages = new HashSet<string>(productList.Select(a => a.Image).Where(image => !string.IsNullOrEmpty(image)), StringComparer.OrdinalIgnoreCase);
                // Builds the second batch from images not on the grid, keeping one product per
                // image regardless of case; three products sharing "x.webp" yield one entry.
                List<ProductNew> products = owner.Products
                    .Where(a => !string.IsNullOrEmpty(a.Image) && !seenImages.Contains(a.Image))
                    .GroupBy(a => a.Image, StringComparer.OrdinalIgnoreCase)
                    .Select(g => g.First())
                    .ToList();
                // The second pass starts only after the first ends without a fault or
                // cancellation. Both passes use CancellationToken.None, so this method's
                // cancellationToken does not stop them, and their continuations run on the thread
                // pool.
                owner.ImageService.EnsureMissingImagesAsync(productList, owner.productView, CancellationToken.None, null).ContinueWith(delegate (System.Threading.Tasks.Task task)
                {
                    if (task.IsFaulted)
                    {
                        frmProductSelector.Logger.Error("EnsureMissingImagesAsync task: ", task.Exception?.InnerException);
                    }
                    if (task.IsFaulted || task.IsCanceled)
                    {
                        return;
                    }
                    System.Threading.Tasks.Task nextTask = owner.ImageService.EnsureMissingImagesAsync(products, owner.productView, CancellationToken.None, null);
                    nextTask.ContinueWith(delegate (System.Threading.Tasks.Task e)
                    {
                        if (e.IsFaulted)
                        {
                            frmProductSelector.Logger.Error("CheckForDefaultAsync task: ", e.Exception?.InnerException);
                        }
                        // The timing is reported after the second pass ends, whether or not it
                        // faulted.
                        DiagnosticLog.ReportTiming("ProductImagesLoaded");
                    }, TaskScheduler.Default);
                }, TaskScheduler.Default);
                return true;
            }
            catch (Exception error)
            {
                return false;
            }
        }

        /// <summary>
        /// Returns the success flag from the chosen sync or download; any exception along the way
        /// yields false.
        /// </summary>
        public static async Task<bool> SyncImageFileAsync(string fileName, string folder, bool useCache)
        {
            bool isFileDownloaded;
            try
            {
                // A trailing slash is added so that appending the subfolder starts a new path
                // segment.
                bool flag2 = !folder.EndsWith("/");
                if (flag2)
                {
                    folder += "/";
                }
                Uri sourceUri = new Uri("https://images.example/assets/images/gallery/" + fileName);
                string localPath = "IMAGES_SUBFOLDER";
                // GetTempFileName creates the file and returns its full path, and Path.Combine
                // keeps a rooted second argument, so tempFile is that same path.
                string tempFile = Path.Combine(Path.GetTempPath(), Path.GetTempFileName());
                localPath = localPath.Replace('/', '\\');
                localPath = folder + localPath + "/" + fileName;
                // With folder "C:/data" and fileName "a.webp", the path becomes
                // "C:/data/IMAGES_SUBFOLDER/a/", so its directory part is a folder named after the
                // file without its extension.
                localPath = localPath.Replace(".webp", "/");
                string localFileName = Path.GetFileName(localPath);
                string localDirectory = Path.GetDirectoryName(localPath);
                // The flag is true when the directory is missing, so it is created before anything
                // writes into it.
                bool isDirectoryExists = !Directory.Exists(localDirectory);
                if (isDirectoryExists)
                {
                    Directory.CreateDirectory(localDirectory);
                }
                // The cache path syncs from sourceUri; the other path downloads from the assets
                // base into localPath through tempFile.
                if (useCache)
                {
                    isFileDownloaded = frmProductSelector.SyncImageFile(fileName, sourceUri, localPath, tempFile);
                }
                else
                {
                    bool downloaded = await ProductDownloader.DownloadAndVerifyBlobAsync("https://assets.example/", localPath, tempFile);
                    isFileDownloaded = downloaded;
                }
            }
            catch (Exception error)
            {
                isFileDownloaded = false;
            }
            return isFileDownloaded;
        }

        /// <summary>
        /// Lets a string select a Series from the static seriesList and offers that list as
        /// standard values, for example in a property editor dropdown.
        /// </summary>
        private sealed class SeriesConverter : TypeConverter
        {
            public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
            {
                return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
            }

            public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
            {
                // The first exact, case-sensitive match on value wins; if none matches, a new
                // Series holding the string is returned.
                if (value is string)
                {
                    foreach (Series series in frmProductSelector.seriesList)
                    {
                        if (series.value == (string)value)
                            return series;
                    }
                }
                return new Series { value = (string)value };
            }

            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                return new TypeConverter.StandardValuesCollection(frmProductSelector.seriesList);
            }

            /// <summary>
            /// Returning true turns on the dropdown. Because exclusivity is not overridden, typed
            /// values outside the list are still accepted and become new objects.
            /// </summary>
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }
        }

        /// <summary>
        /// Works like SeriesConverter, using the static typeList and Types objects instead.
        /// </summary>
        private sealed class TypesConverter : TypeConverter
        {
            public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
            {
                return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
            }

            public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
            {
                // The first case-sensitive match in typeList is returned; if none matches, a new
                // Types wraps the string.
                if (value is string)
                {
                    foreach (Types type in frmProductSelector.typeList)
                    {
                        if (type.value == (string)value)
                            return type;
                    }
                }
                return new Types { value = (string)value };
            }

            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                return new TypeConverter.StandardValuesCollection(frmProductSelector.typeList);
            }

            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }
        }
    }
}
