/*
 * Writes a debug log for cache, hash and download checks to one timestamped file under the temp
 * directory, and keeps typed records per operation so it can write counts at the end. The static
 * constructor creates the file once. Every instance and static helper then appends to that same
 * path under one lock, so lines from overlapping operations interleave. An instance covers one
 * operation: its typed Log methods add an entry and write formatted lines, and Dispose or
 * LogSummary stops the timer and writes counts by entry type. Two static helpers compute a file's
 * MD5 as Base64 and compare a hash with a fixed value chosen by design standard.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text.RegularExpressions;

namespace PelteDex.RenraBex.RenraBex.Core.Utils
{
    /// <summary>
    /// Tracks integrity validation and download operations for debugging Addin100440 issue
    /// Captures MD5 hash comparisons, file existence checks, and design standard validation
    /// </summary>
    public class IntegrityTracker : IDisposable
    {
        /// <summary>
        /// Printed when the tracker starts and again in the summary header and closing line.
        /// </summary>
        private readonly string _operationName;
        /// <summary>
        /// Runs from construction until LogSummary stops it, so the summary time covers the whole
        /// life of the tracker.
        /// </summary>
        private readonly Stopwatch _timer;
        /// <summary>
        /// Only the methods that build an IntegrityLogEntry add here; LogInfo, LogWarning, LogError
        /// and the product and blob messages only write text, so they never show up in the summary
        /// counts.
        /// </summary>
        private readonly List<IntegrityLogEntry> _logEntries;
        /// <summary>
        /// Makes Dispose write the summary at most once.
        /// </summary>
        private bool _disposed = false;
        
        // ? Debug logging to file
        private static string _debugLogPath = null;
        /// <summary>
        /// Shared by every instance, so appends from different threads to the one file never
        /// overlap.
        /// </summary>
        private static readonly object _logLock = new object();
        
        /// <summary>
        /// Overwritten by each new tracker, so it holds the most recently constructed instance.
        /// </summary>
        private static IntegrityTracker _currentInstance = null;
        
        /// <summary>
        /// Runs once per process before the first use of the type; if creating the folder or
        /// writing the header throws, the type fails to initialize and later uses of it throw
        /// TypeInitializationException.
        /// </summary>
        static IntegrityTracker()
        {
            // Create debug log file on first access
            string tempDir = Environment.GetEnvironmentVariable("TEMP")
                ?? Environment.GetEnvironmentVariable("TMP")
                ?? Path.GetTempPath();
            
            // Drops any path segment containing "..", so the log folder stays under the directory
            // the variable names.
            tempDir = SanitizePath(tempDir);
            
            var logDir = Path.Combine(tempDir, "ADN_Debug_Logs");
            // Has no effect when the folder already exists, so every process reuses the same
            // folder.
            Directory.CreateDirectory(logDir);
            
            // Second resolution: two processes started in the same second get the same file name,
            // and WriteAllText on the next line replaces the earlier header.
            var timestamp = DateTime.Now.ToString("yyyyMMdd_HHmmss");
            _debugLogPath = Path.Combine(logDir, "DownloadDebug_" + timestamp + ".log");
            
            // Write header
            File.WriteAllText(_debugLogPath, $"========== AXIS SMART DOWNLOAD DEBUG LOG ==========\n");
            File.AppendAllText(_debugLogPath, $"Started: {DateTime.Now:yyyy-MM-dd HH:mm:ss}\n");
            File.AppendAllText(_debugLogPath, $"Log Path: {_debugLogPath}\n");
            // Writes 50 '=' characters, left-aligned and padded with spaces to a width of 80.
            File.AppendAllText(_debugLogPath, $"{new string('=', 50),-80}\n\n");
        }

        public IntegrityTracker(string operationName)
        {
            _operationName = operationName;
            // Timing starts here, so work done before construction is not counted.
            _timer = Stopwatch.StartNew();
            _logEntries = new List<IntegrityLogEntry>();
            _currentInstance = this;
            
            WriteDebugLog($"?? Starting operation: {_operationName}");
        }

        /// <summary>
        /// Log MD5 hash validation comparison
        /// </summary>
        public void LogHashCheck(string fileName, string localHash, string remoteHash, 
            bool matched, string designStandard)
        {
            // Records the full hashes for the summary; only a shortened form goes to the file.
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
            
            _logEntries.Add(entry);
            
            // ? DEBUG OUTPUT
            var statusIcon = matched ? "? MATCH" : "? MISMATCH";
            LogDebug($"?? Hash Check: {fileName}");
            LogDebug($"   Standard: {designStandard}");
            // Writes at most the first 16 characters, so a 24-character Base64 MD5 prints as 16
            // characters plus "..."; a null hash prints nothing before the dots.
            LogDebug($"   Local:  {localHash?.Substring(0, Math.Min(16, localHash?.Length ?? 0))}...");
            LogDebug($"   Remote: {remoteHash?.Substring(0, Math.Min(16, remoteHash?.Length ?? 0))}...");
            LogDebug($"   Result: {statusIcon}");
        }

        /// <summary>
        /// Log file existence check
        /// </summary>
        public void LogFileExistence(string fileName, bool exists, long fileSizeBytes, 
            DateTime? lastModified)
        {
            // Counted in "Total Checks", but LogSummary has no separate line for this entry type.
            var entry = new IntegrityLogEntry
            {
                EntryType = IntegrityLogType.FileExistence,
                FileName = fileName,
                FileExists = exists,
                FileSizeBytes = fileSizeBytes,
                LastModified = lastModified,
                Timestamp = DateTime.Now
            };
            
            _logEntries.Add(entry);
            
            // ? DEBUG OUTPUT
            if (exists)
            {
                LogDebug($"? File Found: {fileName}");
                LogDebug($"   Size: {FormatBytes(fileSizeBytes)}");
                // A null lastModified formats as an empty string, so only the label is written.
                LogDebug($"   Modified: {lastModified:yyyy-MM-dd HH:mm:ss}");
            }
            else
            {
                LogDebug($"? File Missing: {fileName} - will trigger download");
            }
        }

        /// <summary>
        /// Log design standard validation
        /// </summary>
        public void LogDesignStandardCheck(string fileName, string currentDesignStandard,
            string fileDesignStandard, bool matched)
        {
            // Keeps both standards so a mismatch shows which side differed.
            var entry = new IntegrityLogEntry
            {
                EntryType = IntegrityLogType.DesignStandardCheck,
                FileName = fileName,
                DesignStandard = currentDesignStandard,
                FileDesignStandard = fileDesignStandard,
                DesignStandardMatched = matched,
                Timestamp = DateTime.Now
            };
            
            _logEntries.Add(entry);
            
            // ? DEBUG OUTPUT
            var statusIcon = matched ? "? MATCH" : "? MISMATCH";
            LogDebug($"?? Design Standard Check: {fileName}");
            LogDebug($"   Setting: {currentDesignStandard}");
            LogDebug($"   File: {fileDesignStandard}");
            LogDebug($"   Result: {statusIcon}");
        }

        /// <summary>
        /// Log download operation
        /// </summary>
        public void LogDownload(string fileName, string azureContainer, bool success,
            long bytesDownloaded, TimeSpan duration)
        {
            // Recorded bytes are summed for the "Total Downloaded" line in the summary.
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
            
            _logEntries.Add(entry);
            
            // ? DEBUG OUTPUT
            var statusIcon = success ? "? SUCCESS" : "? FAILED";
            LogDebug($"?? Download: [{statusIcon}] {fileName}");
            LogDebug($"   Container: {azureContainer}");
            LogDebug($"   Size: {FormatBytes(bytesDownloaded)}");
            // F0 rounds to whole milliseconds, so 12.6 ms prints as 13ms.
            LogDebug($"   Duration: {duration.TotalMilliseconds:F0}ms");
        }

        /// <summary>
        /// Log product download attempt
        /// </summary>
        public void LogProductDownloadAttempt(string productName, string container)
        {
            // Writes text only and adds no entry.
            LogDebug($"[CACHE] Downloading missing product...");
            LogDebug($"   Product: {productName}");
            LogDebug($"   Container: {container}");
        }

        /// <summary>
        /// Log file existence after download
        /// </summary>
        public void LogProductFilesVerification(string productName, string rfaPath, string txtPath)
        {
            // Checks the disk at call time rather than trusting any earlier download result, and
            // records nothing in the entry list.
            var rfaExists = File.Exists(rfaPath);
            var txtExists = File.Exists(txtPath);
            
            LogDebug($"[CACHE] Checking downloaded files...");
            LogDebug($"   Product: {productName}");
            LogDebug($"   RFA: {(rfaExists ? "? FOUND" : "? MISSING")} {rfaPath}");
            
            if (rfaExists)
            {
                var rfaInfo = new FileInfo(rfaPath);
                LogDebug($"   Size: {FormatBytes(rfaInfo.Length)}, Modified: {rfaInfo.LastWriteTime:yyyy-MM-dd HH:mm:ss}");
            }
            
            LogDebug($"   TXT: {(txtExists ? "? FOUND" : "? MISSING")} {txtPath}");
            
            if (txtExists)
            {
                var txtInfo = new FileInfo(txtPath);
                LogDebug($"   Size: {FormatBytes(txtInfo.Length)}, Modified: {txtInfo.LastWriteTime:yyyy-MM-dd HH:mm:ss}");
            }

            // ? CRITICAL: If TXT is missing, log this as a critical failure
            if (!txtExists)
            {
                // Passes no exception, so LogError writes only the message line.
                LogError($"[CACHE] ?? CRITICAL: TXT metadata file missing for {productName}! This file is REQUIRED for EditProduct.Of_Page_Load.", null);
            }
        }

        /// <summary>
        /// Log blob existence check before download attempt
        /// </summary>
        public void LogBlobExistenceCheck(string blobName, string container, bool exists)
        {
            var status = exists ? "? EXISTS" : "? NOT FOUND";
            // Container and blob are joined with "/" into one path-style line.
            LogDebug($"[CACHE] Checking Azure blob existence: [{status}] {container}/{blobName}");
        }

        /// <summary>
        /// Log cache validation result
        /// </summary>
        public void LogCacheValidation(string fileName, bool isValid, string reason)
        {
            // The reason text is stored and printed as given, null included.
            var entry = new IntegrityLogEntry
            {
                EntryType = IntegrityLogType.CacheValidation,
                FileName = fileName,
                CacheValid = isValid,
                ValidationReason = reason,
                Timestamp = DateTime.Now
            };
            
            _logEntries.Add(entry);
            
            var statusIcon = isValid ? "? VALID" : "? INVALID";
            LogDebug($"DATABASE Cache validation: [{statusIcon}] {fileName}");
            LogDebug($"   Reason: {reason}");
        }

        /// <summary>
        /// Log info message
        /// </summary>
        public void LogInfo(string message)
        {
            // Same file as LogDebug, with only a prefix added.
            LogDebug($"?? {message}");
        }

        /// <summary>
        /// Log warning message
        /// </summary>
        public void LogWarning(string message)
        {
            LogDebug($"?? {message}");
        }

        /// <summary>
        /// Log error message
        /// </summary>
        public void LogError(string message, Exception ex = null)
        {
            LogDebug($"? {message}");
            // Only the exception message is written, not its stack trace or inner exceptions.
            if (ex != null)
            {
                LogDebug($"   Exception: {ex.Message}");
            }
        }

        /// <summary>
        /// Write summary of all integrity checks
        /// </summary>
        public void LogSummary()
        {
            // Stopping here freezes the elapsed time; calling LogSummary again later prints the
            // same time with any newer entries.
            _timer.Stop();
            
            LogDebug($"?? Operation Complete: {_operationName}");
            LogDebug($"   Time: {_timer.ElapsedMilliseconds}ms");
            LogDebug($"   Total Checks: {_logEntries.Count}");
            
            // Each kind is filtered separately so each summary line counts only its own entries.
            var hashChecks = _logEntries.Where(entry => entry.EntryType == IntegrityLogType.HashCheck).ToList();
            var downloads = _logEntries.Where(entry => entry.EntryType == IntegrityLogType.Download).ToList();
            var designChecks = _logEntries.Where(entry => entry.EntryType == IntegrityLogType.DesignStandardCheck).ToList();
            var cacheValidations = _logEntries.Where(entry => entry.EntryType == IntegrityLogType.CacheValidation).ToList();
            
            // Sections with no entries are left out rather than printed as zero counts.
            if (hashChecks.Any())
            {
                var matched = hashChecks.Count(entry => entry.HashMatched);
                var mismatched = hashChecks.Count(entry => !entry.HashMatched);
                LogDebug($"   Hash Checks: ({matched} match, {mismatched} mismatch)");
            }
            
            if (downloads.Any())
            {
                var successful = downloads.Count(entry => entry.DownloadSuccess);
                var failed = downloads.Count(entry => !entry.DownloadSuccess);
                // Sums as long, so large totals do not overflow int before FormatBytes scales
                // them.
                var totalBytes = downloads.Sum(entry => entry.BytesDownloaded);
                LogDebug($"   Downloads: ({successful} success, {failed} failed)");
                LogDebug($"   Total Downloaded: {FormatBytes(totalBytes)}");
            }
            
            if (designChecks.Any())
            {
                var matched = designChecks.Count(entry => entry.DesignStandardMatched);
                var mismatched = designChecks.Count(entry => !entry.DesignStandardMatched);
                LogDebug($"   Design Standard Checks: ({matched} match, {mismatched} mismatch)");
            }

            if (cacheValidations.Any())
            {
                var valid = cacheValidations.Count(entry => entry.CacheValid);
                var invalid = cacheValidations.Count(entry => !entry.CacheValid);
                LogDebug($"   Cache Validations: ({valid} valid, {invalid} invalid)");
            }
            
            // Closing line marks the end of this operation's block in the shared file.
            LogDebug($"?? {_operationName} {new string('=', 50)}\n");
        }

        /// <summary>
        /// Format bytes to human-readable string
        /// </summary>
        private string FormatBytes(long bytes)
        {
            // Units stop at GB, so anything larger stays in GB, such as 2048 GB for two terabytes.
            string[] sizes = { "B", "KB", "MB", "GB" };
            double len = bytes;
            int order = 0;
            
            // Divides by 1024 per unit step: 1536 bytes becomes 1.5 and then "1.5 KB"; negative or
            // sub-1024 values skip the loop and print in B.
            while (len >= 1024 && order < sizes.Length - 1)
            {
                order++;
                len /= 1024;
            }
            
            // "0.##" keeps at most two decimals and drops trailing zeros, so 1.50 prints as 1.5.
            return $"{len:0.##} {sizes[order]}";
        }

        /// <summary>
        /// Dispose and write summary
        /// </summary>
        public void Dispose()
        {
            // A second Dispose does nothing, so the summary is not repeated.
            if (!_disposed)
            {
                LogSummary();
                _disposed = true;
            }
        }

        /// <summary>
        /// Compute MD5 hash of a file
        /// </summary>
        public static string ComputeFileMD5Hash(string filePath)
        {
            // A missing file gives null, the same as a read failure, so callers cannot tell the
            // two apart.
            if (!File.Exists(filePath))
                return null;

            try
            {
                using (var md5 = MD5.Create())
                using (var stream = File.OpenRead(filePath))
                {
                    var hashBytes = md5.ComputeHash(stream);
                    // Base64 of the 16-byte digest, the same form used by the expected values in
                    // ValidateAgainstAzureHash.
                    return Convert.ToBase64String(hashBytes);
                }
            }
            catch (Exception)
            {
                // Any IO or access error gives null instead of throwing.
                return null;
            }
        }

        /// <summary>
        /// Validate file against Azure blob metadata hash
        /// </summary>
        public static bool ValidateAgainstAzureHash(string fileName, string actualHash, 
            string designStandard, out string expectedHash)
        {
            // Stays null on every false return that happens before a standard is matched.
            expectedHash = null;
            
            // fileName must not be null; the suffix test ignores case, but the Contains tests on
            // the next check are case-sensitive.
            if (!fileName.EndsWith(".rfa", StringComparison.OrdinalIgnoreCase))
                return false;

            // Both markers must be present, for example "X_ANSI_Beam_Family.rfa"; other .rfa names
            // return false without logging.
            if (!fileName.Contains("ANSI_") || !fileName.Contains("_Family.rfa"))
                return false;

            // designStandard must not be null, or ToLower throws; matching ignores case, so "AISC"
            // selects the second value.
            switch (designStandard.ToLower())
            {
                case "ansi":
                    expectedHash = "mKWJ8D8RGNO20zolYG/jQw=="; // ANSI hash
                    break;
                case "aisc":
                    expectedHash = "0hghnR2IIK3FHCNwwXYQSw=="; // AISC hash
                    break;
            }

            // An unknown standard leaves expectedHash null and returns false without writing to
            // the log.
            if (expectedHash == null)
                return false;

            // Ordinal string equality, so the actual hash must be Base64 with exactly the same
            // characters.
            var matches = actualHash == expectedHash;
            LogDebug($"[TRACKER] Azure Hash Validation:");
            LogDebug($"   File: {fileName}");
            LogDebug($"   Standard: {designStandard}");
            LogDebug($"   Expected: {expectedHash}");
            LogDebug($"   Actual:   {actualHash}");
            LogDebug($"   Matches:  {(matches ? "? TRUE" : "? FALSE")}");
            LogDebug("   Action:   SKIP_DOWNLOAD if matched, else TRIGGER_DOWNLOAD");
            return matches;
        }
        
        /// <summary>
        /// Get the debug log file path for external access
        /// </summary>
        public static string GetLogFilePath()
        {
            // The path is fixed by the static constructor, so it stays the same for the life of
            // the process.
            return _debugLogPath;
        }
        
        #region Debug Logging
        
        /// <summary>
        /// Write debug log entry
        /// </summary>
        private static void LogDebug(string message)
        {
            // Static so the static validation helper can log without an instance.
            WriteDebugLog(message);
        }
        
        /// <summary>
        /// Appends a line to the debug log file
        /// </summary>
        private static void WriteDebugLog(string message)
        {
            // Any failure, such as a locked file, is swallowed so logging cannot stop the caller.
            try
            {
                lock (_logLock)
                {
                    // Uses "\n" rather than the platform newline, matching the header lines.
                    File.AppendAllText(_debugLogPath, $"{message}\n");
                }
            }
            catch
            {
                // Silently fail if logging fails - don't break main functionality
            }
        }
        
        /// <summary>
        /// Removes directory traversal segments from a path.
        /// </summary>
        /// <param name="path">The file path to sanitize</param>
        /// <returns>Sanitized path</returns>
        internal static string SanitizePath(string path)
        {
            // Null or empty input is returned unchanged.
            if (string.IsNullOrEmpty(path))
                return path;

            // Matches two literal dots anywhere, so a segment such as "a..b" is dropped too, not
            // only "..".
            var pathPattern = new Regex(@"\.\.", RegexOptions.IgnoreCase);
            if (pathPattern.IsMatch(path))
            {
                // Splits on both separators, so a path that mixes "/" and "\" is handled.
                var segments = path.Split(new[] { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar });
                // Empty segments are kept, so "C:\Temp\..\Logs" becomes "C:\Temp\Logs" and a
                // leading "\\" prefix survives.
                var safeSegments = segments.Where(segment => !pathPattern.IsMatch(segment)).ToArray();
                // Rejoins with the platform separator, so any "/" separators come back as the
                // platform separator.
                return string.Join(Path.DirectorySeparatorChar.ToString(), safeSegments);
            }

            return path;
        }

        
        #endregion
    }

    /// <summary>
    /// Entry kinds used by the typed Log methods; LogSummary counts HashCheck, Download,
    /// DesignStandardCheck and CacheValidation separately, while FileExistence entries appear only
    /// in the total.
    /// </summary>
    public enum IntegrityLogType
    {
        HashCheck,
        FileExistence,
        DesignStandardCheck,
        Download,
        CacheValidation
    }
}
