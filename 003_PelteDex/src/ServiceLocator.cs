/*
 * Downloads product images into local folders and keeps them current, exposing both awaitable and
 * blocking entry points. A single image first comes from base64 data returned by
 * TelnoBex.API.GetImageBase64String; when that yields nothing, it is downloaded by URL into a
 * temporary cache file, and blob storage via ProductCatalog is used when web fetching is off. The
 * local file is rewritten only when its bytes differ from the new content. For grid batches,
 * products are grouped by image key, missing or stale groups are fetched with at most 12 running
 * at once, and updated rows are refreshed on the grid's UI thread. The activeDownloads dictionary,
 * shared by all batches on one instance, stops two concurrent downloads of the same key.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using PelteDex.RenraBex.RenraBex.Core.Utils;
using PelteDex.RenraBex.RenraBex.Interfaces.Services;
using PelteDex.RenraBex.Infrastructure.Logger;
using PelteDex.CommonFunctions;
using PelteDex.PluginSettings;
using TelnoBex;
using TelnoBex.Classes;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.WinExplorer;

internal sealed partial class ServiceLocator : IImageService
{
    private readonly ILogger logger;

    private readonly ICacheService cacheService;

    private readonly IFileService fileService;

    /// <summary>
    /// Holds the group keys being fetched right now on this instance; the stored value is always
    /// true and only the key's presence matters.
    /// </summary>
    private readonly ConcurrentDictionary<string, bool> activeDownloads = new ConcurrentDictionary<string, bool>();

    /// <summary>
    /// All three dependencies are required, so a null argument fails at construction rather than on
    /// the first download.
    /// </summary>
    internal ServiceLocator(ILogger logger, ICacheService cacheService, IFileService fileService)
    {
        this.logger = logger ?? throw new ArgumentNullException(StringLookup.cob(996092220));
        this.cacheService = cacheService ?? throw new ArgumentNullException(StringLookup.cob(996093633));
        this.fileService = fileService ?? throw new ArgumentNullException(StringLookup.cob(996093642));
    }

    /// <summary>
    /// Wraps the owner type in a ProductSelectorLogger and hands it to the one-argument
    /// constructor.
    /// </summary>
    public static ServiceLocator CreateForType(Type ownerType)
    {
        ProductSelectorLogger productSelectorLogger = new ProductSelectorLogger(ownerType);
        return new ServiceLocator(productSelectorLogger);
    }

    public Task<bool> DownloadImageAsync(string imageName, string localImagePath, bool fetchFromWeb)
    {
        return DownloadImageCore(imageName, localImagePath, fetchFromWeb, CancellationToken.None);
    }

    /// <summary>
    /// Flattens the grouped entries back into single products, because the batch regroups them by
    /// its own key. The returned task is not awaited, so this returns while downloads are still
    /// running.
    /// </summary>
    public void ImageDownloader(IEnumerable<IGrouping<string, ProductNew>> productEntries, WinExplorerView grdSelectorListView)
    {
        EnsureMissingImagesAsync(productEntries.SelectMany((IGrouping<string, ProductNew> entry) => entry), grdSelectorListView, CancellationToken.None, null);
    }

    public Task EnsureMissingImagesAsync(IEnumerable<ProductNew> products, WinExplorerView grdSelectorListView, CancellationToken cancellationToken = default(CancellationToken), Action<ProductNew> onImageDownloaded = null)
    {
        return EnsureMissingImagesCoreAsync(products, grdSelectorListView, cancellationToken, onImageDownloaded);
    }

    public bool DownloadImageFromWeb(Uri imageUrl, string localImagePath, string fileKey)
    {
        return DownloadWebImageBlocking(imageUrl, localImagePath, fileKey);
    }

    public bool GetImageFromCacheOrDownload(string imageName, Uri localUri, string localImagePath, string localCacheImagePath)
    {
        return GetImageFromCacheOrDownloadBlocking(imageName, localUri, localImagePath, localCacheImagePath);
    }

    public Task<bool> DownloadImageAsync(string imageName, string localImagePath, bool fetchFromWeb = true, CancellationToken cancellationToken = default(CancellationToken))
    {
        return DownloadImageCore(imageName, localImagePath, fetchFromWeb, cancellationToken);
    }

    public Task<bool> DownloadImageFromWebAsync(Uri imageUrl, string localImagePath, string fileKey, CancellationToken cancellationToken = default(CancellationToken))
    {
        return DownloadFromUrlAsync(imageUrl, localImagePath, fileKey, cancellationToken);
    }

    public Task<bool> DownloadImageFromCacheAsync(string imageName, Uri localUri, string localImagePath, string localCacheImagePath, CancellationToken cancellationToken = default(CancellationToken))
    {
        return CacheImageFromUrlAsync(imageName, localUri, localImagePath, localCacheImagePath, cancellationToken);
    }

    public void SaveBase64ImageToFile(string filePath, string base64Data)
    {
        WriteBase64ImageFile(filePath, base64Data);
    }

    public Task<byte[]> LoadImageFromCacheAsync(string imageName, CancellationToken cancellationToken = default(CancellationToken))
    {
        return LoadCachedImageBytesAsync(imageName, cancellationToken);
    }

    public Task<bool> DownloadFileFromBlobAsync(string sharedFolderPath, string localFilePath, string fileKey, CancellationToken cancellationToken = default(CancellationToken))
    {
        return DownloadFromBlobAsync(sharedFolderPath, localFilePath, fileKey, cancellationToken);
    }

    public bool ValidateImageFile(string filePath)
    {
        return IsCachedImageValid(filePath);
    }

    public Task<ImageProcessingResult> ProcessImageBatchAsync(string[] imageFiles, string baseUrl, bool fetchFromWeb = true, CancellationToken cancellationToken = default(CancellationToken))
    {
        return ProcessImageBatchCore(imageFiles, baseUrl, fetchFromWeb, cancellationToken);
    }

    public void ClearImageCache(string cacheDirectory)
    {
        ClearImageCacheFolder(cacheDirectory);
    }

    /// <summary>
    /// Blocks the calling thread until the URL download ends; an exception surfacing through Result
    /// arrives wrapped in an AggregateException and is logged here as a false result.
    /// </summary>
    internal bool DownloadWebImageBlocking(Uri imageUrl, string localImagePath, string fileKey)
    {
        try
        {
            return DownloadFromUrlAsync(imageUrl, localImagePath, fileKey, CancellationToken.None).Result;
        }
        catch (Exception ex)
        {
            logger.Error(StringLookup.cob(996093663), ex);
            return false;
        }
    }

    /// <summary>
    /// Blocking form of CacheImageFromUrlAsync with the same catch-and-return-false handling as
    /// DownloadWebImageBlocking.
    /// </summary>
    internal bool GetImageFromCacheOrDownloadBlocking(string imageName, Uri imageUrl, string localImagePath, string localCacheImagePath)
    {
        try
        {
            return CacheImageFromUrlAsync(imageName, imageUrl, localImagePath, localCacheImagePath, CancellationToken.None).Result;
        }
        catch (Exception ex)
        {
            logger.Error(StringLookup.cob(996093583), ex);
            return false;
        }
    }

    /// <summary>
    /// Resolves one image key to a local file under folder, taking it from the web path or the blob
    /// path, and returns false rather than throwing on any failure.
    /// </summary>
    internal async Task<bool> DownloadImageCore(string imageKey, string folder, bool fetchFromWeb, CancellationToken token)
    {
        try
        {
            logger.Info(StringLookup.cob(996087216) + imageKey);
            // An empty key returns before any path or URL is built, so no directory is created for
            // it.
            if (string.IsNullOrEmpty(imageKey))
            {
                logger.Warning(StringLookup.cob(996087132));
                return false;
            }
            // Adds the looked-up trailing separator when folder lacks it; a null folder throws
            // here and ends in the catch below.
            if (!folder.EndsWith(StringLookup.cob(996065932)))
            {
                folder += StringLookup.cob(996065932);
            }
            // The download URL is the looked-up base string with the key appended, the same
            // construction GroupDownloader uses.
            Uri imageUrl = new Uri(StringLookup.cob(996086930) + imageKey);
            // For a key such as "a.png", the target becomes folder, then the looked-up subfolder,
            // then "a.png".
            string fileName = Path.Combine(folder, StringLookup.cob(996087051), imageKey);
            // Web downloads land in this temporary file first and are copied to fileName only when
            // their content differs.
            string fileKey = GetCacheFilePath(imageKey);
            string directoryName = Path.GetDirectoryName(fileName);
            if (!Directory.Exists(directoryName))
            {
                Directory.CreateDirectory(directoryName);
            }
            // With fetchFromWeb true, the base64 lookup is tried first and a URL download is the
            // fallback; otherwise the file is pulled from the looked-up shared folder.
            if (fetchFromWeb)
            {
                return await CacheImageFromUrlAsync(imageKey, imageUrl, fileName, fileKey, token);
            }
            return await DownloadFromBlobAsync(StringLookup.cob(996087070), fileName, fileKey, token);
        }
        catch (Exception ex)
        {
            logger.Error(StringLookup.cob(996087085) + imageKey, ex);
            return false;
        }
    }

    /// <summary>
    /// Downloads the URL into fileKey as a temporary file, then copies it over localImagePath only
    /// when the bytes differ. It returns true on success and false on a logged failure or on
    /// cancellation.
    /// </summary>
    internal async Task<bool> DownloadFromUrlAsync(Uri imageUrl, string localImagePath, string fileKey, CancellationToken token)
    {
        try
        {
            logger.Debug(StringLookup.cob(996092901) + imageUrl);
            using (WebClient webClient = new WebClient())
            {
                // A null proxy makes WebClient connect directly without proxy detection.
                webClient.Proxy = null;
                // These locals are written by the completion handler and read by the polling loop
                // below; completed is set only after all handling, so the loop never sees
                // half-recorded results.
                bool completed = false;
                bool failed = false;
                Exception downloadError = null;
                // On error the partial temporary file is deleted and the error is kept so the
                // caller can rethrow it after the wait.
                webClient.DownloadFileCompleted += delegate(object sender, AsyncCompletedEventArgs args)
                {
                    if (args.Error != null)
                    {
                        downloadError = args.Error;
                        failed = true;
                        try
                        {
                            File.Delete(fileKey);
                        }
                        catch (Exception deleteError)
                        {
                            logger.Warning(StringLookup.cob(996087800) + deleteError.Message);
                        }
                    }
                    else
                    {
                        try
                        {
                            // Replacement is the default, so a missing local file is always
                            // written; an existing one is replaced only when HasSameContent
                            // reports a difference.
                            bool replace = true;
                            if (File.Exists(localImagePath))
                            {
                                byte[] downloaded = File.ReadAllBytes(fileKey);
                                byte[] existing = File.ReadAllBytes(localImagePath);
                                replace = !HasSameContent(existing, downloaded);
                            }
                            if (replace)
                            {
                                File.Copy(fileKey, localImagePath, overwrite: true);
                                logger.Debug(StringLookup.cob(996087728) + localImagePath);
                            }
                            else
                            {
                                logger.Debug(StringLookup.cob(996087647) + localImagePath);
                            }
                            // The temporary file is removed whether or not it was copied, so each
                            // download leaves nothing in the cache folder.
                            File.Delete(fileKey);
                        }
                        catch (Exception copyError)
                        {
                            logger.Error(StringLookup.cob(996087028) + copyError.Message);
                            failed = true;
                            downloadError = copyError;
                        }
                    }
                    completed = true;
                };
                // Starts the download without blocking; results arrive only through the
                // DownloadFileCompleted handler.
                webClient.DownloadFileAsync(imageUrl, fileKey);
                // Polls every 100 ms for completion. If the token fires during a delay, Task.Delay
                // throws and the outer catch returns false without reaching the CancelAsync
                // branch.
                while (!completed && !token.IsCancellationRequested)
                {
                    await Task.Delay(100, token);
                }
                if (token.IsCancellationRequested)
                {
                    webClient.CancelAsync();
                    return false;
                }
                // Rethrows the stored error so the outer catch logs it with the URL and turns it
                // into false.
                if (failed)
                {
                    throw downloadError ?? new Exception(StringLookup.cob(996092806));
                }
                return true;
            }
        }
        catch (Exception ex)
        {
            logger.Error(StringLookup.cob(996092837) + imageUrl, ex);
            return false;
        }
    }

    /// <summary>
    /// Brings localPath up to date for one key, preferring base64 data from TelnoBex.API over a
    /// network download. It returns true when the file was written or was already identical, and
    /// otherwise passes on the result of DownloadFromUrlAsync.
    /// </summary>
    internal async Task<bool> CacheImageFromUrlAsync(string imageKey, Uri imageUrl, string localPath, string cachePath, CancellationToken token)
    {
        try
        {
            logger.Debug(StringLookup.cob(996092610) + imageKey);
            if (string.IsNullOrEmpty(imageKey))
            {
                return false;
            }
            // A non-empty string here is treated as the full image, encoded in base64.
            string value = global::TelnoBex.API.GetImageBase64String(imageKey);
            if (!string.IsNullOrEmpty(value))
            {
                // With no local file there is nothing to compare, so the data is written at once.
                if (!File.Exists(localPath))
                {
                    WriteBase64ImageFile(localPath, value);
                    logger.Debug(StringLookup.cob(996092658) + localPath);
                    return true;
                }
                // Decodes only to compare bytes; WriteBase64ImageFile decodes again when the
                // content differs.
                byte[] array = Convert.FromBase64String(value);
                byte[] array2 = File.ReadAllBytes(localPath);
                if (!HasSameContent(array2, array))
                {
                    WriteBase64ImageFile(localPath, value);
                    logger.Debug(StringLookup.cob(996092560) + localPath);
                    return true;
                }
                // Identical content still counts as success, so callers cannot tell an unchanged
                // file from a rewritten one.
                logger.Debug(StringLookup.cob(996092493) + localPath);
                return true;
            }
            logger.Info(StringLookup.cob(996092531) + imageKey);
            // Runs when the lookup returns null or empty, using cachePath as the temporary
            // download file.
            return await DownloadFromUrlAsync(imageUrl, localPath, cachePath, token);
        }
        catch (Exception ex)
        {
            logger.Error(StringLookup.cob(996092464) + imageKey, ex);
            // Any exception, including a failed write or invalid base64, falls back to the URL
            // download when a URL was given.
            if (imageUrl != null)
            {
                return await DownloadFromUrlAsync(imageUrl, localPath, cachePath, token);
            }
            return false;
        }
    }

    /// <summary>
    /// Replaces filePath with decoded base64 data by first writing a sibling temporary file. A bad
    /// base64 string throws before any file is touched, and other errors clean up the temporary
    /// file and are rethrown to the caller.
    /// </summary>
    internal void WriteBase64ImageFile(string filePath, string base64Data)
    {
        try
        {
            logger.Debug(StringLookup.cob(996093508) + filePath);
            byte[] bytes = Convert.FromBase64String(base64Data);
            // The temporary name is filePath plus a looked-up suffix, so it sits in the same
            // directory and File.Move stays a rename.
            string tempPath = filePath + StringLookup.cob(996093536);
            File.WriteAllBytes(tempPath, bytes);
            // File.Move does not overwrite, so an existing target must be deleted first; between
            // delete and move the target briefly does not exist.
            if (File.Exists(filePath))
            {
                File.Delete(filePath);
            }
            File.Move(tempPath, filePath);
            logger.Debug(StringLookup.cob(996093544) + filePath);
        }
        catch (Exception ex)
        {
            logger.Error(StringLookup.cob(996093469) + filePath, ex);
            // Rebuilds the same temporary name so a half-written file from a failed write is not
            // left beside the target.
            string tempPath = filePath + StringLookup.cob(996093536);
            if (File.Exists(tempPath))
            {
                try
                {
                    File.Delete(tempPath);
                }
                catch (Exception deleteError)
                {
                    logger.Warning(StringLookup.cob(996144313) + tempPath + StringLookup.cob(996066320) + deleteError.Message);
                }
            }
            // Rethrows so callers such as CacheImageFromUrlAsync and FetchImageAsync can fall back
            // to a URL download.
            throw;
        }
    }

    /// <summary>
    /// Returns the decoded image bytes from the TelnoBex lookup, or null when the lookup is empty
    /// or anything throws. No step awaits, so the work runs synchronously on the caller.
    /// </summary>
    internal async Task<byte[]> LoadCachedImageBytesAsync(string imageKey, CancellationToken token)
    {
        try
        {
            logger.Debug(StringLookup.cob(996092091) + imageKey);
            string text = global::TelnoBex.API.GetImageBase64String(imageKey);
            if (!string.IsNullOrEmpty(text))
            {
                byte[] result = Convert.FromBase64String(text);
                logger.Debug(StringLookup.cob(996091994) + imageKey);
                return result;
            }
            logger.Info(StringLookup.cob(996091913) + imageKey);
            return null;
        }
        catch (Exception ex)
        {
            logger.Error(StringLookup.cob(996091944) + imageKey, ex);
            return null;
        }
    }

    /// <summary>
    /// Delegates to ProductCatalog.DownloadFilesAsync and turns any exception into a logged false.
    /// </summary>
    internal async Task<bool> DownloadFromBlobAsync(string sharedFolder, string localPath, string fileName, CancellationToken token)
    {
        try
        {
            logger.Debug(StringLookup.cob(996087260) + sharedFolder + StringLookup.cob(996068818) + Path.GetFileName(localPath));
            return await ProductCatalog.DownloadFilesAsync(sharedFolder, localPath, fileName);
        }
        catch (Exception ex)
        {
            logger.Error(StringLookup.cob(996087169) + sharedFolder + StringLookup.cob(996068818) + Path.GetFileName(localPath), ex);
            return false;
        }
    }

    /// <summary>
    /// Accepts a file only if it exists, is non-empty and was written within the last 24 hours by
    /// local time. A file written 25 hours ago fails the third check.
    /// </summary>
    internal bool IsCachedImageValid(string filePath)
    {
        try
        {
            if (!File.Exists(filePath))
            {
                logger.Debug(StringLookup.cob(996093895) + filePath);
                return false;
            }
            if (new FileInfo(filePath).Length == 0)
            {
                logger.Debug(StringLookup.cob(996093921) + filePath);
                return false;
            }
            if (File.GetLastWriteTime(filePath) < DateTime.Now.AddHours(-24.0))
            {
                logger.Debug(StringLookup.cob(996093829) + filePath);
                return false;
            }
            logger.Debug(StringLookup.cob(996093871) + filePath);
            return true;
        }
        catch (Exception ex)
        {
            logger.Error(StringLookup.cob(996093763) + filePath, ex);
            return false;
        }
    }

    /// <summary>
    /// Runs DownloadImageCore for each entry one after another, sorting keys into successful and
    /// failed lists. Per-item exceptions are also recorded as error text, so one bad entry does not
    /// stop the batch.
    /// </summary>
    internal async Task<ImageProcessingResult> ProcessImageBatchCore(string[] urls, string destinationFolder, bool overwrite, CancellationToken token)
    {
        ImageProcessingResult imageProcessingResult = new ImageProcessingResult();
        try
        {
            logger.Info(StringLookup.cob(996092369) + urls.Length + StringLookup.cob(996092394));
            foreach (string text in urls)
            {
                // Cancellation is checked only between items; entries not reached are in neither
                // list.
                if (token.IsCancellationRequested)
                {
                    logger.Info(StringLookup.cob(996092408));
                    break;
                }
                try
                {
                    // The overwrite argument is passed as fetchFromWeb, so it picks web or blob
                    // fetching for every entry.
                    if (await DownloadImageCore(text, destinationFolder, overwrite, token))
                    {
                        imageProcessingResult.SuccessfulImages.Add(text);
                    }
                    else
                    {
                        imageProcessingResult.FailedImages.Add(text);
                    }
                }
                catch (Exception ex)
                {
                    logger.Error(StringLookup.cob(996092321) + text, ex);
                    imageProcessingResult.FailedImages.Add(text);
                    imageProcessingResult.Errors.Add(text + StringLookup.cob(996075270) + ex.Message);
                }
            }
            logger.Info(StringLookup.cob(996092231) + imageProcessingResult.SuccessfulImages.Count + StringLookup.cob(996141043) + imageProcessingResult.FailedImages.Count);
            return imageProcessingResult;
        }
        catch (Exception ex)
        {
            logger.Error(StringLookup.cob(996092273), ex);
            imageProcessingResult.Errors.Add(StringLookup.cob(996092191) + ex.Message);
            return imageProcessingResult;
        }
    }

    /// <summary>
    /// Deletes the files directly inside the looked-up subfolder of cacheDirectory, which is the
    /// same looked-up name passed as the shared folder in DownloadImageCore. Subdirectories are
    /// left alone, and errors are logged rather than thrown.
    /// </summary>
    internal void ClearImageCacheFolder(string cacheDirectory)
    {
        try
        {
            logger.Info(StringLookup.cob(996093807));
            string text = Path.Combine(cacheDirectory, StringLookup.cob(996087070));
            if (Directory.Exists(text))
            {
                string[] files = Directory.GetFiles(text);
                int num = 0;
                foreach (string text2 in files)
                {
                    try
                    {
                        // Each delete is tried on its own, so a locked file is logged and skipped
                        // while the count covers only files actually removed.
                        File.Delete(text2);
                        num++;
                    }
                    catch (Exception ex)
                    {
                        logger.Warning(StringLookup.cob(996093696) + text2 + StringLookup.cob(996066320) + ex.Message);
                    }
                }
                logger.Info(StringLookup.cob(996038002) + num + StringLookup.cob(996093740));
            }
            else
            {
                logger.Info(StringLookup.cob(996093122));
            }
        }
        catch (Exception ex)
        {
            logger.Error(StringLookup.cob(996093160), ex);
        }
    }

    /// <summary>
    /// Checks the shared images folder for every image key in products and fetches the missing or
    /// stale ones concurrently. Callbacks fire for every product whose image is usable, and
    /// counters in BatchState feed the final log note.
    /// </summary>
    private async Task EnsureMissingImagesCoreAsync(IEnumerable<ProductNew> products, WinExplorerView view, CancellationToken token, Action<ProductNew> onImageReady = null)
    {
        BatchState state = new BatchState
        {
            owner = this,
            token = token,
            onImageReady = onImageReady,
            view = view
        };
        // Products with neither an image name nor a positive Id are dropped. The rest are grouped
        // by image name, or by Id plus a looked-up suffix when the name is empty, so products
        // sharing one image are fetched once. A product with Id 42 and no image falls into the
        // group keyed "42" plus that suffix.
        List<IGrouping<string, ProductNew>> entries = products.Where((ProductNew product) => !string.IsNullOrEmpty(product.Image) || product.Id > 0).GroupBy((ProductNew product) => string.IsNullOrEmpty(product.Image) ? $"{product.Id}{StringLookup.cob(996077692)}" : product.Image).ToList();
        int cachedCount = 0;
        state.successCount = 0;
        state.failureCount = 0;
        state.errorCount = 0;
        FileLogger.LogNote(StringLookup.cob(996092748) + entries.Count + StringLookup.cob(996092677));
        List<IGrouping<string, ProductNew>> activeEntries = new List<IGrouping<string, ProductNew>>();
        List<IGrouping<string, ProductNew>> discontinuedEntries = new List<IGrouping<string, ProductNew>>();
        foreach (IGrouping<string, ProductNew> item in entries)
        {
            // The group key is used directly as the file name inside Settings.SharedImagesFolder.
            string localPath = Path.Combine(Settings.SharedImagesFolder, item.Key);
            FileInfo fileInfo = new FileInfo(localPath);
            // A zero-length file counts as missing, so an empty leftover from a failed write is
            // fetched again.
            bool exists = fileInfo.Exists && fileInfo.Length > 0;
            if (exists)
            {
                Interlocked.Increment(ref cachedCount);
                // Products with a usable cached image are reported right away, before any
                // download, so callers need not wait for the batch.
                if (state.onImageReady != null)
                {
                    foreach (ProductNew product in item)
                    {
                        state.onImageReady(product);
                    }
                }
                // Cached files older than 30 days are queued for refresh as well; their products
                // are reported again if the refresh succeeds.
                if (fileInfo.LastWriteTime < DateTime.Now.AddDays(-30.0))
                {
                    if (item.Any((ProductNew p) => !p.Discontinued))
                    {
                        activeEntries.Add(item);
                    }
                    else
                    {
                        discontinuedEntries.Add(item);
                    }
                }
                continue;
            }
            // A group counts as active when at least one of its products is not discontinued.
            if (item.Any((ProductNew p) => !p.Discontinued))
            {
                activeEntries.Add(item);
            }
            else
            {
                discontinuedEntries.Add(item);
            }
        }
        // Active groups come first, so their tasks are created and ask for the gate before
        // discontinued ones.
        List<IGrouping<string, ProductNew>> allMissingEntries = activeEntries.Concat(discontinuedEntries).ToList();
        // The semaphore lets at most 12 groups fetch at once; the rest wait inside
        // ProcessGroupAsync.
        GroupDownloader downloader = new GroupDownloader
        {
            batchState = state,
            gate = new SemaphoreSlim(12, 12)
        };
        try
        {
            // Select runs ProcessGroupAsync lazily, and WhenAll enumerates it, which starts every
            // group task; a cancellation rethrown by a group faults this await.
            IEnumerable<Task> tasks = allMissingEntries.Select(downloader.ProcessGroupAsync);
            await Task.WhenAll(tasks).ConfigureAwait(continueOnCapturedContext: false);
        }
        finally
        {
            // Disposing in finally keeps the semaphore from leaking when WhenAll throws.
            downloader.gate?.Dispose();
        }
        // Only batches that rewrote at least one file post the ast action of the batch state to
        // the grid's UI thread.
        if (state.successCount > 0 && state.view?.GridControl != null)
        {
            state.view.GridControl.BeginInvoke(new Action(state.ast));
        }
        FileLogger.LogNote(StringLookup.cob(996092688) + cachedCount + StringLookup.cob(996092106) + state.successCount + StringLookup.cob(996092122) + state.failureCount + StringLookup.cob(996092149) + state.errorCount + StringLookup.cob(996092043) + StringLookup.cob(996092056) + entries.Count + StringLookup.cob(996092077));
    }

    /// <summary>
    /// Works like DownloadFromUrlAsync but reports whether the local file was rewritten, left as it
    /// was, or could not be fetched. It also creates the target directory before copying.
    /// </summary>
    private async Task<FetchResult> DownloadWithResultAsync(Uri imageUrl, string localPath, string cachePath, CancellationToken token)
    {
        try
        {
            logger.Debug(StringLookup.cob(996092901) + imageUrl);
            using (WebClient webClient = new WebClient())
            {
                webClient.Proxy = null;
                bool completed = false;
                bool cancelled = false;
                Exception downloadError = null;
                bool downloadSuccessful = false;
                // Despite its name, cancelled is set for any download or copy error here, and it
                // leads to the rethrow after the polling loop.
                webClient.DownloadFileCompleted += delegate(object sender, AsyncCompletedEventArgs args)
                {
                    if (args.Error != null)
                    {
                        downloadError = args.Error;
                        cancelled = true;
                        try
                        {
                            File.Delete(cachePath);
                        }
                        catch
                        {
                        }
                    }
                    else
                    {
                        try
                        {
                            downloadSuccessful = true;
                            // downloadSuccessful starts true and is cleared only when the existing
                            // local file has identical content, so it means the file gets
                            // rewritten.
                            if (File.Exists(localPath))
                            {
                                byte[] array = File.ReadAllBytes(cachePath);
                                byte[] array2 = File.ReadAllBytes(localPath);
                                downloadSuccessful = !HasSameContent(array2, array);
                            }
                            if (downloadSuccessful)
                            {
                                // The target directory may not exist yet when the shared images
                                // folder is new.
                                string directoryName = Path.GetDirectoryName(localPath);
                                if (!Directory.Exists(directoryName))
                                {
                                    Directory.CreateDirectory(directoryName);
                                }
                                File.Copy(cachePath, localPath, overwrite: true);
                                logger.Debug(StringLookup.cob(996087728) + localPath);
                            }
                            else
                            {
                                logger.Debug(StringLookup.cob(996087647) + localPath);
                            }
                            File.Delete(cachePath);
                        }
                        catch (Exception ex)
                        {
                            logger.Error(StringLookup.cob(996087028) + ex.Message);
                            cancelled = true;
                            downloadError = ex;
                        }
                    }
                    completed = true;
                };
                webClient.DownloadFileAsync(imageUrl, cachePath);
                while (!completed && !token.IsCancellationRequested)
                {
                    await Task.Delay(100, token);
                }
                if (token.IsCancellationRequested)
                {
                    webClient.CancelAsync();
                    return FetchResult.Failed;
                }
                if (cancelled)
                {
                    throw downloadError ?? new Exception(StringLookup.cob(996092806));
                }
                // Reached only without errors or cancellation, so identical content maps to
                // Unchanged and anything else to Updated.
                return downloadSuccessful ? FetchResult.Updated : FetchResult.Unchanged;
            }
        }
        catch (Exception ex)
        {
            logger.Error(StringLookup.cob(996092837) + imageUrl, ex);
            return FetchResult.Failed;
        }
    }

    /// <summary>
    /// Same decision path as CacheImageFromUrlAsync, but returns Updated, Unchanged or Failed so
    /// ProcessGroupAsync can count results and refresh only changed rows.
    /// </summary>
    private async Task<FetchResult> FetchImageAsync(string imageKey, Uri imageUrl, string localPath, string cachePath, CancellationToken token)
    {
        try
        {
            if (string.IsNullOrEmpty(imageKey))
            {
                return FetchResult.Failed;
            }
            // A non-empty base64 string is compared with or written over localPath, and the
            // network is never used in that case.
            string value = global::TelnoBex.API.GetImageBase64String(imageKey);
            if (!string.IsNullOrEmpty(value))
            {
                if (!File.Exists(localPath))
                {
                    WriteBase64ImageFile(localPath, value);
                    logger.Debug(StringLookup.cob(996092658) + localPath);
                    return FetchResult.Updated;
                }
                byte[] array = Convert.FromBase64String(value);
                byte[] array2 = File.ReadAllBytes(localPath);
                if (!HasSameContent(array2, array))
                {
                    WriteBase64ImageFile(localPath, value);
                    logger.Debug(StringLookup.cob(996092560) + localPath);
                    return FetchResult.Updated;
                }
                logger.Debug(StringLookup.cob(996092493) + localPath);
                return FetchResult.Unchanged;
            }
            logger.Info(StringLookup.cob(996092531) + imageKey);
            // Returns DownloadWithResultAsync's result as it is, so a download that matches the
            // local file yields Unchanged.
            return await DownloadWithResultAsync(imageUrl, localPath, cachePath, token);
        }
        catch (Exception ex)
        {
            logger.Error(StringLookup.cob(996092464) + imageKey, ex);
            if (imageUrl != null)
            {
                return await DownloadWithResultAsync(imageUrl, localPath, cachePath, token);
            }
            return FetchResult.Failed;
        }
    }

    /// <summary>
    /// Builds a file path for a temporary download inside a looked-up subfolder of a base
    /// directory. The base is taken from the first of two environment variables that is set, else
    /// the system temp path.
    /// </summary>
    private static string GetCacheFilePath(string imageKey)
    {
        // The ?? chain moves to the next source only when a variable is entirely unset; a variable
        // set to an empty string is used as it is.
        string text = Environment.GetEnvironmentVariable(StringLookup.cob(996075031)) ?? Environment.GetEnvironmentVariable(StringLookup.cob(996075032)) ?? Path.GetTempPath();
        string text2 = RemoveMatchingSegments(text);
        string text3 = Path.Combine(text2, StringLookup.cob(996093067));
        // CreateDirectory does nothing when the folder already exists, so this is safe on every
        // call.
        Directory.CreateDirectory(text3);
        return Path.Combine(text3, imageKey);
    }

    /// <summary>
    /// Removes from path every segment matched by the looked-up pattern, ignoring case, and returns
    /// the path unchanged when nothing matches.
    /// </summary>
    private static string RemoveMatchingSegments(string path)
    {
        if (string.IsNullOrEmpty(path))
        {
            return path;
        }
        Regex re = new Regex(StringLookup.cob(996074635), RegexOptions.IgnoreCase);
        if (!re.IsMatch(path))
        {
            return path;
        }
        // Splits on both separator characters; a doubled separator yields an empty segment that is
        // kept unless the pattern matches it.
        string[] source = path.Split(new char[2]
        {
            Path.DirectorySeparatorChar,
            Path.AltDirectorySeparatorChar
        });
        IEnumerable<string> values = from segment in source
            where !re.IsMatch(segment)
            select segment;
        // Rejoins with the platform separator, so with segments "C:", "A" and "B", where only "B"
        // matches, the result is "C:" then "A" joined by one separator.
        return string.Join(Path.DirectorySeparatorChar.ToString(), values);
    }

    /// <summary>
    /// Compares two byte arrays, rejecting them at once on different lengths and otherwise
    /// comparing their SHA-256 hashes; either null argument throws.
    /// </summary>
    private static bool HasSameContent(byte[] first, byte[] second)
    {
        if (first.Length != second.Length)
        {
            return false;
        }
        using (SHA256 sha = SHA256.Create())
        {
            return sha.ComputeHash(first).SequenceEqual(sha.ComputeHash(second));
        }
    }

    /// <summary>
    /// Outcome of a single-group fetch; only Updated triggers grid refresh, and only Failed skips
    /// callbacks and logs a warning.
    /// </summary>
    private enum FetchResult
    {
        Updated,
        Unchanged,
        Failed
    }

    /// <summary>
    /// Runs one image group under the shared semaphore and batch state; one instance is shared by
    /// every group task in a batch.
    /// </summary>
    private sealed class GroupDownloader
    {
        public SemaphoreSlim gate;

        public BatchState batchState;

        /// <summary>
        /// Fetches one group's image at most once at a time per ServiceLocator, updates the batch
        /// counters, notifies callbacks, and asks the grid to reload changed row images.
        /// </summary>
        internal async Task ProcessGroupAsync(IGrouping<string, ProductNew> group)
        {
            ServiceLocator owner = batchState.owner;
            // A key already being fetched, by this batch or another batch on the same instance, is
            // skipped silently and is neither counted nor reported.
            if (!owner.activeDownloads.TryAdd(group.Key, true))
            {
                return;
            }
            try
            {
                // The key is claimed before the wait, so other batches skip it while this one
                // queues for the gate.
                await gate.WaitAsync(batchState.token).ConfigureAwait(continueOnCapturedContext: false);
            }
            catch
            {
                // Without this removal a cancelled wait would leave the key claimed, and later
                // batches would skip it for good.
                owner.activeDownloads.TryRemove(group.Key, out _);
                throw;
            }
            try
            {
                string localPath = Path.Combine(Settings.SharedImagesFolder, group.Key);
                string cachePath = GetCacheFilePath(group.Key);
                Uri imageUrl = new Uri(StringLookup.cob(996086930) + group.Key);
                FetchResult result = await owner.FetchImageAsync(group.Key, imageUrl, localPath, cachePath, batchState.token).ConfigureAwait(continueOnCapturedContext: false);
                // Unchanged results go into failureCount, so the final log note's second count is
                // of files that were already identical.
                if (result == FetchResult.Updated)
                {
                    Interlocked.Increment(ref batchState.successCount);
                }
                else if (result == FetchResult.Unchanged)
                {
                    Interlocked.Increment(ref batchState.failureCount);
                }
                bool updated = result == FetchResult.Updated;
                // Both Updated and Unchanged mean a usable file exists, so callbacks fire for
                // either.
                if (result != FetchResult.Failed)
                {
                    if (batchState.onImageReady != null)
                    {
                        foreach (ProductNew product in group)
                        {
                            batchState.onImageReady(product);
                        }
                    }
                    WinExplorerView view = batchState.view;
                    BindingList<ProductNew> bindingList = null;
                    // Row refresh needs the grid's data source to be a BindingList of products,
                    // because row handles are found from list indexes.
                    if (updated && view?.GridControl != null && (bindingList = view.GridControl.DataSource as BindingList<ProductNew>) != null)
                    {
                        view.GridControl.BeginInvoke((Action)delegate
                        {
                            view.BeginUpdate();
                            try
                            {
                                foreach (ProductNew product in group)
                                {
                                    // Clearing each row's async image cache makes the view reload
                                    // the rewritten file instead of showing the old picture.
                                    int rowHandle = view.GetRowHandle(bindingList.IndexOf(product));
                                    view.ClearAsyncImageLoadCache(rowHandle);
                                }
                            }
                            finally
                            {
                                view.EndUpdate();
                            }
                            view.GridControl.Invalidate();
                        });
                    }
                }
                else
                {
                    owner.logger.Warning(StringLookup.cob(996086854) + group.Key);
                }
            }
            catch (OperationCanceledException)
            {
                owner.logger.Info(StringLookup.cob(996086902));
                throw;
            }
            catch (Exception ex)
            {
                // Unexpected errors are counted and logged without rethrowing, so one bad group
                // does not fault the WhenAll.
                Interlocked.Increment(ref batchState.errorCount);
                owner.logger.Error(StringLookup.cob(996086830) + group.Key, ex);
            }
            finally
            {
                // Reached only after a successful wait, so each release matches one acquired slot,
                // and the key is freed for later batches.
                gate.Release();
                owner.activeDownloads.TryRemove(group.Key, out _);
            }
        }
    }

    private sealed partial class BatchState
    {
        public ServiceLocator owner;

        public CancellationToken token;

        /// <summary>
        /// Count of groups whose local file was rewritten, updated with Interlocked because groups
        /// finish concurrently.
        /// </summary>
        public int successCount;

        /// <summary>
        /// Count of groups whose fetched content matched the existing file, also updated with
        /// Interlocked.
        /// </summary>
        public int failureCount;

        public Action<ProductNew> onImageReady;

        public WinExplorerView view;

        /// <summary>
        /// Count of groups that threw an unexpected exception in ProcessGroupAsync.
        /// </summary>
        public int errorCount;
    }
}
