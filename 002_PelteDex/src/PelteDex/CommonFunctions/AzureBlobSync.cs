using AzureBlobRestAPI;
using AzureBlobRestAPI.DataTypes.Classes;
using log4net;
using log4net.Core;
using Microsoft.ApplicationInsights;
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Threading.Tasks;

namespace PelteDex.CommonFunctions
{
    /// <summary>
    /// Copies help files from blob storage into a local temp folder, skipping files whose MD5
    /// already matches, and works out the path of the help entry page.
    /// </summary>
    public static class AzureBlobSync
    {
        public const string LocalTempFolderName = "BelvoNia";

        /// <summary>
        /// Blocks until the download finishes and returns the entry page path. Any exception,
        /// including one rethrown by Result, gives an empty string. Task.Run keeps the awaits
        /// inside off the caller's synchronization context, so blocking on Result does not wait on
        /// the calling thread.
        /// </summary>
        public static string ExecuteSyncLocalHelpFiles()
        {
            try
            {
                Task<string> task = Task.Run(DownloadHelpFilesAsync);
                return task.Result;
            }
            catch (System.Exception)
            {
                return string.Empty;
            }
        }

        private async static Task<string> DownloadHelpFilesAsync()
        {
            log4net.ILog ilog = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
            // Path.GetTempPath ends with a separator, so Directory here is the temp folder itself.
            // If that folder's name parses as a GUID, its parent folder is used instead.
            FileInfo fileInfo = new FileInfo(Path.GetTempPath());
            Guid empty = Guid.Empty;
            bool flag = Guid.TryParse(fileInfo.Directory.Name, out empty);
            if (flag)
            {
                fileInfo = new FileInfo(fileInfo.Directory.Parent.FullName);
            }
            string path = Path.Combine(fileInfo.FullName, StringTable.bwk(-1962564537));
            BlobListResponse blobListResponse = HelperFunctions.ListAllBlobs(StringTable.bwk(-1962562076));
            foreach (BlobItem blobItem in blobListResponse.Blobs)
            {
                // Blobs whose name contains this text are never downloaded.
                bool flag2 = blobItem.Name.Contains(StringTable.bwk(-1962562063));
                if (!flag2)
                {
                    // A blob name may contain folder segments, and the local copy keeps that
                    // layout under the help folder.
                    FileInfo fileInfo2 = new FileInfo(Path.Combine(path, blobItem.Name));
                    bool exists = fileInfo2.Exists;
                    if (exists)
                    {
                        // Blob ContentMD5 is the base64 form of the raw 16-byte digest, so the
                        // local digest is base64-encoded the same way before comparing. A blob
                        // with no ContentMD5 never matches and is downloaded again.
                        string contentMD = blobItem.Properties.ContentMD5;
                        byte[] bytes = checkMD5bytes(fileInfo2.FullName);
                        string content = Convert.ToBase64String(bytes);
                        bool flag3 = contentMD == content;
                        if (flag3)
                        {
                            ilog.Info(fileInfo2.FullName + StringTable.bwk(-1962562097));
                            continue;
                        }
                    }
                    // A failed download is logged and the loop moves on, so one bad file does not
                    // stop the rest.
                    try
                    {
                        fileInfo2?.Directory?.Create();
                        await HelperFunctions.DownloadBlobAsync(StringTable.bwk(-1962562076), blobItem.Name, fileInfo2.Directory);
                        ilog.Info(StringTable.bwk(-1962562094) + fileInfo2.FullName);
                    }
                    catch (Exception ex)
                    {
                        ilog.Error(StringTable.bwk(-1962562137) + fileInfo2.FullName + StringTable.bwk(-1962640706) + ex.Message);
                    }
                }
            }
            // Three entry page locations are tried in order and the first that exists is returned.
            // If none exists, a fixed string is returned.
            FileInfo fileInfo4 = new FileInfo(Path.Combine(new string[]
            {
                path,
                StringTable.bwk(-1962562175),
                StringTable.bwk(-1962562157),
                StringTable.bwk(-1962561937),
                StringTable.bwk(-1962561984)
            }));
            bool exists2 = fileInfo4.Exists;
            string result;
            if (exists2)
            {
                ilog.Info(StringTable.bwk(-1962643924) + fileInfo4);
                result = fileInfo4.FullName;
            }
            else
            {
                fileInfo4 = new FileInfo(Path.Combine(path, StringTable.bwk(-1962564528), StringTable.bwk(-1962564563)));
                bool exists3 = fileInfo4.Exists;
                if (exists3)
                {
                    ilog.Info(StringTable.bwk(-1962643924) + fileInfo4);
                    result = fileInfo4.FullName;
                }
                else
                {
                    fileInfo4 = new FileInfo(Path.Combine(path, StringTable.bwk(-1962564545), StringTable.bwk(-1962564528), StringTable.bwk(-1962564563)));
                    bool exists4 = fileInfo4.Exists;
                    if (exists4)
                    {
                        ilog.Info(StringTable.bwk(-1962643924) + fileInfo4);
                        result = fileInfo4.FullName;
                    }
                    else
                    {
                        result = StringTable.bwk(-1962564485);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Decodes the raw digest bytes as text using Encoding.Default.
        /// </summary>
        public static string checkMD5(string filename)
        {
            string result;
            using (MD5 md = MD5.Create())
            {
                using (FileStream fileStream = File.Open(filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    result = System.Text.Encoding.Default.GetString(md.ComputeHash(fileStream));
                }
            }
            return result;
        }

        public static byte[] getByteArray(string hash)
        {
            return System.Text.Encoding.Default.GetBytes(hash);
        }

        /// <summary>
        /// Returns the raw 16-byte MD5 of the file contents. FileShare.ReadWrite allows reading a
        /// file that another process has open for writing.
        /// </summary>
        public static byte[] checkMD5bytes(string filename)
        {
            byte[] result;
            using (MD5 md = MD5.Create())
            {
                using (FileStream fileStream = File.Open(filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    result = md.ComputeHash(fileStream);
                }
            }
            return result;
        }
    }
}
