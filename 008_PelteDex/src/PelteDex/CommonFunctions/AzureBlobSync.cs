namespace PelteDex.CommonFunctions
{
    using Azure.Storage.Blobs;
    using Microsoft.Azure.Storage;
    using Microsoft.Azure.Storage.Blob;
    using System;
    using System.IO;
    using System.Reflection;
    using System.Security.Cryptography;
    using System.Text;
    using System.Threading.Tasks;

    /// <summary>
    /// Mirrors the help content in the "$web" blob container into a local folder under %TEMP%, then
    /// returns the local help home page path or an online help address.
    /// </summary>
    public static class AzureBlobSync
    {
        public const string LocalTempFolderName = "BelvoNia";
        public static string ExecuteSyncLocalHelpFiles()
        {
            string result;
            try
            {
                // Task.Run with .Result blocks the caller until the sync ends. Any exception from
                // the v12 path, even after some files were written, reruns the whole sync with the
                // v11 client. Files already written are then skipped by the MD5 check.
                result = Task.Run(async () => await SyncLocalHelpFilesv12())
                .Result;
            }
            catch (Exception ex)
            {
                result = Task.Run(async () => await SyncLocalHelpFilesv11())
                .Result;
            }
            return result;
        }
        /// <summary>
        /// Walks a blob directory page by page and downloads every blob whose local copy is missing
        /// or has a different MD5.
        /// </summary>
        public static async Task DownloadDirectoryContents(CloudBlobDirectory blobDirectory, string localPath)
        {
            var logger = log4net.LogManager
                                        .GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

            BlobContinuationToken continuationToken = null;

            do
            {
                // Each call returns one page; the loop runs until the service returns no
                // continuation token.
                var listingResult = await blobDirectory.ListBlobsSegmentedAsync(continuationToken);
                continuationToken = listingResult.ContinuationToken;

                foreach (var blobItem in listingResult.Results)
                {
                    CloudBlob blob = blobItem as CloudBlob;
                    CloudBlobDirectory directory = blobItem as CloudBlobDirectory;

                    if (directory != null)
                    {
                        // If the blobItem is a CloudBlobDirectory, recursively call DownloadDirectoryContents
                        await DownloadDirectoryContents(directory, localPath);
                    }
                    else
                    {
                        // If the blobItem is a CloudBlob, download it to a local file
                        if (blob == null || blob.Name.Contains(@"$web\Addin\"))
                        {
                            continue;
                        }

                        // The blob name is combined with the root as is, so nested names recreate
                        // the container's folder tree locally.
                        var file = new FileInfo(Path.Combine(localPath, blob.Name));

                        // Check if the file exists and has the same MD5 checksum as the blob
                        if (file.Exists)
                        {
                            // The v11 client exposes ContentMD5 as a Base64 string, so the local
                            // hash bytes are Base64 encoded before comparing.
                            var remoteMd5 = blob.Properties.ContentMD5;
                            var localMd5 = Convert.ToBase64String(checkMD5bytes(file.FullName));

                            if (remoteMd5 == localMd5)
                            {
                                logger.Info($"{file.FullName}: File already exists and has the same MD5 checksum as the blob. Skipping download.");
                                continue;
                            }
                        }

                        try
                        {
                            // Ensure the directory exists
                            file.Directory.Create();

                            // Download the blob to the local file
                            await blob.DownloadToFileAsync(file.FullName, FileMode.Create);

                            logger.Info($"All Blobs Downloaded to : {file.FullName}");
                        }
                        catch (Exception ex)
                        {
                            logger.Error($"Failed to download {file.FullName} due to : {ex.Message}");
                        }
                    }
                }
            } while (continuationToken != null);
        }

        public static async Task<string> SyncLocalHelpFilesv12()
        {
            var logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase
                                            .GetCurrentMethod().DeclaringType);

            FileInfo tempPath = new FileInfo(Path.GetTempPath());
            logger.Info(tempPath.FullName ?? string.Empty);

            //if tempPath is immediate subdirectory of %TEMP% and named as a Guid then it is a legacy path so set tempPath to a higher level Directory.
            Guid val = new Guid();
            // Path.GetTempPath ends with a separator, so tempPath.Directory is the temp folder
            // itself. For example, with ...\Temp\<guid>\ the name parses as a Guid and the path
            // moves up to ...\Temp.
            if (Guid.TryParse(tempPath.Directory.Name, out val))
            {
                tempPath = new FileInfo(tempPath.Directory.Parent.FullName); //set path back to %TEMP%
            }

            logger.Info(tempPath.FullName ?? string.Empty);

            // Blob names are used as paths relative to this root. A blob
            // "Addin/PelteDex/help/home.htm" lands at
            // <temp>\BelvoNia\Addin\PelteDex\help\home.htm.
            string belvoNiaTempFolderPath = Path.Combine(tempPath.FullName, LocalTempFolderName);
            logger.Info(belvoNiaTempFolderPath ?? string.Empty);

            logger.Info("Syncing Local Contoso Help Content to Latest Content in Azure Blob");

            // Set your connection string and create a Blob Service Client
            string connectionString = $@"DefaultEndpointsProtocol=https;AccountName=<account-name>;AccountKey=<account-key>;EndpointSuffix=core.windows.net";

            // Create a Blob Service Client and Blob Container Client
            var blobServiceClient = new BlobServiceClient(connectionString);

            if (blobServiceClient == null)
            {
                logger.Info("no bs client");
            }
            else
            {
                logger.Info("preparing Shared Key Credential");
                logger.Info("Listing all blobs currently in the $web path");

                // Set your container name and create a Blob Container Client
                string containerName = "$web";
                var containerClient = blobServiceClient.GetBlobContainerClient(containerName);

                if (containerClient == null)
                {
                    logger.Info("no container access");
                }
                else
                {
                    logger.Info("preparing Shared Key Credential");

                    // Shared Key (Access Key) credential
                    var credential = new Azure.Storage.StorageSharedKeyCredential("<account-name>", "<account-key>");

                    // AsPages enumerates synchronously, page by page, across the whole container,
                    // so nested blobs come back as flat names without recursion.
                    var blobs = containerClient.GetBlobs().AsPages();

                    foreach (var page in blobs)
                    {
                        foreach (var blobItem in page.Values)
                        {
                            // Only names containing this exact text, with backslashes, are
                            // skipped.
                            if (blobItem.Name.Contains($"$web\\Addin\\"))
                            {
                                continue;
                            }

                            var file = new FileInfo(Path.Combine(belvoNiaTempFolderPath, blobItem.Name));

                            // Check if the file exists and has the same MD5 checksum as the blob
                            if (file.Exists)
                            {
                                // ContentHash holds the raw MD5 bytes the service keeps for the
                                // blob, so it is compared byte for byte with the local hash.
                                var remoteMd5 = blobItem.Properties.ContentHash;
                                var localMd5 = checkMD5bytes(file.FullName);


                                if (ArrayHelpers.ArraysEqual(remoteMd5, localMd5))
                                {
                                    logger.Info($"{file.FullName}: File already exists and has the same MD5 checksum as the blob. Skipping download.");
                                    continue; // Skip to the next iteration of the loop
                                }
                            }

                            // The blob address is taken from the container client for the blob
                            // name so that the download is signed with the shared key credential.
                            var blobClient = new BlobClient(
                                containerClient.GetBlobClient(blobItem.Name).Uri
                                , credential);

                            try
                            {
                                // Ensure the directory exists
                                file.Directory.Create();

                                // Download the blob to the local file
                                using (FileStream fileStream = File.Open(file.FullName, FileMode.Create))
                                {
                                    await blobClient.DownloadToAsync(fileStream);
                                }

                                logger.Info($"All Blobs Downloaded to : {file.FullName}");
                            }
                            catch (Exception ex)
                            {
                                // A failed file is logged and the loop moves on. Per-file errors
                                // never stop the sync and never trigger the v11 fallback.
                                logger.Error($"Failed to download {file.FullName} due to : {ex.Message}");
                            }


                        }
                    }
                }
            }

            // Two folder layouts are tried in order and the first home page found wins. If neither
            // exists, the online help address is returned.
            var homeFileInfo = new FileInfo(Path.Combine(belvoNiaTempFolderPath, @"Addin\PelteDex\help\home.htm"));
            if (homeFileInfo.Exists)
            {
                logger.Info($"Content being returned from this path: {homeFileInfo}");
                return homeFileInfo.FullName;
            }

            homeFileInfo = new FileInfo(Path.Combine(belvoNiaTempFolderPath, @"BelvoNia25\Addin\PelteDex\help\home.htm"));
            if (homeFileInfo.Exists)
            {
                logger.Info($"Content being returned from this path: {homeFileInfo}");
                return homeFileInfo.FullName;
            }
            logger.Info("No KnowledgeBase Content");
            return @"https://help.contoso.example/help/using-our-families";
        }


        /// <summary>
        /// Fallback sync using the older storage client. It writes to the same local root and looks
        /// for the same home page paths as the v12 version.
        /// </summary>
        public static async Task<string> SyncLocalHelpFilesv11()
        {
            var logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase
                                            .GetCurrentMethod().DeclaringType);

            FileInfo tempPath = new FileInfo(Path.GetTempPath());
            logger.Info(tempPath.FullName ?? string.Empty);

            //if tempPath is immediate subdirectory of %TEMP% and named as a Guid then it is a legacy path so set tempPath to a higher level Directory.
            Guid val = new Guid();
            if (Guid.TryParse(tempPath.Directory.Name, out val))
            {
                tempPath = new FileInfo(tempPath.Directory.Parent.FullName); //set path back to %TEMP%
            }

            logger.Info(tempPath.FullName ?? string.Empty);

            string belvoNiaTempFolderPath = Path.Combine(tempPath.FullName, LocalTempFolderName);
            logger.Info(belvoNiaTempFolderPath ?? string.Empty);


            // Parse the connection string and return a reference to the storage account.
            CloudStorageAccount storageAccount;

            if (!CloudStorageAccount.TryParse("DefaultEndpointsProtocol=https;AccountName=<account-name>;AccountKey=<account-key>;EndpointSuffix=core.windows.net", out storageAccount))
            {
                Console.WriteLine("A connection string has not been defined in the system environment variables. " +
                      "Add a environment variable named 'CONNECTIONSTRING' with your storage " +
                      "connection string as a value.");
                Console.WriteLine("A connection string has not been defined in the storage variable.");
                Console.ReadLine();
            }

            // Create the blob client.
            CloudBlobClient blobClient = storageAccount.CreateCloudBlobClient();

            // Retrieve a reference to a container.
            CloudBlobContainer container = blobClient.GetContainerReference("$web");
            logger.Info("connected to storage");

            // GetContainerReference only builds a reference without contacting the service, so
            // access problems surface later, while listing.
            if (container == null)
            {
                logger.Info("no container access");
            }
            else
            {
                logger.Info("preparing Shared Key Credential");

                logger.Info("Listing all blobs currently in the $web path");
                // Loop over items within the container and download the nested directories.
                Console.WriteLine("Listing blobs in directory.");
                BlobContinuationToken continuationToken = null;

                do
                {
                    // With a null prefix and hierarchical listing, top-level entries come back as
                    // directories and root blobs. Only directories are followed, so blobs sitting
                    // directly in the container root are not downloaded here.
                    var listingResult = await container.ListBlobsSegmentedAsync(null, continuationToken);
                    continuationToken = listingResult.ContinuationToken;

                    foreach (var blobItem in listingResult.Results)
                    {
                        if (blobItem is CloudBlobDirectory directory)
                        {
                            // If the item is a CloudBlobDirectory, recursively call the method.
                            await DownloadDirectoryContents(directory, belvoNiaTempFolderPath);
                        }
                    }
                } while (continuationToken != null);
            }

            var homeFileInfo = new FileInfo(Path.Combine(belvoNiaTempFolderPath, @"Addin\PelteDex\help\home.htm"));
            if (homeFileInfo.Exists)
            {
                logger.Info($"Content being returned from this path: {homeFileInfo}");
                return homeFileInfo.FullName;
            }

            homeFileInfo = new FileInfo(Path.Combine(belvoNiaTempFolderPath, @"BelvoNia25\Addin\PelteDex\help\home.htm"));
            if (homeFileInfo.Exists)
            {
                logger.Info($"Content being returned from this path: {homeFileInfo}");
                return homeFileInfo.FullName;
            }
            logger.Info("No KnowledgeBase Content");
            return @"https://help.contoso.example/help/using-our-families";
        }

        /// <summary>
        /// Turns the hash bytes into text with the system's default code page, so the resulting
        /// string depends on that machine setting.
        /// </summary>
        public static string checkMD5(string filename)
        {
            using (var md5 = MD5.Create())
            {
                using (var stream = File.Open(filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    return Encoding.Default.GetString(md5.ComputeHash(stream));
                }
            }
        }

        /// <summary>
        /// Uses the same default code page as checkMD5 to turn the text back into bytes.
        /// </summary>
        public static byte[] getByteArray(string hash)
        {
            return Encoding.Default.GetBytes(hash);
        }
        /// <summary>
        /// FileShare.ReadWrite lets a file be hashed even while another process has it open for
        /// writing.
        /// </summary>
        public static byte[] checkMD5bytes(string filename)
        {
            using (var md5 = MD5.Create())
            {
                using (var stream = File.Open(filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    return md5.ComputeHash(stream);
                }
            }
        }
    }
}
