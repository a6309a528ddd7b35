using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Security.Cryptography;
using System.Threading.Tasks;
using AzureBlobRestAPI.DataTypes.Classes;

namespace AzureBlobRestAPI
{
    /// <summary>
    /// Blob requests of the Blob service REST API against the container of the current
    /// environment (see Global): existence check and download, skipped when the local copy
    /// already has the blob's content.
    /// </summary>
    public static class HelperFunctions
    {
        private const string MetadataHeaderPrefix = "x-ms-meta-";

        private static readonly HttpClient Client = new HttpClient();

        /// <summary>
        /// True when the release information of the current environment's container
        /// (versionupdate/peltedexupdate.json, a JSON object with a "version" key, as the add-in's
        /// other update check reads it) names a newer version than currentVersion. Any failure
        /// counts as no newer version (written from its caller UpdateChecker; no copy was in the repo).
        /// </summary>
        public static bool NewerInstallAvailable(Version currentVersion)
        {
            try
            {
                using (var response = Client.GetAsync(Global.GetBlobUri("versionupdate", "peltedexupdate.json")).GetAwaiter().GetResult())
                {
                    if (!response.IsSuccessStatusCode)
                        return false;

                    string json = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                    string remote = Newtonsoft.Json.Linq.JObject.Parse(json).GetValue("version", StringComparison.OrdinalIgnoreCase)?.ToString();
                    return Version.TryParse(remote, out Version remoteVersion) && remoteVersion > currentVersion;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// True when the blob folder/blobName exists in the current environment's container.
        /// </summary>
        public static bool DoesBlobExist(string folder, string blobName)
        {
            using (var request = new HttpRequestMessage(HttpMethod.Head, Global.GetBlobUri(folder, blobName)))
            using (var response = Client.SendAsync(request).GetAwaiter().GetResult())
            {
                if (response.StatusCode == HttpStatusCode.NotFound)
                    return false;
                response.EnsureSuccessStatusCode();
                return true;
            }
        }

        /// <summary>
        /// Downloads the blob folder/blobName into target. When existingFile exists and its MD5
        /// equals the blob's Content-MD5, nothing is downloaded and downloaded is false. Returns
        /// the blob's metadata (x-ms-meta-* headers, without the prefix).
        /// </summary>
        public static Dictionary<string, string> DownloadBlob(string folder, string blobName, FileInfo target, out bool downloaded, FileInfo existingFile)
        {
            var result = DownloadBlobCoreAsync(folder, blobName, target, existingFile).GetAwaiter().GetResult();
            downloaded = result.Downloaded;
            return result.Metadata;
        }

        /// <summary>
        /// Same as DownloadBlob; returns whether the blob was downloaded into target.
        /// </summary>
        public static async Task<bool> DownloadBlobAsync(string folder, string blobName, FileInfo target, FileInfo existingFile)
        {
            var result = await DownloadBlobCoreAsync(folder, blobName, target, existingFile).ConfigureAwait(false);
            return result.Downloaded;
        }

        private static async Task<(bool Downloaded, Dictionary<string, string> Metadata)> DownloadBlobCoreAsync(string folder, string blobName, FileInfo target, FileInfo existingFile)
        {
            using (var response = await Client.GetAsync(Global.GetBlobUri(folder, blobName), HttpCompletionOption.ResponseHeadersRead).ConfigureAwait(false))
            {
                response.EnsureSuccessStatusCode();

                var metadata = response.Headers
                    .Where(h => h.Key.StartsWith(MetadataHeaderPrefix, StringComparison.OrdinalIgnoreCase))
                    .ToDictionary(h => h.Key.Substring(MetadataHeaderPrefix.Length), h => string.Join(",", h.Value));

                // The blob's Content-MD5 is the base64 form of the 16-byte digest.
                byte[] blobHash = response.Content.Headers.ContentMD5;
                if (blobHash != null && existingFile != null && File.Exists(existingFile.FullName)
                    && blobHash.SequenceEqual(ComputeMD5(existingFile.FullName)))
                {
                    return (false, metadata);
                }

                string directory = Path.GetDirectoryName(target.FullName);
                if (!string.IsNullOrEmpty(directory))
                    Directory.CreateDirectory(directory);

                using (var source = await response.Content.ReadAsStreamAsync().ConfigureAwait(false))
                using (var destination = new FileStream(target.FullName, FileMode.Create, FileAccess.Write, FileShare.None))
                {
                    await source.CopyToAsync(destination).ConfigureAwait(false);
                }

                target.Refresh();
                return (true, metadata);
            }
        }

        private static byte[] ComputeMD5(string path)
        {
            using (var md5 = MD5.Create())
            using (var stream = File.OpenRead(path))
            {
                return md5.ComputeHash(stream);
            }
        }
    }
}
