using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.ComponentModel;
using System.Net.Http;
using System.Security.Cryptography;
using System.Threading.Tasks;
using System.Xml.Linq;
using AzureBlobRestAPI.DataTypes.Classes;

namespace AzureBlobRestAPI
{
    /// <summary>
    /// Blob requests of the Blob service REST API against the containers of the current
    /// environment (see Global; each request carries the environment's SAS token): listing,
    /// existence check, download (skipped when the local copy already has the blob's content),
    /// upload, delete and metadata update, and the content manager's rows built from a listing.
    /// </summary>
    public static class HelperFunctions
    {
        private const string MetadataHeaderPrefix = "x-ms-meta-";

        private const string ApiVersion = "2020-10-02";

        private static readonly HttpClient Client = new HttpClient();

        /// <summary>
        /// True when the release information of the current environment's container
        /// (versionupdate/peltedexupdate.json, a JSON object with a "version" key, as the add-in's
        /// other update check reads it) names a newer version than currentVersion. Any failure
        /// counts as no newer version (UpdateChecker calls it).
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
        /// Downloads the item's blob (container/item.BlobName) into item.LocalFile, skipped as
        /// above when existingFile already has its content, and takes the blob's properties into
        /// item.Blob. Returns the blob's metadata, for the item's Metadata.
        /// </summary>
        public static Dictionary<string, string> DownloadBlob(string container, LanvaBexItemBase item, out bool downloaded, FileInfo existingFile)
        {
            var result = DownloadBlobCoreAsync(container, item.BlobName, item.LocalFile, existingFile).GetAwaiter().GetResult();
            downloaded = result.Downloaded;
            item.Blob.Name = item.BlobName;
            item.Blob.Properties = result.Properties;
            item.Blob.Metadata = result.Metadata;
            return result.Metadata;
        }

        /// <summary>
        /// Downloads the blob container/blobName into targetDirectory under the blob's name (its
        /// last segment); returns whether it was downloaded.
        /// </summary>
        public static Task<bool> DownloadBlobAsync(string container, string blobName, DirectoryInfo targetDirectory)
        {
            var target = new FileInfo(Path.Combine(targetDirectory.FullName, Path.GetFileName(blobName.Replace('/', Path.DirectorySeparatorChar))));
            return DownloadBlobAsync(container, blobName, target, null);
        }

        /// <summary>
        /// Same as DownloadBlob; returns whether the blob was downloaded into target.
        /// </summary>
        public static async Task<bool> DownloadBlobAsync(string folder, string blobName, FileInfo target, FileInfo existingFile)
        {
            var result = await DownloadBlobCoreAsync(folder, blobName, target, existingFile).ConfigureAwait(false);
            return result.Downloaded;
        }

