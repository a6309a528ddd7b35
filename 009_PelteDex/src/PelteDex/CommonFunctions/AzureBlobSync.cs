using Microsoft.Azure;
using Microsoft.Azure.Storage;
using Microsoft.Azure.Storage.Auth;
using Microsoft.Azure.Storage.Blob;
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using log4net;
using System.Reflection;
using Container = Azure.Storage.Blobs.BlobContainerClient;
using CtnrClient = Azure.Storage.Blobs.BlobServiceClient;
using Azure.Storage.Blobs.Models;
using Azure.Storage;
using Azure.Storage.Blobs;
using Azure;
using System.Text.Json;

namespace PelteDex.CommonFunctions;

public static class AzureBlobSync
{
    public const string LocalTempFolderName = "BelvoNia"; // Define the constant with the desired folder name


    public static string ExecuteSyncLocalHelpFiles()
    {
        string path = "";
        try
        {
            path = Task.Run(() => AzureBlobSync.SyncLocalHelpFilesv12()).Result;
        }
        catch (Exception e)
        {
            path = Task.Run(()=>AzureBlobSync.SyncLocalHelpFilesv11()).Result;
        }

        return path;
    }
    

    public static async Task DownloadDirectoryContents(
        CloudBlobDirectory blobDirectory,
        string localPath)
    {
        var log = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
        BlobContinuationToken continuationToken = null;

        do
        {
            var listingResult = await blobDirectory.ListBlobsSegmentedAsync(continuationToken);
            var results =  listingResult.Results;

            continuationToken = listingResult.ContinuationToken;

            foreach (var item in results)
            {
                if (item is CloudBlob blob)
                {
                    if (blob.Name.Contains("-0-0-AllViews"))
                    {
                        continue;
                    }
                    var localHelpFileInfo = new FileInfo(Path.Combine(localPath, blob.Name));
                    if (localHelpFileInfo.Exists)
                    {
                        var blobContentHashMD5Base64 = blob.Properties.ContentMD5;
                        var localFileByteArrayHash = checkMD5bytes(localHelpFileInfo.FullName);
                        var localFileByteArrayHex = Convert.ToBase64String(localFileByteArrayHash);
                        if (blobContentHashMD5Base64 == localFileByteArrayHex)
                        {
                            log.Info(localHelpFileInfo.FullName + " exists and matches content");
                            continue;
                        }
                        else
                        {
                            blobContentHashMD5Base64 = null;
                            localFileByteArrayHash = null;
                            localFileByteArrayHex = null;
                        }
                    }
                    try
                    {
                        localHelpFileInfo.Directory.Create();
                        await blob.DownloadToFileAsync(localHelpFileInfo.FullName, FileMode.Create);
                        log.Info("Successfully downloaded " + localHelpFileInfo.FullName);
                    }
                    catch (Exception ex)
                    {
                        log.Error("Failed to download " + localHelpFileInfo.FullName + " with error: " + ex.Message);
                    }
                }
                else if (item is CloudBlobDirectory subdirectory)
                {
                    // Recursively download the contents of subdirectories
                    await DownloadDirectoryContents(subdirectory, localPath);
                }
            }
        } while (continuationToken != null);
    }

    public static async Task<string> SyncLocalHelpFilesv11()
    {
        var log = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
        var initialDirectory = new FileInfo(Path.GetTempPath());
        log.Info(initialDirectory.FullName ?? string.Empty);
        bool testIsGuid = Guid.TryParse(initialDirectory.Directory.Name, out Guid localGuid);
        if (testIsGuid)
        {
            initialDirectory = new FileInfo(initialDirectory.Directory.Parent.FullName);
        }
        log.Info(initialDirectory.FullName ?? string.Empty);
        
        string localFolderPath = Path.Combine(initialDirectory.FullName, LocalTempFolderName);
        log.Info(localFolderPath ?? string.Empty);


        if (!CloudStorageAccount.TryParse("<azure-storage-connection-string>", out CloudStorageAccount storageAccount))
        {
                Console.WriteLine("Make sure you're using a connection string from an Azure Storage account,");
                Console.WriteLine("with 'BlobEndpoint=', an 'AccountName=', and a 'SharedAccessSignature='");
                Console.ReadLine();
        }

        var blobClient = storageAccount.CreateCloudBlobClient();


        //Get a reference to the blob container
        CloudBlobContainer container = blobClient.GetContainerReference("<help-container-name>");
        log.Info("========================================");
        if (container == null)
        {
            log.Info("Container not found.");
        }
        else
        {
            log.Info("Container Found");
            log.Info("========================================");
            Console.WriteLine("Container Found");

            BlobContinuationToken blobContinuationToken = null;
            do
            {
                var results = await container.ListBlobsSegmentedAsync(null, blobContinuationToken);
                // Get the value of the continuation token returned by the listing call.
                blobContinuationToken = results.ContinuationToken;
                foreach (IListBlobItem item in results.Results)
                {
                    if (item is CloudBlobDirectory blobDirectory)
                    {
                        await DownloadDirectoryContents(blobDirectory, localFolderPath);
                    }
                }
                
            } while (blobContinuationToken != null); // Loop while the continuation token is not null.
        }

        var versionInfoFile = new FileInfo(Path.Combine(localFolderPath, "v11", "versioninfo.json"));
        if (versionInfoFile.Exists)
        {
            log.Info($"{versionInfoFile}");
            return versionInfoFile.FullName;
        }
        versionInfoFile = new FileInfo(Path.Combine(localFolderPath, "v12", "v11", "versioninfo.json"));
        if (versionInfoFile.Exists)
        {
            log.Info($"{versionInfoFile}");
            return versionInfoFile.FullName;
        }
        log.Info("Version info not found");
        return @"C:\Temp\BelvoNia\01091\versioninfo.json";

        
    }
    
