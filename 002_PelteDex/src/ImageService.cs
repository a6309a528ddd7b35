/*
 * Fetches product block images and keeps local copies current. Each request first asks the
 * TelnoBex API for base64 image data, and writes it only when it differs from the file on disk.
 * Otherwise it downloads from a web address into a temporary file, which is copied over the target
 * only when its bytes changed. Public members are thin wrappers over internal core methods, and
 * the blocking variants wait synchronously on those tasks. Batch work comes in two forms: a
 * sequential loop over product keys that collects successes and failures, and a grid pass that
 * groups products by image file name, runs up to 12 downloads at once and refreshes a
 * WinExplorerView on its UI thread. The instance-wide _currentDownloads dictionary is the only
 * shared state and keeps overlapping grid passes from fetching the same file name twice.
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
using System.Windows.Forms;
using PelteDex.RenraBex.RenraBex.Core.Utils;
using PelteDex.RenraBex.Infrastructure.Logger;
using PelteDex.CommonFunctions;
using PelteDex.PluginSettings;
using TelnoBex;
using TelnoBex.Classes;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraGrid.Views.WinExplorer;
using PelteDex.RenraBex.RenraBex.Interfaces.Services;

/// <summary>
/// Image service that loads product images from embedded image data, the web or blob storage
/// and keeps a local image cache up to date.
/// </summary>
internal sealed partial class ImageService : PelteDex.CommonFunctions.IImageService
{
    private readonly PelteDex.RenraBex.RenraBex.Core.Utils.ILogger _logger;
    private readonly PelteDex.RenraBex.RenraBex.Interfaces.Services.ICacheService _cacheService;
    private readonly PelteDex.RenraBex.RenraBex.Interfaces.Services.IFileService _fileService;
    /// <summary>
    /// Holds the image file names whose download is in flight during the grid pass. Only the key
    /// matters; the value written is always true. TryAdd claims a name and the task's finally block
    /// releases it, so a second overlapping pass skips that name instead of downloading it again.
    /// </summary>
    private readonly ConcurrentDictionary<string, bool> _currentDownloads = new ConcurrentDictionary<string, bool>();

    /// <summary>
    /// Outcome of a download that also reports whether the stored image changed.
    /// </summary>
    private enum DownloadResult
    {
        Downloaded = 0,
        Unchanged = 1,
        /// <summary>
        /// Also returned when the wait is cancelled, not only on errors, so callers cannot tell
        /// cancellation and failure apart from the value alone.
        /// </summary>
        Failed = 2
    }

    /// <summary>
    /// Creates the service with its logger, cache service and file service.
    /// </summary>
    /// <param name="logger">Logger interface</param>
    /// <param name="cacheService">Cache service interface</param>
    /// <param name="fileService">File service interface</param>
    internal ImageService(PelteDex.RenraBex.RenraBex.Core.Utils.ILogger logger, PelteDex.RenraBex.RenraBex.Interfaces.Services.ICacheService cacheService, PelteDex.RenraBex.RenraBex.Interfaces.Services.IFileService fileService)
    {
        // Every dependency is checked before any field is assigned. A null argument throws
        // ArgumentNullException naming that parameter, and no partly built instance is left
        // behind.
        var typedLogger = logger ?? throw new System.ArgumentNullException("logger");
        var typedCacheService = cacheService ?? throw new System.ArgumentNullException("cacheService");
        var typedFileService = fileService ?? throw new System.ArgumentNullException("fileService");
        _logger = typedLogger;
        _cacheService = typedCacheService;
        _fileService = typedFileService;
    }

    /// <summary>
    /// Factory method to create an ImageService instance
    /// </summary>
    /// <param name="registerType">Type to register logger for</param>
    /// <returns>ImageService instance</returns>
    public static ImageService Create(System.Type registerType)
    {
        var logger = new PelteDex.RenraBex.Infrastructure.Logger.ProductSelectorLogger(registerType);
        return new ImageService(logger);
    }

    /// <summary>
    /// Interface overload without a token. It runs the core download with CancellationToken.None,
    /// so this call cannot be cancelled.
    /// </summary>
    public Task<bool> DownloadImageAsync(string productKey, string localPath, bool useCache)
    {
        return DownloadImageCoreAsync(productKey, localPath, useCache, CancellationToken.None);
    }

    /// <summary>
    /// Synchronous interface member. It blocks the caller until the web download finishes and
    /// reports any failure as false instead of throwing.
    /// </summary>
    public bool DownloadImageFromWeb(System.Uri sourceUri, string targetPath, string tempPath)
    {
        return DownloadImageFromWebBlocking(sourceUri, targetPath, tempPath);
    }

    /// <summary>
    /// Synchronous interface member that blocks until the base64 lookup or the web fallback
    /// finishes. Any failure is reduced to false.
    /// </summary>
    public bool GetImageFromCacheOrDownload(string productKey, System.Uri sourceUri, string targetPath, string tempPath)
    {
        return GetImageFromCacheOrDownloadBlocking(productKey, sourceUri, targetPath, tempPath);
    }

    /// <summary>
    /// Downloads an image for a product
    /// </summary>
    /// <param name="productKey">Product number/code</param>
    /// <param name="localPath">Local destination folder</param>
    /// <param name="useCache">Whether to check embedded and cached images first</param>
    /// <param name="cancellationToken">Cancellation token</param>
    /// <returns>True if successful, false otherwise</returns>
    public async Task<bool> DownloadImageAsync(string productKey, string localPath, bool useCache = true, CancellationToken cancellationToken = default(CancellationToken))
    {
        return await DownloadImageCoreAsync(productKey, localPath, useCache, cancellationToken);
    }

    /// <summary>
    /// Downloads image from web
    /// </summary>
    /// <param name="sourceUri">Source URL</param>
    /// <param name="targetPath">Local destination path</param>
    /// <param name="tempPath">Temporary download path</param>
    /// <param name="cancellationToken">Cancellation token</param>
    /// <returns>True if successful, false otherwise</returns>
    public async Task<bool> DownloadImageFromWebAsync(System.Uri sourceUri, string targetPath, string tempPath, CancellationToken cancellationToken = default(CancellationToken))
    {
        return await DownloadImageFromWebCoreAsync(sourceUri, targetPath, tempPath, cancellationToken);
    }

    /// <summary>
    /// Gets the image from embedded image data, or downloads it when none is available
    /// </summary>
    /// <param name="productKey">Product number/code</param>
    /// <param name="sourceUri">Source URL</param>
    /// <param name="cacheFolder">Local destination path</param>
    /// <param name="targetPath">Temporary download path</param>
    /// <param name="cancellationToken">Cancellation token</param>
    /// <returns>True if successful, false otherwise</returns>
    public async Task<bool> DownloadImageFromCacheAsync(string productKey, System.Uri sourceUri, string cacheFolder, string targetPath, CancellationToken cancellationToken = default(CancellationToken))
    {
        // Arguments pass by position: cacheFolder becomes the core method's target file path and
        // targetPath becomes its temporary download path.
        return await GetImageFromCacheOrDownloadCoreAsync(productKey, sourceUri, cacheFolder, targetPath, cancellationToken);
    }

    /// <summary>
    /// Saves a base64 encoded image to a file path
    /// </summary>
    /// <param name="path">Target file path</param>
    /// <param name="base64Image">Base64 encoded image data</param>
    public void SaveBase64ImageToFile(string path, string base64Image)
    {
        // Decoding or write errors reach the caller, because the core method logs them and then
        // rethrows.
        WriteBase64ImageFile(path, base64Image);
    }

    /// <summary>
    /// Loads image from cache
    /// </summary>
    /// <param name="imageKey">Image key</param>
    /// <param name="cancellationToken">Cancellation token</param>
    /// <returns>Image data or null if not found</returns>
    public async Task<byte[]> LoadImageFromCacheAsync(string imageKey, CancellationToken cancellationToken = default(CancellationToken))
    {
        // Returns null both when the API has no data for the key and when loading fails. The two
        // cases differ only in the log entry.
        return await LoadImageFromCacheCoreAsync(imageKey, cancellationToken);
    }

    /// <summary>
    /// Downloads a generated image from blob storage
    /// </summary>
    /// <param name="blobName">Blob name in storage</param>
    /// <param name="localPath">Local path to save the image</param>
    /// <param name="containerName">Container name</param>
    /// <param name="cancellationToken">Cancellation token</param>
    /// <returns>True if successful</returns>
    public async Task<bool> DownloadFileFromBlobAsync(string blobName, string localPath, string containerName, CancellationToken cancellationToken = default(CancellationToken))
    {
        // The blob helper's result is passed through unchanged. Only exceptions are turned into
        // false.
        return await DownloadBlobFileCoreAsync(blobName, localPath, containerName, cancellationToken);
    }

    /// <summary>
    /// Validates if an image file exists, is not empty and is not too old
    /// </summary>
    /// <param name="filePath">Path to image file</param>
    /// <returns>True if valid, false otherwise</returns>
    public bool ValidateImageFile(string filePath)
    {
        // A file counts as valid only if it exists, is non-empty and was written within the last
        // 24 hours.
        return IsCacheFileFresh(filePath);
    }

    /// <summary>
    /// Processes a batch of images
    /// </summary>
    /// <param name="imageKeys">Array of product numbers</param>
    /// <param name="cacheFolder">Destination path</param>
    /// <param name="useCache">Whether to use cache first</param>
    /// <param name="cancellationToken">Cancellation token</param>
    /// <returns>Batch operation result</returns>
    public async Task<ImageProcessingResult> ProcessImageBatchAsync(string[] imageKeys, string cacheFolder, bool useCache = true, CancellationToken cancellationToken = default(CancellationToken))
    {
        return await ProcessImageBatchCoreAsync(imageKeys, cacheFolder, useCache, cancellationToken);
    }

    /// <summary>
    /// Clears the image cache
    /// </summary>
    /// <param name="cachePath">Cache directory path</param>
    public void ClearImageCache(string cachePath)
    {
        DeleteCachedFiles(cachePath);
    }

    /// <summary>
    /// Downloads images for the given product groups.
    /// </summary>
    /// <param name="products">Products to process</param>
    /// <param name="winExplorerView">View to update</param>
    public void ImageDownloader(IEnumerable<IGrouping<string, ProductNew>> products, WinExplorerView winExplorerView)
    {
        // Flattens the groups and starts the grid pass without awaiting it. The method returns at
        // the first await inside the pass, and the resulting task is not observed here.
        EnsureMissingImagesAsync(products.SelectMany(g => g), winExplorerView, CancellationToken.None, null);
    }

    /// <summary>
    /// Ensures all products have images loaded in the view
    /// </summary>
    /// <param name="products">Products to process</param>
    /// <param name="view">View to update</param>
    /// <param name="cancellationToken">Cancellation token</param>
    /// <param name="onImageLoaded">Callback invoked when an image is available</param>
    /// <returns>Task representing the async operation</returns>
    public Task EnsureMissingImagesAsync(IEnumerable<ProductNew> products, WinExplorerView view, CancellationToken cancellationToken = default(CancellationToken), Action<ProductNew> onImageLoaded = null)
    {
        // onImageLoaded runs on the calling thread for images already on disk. After downloads it
        // may run on thread-pool threads, because the implementation awaits with
        // ConfigureAwait(false).
        return _EnsureMissingImagesAsyncImpl(products, view, cancellationToken, onImageLoaded);
    }

    internal bool DownloadImageFromWebBlocking(System.Uri sourceUri, string targetPath, string tempPath)
    {
        try
        {
            // .Result blocks the calling thread until the task ends. A fault would surface as an
            // AggregateException, which the catch below logs and turns into false.
            var result = DownloadImageFromWebCoreAsync(sourceUri, targetPath, tempPath, CancellationToken.None).Result;
            return result;
        }
        catch (System.Exception ex)
        {
            _logger.Error("Download failed", ex);
            return false;
        }
    }

    internal bool GetImageFromCacheOrDownloadBlocking(string productKey, System.Uri sourceUri, string targetPath, string tempPath)
    {
        try
        {
            // Same blocking pattern: the core call has no cancellation, is waited on
            // synchronously, and any exception becomes false.
            var result = GetImageFromCacheOrDownloadCoreAsync(productKey, sourceUri, targetPath, tempPath, CancellationToken.None).Result;
            return result;
        }
        catch (System.Exception ex)
        {
            _logger.Error("Failed to get image from cache or web", ex);
            return false;
        }
    }

    internal async Task<bool> DownloadImageCoreAsync(string productKey, string cacheFolder, bool useCache, CancellationToken cancellationToken)
    {
        try
        {
            _logger.Info("Starting image download for product: " + productKey);
            // An empty key is rejected before any path or URL is built, because the key becomes
            // both a file name and the last URL segment.
            var isProductNumberEmpty = string.IsNullOrEmpty(productKey);
            if (isProductNumberEmpty)
            {
                _logger.Warning("Product number is null or empty");
                return false;
            }
            // Appends the CreBlockImage/ subfolder unless the text already ends with exactly
            // "CreBlockImage/" (forward slash). For example, "D:\data" becomes
            // "D:\data\CreBlockImage/", while "D:\data\CreBlockImage/" is left alone, so repeated
            // calls do not nest the folder.
            var hasNoCreBlockImageApi = !cacheFolder.EndsWith("CreBlockImage/");
            if (hasNoCreBlockImageApi)
            {
                cacheFolder = Path.Combine(cacheFolder, "CreBlockImage/");
            }
            var imageUrl = new System.Uri("https://blocks.axisplatform.io/api/BlockImage/" + productKey);
            // The final file is loadedImages/productKey under the folder, with no extension added.
            // For key "123" the file is simply named 123.
            var localFilePath = Path.Combine(cacheFolder, "loadedImages", productKey);
            // The per-key file under CreBlockImageCache/.cache serves as the temporary download
            // path for the web route.
            var cacheFilePath = _ConstructCacheFilePath(productKey);
            var localFileDir = Path.GetDirectoryName(localFilePath);
            // The loadedImages directory must exist before any write, because neither
            // WriteBase64ImageFile nor the web copy creates it.
            var hasNonExistingDirectory = !Directory.Exists(localFileDir);
            if (hasNonExistingDirectory)
            {
                Directory.CreateDirectory(localFileDir);
            }
            // With the cache route, the API's base64 data is tried first and the web address is
            // the fallback. Without it, the blob helper receives ".cache" as its first argument,
            // followed by the local file path and the temporary cache path.
            if (useCache)
            {
                return await GetImageFromCacheOrDownloadCoreAsync(productKey, imageUrl, localFilePath, cacheFilePath, cancellationToken);
            }
            return await DownloadBlobFileCoreAsync(".cache", localFilePath, cacheFilePath, cancellationToken);
        }
        catch (System.Exception ex)
        {
            _logger.Error("Unexpected error downloading image for " + productKey, ex);
            return false;
        }
    }

    internal async Task<bool> DownloadImageFromWebCoreAsync(System.Uri sourceUri, string targetPath, string tempPath, CancellationToken cancellationToken)
    {
        try
        {
            _logger.Debug($"Downloading image from web: {sourceUri}");
            // A new WebClient is created per call. Setting Proxy to null sends the request
            // directly without a proxy lookup.
            var webClient = new WebClient();
            try
            {
                System.Exception downloadError = null;
                var downloadFailed = false;
                var downloadCompleted = false;
                webClient.Proxy = null;

                // The completion handler reports back to the waiting loop only through the
                // captured variables. downloadCompleted is set last, after the copy or cleanup, so
                // the loop resumes only once the outcome and any error are already set.
                webClient.DownloadFileCompleted += delegate (object sender, AsyncCompletedEventArgs e)
                {
                    if (e.Error != null)
                    {
                        downloadError = e.Error;
                        downloadFailed = true;

                        // Clean up failed download
                        try
                        {
                            // On a failed transfer the partial temporary file is removed. A failed
                            // delete is only logged, and the download still counts as failed.
                            File.Delete(tempPath);
                        }
                        catch (System.Exception deleteEx)
                        {
                            _logger.Warning("Failed to delete temporary download file: " + deleteEx.Message);
                        }
                    }
                    else
                    {
                        try
                        {
                            // Only copy when the target is missing or differs from the download
                            var needsCopy = true;
                            // When the target exists, both files are read in full and compared.
                            // Equal content leaves the target untouched, which keeps its last
                            // write time for the freshness checks.
                            if (File.Exists(targetPath))
                            {
                                var downloadedBytes = File.ReadAllBytes(tempPath);
                                var existingBytes = File.ReadAllBytes(targetPath);
                                needsCopy = !IsSameBytes(existingBytes, downloadedBytes);
                            }

                            if (needsCopy)
                            {
                                File.Copy(tempPath, targetPath, true);
                                _logger.Debug("Image copied from: " + targetPath);
                            }
                            else
                            {
                                _logger.Debug("File already up to date in cache: " + targetPath);
                            }

                            // Clean up temp file
                            File.Delete(tempPath);
                        }
                        catch (System.Exception copyEx)
                        {
                            _logger.Error("Error handling downloaded file: " + copyEx.Message);
                            // A copy or read error is turned into a failed download, so the
                            // waiting code rethrows it and the method ends with false.
                            downloadFailed = true;
                            downloadError = copyEx;
                        }
                    }

                    downloadCompleted = true;
                };

                // Starts the transfer without blocking; the handler above fires when it finishes
                // or fails.
                webClient.DownloadFileAsync(sourceUri, tempPath);

                // Wait for completion with cancellation support
                while (!downloadCompleted && !cancellationToken.IsCancellationRequested)
                {
                    // Polls every 100 ms, so completion is noticed up to about 100 ms late. If
                    // cancellation arrives during a delay, Task.Delay throws
                    // OperationCanceledException, which the outer catch logs and turns into false.
                    await Task.Delay(100, cancellationToken);
                }

                // Reached when cancellation is seen at the loop check. CancelAsync asks WebClient
                // to abort the transfer before the finally block disposes it.
                if (cancellationToken.IsCancellationRequested)
                {
                    webClient.CancelAsync();
                    return false;
                }

                if (downloadFailed)
                {
                    // Rethrowing hands the stored error to the outer catch, which logs it with the
                    // address and returns false. The fallback exception covers a failure flag that
                    // was set without an error object.
                    throw downloadError ?? new System.Exception("Download failed");
                }

                return true;
            }
            finally
            {
                if (webClient != null)
                {
                    webClient.Dispose();
                }
            }
        }
        catch (System.Exception ex)
        {
            _logger.Error($"Download failed for {sourceUri}", ex);
            return false;
        }
    }

    internal async Task<bool> GetImageFromCacheOrDownloadCoreAsync(string productKey, System.Uri sourceUri, string targetPath, string tempPath, CancellationToken cancellationToken)
    {
        try
        {
            _logger.Debug("Retrieving image from local cache for " +
                productKey);
            var isProductNumberEmpty = string.IsNullOrEmpty(productKey);
            if (isProductNumberEmpty)
            {
                return false;
            }
            // Looks up base64 image data by product key through the TelnoBex API. A non-empty
            // result means the image comes from there and the web is not contacted.
            var base64Image = TelnoBex.API.GetImageBase64String(productKey);
            if (!string.IsNullOrEmpty(base64Image))
            {
                // A missing target is written directly. Otherwise the decoded bytes are compared
                // with the file and written only when different, so an unchanged image keeps its
                // timestamp. Both cases return true.
                if (!File.Exists(targetPath))
                {
                    WriteBase64ImageFile(targetPath, base64Image);
                    _logger.Debug("Saved base64 image from base64: " + targetPath);
                    return true;
                }
                var newBytes = System.Convert.FromBase64String(base64Image);
                var existingBytes = File.ReadAllBytes(targetPath);
                var isDifferent = !IsSameBytes(existingBytes, newBytes);
                if (isDifferent)
                {
                    WriteBase64ImageFile(targetPath, base64Image);
                    _logger.Debug("Updated existing image: " + targetPath);
                    return true;
                }
                _logger.Debug("No need to update image: " + targetPath);
                return true;
            }

            // The web fallback returns false rather than throwing on failure, so a failed download
            // here is not attempted a second time by the catch below.
            _logger.Info("No base64 image found for product number: " + productKey);
            return await DownloadImageFromWebCoreAsync(sourceUri, targetPath, tempPath, cancellationToken);
        }
        catch (System.Exception ex)
        {
            _logger.Error("Failed to retrieve image for " + productKey, ex);
            // Errors here come mainly from the API lookup or the base64 branch (decoding, reading
            // or writing the file). Such a failure still gets one web attempt when an address is
            // given. For example, invalid base64 throws FormatException in FromBase64String, and
            // the image is then downloaded from sourceUri instead.
            if (sourceUri != (System.Uri)null)
            {
                return await DownloadImageFromWebCoreAsync(sourceUri, targetPath, tempPath, cancellationToken);
            }
            return false;
        }
    }

    /// <summary>
    /// Saves base64 encoded image data to a file path.
    /// Writes to a temporary file first and then replaces the target file.
    /// </summary>
    /// <param name="path">The target file path where the image should be saved.</param>
    /// <param name="base64Image">The base64 encoded image data string.</param>
    internal void WriteBase64ImageFile(string path, string base64Image)
    {
        string tempPath = default(string);

        try
        {
            _logger.Debug("Saving base64 image to file: " + path);
            // Decoding happens first, so invalid base64 throws FormatException before any file is
            // created.
            var imageBytes = System.Convert.FromBase64String(base64Image);

            // Create a temporary file
            var tempPathTarget = path + ".tmp";
            tempPath = tempPathTarget;

            // Save to temporary file first
            File.WriteAllBytes(tempPath, imageBytes);

            // If target exists, delete it first
            if (File.Exists(path))
            {
                // The two-argument File.Move throws when the destination exists, so the old target
                // is deleted first. Between the delete and the move, the target briefly does not
                // exist.
                File.Delete(path);
            }

            File.Move(tempPath, path);

            _logger.Debug("Successfully saved image to path: " + path);
        }
        catch (System.Exception ex)
        {
            _logger.Error("Error saving image to path: " + path, ex);

            // Clean up the temp file if it was left behind
            var tempFilePath = path + ".tmp";
            var tempFileExists = File.Exists(tempFilePath);
            if (tempFileExists)
            {
                try
                {
                    File.Delete(tempFilePath);
                }
                catch (System.Exception cleanupEx)
                {
                    _logger.Warning("Failed to cleanup temp file: " + tempFilePath + ". Error: " + cleanupEx.Message);
                }
            }

            // Rethrowing after cleanup lets callers see the error. The cache methods then log it
            // and fall back to the web address.
            throw;
        }
    }

    internal async Task<byte[]> LoadImageFromCacheCoreAsync(string imageKey, CancellationToken cancellationToken)
    {
        try
        {
            _logger.Debug("Retrieving image from local cache: " + imageKey);
            // Uses the same source as the cache methods: the key is looked up through the TelnoBex
            // API, and no file on disk is read.
            var base64Image = TelnoBex.API.GetImageBase64String(imageKey);
            if (!string.IsNullOrEmpty(base64Image))
            {
                var imageBytes = System.Convert.FromBase64String(base64Image);
                _logger.Debug("Loaded image from cache: " + imageKey);
                return imageBytes;
            }
            _logger.Info("No cached image found for: " + imageKey);
            return null;
        }
        catch (System.Exception ex)
        {
            _logger.Error("Error loading image from cache: " + imageKey, ex);
            return null;
        }
    }

    internal async Task<bool> DownloadBlobFileCoreAsync(string blobName, string localPath, string containerName, CancellationToken cancellationToken)
    {
        try
        {
            _logger.Debug("Downloading generated image from blob storage. Original: " + blobName + ", Blob: " + Path.GetFileName(localPath));
            // The helper's true or false is returned as is; only exceptions are converted to false
            // below.
            return await ProductDownloader.DownloadAndVerifyBlobAsync(blobName, localPath, containerName);
        }
        catch (System.Exception ex)
        {
            _logger.Error("Failed to download generated image " + blobName + ", Blob: " + Path.GetFileName(localPath), ex);
            return false;
        }
    }

    internal bool IsCacheFileFresh(string filePath)
    {
        try
        {
            var isFileMissing = !File.Exists(filePath);
            if (isFileMissing)
            {
                _logger.Debug("File does not exist: " + filePath);
                return false;
            }

            // A file that exists but has zero length is treated as invalid, just like a missing
            // one.
            var fileInfo = new FileInfo(filePath);
            var isFileEmpty = fileInfo.Length == 0;
            if (isFileEmpty)
            {
                _logger.Debug("File is empty: " + filePath);
                return false;
            }

            var lastWriteTime = File.GetLastWriteTime(filePath);
            // Uses local time. A file written 25 hours ago fails this check; one written 23 hours
            // ago passes.
            if (lastWriteTime < DateTime.Now.AddHours(-24d))
            {
                _logger.Debug("File is not too old: " + filePath);
                return false;
            }

            _logger.Debug("File is valid: " + filePath);
            return true;
        }
        catch (System.Exception ex)
        {
            _logger.Error("Error validating file: " + filePath, ex);
            return false;
        }
    }

    internal async Task<ImageProcessingResult> ProcessImageBatchCoreAsync(string[] imageKeys, string cacheFolder, bool useCache, CancellationToken cancellationToken)
    {
        var result = new ImageProcessingResult();
        // A null key array makes the first log line throw. The outer catch then records that
        // message in Errors and returns the still empty result.
        try
        {
            _logger.Info($"Batch downloading promotion images for {imageKeys.Length} products");

            // Keys are processed one after another, each awaited before the next starts. When
            // cancellation is seen, the loop stops, and keys not yet reached appear in neither
            // list.
            for (var i = 0; i < imageKeys.Length; i++)
            {
                var productNumber = imageKeys[i];

                if (cancellationToken.IsCancellationRequested)
                {
                    _logger.Info("Promotion batch download cancelled");
                    break;
                }

                try
                {
                    var success = await DownloadImageCoreAsync(productNumber, cacheFolder, useCache, cancellationToken);
                    if (success)
                    {
                        result.SuccessfulImages.Add(productNumber);
                    }
                    else
                    {
                        // DownloadImageCoreAsync catches its own exceptions, so its failures
                        // normally arrive here as false. The catch below adds an Errors entry only
                        // for exceptions that still escape.
                        result.FailedImages.Add(productNumber);
                    }
                }
                catch (System.Exception ex)
                {
                    _logger.Error("Error downloading promotion image for product " + productNumber, ex);
                    result.FailedImages.Add(productNumber);
                    result.Errors.Add(productNumber + ": " + ex.Message);
                }
            }

            _logger.Info($"Batch promotion download completed: {result.SuccessfulImages.Count} successful, {result.FailedImages.Count} failed");

            return result;
        }
        catch (System.Exception ex)
        {
            _logger.Error("Error during promotion batch download", ex);
            result.Errors.Add("Batch download failed: " + ex.Message);
            return result;
        }
    }

    internal void DeleteCachedFiles(string cachePath)
    {
        try
        {
            _logger.Info("Clearing promotion image cache");
            // Only the .cache subfolder of cachePath is cleared, and only its top-level files.
            // Subdirectories and files elsewhere are left in place.
            var localCachePath = Path.Combine(cachePath, ".cache");
            var directoryExists = Directory.Exists(localCachePath);
            if (directoryExists)
            {
                var files = Directory.GetFiles(localCachePath);
                var deletedCount = 0;
                foreach (var file in files)
                {
                    // Each file is deleted on its own, so a locked file is logged and skipped
                    // without stopping the rest. deletedCount counts only successful deletes.
                    try
                    {
                        File.Delete(file);
                        deletedCount++;
                    }
                    catch (System.Exception ex)
                    {
                        _logger.Warning("Failed to delete file: " + file + ". Error: " + ex.Message);
                    }
                }
                _logger.Info($"Promotion cache cleared. Deleted {deletedCount} files");
            }
            else
            {
                _logger.Info("No promotion cache directory found to clear");
            }
        }
        catch (System.Exception ex)
        {
            _logger.Error("Error clearing promotion image cache", ex);
        }
    }

    #region Private Implementation Methods

    private async Task _EnsureMissingImagesAsyncImpl(IEnumerable<ProductNew> products, WinExplorerView view, CancellationToken cancellationToken, Action<ProductNew> onImageLoaded)
    {
        // Products with neither an image name nor a positive Id are dropped. The rest are grouped
        // by file name: a product with Id 42 and no Image maps to "42_block.png". Products sharing
        // a name are handled once as one group.
        var uniqueProducts = products
            .Where(p => !string.IsNullOrEmpty(p.Image) || p.Id > 0L)
            .GroupBy(p => string.IsNullOrEmpty(p.Image) ? $"{p.Id}_block.png" : p.Image)
            .ToList();
        var fileExistsCount = 0;
        var cachedCount = 0;
        var skippedCount = 0;
        var errorCount = 0;

        DiagnosticLog.LogLine($"Starting async image processing for {uniqueProducts.Count} products with no parallelism limits");

        // downloadNeeded holds groups with at least one product that is not discontinued.
        // otherProducts holds groups whose products are all discontinued. Both lists are
        // downloaded, in that order.
        var downloadNeeded = new List<IGrouping<string, ProductNew>>();
        var otherProducts = new List<IGrouping<string, ProductNew>>();

        foreach (var g in uniqueProducts)
        {
            var destinationPath = Path.Combine(PelteDex.PluginSettings.Settings.SharedImagesFolder, g.Key);
            var fileInfo = new FileInfo(destinationPath);
            // A zero-length file counts as missing, so it is downloaded again.
            var fileExists = fileInfo.Exists && fileInfo.Length > 0;
            if (fileExists)
            {
                Interlocked.Increment(ref fileExistsCount);
                // For images already on disk, the callback fires at once, before any refresh. A
                // group that is later refreshed successfully gets the callback a second time.
                if (onImageLoaded != null)
                {
                    foreach (var product in g)
                    {
                        onImageLoaded(product);
                    }
                }
                // Present files younger than 30 days get no download at all. Older ones are queued
                // for a refresh.
                var thirtyDaysAgo = DateTime.Now.AddDays(-30.0);
                if (fileInfo.LastWriteTime < thirtyDaysAgo)
                {
                    var hasAvailableProduct = g.Any(p => !p.Discontinued);
                    if (hasAvailableProduct)
                    {
                        downloadNeeded.Add(g);
                    }
                    else
                    {
                        otherProducts.Add(g);
                    }
                }
            }
            else
            {
                var hasAvailableProduct = g.Any(p => !p.Discontinued);
                if (hasAvailableProduct)
                {
                    downloadNeeded.Add(g);
                }
                else
                {
                    otherProducts.Add(g);
                }
            }
        }

        // Groups with available products come first, so they start downloading before the
        // discontinued-only groups.
        var pending = downloadNeeded.Concat(otherProducts).ToList();
        // At most 12 downloads run at the same time; the remaining tasks wait on the semaphore.
        var semaphore = new SemaphoreSlim(12, 12);
        try
        {
            var downloadTasks = pending.Select(async g =>
            {
                // If another pass already holds this file name, this group is skipped without
                // touching the semaphore.
                if (!_currentDownloads.TryAdd(g.Key, true))
                {
                    return;
                }
                try
                {
                    // If cancellation ends the wait, the claimed name is released before
                    // rethrowing. The release in the finally below is reached only after a
                    // successful wait.
                    await semaphore.WaitAsync(cancellationToken).ConfigureAwait(false);
                }
                catch
                {
                    _currentDownloads.TryRemove(g.Key, out _);
                    throw;
                }
                try
                {
                    var destinationPath = Path.Combine(PelteDex.PluginSettings.Settings.SharedImagesFolder, g.Key);
                    var tempPath = _ConstructCacheFilePath(g.Key);
                    var url = new System.Uri("https://blocks.axisplatform.io/api/BlockImage/" + g.Key);
                    // The per-key temporary file under CreBlockImageCache/.cache holds the web
                    // download until it is compared with the destination.
                    var result = await _DownloadGeneratedImage(g.Key, url, destinationPath, tempPath, cancellationToken).ConfigureAwait(false);

                    // Downloaded and Unchanged are counted here. A Failed result is only logged
                    // below; errorCount covers exceptions alone.
                    if (result == DownloadResult.Downloaded)
                    {
                        Interlocked.Increment(ref cachedCount);
                    }
                    else if (result == DownloadResult.Unchanged)
                    {
                        Interlocked.Increment(ref skippedCount);
                    }

                    var imageChanged = result == DownloadResult.Downloaded;
                    if (result != DownloadResult.Failed)
                    {
                        if (onImageLoaded != null)
                        {
                            foreach (var product in g)
                            {
                                onImageLoaded(product);
                            }
                        }

                        BindingList<ProductNew> gridRows = null;
                        // The grid is refreshed only when the file content actually changed and
                        // the grid's data source is a BindingList of products; any other data
                        // source skips the row refresh.
                        if (imageChanged && view?.GridControl != null)
                        {
                            gridRows = view.GridControl.DataSource as BindingList<ProductNew>;
                        }
                        if (gridRows != null)
                        {
                            ((Control)view.GridControl).BeginInvoke(new Action(() =>
                            {
                                // Runs on the grid's UI thread through BeginInvoke. BeginUpdate
                                // and EndUpdate group the per-row cache clears, and Invalidate
                                // then repaints with the new files.
                                view.BeginUpdate();
                                try
                                {
                                    foreach (var product in g)
                                    {
                                        // The product's list position is converted to a row
                                        // handle, and that row's async image cache is dropped so
                                        // the thumbnail is reloaded from disk.
                                        var rowHandle = view.GetRowHandle(gridRows.IndexOf(product));
                                        view.ClearAsyncImageLoadCache(rowHandle);
                                    }
                                }
                                finally
                                {
                                    view.EndUpdate();
                                }
                                view.GridControl.Invalidate();
                            }));
                        }
                    }
                    else
                    {
                        _logger.Warning("Failed to download generated image for product: " + g.Key);
                    }
                }
                catch (OperationCanceledException)
                {
                    _logger.Info("Image download cancelled");
                    // Cancellation is rethrown so that the awaited Task.WhenAll ends as cancelled
                    // instead of completing normally.
                    throw;
                }
                catch (System.Exception ex)
                {
                    // Other exceptions are counted and logged but not rethrown, so one bad image
                    // does not fail the whole pass.
                    Interlocked.Increment(ref errorCount);
                    _logger.Error("Error downloading image for product: " + g.Key, ex);
                }
                finally
                {
                    // Every release here matches a completed wait. The name is then freed for
                    // later passes.
                    semaphore.Release();
                    _currentDownloads.TryRemove(g.Key, out _);
                }
            });
            // WhenAll waits for every group task to finish before the semaphore is disposed. A
            // cancelled or faulted task makes this await throw only after all tasks have ended.
            await Task.WhenAll(downloadTasks).ConfigureAwait(false);
        }
        finally
        {
            semaphore.Dispose();
        }

        // One final repaint of the whole grid is queued on the UI thread when at least one image
        // was newly written.
        var hasSuccessfulDownloads = cachedCount > 0 && view?.GridControl != null;
        if (hasSuccessfulDownloads)
        {
            ((Control)view.GridControl).BeginInvoke(new Action(() =>
            {
                view.GridControl.BeginUpdate();
                try
                {
                    view.GridControl.Invalidate();
                }
                finally
                {
                    view.GridControl.EndUpdate();
                }
            }));
        }
        DiagnosticLog.LogLine($"Image processing summary: {fileExistsCount} files exist, {cachedCount} images downloaded successfully, {skippedCount} images unchanged, {errorCount} images failed to download, out of {uniqueProducts.Count} products");
    }

    /// <summary>
    /// Follows the same download, wait and cancel pattern as DownloadImageFromWebCoreAsync. It
    /// differs in reporting whether the target content changed and in creating the target folder
    /// when it is missing.
    /// </summary>
    private async Task<DownloadResult> _DownloadImageWithStatusAsync(System.Uri sourceUri, string targetPath, string tempPath, CancellationToken cancellationToken)
    {
        try
        {
            _logger.Debug($"Downloading image from web: {sourceUri}");
            var webClient = new WebClient();
            try
            {
                System.Exception downloadError = null;
                var downloadFailed = false;
                var contentChanged = false;
                var downloadCompleted = false;
                webClient.Proxy = null;

                webClient.DownloadFileCompleted += delegate (object sender, AsyncCompletedEventArgs e)
                {
                    if (e.Error != null)
                    {
                        downloadError = e.Error;
                        downloadFailed = true;

                        // Clean up failed download
                        try
                        {
                            // Cleanup errors are ignored silently here, unlike the logging in
                            // DownloadImageFromWebCoreAsync.
                            File.Delete(tempPath);
                        }
                        catch
                        {
                            // Ignore cleanup errors
                        }
                    }
                    else
                    {
                        try
                        {
                            // Only copy when the target is missing or differs from the download
                            contentChanged = true;
                            // contentChanged starts as true, so a missing target counts as
                            // changed. It becomes false only when an existing target has identical
                            // bytes.
                            if (File.Exists(targetPath))
                            {
                                var downloadedBytes = File.ReadAllBytes(tempPath);
                                var existingBytes = File.ReadAllBytes(targetPath);
                                contentChanged = !IsSameBytes(existingBytes, downloadedBytes);
                            }

                            if (contentChanged)
                            {
                                // Creating the folder first means a download into a folder that
                                // does not yet exist still succeeds.
                                var targetDirectory = Path.GetDirectoryName(targetPath);
                                if (!Directory.Exists(targetDirectory))
                                {
                                    Directory.CreateDirectory(targetDirectory);
                                }
                                File.Copy(tempPath, targetPath, true);
                                _logger.Debug("Image copied from: " + targetPath);
                            }
                            else
                            {
                                _logger.Debug("File already up to date in cache: " + targetPath);
                            }

                            // Clean up temp file
                            File.Delete(tempPath);
                        }
                        catch (System.Exception copyEx)
                        {
                            _logger.Error("Error handling downloaded file: " + copyEx.Message);
                            downloadFailed = true;
                            downloadError = copyEx;
                        }
                    }

                    downloadCompleted = true;
                };

                webClient.DownloadFileAsync(sourceUri, tempPath);

                // Wait for completion with cancellation support
                while (!downloadCompleted && !cancellationToken.IsCancellationRequested)
                {
                    // Same 100 ms polling. Cancellation during a delay throws and ends in the
                    // outer catch as Failed; cancellation seen at the loop check returns Failed
                    // directly.
                    await Task.Delay(100, cancellationToken);
                }

                if (cancellationToken.IsCancellationRequested)
                {
                    webClient.CancelAsync();
                    return DownloadResult.Failed;
                }

                if (downloadFailed)
                {
                    throw downloadError ?? new System.Exception("Download failed");
                }

                // Unchanged tells the grid pass that it can skip the row refresh.
                return contentChanged ? DownloadResult.Downloaded : DownloadResult.Unchanged;
            }
            finally
            {
                if (webClient != null)
                {
                    webClient.Dispose();
                }
            }
        }
        catch (System.Exception ex)
        {
            _logger.Error($"Download failed for {sourceUri}", ex);
            return DownloadResult.Failed;
        }
    }

    /// <summary>
    /// Mirrors GetImageFromCacheOrDownloadCoreAsync with a three-way result. Writing from base64
    /// gives Downloaded, identical bytes already on disk give Unchanged, and the web route supplies
    /// its own status.
    /// </summary>
    private async Task<DownloadResult> _DownloadGeneratedImage(string productKey, System.Uri sourceUri, string targetPath, string tempPath, CancellationToken cancellationToken)
    {
        try
        {
            if (string.IsNullOrEmpty(productKey))
            {
                return DownloadResult.Failed;
            }
            var base64Image = TelnoBex.API.GetImageBase64String(productKey);
            if (!string.IsNullOrEmpty(base64Image))
            {
                if (!File.Exists(targetPath))
                {
                    WriteBase64ImageFile(targetPath, base64Image);
                    _logger.Debug("Saved base64 image from base64: " + targetPath);
                    return DownloadResult.Downloaded;
                }
                var newBytes = System.Convert.FromBase64String(base64Image);
                var existingBytes = File.ReadAllBytes(targetPath);
                var isDifferent = !IsSameBytes(existingBytes, newBytes);
                if (isDifferent)
                {
                    WriteBase64ImageFile(targetPath, base64Image);
                    _logger.Debug("Updated existing image: " + targetPath);
                    return DownloadResult.Downloaded;
                }
                _logger.Debug("No need to update image: " + targetPath);
                return DownloadResult.Unchanged;
            }

            _logger.Info("No base64 image found for product number: " + productKey);
            return await _DownloadImageWithStatusAsync(sourceUri, targetPath, tempPath, cancellationToken);
        }
        catch (System.Exception ex)
        {
            _logger.Error("Failed to retrieve image for " + productKey, ex);
            // As in the bool version, a failure in the API or base64 step gets one web attempt
            // when an address is given; without an address the result is Failed.
            if (sourceUri != (System.Uri)null)
            {
                return await _DownloadImageWithStatusAsync(sourceUri, targetPath, tempPath, cancellationToken);
            }
            return DownloadResult.Failed;
        }
    }

    /// <summary>
    /// Constructs external cache file path
    /// </summary>
    private static string _ConstructCacheFilePath(string productKey)
    {
        // The base folder is the LE_PATH variable if set, otherwise USERPROFILE, otherwise the
        // system temp path.
        var firstPath = System.Environment.GetEnvironmentVariable("LE_PATH")
            ?? System.Environment.GetEnvironmentVariable("USERPROFILE")
            ?? Path.GetTempPath();

        var basePath = firstPath;
        // Path segments with characters outside the allowed set are removed before the cache
        // folder is appended.
        basePath = _SanitizePath(basePath);
        var cacheDirectory = Path.Combine(basePath, "CreBlockImageCache/.cache/");
        // CreateDirectory builds the whole chain and does nothing when it already exists, so the
        // folder is present before the path is returned.
        Directory.CreateDirectory(cacheDirectory);
        // The key is used unchanged as the file name, so calls with the same key share one
        // temporary file.
        var text = Path.Combine(cacheDirectory, productKey);
        return text;
    }

    /// <summary>
    /// Removes path segments that contain characters outside the allowed set
    /// </summary>
    private static string _SanitizePath(string path)
    {
        // Null or empty input is returned as is, and Path.Combine then works with that value.
        if (string.IsNullOrEmpty(path))
        {
            return path;
        }

        var pattern = @"[^a-zA-Z0-9 ._:-]";
        var regex = new System.Text.RegularExpressions.Regex(pattern, RegexOptions.IgnoreCase);

        // Both '/' and '\' fall outside the allowed set, so any path containing a separator
        // matches here and goes through the split below. Only a single bare segment made of
        // allowed characters is returned unchanged.
        if (!regex.IsMatch(path))
        {
            return path;
        }

        var parts = path.Split(new char[]
        {
            Path.DirectorySeparatorChar,
            Path.AltDirectorySeparatorChar
        });

        // Every segment that holds a character outside letters, digits, spaces, '.', '_', ':' and
        // '-' is dropped, and the remaining segments are joined with the platform separator. For
        // example, "C:/my docs/cache#1" becomes "C:\my docs" on Windows because "cache#1" contains a '#'.
        var sanitized = System.Linq.Enumerable.Where<string>(parts, (string p) => !regex.IsMatch(p));

        // Surviving segments are joined with the platform separator. Empty segments, such as one
        // from a leading separator, contain no characters outside the set and are kept.
        return string.Join(Path.DirectorySeparatorChar.ToString(), sanitized);
    }

    private static bool IsSameBytes(byte[] a, byte[] b)
    {
        // Both arrays must be non-null. Arrays of different lengths are reported as different
        // without hashing, for example 100 bytes against 101 bytes.
        if (a.Length != b.Length)
            return false;

        // Arrays of equal length are compared through their SHA-256 digests. For two 1,000-byte
        // images that differ in one byte, the digests differ and the result is false.
        using var sha = System.Security.Cryptography.SHA256.Create();
        var hashA = sha.ComputeHash(a);
        var hashB = sha.ComputeHash(b);

        return System.Linq.Enumerable.SequenceEqual<byte>(hashA, hashB);
    }

    #endregion
}