        private static async Task<(bool Downloaded, Dictionary<string, string> Metadata, BlobProperties Properties)> DownloadBlobCoreAsync(string folder, string blobName, FileInfo target, FileInfo existingFile)
        {
            using (var response = await Client.GetAsync(Global.GetBlobUri(folder, blobName), HttpCompletionOption.ResponseHeadersRead).ConfigureAwait(false))
            {
                response.EnsureSuccessStatusCode();

                var metadata = ReadMetadata(response);
                var properties = ReadProperties(response);

                // The blob's Content-MD5 is the base64 form of the 16-byte digest.
                byte[] blobHash = response.Content.Headers.ContentMD5;
                if (blobHash != null && existingFile != null && File.Exists(existingFile.FullName)
                    && blobHash.SequenceEqual(ComputeMD5(existingFile.FullName)))
                {
                    return (false, metadata, properties);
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
                return (true, metadata, properties);
            }
        }

        /// <summary>
        /// Every blob under the folder (a virtual directory of the environment's container) with
        /// its properties and metadata, page by page; the names are relative to the folder, as the
        /// other requests take them. A failed request does not throw: the response carries its
        /// Exception and the blobs of the pages before it.
        /// </summary>
        public static BlobListResponse ListAllBlobs(string container)
        {
            var result = new BlobListResponse { Container = container };
            string prefix = string.IsNullOrEmpty(container) ? string.Empty : container.Trim('/') + "/";
            string marker = null;
            try
            {
                do
                {
                    string query = "restype=container&comp=list&include=metadata&prefix=" + Uri.EscapeDataString(prefix) + (string.IsNullOrEmpty(marker) ? string.Empty : "&marker=" + Uri.EscapeDataString(marker));
                    using (var request = NewRequest(HttpMethod.Get, Global.GetContainerUri(query)))
                    using (var response = Client.SendAsync(request).GetAwaiter().GetResult())
                    {
                        string xml = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                        if (!response.IsSuccessStatusCode)
                            throw new HttpRequestException(ErrorText(response, xml));

                        XElement root = XElement.Parse(xml);
                        foreach (XElement blob in root.Element("Blobs")?.Elements("Blob") ?? Enumerable.Empty<XElement>())
                        {
                            XElement props = blob.Element("Properties");
                            var item = new BlobItem
                            {
                                Name = ((string)blob.Element("Name")).Substring(prefix.Length),
                                Properties = new BlobProperties
                                {
                                    ContentMD5 = (string)props?.Element("Content-MD5") ?? string.Empty,
                                    ContentLength = (long?)props?.Element("Content-Length") ?? 0,
                                    ContentType = (string)props?.Element("Content-Type"),
                                    Etag = (string)props?.Element("Etag"),
                                    LastModified = DateTimeOffset.TryParse((string)props?.Element("Last-Modified"), out DateTimeOffset modified) ? modified : (DateTimeOffset?)null
                                }
                            };
                            foreach (XElement entry in blob.Element("Metadata")?.Elements() ?? Enumerable.Empty<XElement>())
                                item.Metadata[entry.Name.LocalName] = entry.Value;
                            result.Blobs.Add(item);
                        }
                        marker = (string)root.Element("NextMarker");
                    }
                }
                while (!string.IsNullOrEmpty(marker));
            }
            catch (Exception ex)
            {
                result.Exception = ex;
            }
            return result;
        }

        /// <summary>
        /// Uploads localFile as the block blob container/blobName with the metadata (entries
        /// without a value are left out), replacing a blob of that name. When blob is given, it
        /// takes the uploaded blob's name, properties and metadata, so the row shows the blob as
        /// up to date.
        /// </summary>
        public static void UploadBlob(string container, string blobName, FileInfo localFile, Dictionary<string, string> metadata, BlobItem blob)
        {
            byte[] content = File.ReadAllBytes(localFile.FullName);
            byte[] md5;
            using (var hash = MD5.Create())
                md5 = hash.ComputeHash(content);

            using (var request = NewRequest(HttpMethod.Put, Global.GetBlobUri(container, blobName)))
            {
                request.Headers.Add("x-ms-blob-type", "BlockBlob");
                AddMetadata(request, metadata);
                request.Content = new ByteArrayContent(content);
                request.Content.Headers.ContentMD5 = md5;
                request.Content.Headers.TryAddWithoutValidation("Content-Type", "application/octet-stream");
                using (var response = Client.SendAsync(request).GetAwaiter().GetResult())
                {
                    EnsureSuccess(response);
                    if (blob != null)
                    {
                        blob.Name = blobName;
                        blob.Properties = new BlobProperties
                        {
                            ContentMD5 = Convert.ToBase64String(md5),
                            ContentLength = content.LongLength,
                            ContentType = "application/octet-stream",
                            Etag = response.Headers.ETag?.Tag,
                            LastModified = response.Content.Headers.LastModified ?? DateTimeOffset.UtcNow
                        };
                        blob.Metadata = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                        foreach (var entry in (metadata ?? new Dictionary<string, string>()).Where(e => e.Value != null))
                            blob.Metadata[entry.Key] = entry.Value;
                    }
                }
            }
        }

        /// <summary>
        /// Deletes the blob container/blobName; a blob that is already gone is no error.
        /// </summary>
        public static void DeleteBlob(string container, string blobName)
        {
            using (var request = NewRequest(HttpMethod.Delete, Global.GetBlobUri(container, blobName)))
            using (var response = Client.SendAsync(request).GetAwaiter().GetResult())
            {
                if (response.StatusCode != HttpStatusCode.NotFound)
                    EnsureSuccess(response);
            }
        }

        /// <summary>
        /// Sets the given metadata entries on the blob container/blobName and keeps its others
        /// (the service replaces the whole set, so the current set is read first). False when the
        /// blob is missing or a request fails.
        /// </summary>
        public static async Task<bool> UpdateMetadataAsync(string container, string blobName, Dictionary<string, string> metadata)
        {
            try
            {
                Dictionary<string, string> merged;
                using (var head = NewRequest(HttpMethod.Head, Global.GetBlobUri(container, blobName)))
                using (var response = await Client.SendAsync(head).ConfigureAwait(false))
                {
                    if (!response.IsSuccessStatusCode)
                        return false;
                    merged = ReadMetadata(response);
                }
                foreach (var entry in metadata)
                    merged[entry.Key] = entry.Value;

                using (var request = NewRequest(HttpMethod.Put, Global.GetBlobUri(container, blobName, "comp=metadata")))
                {
                    AddMetadata(request, merged);
                    request.Content = new ByteArrayContent(new byte[0]);
                    using (var response = await Client.SendAsync(request).ConfigureAwait(false))
                        return response.IsSuccessStatusCode;
                }
            }
            catch (HttpRequestException)
            {
                return false;
            }
        }

        /// <summary>
        /// The file's MD5 in the form the service gives a blob's Content-MD5 (base64 of the
        /// 16-byte digest).
        /// </summary>
        public static string CalculateMD5(string path)
        {
            return Convert.ToBase64String(ComputeMD5(path));
        }

        /// <summary>
        /// The content container rows of a listing, each with its blob's metadata.
        /// </summary>
        public static BindingList<LanvaBexFileItem> LanvaBexItemsfromBlobItems(List<BlobItem> blobs)
        {
            return new BindingList<LanvaBexFileItem>(blobs.Select(b => new LanvaBexFileItem(b) { Metadata = b.Metadata }).ToList());
        }

        public static BindingList<LanvaBexImageItem> LanvaBexImageItemsfromBlobItems(List<BlobItem> blobs)
        {
            return new BindingList<LanvaBexImageItem>(blobs.Select(b => new LanvaBexImageItem(b) { Metadata = b.Metadata }).ToList());
        }

        public static BindingList<LanvaBexInstallerItem> LanvaBexInstallerItemsfromBlobItems(List<BlobItem> blobs)
        {
            return new BindingList<LanvaBexInstallerItem>(blobs.Select(b => new LanvaBexInstallerItem(b) { Metadata = b.Metadata }).ToList());
        }

        private static HttpRequestMessage NewRequest(HttpMethod method, Uri uri)
        {
            var request = new HttpRequestMessage(method, uri);
            request.Headers.Add("x-ms-version", ApiVersion);
            return request;
        }

        private static void AddMetadata(HttpRequestMessage request, Dictionary<string, string> metadata)
        {
            foreach (var entry in (metadata ?? new Dictionary<string, string>()).Where(e => e.Value != null))
                request.Headers.Add(MetadataHeaderPrefix + entry.Key, entry.Value);
        }

        private static Dictionary<string, string> ReadMetadata(HttpResponseMessage response)
        {
            var metadata = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (var header in response.Headers.Where(h => h.Key.StartsWith(MetadataHeaderPrefix, StringComparison.OrdinalIgnoreCase)))
                metadata[header.Key.Substring(MetadataHeaderPrefix.Length)] = string.Join(",", header.Value);
            return metadata;
        }

        private static BlobProperties ReadProperties(HttpResponseMessage response)
        {
            byte[] md5 = response.Content.Headers.ContentMD5;
            return new BlobProperties
            {
                ContentMD5 = md5 == null ? string.Empty : Convert.ToBase64String(md5),
                ContentLength = response.Content.Headers.ContentLength ?? 0,
                ContentType = response.Content.Headers.ContentType?.ToString(),
                Etag = response.Headers.ETag?.Tag,
                LastModified = response.Content.Headers.LastModified
            };
        }

        private static void EnsureSuccess(HttpResponseMessage response)
        {
            if (!response.IsSuccessStatusCode)
                throw new HttpRequestException(ErrorText(response, response.Content.ReadAsStringAsync().GetAwaiter().GetResult()));
        }

        /// <summary>
        /// The status and the service's error code (the Code element of its error body, or the
        /// x-ms-error-code header).
        /// </summary>
        private static string ErrorText(HttpResponseMessage response, string body)
        {
            string code = response.Headers.TryGetValues("x-ms-error-code", out IEnumerable<string> codes) ? codes.FirstOrDefault() : null;
            try { code = (string)XElement.Parse(body).Element("Code") ?? code; } catch (Exception) { }
            return (int)response.StatusCode + " " + response.ReasonPhrase + (code == null ? string.Empty : " (" + code + ")");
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
