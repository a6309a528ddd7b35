using TelnoBex.Classes;
using DevExpress.XtraGrid.Views.WinExplorer;
using Newtonsoft.Json;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net.Cache;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;

namespace PelteDex.CommonFunctions
{
    #region Interfaces
    /// <summary>
    /// Interface for image service operations
    /// </summary>
    public interface IImageService
    {
        /// <summary>
        /// Downloads an image from URI to local path
        /// </summary>
        bool DownloadImageFromWeb(Uri uri, string localPath, string tempFile);

        /// <summary>
        /// Gets image from cache or downloads from fallback URI
        /// </summary>
        bool GetImageFromCacheOrDownload(string imageName, Uri fallbackUri, string localPath, string tempFile);

        /// <summary>
        /// Saves Base64 encoded image string to file
        /// </summary>
        void SaveBase64ImageToFile(string filePath, string base64String);

        /// <summary>
        /// Asynchronously downloads an image and returns success status
        /// </summary>
        Task<bool> DownloadImageAsync(string imageName, string rootDirectory, bool useCache);

        /// <summary>
        /// Asynchronously downloads an image with progress tracking and caching
        /// </summary>
        Task<bool> DownloadImageAsync(string imageName, string rootDirectory, bool useCache = true, CancellationToken cancellationToken = default);

        /// <summary>
        /// Asynchronously downloads image from web URI
        /// </summary>
        Task<bool> DownloadImageFromWebAsync(Uri uri, string localPath, string tempFile, CancellationToken cancellationToken = default);

        /// <summary>
        /// Asynchronously gets image from cache or downloads from fallback URI
        /// </summary>
        Task<bool> DownloadImageFromCacheAsync(string imageName, Uri fallbackUri, string localPath, string tempFile, CancellationToken cancellationToken = default);

        /// <summary>
        /// Asynchronously loads image data from cache
        /// </summary>
        Task<byte[]> LoadImageFromCacheAsync(string imageName, CancellationToken cancellationToken = default);

        /// <summary>
        /// Asynchronously downloads file from Azure blob storage
        /// </summary>
        Task<bool> DownloadFileFromBlobAsync(string containerName, string localPath, string tempFile, CancellationToken cancellationToken = default);

        /// <summary>
        /// Validates image file integrity
        /// </summary>
        bool ValidateImageFile(string filePath);

        /// <summary>
        /// Processes multiple images in parallel with progress reporting
        /// </summary>
        Task<ImageProcessingResult> ProcessImageBatchAsync(string[] imageNames, string rootDirectory, bool useCache = true, CancellationToken cancellationToken = default);

        /// <summary>
        /// Clears image cache for specified directory
        /// </summary>
        void ClearImageCache(string rootDirectory);

        /// <summary>
        /// Downloads image for WinExplorerView
        /// </summary>
        void ImageDownloader(IEnumerable<IGrouping<string, ProductNew>> imageGroup, WinExplorerView view);
        
        /// <summary>
        /// Completes only images that are missing for the given products and refreshes the view as
        /// each one arrives. The callback, when supplied, runs once per product whose image was
        /// downloaded, so it may be called many times during one await.
        /// </summary>
        Task EnsureMissingImagesAsync(
              IEnumerable<ProductNew> products,
              WinExplorerView view,
              CancellationToken cancellationToken = default,
              Action<ProductNew>? onImageDownloaded = null);

    }
    #endregion
}