    public static async Task<string> SyncLocalHelpFilesv12()
    {
        var log = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
        var initialDirectory = new FileInfo(Path.GetTempPath());
        log.Info(initialDirectory.FullName ?? string.Empty);
        bool testIsGuid = Guid.TryParse(initialDirectory.Directory.Name, out Guid localGuid);
        if (testIsGuid)
        {
            initialDirectory = new FileInfo(initialDirectory.Directory.Parent.FullName);
        }
        log.Info(initialDirectory.FullName ?? string.Empty);

        string localFolderPath = Path.Combine(initialDirectory.FullName, LocalTempFolderName);
        log.Info(localFolderPath ?? string.Empty);
        log.Info("Connecting to blob storage");

        var containerClient = new Azure.Storage.Blobs.BlobServiceClient("<azure-storage-connection-string>");
        if (containerClient == null)
        {
            log.Info("Blob service client could not be created.");
        }
        else
        {
            log.Info("Container Found");
            log.Info("========================================");
            var blobClient = containerClient.GetBlobContainerClient("<help-container-name>");

            if (blobClient == null)
            {
                log.Info("Container not found.");
            }
            else
            {
                log.Info("Container Found");
                var credential =
                new StorageSharedKeyCredential("<storage-account-name>", "<storage-account-key>");


                var results =  blobClient.GetBlobs(BlobTraits.None, BlobStates.None, null, CancellationToken.None).AsPages();
                foreach (var blobs in results)
                {
                    foreach (var item in blobs.Values)
                    {
                        if (item.Name.Contains("-0-0-AllViews"))
                        {
                            continue;
                        }
                        var localHelpFileInfo = new FileInfo(Path.Combine(localFolderPath, item.Name));
                        if (localHelpFileInfo.Exists)
                        {
                            var blobContentHashMD5Base64 = item.Properties.ContentHash;
                            var localFileByteArrayHash = checkMD5bytes(localHelpFileInfo.FullName);
                            if (blobContentHashMD5Base64 != null && blobContentHashMD5Base64.SequenceEqual(localFileByteArrayHash))
                            {
                                log.Info(localHelpFileInfo.FullName + " exists and matches content");
                                continue;
                            }
                            else
                            {
                                blobContentHashMD5Base64 = null;
                                localFileByteArrayHash = null;
                            }
                        }

                        var blobUri = blobClient.GetBlobClient(item.Name).Uri;

                        var fileBlobClient = new BlobClient(blobUri, credential);
                        try
                        {
                            localHelpFileInfo.Directory.Create();
                            
                            using (var file = File.Open(localHelpFileInfo.FullName, FileMode.Create))
                            {
                                var result = await fileBlobClient.DownloadToAsync(file);
                            }
                            log.Info("Successfully downloaded " + localHelpFileInfo.FullName);
                        }
                        catch (Exception ex)
                        {
                            log.Error("Failed to download " + localHelpFileInfo.FullName + " with error: " + ex.Message);
                        }
                    }
                }
            }
        }
        
        var versionInfoFile = new FileInfo(Path.Combine(localFolderPath, "v11", "versioninfo.json"));
        if (versionInfoFile.Exists)
        {
            log.Info($"{versionInfoFile}");
            return versionInfoFile.FullName;
        }
        versionInfoFile = new FileInfo(Path.Combine(localFolderPath, "v12", "v11", "versioninfo.json"));
        if (versionInfoFile.Exists)
        {
            log.Info($"{versionInfoFile}");
            return versionInfoFile.FullName;
        }
        
        log.Info("Version info not found");
        return @"C:\Temp\BelvoNia\01091\versioninfo.json";

        
    }

    public static string checkMD5(string filename)
    {
        using (var md5 = MD5.Create())
        {
            using (var stream = System.IO.File.Open(filename,FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                return System.Text.Encoding.Default.GetString(md5.ComputeHash(stream));
            }
        }
    }

    public static byte[] getByteArray(string hash)
    {
        return System.Text.Encoding.Default.GetBytes(hash);
    }
    
    public static byte[] checkMD5bytes(string filename)
    {
        using (var md5 = MD5.Create())
        {
            using (var stream = System.IO.File.Open(filename,FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                return md5.ComputeHash(stream);
            }
        }
    }
    
}
