/*
 * Holds one record of a file integrity check: hash and design-standard comparisons, local file
 * facts, remote download figures and a cache verdict. It has no logic, so every matched, success
 * and valid flag keeps whatever value it is given and is never worked out from the values beside
 * it.
 */
using System;

namespace PelteDex.RenraBex.RenraBex.Core.Utils
{
    public class IntegrityLogEntry
    {
        public IntegrityLogType EntryType { get; set; }
        public string FileName { get; set; }

        // Hash comparison
        public string LocalHash { get; set; }
        public string RemoteHash { get; set; }
        public bool HashMatched { get; set; }

        // Design standard comparison
        public string DesignStandard { get; set; }
        public string FileDesignStandard { get; set; }
        public bool DesignStandardMatched { get; set; }

        // File metadata
        public bool FileExists { get; set; }
        public long FileSizeBytes { get; set; }
        public DateTime? LastModified { get; set; }

        // Remote metadata
        public string AzureContainer { get; set; }
        public bool DownloadSuccess { get; set; }
        public long BytesDownloaded { get; set; }
        public TimeSpan DownloadDuration { get; set; }

        // Cache status
        public bool CacheValid { get; set; }
        public string ValidationReason { get; set; }

        /// <summary>
        /// This is not nullable, so an entry whose time is never assigned reads as
        /// DateTime.MinValue.
        /// </summary>
        public DateTime Timestamp { get; set; }
    }
}
