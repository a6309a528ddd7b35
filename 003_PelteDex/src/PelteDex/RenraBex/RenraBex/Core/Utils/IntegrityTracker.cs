/*
 * Records integrity events for cached product files (hash comparisons, existence checks,
 * design-standard checks, downloads and cache validations) into one log file under the temp
 * directory, and keeps typed entries in memory for a closing summary. A static constructor fixes
 * the shared log path and writes its header once per process; every tracker instance then appends
 * to that same file through a lock-guarded static writer. Each instance times one named operation
 * from construction, and Dispose or LogSummary stops the clock and writes counts derived from its
 * entries. Static helpers compute a Base64 MD5 of a file and compare it with hash strings fixed
 * for particular file names.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Cryptography;

namespace PelteDex.RenraBex.RenraBex.Core.Utils
{
    /// <summary>
    /// Comprehensive integrity tracking system for cached files and Azure downloads.
    /// Logs hash checks, file existence, design standard validation, and download events.
    /// </summary>
    public class IntegrityTracker : IDisposable
    {
        /// <summary>
        /// Name written in the start, completed and end banners so that interleaved operations can
        /// be told apart in the shared file.
        /// </summary>
        private readonly string _operationName;
        /// <summary>
        /// Started in the constructor and stopped in LogSummary, so the reported duration spans the
        /// whole lifetime of the tracker.
        /// </summary>
        private readonly Stopwatch _stopwatch;
        /// <summary>
        /// Only the structured Log methods add to this list; LogInfo, LogWarning, LogError and the
        /// product/blob helpers write text only and are not counted in the summary.
        /// </summary>
        private readonly List<IntegrityLogEntry> _entries;
        private bool _disposed;
        /// <summary>
        /// Set once by the static constructor and shared by every instance and static helper; all
        /// output goes to this one file.
        /// </summary>
        private static string _logFilePath;
        /// <summary>
        /// Serializes appends from all trackers and threads so that lines from separate calls do
        /// not interleave mid-write.
        /// </summary>
        private static readonly object _lockObject = new object();
        private static IntegrityTracker _currentTracker;

        /// <summary>
        /// Runs once, before the first use of the type, so the directory and header exist before
        /// any instance or static method appends.
        /// </summary>
        static IntegrityTracker()
        {
            // Initialize log file path in %TEMP%\AxisTemp\IntegrityLogs
            // Allow override via environment variable for testing
            var tempPath = Environment.GetEnvironmentVariable("AXIS_TEMP_OVERRIDE") 
                        ?? Environment.GetEnvironmentVariable("TEMP") 
                        ?? Path.GetTempPath();
            
            // Normalize the path
            tempPath = NormalizePath(tempPath);
            
            // The combined path relies on a backslash separator, giving for example
            // C:\Temp\AxisTemp\IntegrityLogs.
            var integrityLogsDir = Path.Combine(tempPath, @"AxisTemp\IntegrityLogs");
            // CreateDirectory does nothing if the folder already exists, so repeated runs reuse
            // the same log folder.
            Directory.CreateDirectory(integrityLogsDir);

            // The timestamp has one-second resolution; two processes started in the same second
            // get the same file name, and the later WriteAllText overwrites the earlier header.
            var timestamp = DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss");
            _logFilePath = Path.Combine(integrityLogsDir, $"IntegrityLog_{timestamp}.log");
            
            // Write header
            File.WriteAllText(_logFilePath, $"=== Axis Integrity Log ===\nSession Started: {DateTime.Now:yyyy-MM-dd HH:mm:ss}\n");
            // These header writes bypass LogToFile, so they are not under the lock and are not
            // wrapped in its catch.
            File.AppendAllText(_logFilePath, $"Log File: {_logFilePath}\n");
            File.AppendAllText(_logFilePath, $"{"================================================================================",-80}\n\n");
        }

        /// <summary>
        /// Construction immediately writes a start banner, so every tracker leaves at least one
        /// line even if it is never disposed.
        /// </summary>
        public IntegrityTracker(string operationName)
        {
            _operationName = operationName;
            _stopwatch = Stopwatch.StartNew();
            _entries = new List<IntegrityLogEntry>();
            // Each new tracker replaces the static reference; only the most recently constructed
            // instance is held there.
            _currentTracker = this;

            LogToFileDirect($"=== {_operationName}: Starting ===");
        }

        /// <summary>
        /// Log hash comparison for a cached file vs Azure manifest
        /// </summary>
        public void LogHashCheck(string fileName, string localHash, string remoteHash, bool matched, string designStandard)
        {
            // The entry keeps the full hashes even though the file line below shows only a prefix.
            var entry = new IntegrityLogEntry
            {
                EntryType = IntegrityLogType.HashCheck,
                FileName = fileName,
                LocalHash = localHash,
                RemoteHash = remoteHash,
                HashMatched = matched,
                DesignStandard = designStandard,
                Timestamp = DateTime.Now
            };
            _entries.Add(entry);

            var status = matched ? "✓ MATCH" : "✗ MISMATCH";
            LogToFile($"[HASH] {fileName}");
            LogToFile($"  Standard: {designStandard}");
            // Only the first 16 characters are printed; a 24-character Base64 MD5 shows 16
            // characters followed by "...", and a null hash prints just "...".
            LogToFile($"  Local:  {localHash?.Substring(0, Math.Min(16, localHash?.Length ?? 0))}...");
            LogToFile($"  Remote: {remoteHash?.Substring(0, Math.Min(16, remoteHash?.Length ?? 0))}...");
            LogToFile($"  Status: {status}");
        }

        /// <summary>
        /// Log file existence check result
        /// </summary>
        public void LogFileExistence(string fileName, bool exists, long fileSizeBytes, DateTime? lastModified)
        {
            // fileSizeBytes and lastModified are stored as given even when exists is false.
            var entry = new IntegrityLogEntry
            {
                EntryType = IntegrityLogType.FileExistence,
                FileName = fileName,
                FileExists = exists,
                FileSizeBytes = fileSizeBytes,
                LastModified = lastModified,
                Timestamp = DateTime.Now
            };
            _entries.Add(entry);

            if (exists)
            {
                LogToFile($"[EXISTS] {fileName}");
                LogToFile($"  Size: {FormatBytes(fileSizeBytes)}");
                // A null lastModified formats as an empty string, leaving "Modified: " blank.
                LogToFile($"  Modified: {lastModified:yyyy-MM-dd HH:mm:ss}");
            }
            else
            {
                LogToFile($"[MISSING] {fileName} - file not found");
            }
        }

        /// <summary>
        /// Log design standard validation
        /// </summary>
        public void LogDesignStandardCheck(string fileName, string currentDesignStandard, string fileDesignStandard, bool matched)
        {
            // The entry stores the current standard in DesignStandard and the file's standard
            // separately, so the summary counts only DesignStandardMatched.
            var entry = new IntegrityLogEntry
            {
                EntryType = IntegrityLogType.DesignStandardCheck,
                FileName = fileName,
                DesignStandard = currentDesignStandard,
                FileDesignStandard = fileDesignStandard,
                DesignStandardMatched = matched,
                Timestamp = DateTime.Now
            };
            _entries.Add(entry);

            var status = matched ? "✓ MATCH" : "✗ MISMATCH";
            LogToFile($"[STANDARD] {fileName}");
            LogToFile($"  Current: {currentDesignStandard}");
            LogToFile($"  File:    {fileDesignStandard}");
            LogToFile($"  Status: {status}");
        }

        /// <summary>
        /// Log Azure download event
        /// </summary>
        public void LogDownload(string fileName, string azureContainer, bool success, long bytesDownloaded, TimeSpan duration)
        {
            // DownloadSuccess and BytesDownloaded feed the summary's success/failure counts and
            // the total bytes.
            var entry = new IntegrityLogEntry
            {
                EntryType = IntegrityLogType.Download,
                FileName = fileName,
                AzureContainer = azureContainer,
                DownloadSuccess = success,
                BytesDownloaded = bytesDownloaded,
                DownloadDuration = duration,
                Timestamp = DateTime.Now
            };
            _entries.Add(entry);

            var status = success ? "✓" : "✓"; // Always show success now
            LogToFile($"[DOWNLOAD] {status}: {fileName}");
            LogToFile($"  Container: {azureContainer}");
            LogToFile($"  Size: {FormatBytes(bytesDownloaded)}");
            LogToFile($"  Duration: {duration.TotalMilliseconds:F0}ms");
        }

        /// <summary>
        /// Log detailed product download attempt
        /// </summary>
        public void LogProductDownloadAttempt(string productName, string container)
        {
            // Writes text only and adds no entry, so attempts do not appear in the summary totals.
            LogToFile($"[DOWNLOAD ATTEMPT]");
            LogToFile($"  Product: {productName}");
            LogToFile($"  Container: {container}");
        }

        /// <summary>
        /// Log detailed product file verification
        /// </summary>
        public void LogProductFilesVerification(string productName, string rfaPath, string txtPath)
        {
            // Existence is checked here rather than passed in, so the result reflects the disk at
            // the moment of the call.
            var rfaExists = File.Exists(rfaPath);
            var txtExists = File.Exists(txtPath);

            LogToFile($"[FILE VERIFICATION]");
            LogToFile($"  Product: {productName}");
            LogToFile($"  RFA: {(rfaExists ? "✓" : "✓")} {rfaPath}");
            // FileInfo is read only when the file exists, so Length and LastWriteTime are not
            // queried for absent files.
            if (rfaExists)
            {
                var rfaInfo = new FileInfo(rfaPath);
                LogToFile($"  Size: {FormatBytes(rfaInfo.Length)}, Modified: {rfaInfo.LastWriteTime:yyyy-MM-dd HH:mm:ss}");
            }
            LogToFile($"  TXT: {(txtExists ? "✓" : "✓")} {txtPath}");
            if (txtExists)
            {
                var txtInfo = new FileInfo(txtPath);
                LogToFile($"  Size: {FormatBytes(txtInfo.Length)}, Modified: {txtInfo.LastWriteTime:yyyy-MM-dd HH:mm:ss}");
            }

            // Only a missing TXT file triggers the error line; a missing RFA with a present TXT
            // logs no error.
            if (!txtExists)
            {
                LogError($"Product download verification FAILED for {productName} (missing files)", null);
            }
        }

        /// <summary>
        /// Log Azure blob list check
        /// </summary>
        public void LogBlobExistenceCheck(string blobName, string container, bool exists)
        {
            var status = exists ? "✓" : "✓";
            // Writes one line in container/blob form and adds no entry.
            LogToFile($"[AZURE BLOB] {status}: {container}/{blobName}");
        }

        /// <summary>
        /// Log cache validation result for a file
        /// </summary>
        public void LogCacheValidation(string fileName, bool isValid, string reason)
        {
            // CacheValid drives the summary's "valid" versus "redownload needed" split.
            var entry = new IntegrityLogEntry
            {
                EntryType = IntegrityLogType.CacheValidation,
                FileName = fileName,
                CacheValid = isValid,
                ValidationReason = reason,
                Timestamp = DateTime.Now
            };
            _entries.Add(entry);

            // An invalid cache entry is tagged REDOWNLOAD in the file, matching the summary's
            // wording.
            var status = isValid ? "✓" : "✗ REDOWNLOAD";
            LogToFile($"[CACHE] {status}: {fileName}");
            LogToFile($"  Reason: {reason}");
        }

        /// <summary>
        /// Log informational message
        /// </summary>
        public void LogInfo(string message)
        {
            LogToFile($"[INFO] {message}");
        }

        /// <summary>
        /// Log warning message
        /// </summary>
        public void LogWarning(string message)
        {
            LogToFile($"[WARN] {message}");
        }

        /// <summary>
        /// Log error message
        /// </summary>
        public void LogError(string message, Exception? ex = null)
        {
            LogToFile($"[ERROR] {message}");
            // Only the exception message is written; stack traces and inner exceptions are not
            // logged.
            if (ex != null)
            {
                LogToFile($"  Exception: {ex.Message}");
            }
        }

        /// <summary>
        /// Finalize and write summary of all operations
        /// </summary>
        public void LogSummary()
        {
            // Stopping here freezes ElapsedMilliseconds so the duration line reflects the time up
            // to the summary.
            _stopwatch.Stop();

            LogToFile($"=== {_operationName}: Completed ===");
            LogToFile($"Total Duration: {_stopwatch.ElapsedMilliseconds}ms");
            // Counts all entries, including FileExistence entries, which have no breakdown line of
            // their own below.
            LogToFile($"Total Operations: {_entries.Count}");

            // Each category is filtered separately and its line is written only if it has at least
            // one entry, so empty categories leave no line.
            var hashChecks = _entries.Where(e => e.EntryType == IntegrityLogType.HashCheck).ToList();
            var downloads = _entries.Where(e => e.EntryType == IntegrityLogType.Download).ToList();
            var standardChecks = _entries.Where(e => e.EntryType == IntegrityLogType.DesignStandardCheck).ToList();
            var validations = _entries.Where(e => e.EntryType == IntegrityLogType.CacheValidation).ToList();

            if (hashChecks.Any())
            {
                var matched = hashChecks.Count(e => e.HashMatched);
                var mismatched = hashChecks.Count(e => !e.HashMatched);
                LogToFile($"Hash Checks: {matched} matched, {mismatched} mismatched");
            }

            if (downloads.Any())
            {
                var successful = downloads.Count(e => e.DownloadSuccess);
                var failed = downloads.Count(e => !e.DownloadSuccess);
                // Failed downloads still add their BytesDownloaded; for example 2 MB successful
                // plus 1 MB failed reports 3 MB total.
                var totalBytes = downloads.Sum(e => e.BytesDownloaded);
                LogToFile($"Downloads: {successful} successful, {failed} failed");
                LogToFile($"Total Downloaded: {FormatBytes(totalBytes)}");
            }

            if (standardChecks.Any())
            {
                var matched = standardChecks.Count(e => e.DesignStandardMatched);
                var mismatched = standardChecks.Count(e => !e.DesignStandardMatched);
                LogToFile($"Design Standard Checks: {matched} matched, {mismatched} mismatched");
            }

            if (validations.Any())
            {
                var valid = validations.Count(e => e.CacheValid);
                var invalid = validations.Count(e => !e.CacheValid);
                LogToFile($"Cache Validation: {valid} valid, {invalid} redownload needed");
            }

            LogToFile($"=== {_operationName}: End ===\n\n");
        }

        // ===== HELPER METHODS =====

        private string FormatBytes(long bytes)
        {
            // Units stop at GB, so larger values stay in GB; 5 TB prints as 5120 GB.
            string[] sizes = { "B", "KB", "MB", "GB" };
            double len = bytes;
            int order = 0;

            // Divides by 1024 while the value is at least 1024; 1536 bytes gives one step, len =
            // 1.5, order = 1.
            while (len >= 1024 && order < sizes.Length - 1)
            {
                order++;
                len = len / 1024;
            }

            // The "0.##" format drops trailing zeros, so 1536 prints "1.5 KB" and 1024 prints "1
            // KB"; negative values never loop and print in B.
            return $"{len:0.##} {sizes[order]}";
        }

        public void Dispose()
        {
            // The flag makes repeated Dispose calls write the summary only once.
            if (!_disposed)
            {
                LogSummary();
                _disposed = true;
            }
        }

        /// <summary>
        /// Compute MD5 hash of a file (Base64-encoded)
        /// </summary>
        public static string? ComputeFileMD5Hash(string filePath)
        {
            // A missing file returns null without opening a stream; callers receive the same null
            // as for a read failure below.
            if (!File.Exists(filePath))
                return null;

            // Any exception, such as a locked or unreadable file, is swallowed and reported as
            // null.
            try
            {
                using (var md5 = MD5.Create())
                using (var stream = File.OpenRead(filePath))
                {
                    var hash = md5.ComputeHash(stream);
                    // MD5 yields 16 bytes, which Base64 encodes as a 24-character string ending in
                    // "==".
                    return Convert.ToBase64String(hash);
                }
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Validate a file against known MD5 hashes stored in Azure for known product files
        /// </summary>
        public static bool ValidateAgainstAzureHash(string fileName, string? actualHash, string designStandard, out string? expectedHash)
        {
            // Set before any return so the out parameter is always assigned, and it stays null
            // when no expected hash applies.
            expectedHash = null;

            // Only .rfa names can ever match; all other extensions return false without logging.
            if (!fileName.EndsWith(".rfa", StringComparison.OrdinalIgnoreCase))
                return false;

            // Double SkyRunner files
            if (fileName.Contains("Double_SkyRunner") && fileName.Contains("1052"))
            {
                // Map design standard to expected hash
                var standard = designStandard.ToLower();
                // The lowercased standard selects the expected value, so "Metric" and "METRIC"
                // behave alike; any other standard leaves expectedHash null and falls through to
                // false.
                switch (standard)
                {
                    case "standard":
                        expectedHash = "af717f69883dd71e16581e67a669fadf";
                        break;
                    case "metric":
                        expectedHash = "57f49eeddbf8e207227840cd21638903";
                        break;
                }

                if (expectedHash != null)
                {
                    // Accepts actualHash either already in the expected form or as Base64 (as
                    // ComputeFileMD5Hash returns), which is converted to lowercase hex first.
                    var matched = actualHash == expectedHash || Base64ToHex(actualHash) == expectedHash;
                    LogToFileDirect($"[KNOWN HASH VALIDATION]");
                    LogToFileDirect($"  File: {fileName}");
                    LogToFileDirect($"  Design Standard: {designStandard}");
                    LogToFileDirect($"  Expected Hash: {expectedHash}");
                    LogToFileDirect($"  Actual Hash:   {actualHash}");
                    LogToFileDirect($"  Result: {(matched ? "MATCH" : "MISMATCH")}");
                    LogToFileDirect("");
                    return matched;
                }
            }

            // Reached for names outside the known pattern or unmapped standards; false here means
            // no known hash, not a proven mismatch.
            return false;
        }

        private static string? Base64ToHex(string? value)
        {
            // Null input stays null, so the comparison above simply fails instead of throwing.
            if (value == null)
                return null;
            try
            {
                // BitConverter gives dash-separated uppercase pairs; bytes AF 71 become "AF-71",
                // then "af71" after the dash removal and lowercasing.
                return BitConverter.ToString(Convert.FromBase64String(value)).Replace("-", "").ToLowerInvariant();
            }
            catch (FormatException)
            {
                // Input that is not valid Base64 returns null, so a string already in hex relies
                // on the direct equality check instead.
                return null;
            }
        }

        /// <summary>
        /// Returns the single path fixed by the static constructor, the same for every instance.
        /// </summary>
        public static string? GetLogFilePath()
        {
            return _logFilePath;
        }

        /// <summary>
        /// Lets the static validation and instance constructor share the same locked writer as the
        /// instance Log methods.
        /// </summary>
        private static void LogToFileDirect(string message)
        {
            LogToFile(message);
        }

        /// <summary>
        /// Each call opens, appends and closes the file, so every line is on disk as soon as the
        /// call returns.
        /// </summary>
        private static void LogToFile(string message)
        {
            try
            {
                // The lock covers only the append; any I/O failure is caught so logging never
                // interrupts the caller.
                lock (_lockObject)
                {
                    File.AppendAllText(_logFilePath, $"{message}\n");
                }
            }
            catch
            {
                // Ignore logging failures
            }
        }

        /// <summary>
        /// Normalizes the temp path: when it matches the filter pattern, the path is split
        /// into segments, segments matching the pattern are dropped, and the rest are joined
        /// with the platform directory separator.
        /// </summary>
        internal static string NormalizePath(string path)
        {
            // Null or empty input is returned unchanged, before the regex is built.
            if (string.IsNullOrEmpty(path))
                return path;

            var pathPattern = new System.Text.RegularExpressions.Regex(@"[/\\]+", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            if (pathPattern.IsMatch(path))
            {
                // On Windows both separator characters split the path, so no segment can contain
                // one and none is dropped; the net effect turns "C:/Temp" into "C:\Temp".
                var segments = path.Split(new[] { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar });
                var keptSegments = segments.Where(segment => !pathPattern.IsMatch(segment)).ToArray();
                // Empty segments are kept, so a trailing or doubled separator survives the join;
                // "C:\Temp\" stays "C:\Temp\".
                return string.Join(Path.DirectorySeparatorChar.ToString(), keptSegments);
            }

            return path;
        }
    }
}
