/*
 * Holds one record of a file integrity check as a mutable property bag: local and remote hashes,
 * expected and file design standards, local file facts, download details and a cache verdict.
 * Nothing is computed here, so HashMatched, DesignStandardMatched and CacheValid hold only what
 * the caller assigns.
 */
using System;

namespace PelteDex.RenraBex.RenraBex.Core.Utils
{
    /// <summary>
    /// Запись журнала проверки целостности файла.
    /// </summary>
    public class IntegrityLogEntry
    {
        public IntegrityLogType EntryType { get; set; }
        public string FileName { get; set; }
        
        // Хэш-информация
        public string? LocalHash { get; set; }
        public string? RemoteHash { get; set; }
        public bool HashMatched { get; set; }
        
        // Стандарт проектирования
        public string? DesignStandard { get; set; }
        public string? FileDesignStandard { get; set; }
        public bool DesignStandardMatched { get; set; }
        
        // Информация о файле
        public bool FileExists { get; set; }
        public long FileSizeBytes { get; set; }
        public DateTime? LastModified { get; set; }
        
        // Контекст извлечения
        public string AzureContainer { get; set; }
        public bool DownloadSuccess { get; set; }
        public long BytesDownloaded { get; set; }
        public TimeSpan DownloadDuration { get; set; }
        
        public bool CacheValid { get; set; }
        public string? ValidationReason { get; set; }
        
        /// <summary>
        /// Nothing here assigns this, so it stays at DateTime.MinValue when left unset.
        /// </summary>
        public DateTime Timestamp { get; set; }
    }
}
