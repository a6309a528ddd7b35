using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using CalviRix.Class.Enums;
using DevExpress.XtraGrid.Views.WinExplorer;
using TelnoBex.Classes;
using log4net;

namespace PelteDex.CommonFunctions
{
    /// <summary>
    /// Interface for image processing and downloading services.
    /// Provides methods for downloading, caching, and managing product images with full async support.
    /// </summary>
    public interface IImageService
    {
        /// <summary>
        /// Downloads an image from a specified Uri to a local path.
        /// </summary>
        /// <param name="uri">The Uri of the image to download.</param>
        /// <param name="localPath">The local path where the image should be saved.</param>
        /// <param name="tempFile">The temporary file path used for downloading.</param>
        /// <returns>True if the download is successful, otherwise false.</returns>
        bool DownloadImageFromWeb(Uri uri, string localPath, string tempFile);

        /// <summary>
        /// Gets an image from cache or downloads it from web/blob storage.
        /// </summary>
        /// <param name="imageName">The name or URI of the image.</param>
        /// <param name="fallbackUri">The fallback URI to use if blob storage fails.</param>
        /// <param name="localPath">The local path where the image should be saved.</param>
        /// <param name="tempFile">The temporary file path used for downloading.</param>
        /// <returns>True if the image is obtained successfully, otherwise false.</returns>
        bool GetImageFromCacheOrDownload(string imageName, Uri fallbackUri, string localPath, string tempFile);

        /// <summary>
        /// Saves a base64-encoded image to a file.
        /// </summary>
        /// <param name="filePath">The file path to save the image.</param>
        /// <param name="base64String">The base64-encoded image string.</param>
        void SaveBase64ImageToFile(string filePath, string base64String);

        /// <summary>
        /// Downloads an image asynchronously from various sources.
        /// </summary>
        /// <param name="imageName">The name or URI of the image.</param>
        /// <param name="rootDirectory">The root directory for cached images.</param>
        /// <param name="useCache">Whether to use cached images.</param>
        /// <returns>Task representing the download operation with bool result.</returns>
        Task<bool> DownloadImageAsync(string imageName, string rootDirectory, bool useCache);

        /// <summary>
        /// Downloads an image asynchronously from various sources.
        /// </summary>
        /// <param name="imageName">The name or URI of the image.</param>
        /// <param name="rootDirectory">The root directory for cached images.</param>
        /// <param name="useCache">Whether to use cached images before downloading from the network.</param>
        /// <param name="cancellationToken">Cancellation token to cancel the operation.</param>
        /// <returns>Task representing the download operation with boolean result indicating success.</returns>
        Task<bool> DownloadImageAsync(string imageName, string rootDirectory, bool useCache = true, CancellationToken cancellationToken = default);

        /// <summary>
        /// Asynchronously downloads an image from a web URI to a local file path.
        /// </summary>
        /// <param name="uri">The source URI to download from.</param>
        /// <param name="localPath">The target local file path.</param>
        /// <param name="tempFile">The temporary file path used during download.</param>
        /// <param name="cancellationToken">Cancellation token to cancel the download.</param>
        /// <returns>Task representing the download operation with boolean result.</returns>
        Task<bool> DownloadImageFromWebAsync(Uri uri, string localPath, string tempFile, CancellationToken cancellationToken = default);

        /// <summary>
        /// Downloads an image from cache or network asynchronously.
        /// </summary>
        /// <param name="imageName">The name or URI of the image to download.</param>
        /// <param name="fallbackUri">The fallback URI if blob storage fails.</param>
        /// <param name="localPath">The target local file path.</param>
        /// <param name="tempFile">The temporary file path used during download.</param>
        /// <param name="cancellationToken">Cancellation token to cancel the download.</param>
        /// <returns>Task representing the download operation with boolean result.</returns>
        Task<bool> DownloadImageFromCacheAsync(string imageName, Uri fallbackUri, 
            string localPath, string tempFile, CancellationToken cancellationToken = default);

        /// <summary>
        /// Loads an image from cache or network asynchronously.
        /// </summary>
        /// <param name="imageName">The name or URI of the image to load.</param>
        /// <param name="cancellationToken">Cancellation token to cancel the load.</param>
        /// <returns>Task representing the load operation with byte array result.</returns>
        Task<byte[]> LoadImageFromCacheAsync(string imageName, CancellationToken cancellationToken = default);

        /// <summary>
        /// Asynchronously downloads a file from blob storage to a local path.
        /// </summary>
        /// <param name="containerName">The blob container name.</param>
        /// <param name="localPath">The target local file path.</param>
        /// <param name="tempFile">The temporary file path used during download.</param>
        /// <param name="cancellationToken">Cancellation token to cancel the download.</param>
        /// <returns>Task representing the download operation with boolean result.</returns>
        Task<bool> DownloadFileFromBlobAsync(string containerName, string localPath, 
            string tempFile, CancellationToken cancellationToken = default);

        /// <summary>
        /// Verifies if an image file exists and is valid.
        /// </summary>
        /// <param name="filePath">The file path to verify.</param>
        /// <returns>True if the file exists and is valid, otherwise false.</returns>
        bool ValidateImageFile(string filePath);

        /// <summary>
        /// Processes multiple image downloads concurrently.
        /// </summary>
        /// <param name="imageNames">Collection of image names to download.</param>
        /// <param name="rootDirectory">The root directory for cached images.</param>
        /// <param name="useCache">Whether to use cached images.</param>
        /// <param name="cancellationToken">Cancellation token to cancel operations.</param>
        /// <returns>Task representing the batch download operation with process result.</returns>
        Task<ImageProcessingResult> ProcessImageBatchAsync(string[] imageNames, 
            string rootDirectory, bool useCache = true, CancellationToken cancellationToken = default);

        /// <summary>
        /// Clears the image cache for a specific root directory.
        /// </summary>
        /// <param name="rootDirectory">The root directory whose cache should be cleared.</param>
        void ClearImageCache(string rootDirectory);

        /// <summary>
        /// Downloads images for a group of products.
        /// </summary>
        /// <param name="imageGroup">The grouped products by image.</param>
        /// <param name="view">The WinExplorerView to update with downloaded images.</param>
        void ImageDownloader(IEnumerable<IGrouping<string, ProductNew>> imageGroup, WinExplorerView view);

        /// <summary>
        /// Ensures all missing images are downloaded for products without cached images.
        /// </summary>
        /// <param name="products">Collection of products to process.</param>
        /// <param name="view">The WinExplorerView to update with downloaded images.</param>
        /// <param name="cancellationToken">Cancellation token to cancel operations.</param>
        /// <param name="onImageDownloaded">Optional callback when an image is downloaded.</param>
        /// <returns>Task representing the ensure operation.</returns>
        Task EnsureMissingImagesAsync(IEnumerable<ProductNew> products, WinExplorerView view, 
            CancellationToken cancellationToken = default, Action<ProductNew> onImageDownloaded = null);
    }
}
