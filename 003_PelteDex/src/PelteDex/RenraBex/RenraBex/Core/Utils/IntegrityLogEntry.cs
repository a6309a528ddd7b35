/*
 * Describes one integrity log record, with properties grouped for file, download and cache entries
 * plus EntryType and Timestamp; every property is a plain settable value with no validation.
 */
using System;
using System.IO;
using PelteDex.Diagnostics;

namespace PelteDex.RenraBex.RenraBex.Core.Utils
{
    public class IntegrityLogEntry
    {
        public IntegrityLogType EntryType { get; set; }
        // File entry
        public string FileName { get; set; }
        public string LocalHash { get; set; }
        public string RemoteHash { get; set; }
        /// <summary>
        /// This flag is stored, not worked out from LocalHash and RemoteHash, so whoever fills it
        /// must keep it consistent.
        /// </summary>
        public bool HashMatched { get; set; }
        public string DesignStandard { get; set; }
        public string FileDesignStandard { get; set; }
        public bool DesignStandardMatched { get; set; }
        public bool FileExists { get; set; }
        public long FileSizeBytes { get; set; }
        /// <summary>
        /// Nullable, so a missing modification time is logged as null.
        /// </summary>
        public DateTime? LastModified { get; set; }

        // Download entry
        public string AzureContainer { get; set; }
        public bool DownloadSuccess { get; set; }
        public long BytesDownloaded { get; set; }
        public TimeSpan DownloadDuration { get; set; }

        // Cache entry
        public bool CacheValid { get; set; }
        public string ValidationReason { get; set; }

        public DateTime Timestamp { get; set; }
    }
}
