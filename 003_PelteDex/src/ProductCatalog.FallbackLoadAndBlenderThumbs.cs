using TelnoBex.Classes;

using AzureBlobRestAPI;

using log4net;

using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

internal static partial class ProductCatalog
{
    /// <summary>
    /// The product list for the product browser: loaded online through LoadProducts when the
    /// machine is online (LoadProducts itself falls back to the saved products file when the
    /// online load fails), read from the saved products file when it is not. useCache lets the
    /// PIA data come from the Redis cache.
    /// </summary>
    public static BindingList<ProductNew> LoadProductsWithFallback(bool useCache, ref Dictionary<string, string> errorReportStrings)
    {
        if (TelnoBex.API.IsInternetConnected())
            return LoadProducts(useCache, PelteDex.PluginSettings.Settings.OnlyLoadableFamilies, ref errorReportStrings, false);

        try
        {
            string localPath = PelteDex.PluginSettings.Settings.LocalFolder;
            if (!localPath.EndsWith(Path.DirectorySeparatorChar.ToString()))
                localPath = localPath + Path.DirectorySeparatorChar.ToString();

            return TelnoBex.API.LoadJson(localPath + PelteDex.Properties.Settings.Default.ProductsOnlineFile);
        }
        catch (Exception ex)
        {
            LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType).Error(ex.Message ?? string.Empty);
            errorReportStrings[Guid.NewGuid().ToString()] = ex.Message;
            return new BindingList<ProductNew>();
        }
    }

    /// <summary>
    /// The product thumbnails rendered in Blender lie next to the product files in the design
    /// standard's blob folder, as &lt;product file name&gt;.png. Each one is fetched into the image
    /// folder the product's picture is read from (&lt;local folder&gt;\Images\&lt;Id&gt;.png); a local
    /// thumbnail that already has the blob's content is kept. A product whose thumbnail cannot be
    /// fetched keeps the picture it has.
    /// </summary>
    public static void GetBlenderThumbs(ref List<ProductNew> products)
    {
        string folder = GetStandardFolder();
        foreach (ProductNew product in products)
        {
            if (string.IsNullOrEmpty(product?.Files?.File) || product.Id <= 0)
                continue;

            string localBase = product.LocalFolderBase ?? PelteDex.PluginSettings.Settings.LocalFolder;
            string thumbName = Path.GetFileNameWithoutExtension(product.Files.File) + ".png";
            FileInfo thumbFile = new FileInfo(Path.Combine(localBase, "Images", product.Id + ".png"));
            string tempFile = Path.GetTempFileName();
            try
            {
                if (!HelperFunctions.DoesBlobExist(folder, thumbName))
                    continue;

                HelperFunctions.DownloadBlob(folder, thumbName, new FileInfo(tempFile), out bool downloaded, thumbFile);
                if (downloaded)
                {
                    Directory.CreateDirectory(thumbFile.DirectoryName);
                    File.Copy(tempFile, thumbFile.FullName, true);
                    product.ImageInternal = null;
                }
            }
            catch (Exception ex)
            {
                LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType).Error(thumbName + ": " + ex.Message);
            }
            finally
            {
                try { File.Delete(tempFile); } catch { }
            }
        }
    }
}
