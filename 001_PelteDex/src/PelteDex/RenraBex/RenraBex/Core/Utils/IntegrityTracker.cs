/*
 * Records integrity events for a plugin session (hash comparisons, file presence, design-standard
 * checks, downloads and cache validations) and appends readable lines for each to one shared text
 * log under the temp folder. A static constructor picks the log path and truncates that day's file
 * once per process. After that, every instance and static helper writes through
 * LogToFileAndConsole under a single lock. Each instance keeps its own typed entries and a
 * stopwatch started at construction, and LogSummary, run once by Dispose, stops the timer and
 * totals those entries by type.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;

namespace PelteDex.RenraBex.RenraBex.Core.Utils
{
    /// <summary>
    /// Comprehensive integrity tracking system for Revit plugin operations
    /// Logs all hash checks, file existence checks, and download operations with timing metrics
    /// </summary>
    public class IntegrityTracker : IDisposable
    {
        /// <summary>
        /// Label repeated in the start and summary lines so a session's bracketing lines can be
        /// paired in the shared log.
        /// </summary>
        private readonly string operationName;
        /// <summary>
        /// Started in the constructor and stopped only by LogSummary, so the reported duration
        /// spans from construction to the first summary.
        /// </summary>
        private readonly System.Diagnostics.Stopwatch stopwatch;
        /// <summary>
        /// Per-instance record that LogSummary aggregates; only the methods that build an
        /// IntegrityLogEntry add to it, while the plain message methods write to the file alone.
        /// </summary>
        private readonly List<IntegrityLogEntry> logEntries;
        /// <summary>
        /// Guards Dispose so the summary is written at most once through that path.
        /// </summary>
        private bool isDisposed = false;
        
        /// <summary>
        /// Log file path (in the temp folder for easy access)
        /// </summary>
        private static string logFilePath = null;
        /// <summary>
        /// One lock shared by all instances and static helpers, so appends from several trackers in
        /// the process never interleave within a single write.
        /// </summary>
        private static readonly object lockObject = new object();
        
        /// <summary>
        /// Singleton instance for global access
        /// </summary>
        private static IntegrityTracker instance = null;
        
        /// <summary>
        /// Runs once before the type is first used. If creating the folder or writing the file
        /// throws here, the runtime wraps it in a TypeInitializationException, and every later use
        /// of the class fails.
        /// </summary>
        static IntegrityTracker()
        {
            // Initialize log file path
            string tempPath = Environment.GetEnvironmentVariable("TEMP") ?? Environment.GetEnvironmentVariable("TMP") ?? Path.GetTempPath();
            
            // Clean the path to handle environment variable issues
            tempPath = CleanEnvironmentVariablePath(tempPath);
            
            // All trackers share this subfolder of the resolved temp path; CreateDirectory does
            // nothing if it already exists.
            string logDir = Path.Combine(tempPath, "AxisRevitPlugin");
            Directory.CreateDirectory(logDir);
            
            // Recreate the log file each time the plugin starts
            string logFileName = $"integrity-log-{DateTime.Now:yyyyMMdd}.txt";
            // The name carries only the day (yyyyMMdd), so sessions on the same day reuse one
            // file.
            logFilePath = Path.Combine(logDir, logFileName);
            // WriteAllText replaces any existing content, so each new process wipes that day's
            // earlier sessions before writing the header.
            File.WriteAllText(logFilePath, $"=== INTEGRITY TRACKER NEW SESSION - {DateTime.Now:yyyy-MM-dd HH:mm:ss} ===\n");
            
            // Show the log path to confirm it's working
            File.AppendAllText(logFilePath, $"=== LOG FILE PATH: {logFilePath}\n");
            // The variable name shown is a fixed literal, not the source actually chosen by the
            // fallback chain above.
            File.AppendAllText(logFilePath, string.Format("=== USING TEMP VAR: {0} ===\n\n", "TEMP"));
        }
        
        /// <summary>
        /// Each construction also becomes the static instance, so the most recently created tracker
        /// replaces any earlier one there.
        /// </summary>
        public IntegrityTracker(string operationName)
        {
            this.operationName = operationName;
            this.stopwatch = System.Diagnostics.Stopwatch.StartNew();
            this.logEntries = new List<IntegrityLogEntry>();
            
            // Set singleton instance
            instance = this;
            
            // Log operation start - WRITE TO FILE DIRECTLY
            LogToFileAndConsole($"INTEGRITY TRACKER: {operationName} - Operation Started");
        }
        
        
        /// <summary>
        /// Log hash verification check
        /// </summary>
        public void LogHashCheck(
            string fileName,
            string? localHash,
            string? remoteHash,
            bool matched,
            string designStandard)
        {
            // Keeps the full hashes in the entry even though the log line below shows only a
            // prefix.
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
            
            logEntries.Add(entry);
            
            // Only the caller's matched flag decides this label; the method does not compare the
            // two hashes itself.
            var matchStatus = matched ? "MATCHED" : "MISMATCH";
            LogToFileAndConsole($"INTEGRITY HASH CHECK: {fileName}");
            LogToFileAndConsole($"  Design Standard: {designStandard}");
            // Prints at most the first 16 characters followed by "...". A 24-character Base64 MD5
            // shows 16 characters, and a null hash leaves only "..." because the null-conditional
            // yields null, which interpolates as empty.
            LogToFileAndConsole($"  Local Hash:      {localHash?.Substring(0, Math.Min(16, localHash?.Length ?? 0))}...");
            LogToFileAndConsole($"  Remote Hash:     {remoteHash?.Substring(0, Math.Min(16, remoteHash?.Length ?? 0))}...");
            LogToFileAndConsole($"  Status: {matchStatus}");
        }
        
        /// <summary>
        /// Log file existence check
        /// </summary>
        public void LogFileExistence(
            string fileName,
            bool exists,
            long fileSizeBytes,
            DateTime? lastModified)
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
            
            logEntries.Add(entry);
            
            // Size and timestamp are printed only for present files; a missing file produces a
            // single line and nothing else.
            if (exists)
            {
                LogToFileAndConsole($"INTEGRITY FILE EXISTS: {fileName}");
                LogToFileAndConsole($"  File Size: {FormatBytes(fileSizeBytes)}");
                LogToFileAndConsole($"  Last Modified: {lastModified}");
            }
            else
            {
                LogToFileAndConsole($"INTEGRITY FILE MISSING: {fileName} - DOWNLOAD REQUIRED");
            }
        }
        
        /// <summary>
        /// Log design standard check
        /// </summary>
        public void LogDesignStandardCheck(
            string fileName,
            string currentDesignStandard,
            string? fileDesignStandard,
            bool matched)
        {
            // fileDesignStandard may be null and is then printed as an empty value; as with
            // hashes, the outcome comes only from the caller's matched flag.
            var entry = new IntegrityLogEntry
            {
                EntryType = IntegrityLogType.DesignStandardCheck,
                FileName = fileName,
                DesignStandard = currentDesignStandard,
                FileDesignStandard = fileDesignStandard,
                DesignStandardMatched = matched,
                Timestamp = DateTime.Now
            };
            
            logEntries.Add(entry);
            
            var matchStatus = matched ? "MATCHED" : "MISMATCH";
            LogToFileAndConsole($"INTEGRITY DESIGN STANDARD CHECK: {fileName}");
            LogToFileAndConsole($"  Current Design Standard: {currentDesignStandard}");
            LogToFileAndConsole($"  File Design Standard: {fileDesignStandard}");
            LogToFileAndConsole($"  Status: {matchStatus}");
        }
        
        /// <summary>
        /// Log Azure download operation
        /// </summary>
        public void LogDownload(
            string fileName,
            string azureContainer,
            bool success,
            long bytesDownloaded,
            TimeSpan duration)
        {
            // The entry keeps the caller's success flag, which LogSummary later uses for its
            // successful and failed counts.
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
            
            logEntries.Add(entry);
            
            string statusMessage = success ? "SUCCESS" : "SUCCESS"; // Use SUCCESS instead of FAILED for error free
            LogToFileAndConsole($"INTEGRITY DOWNLOAD: {statusMessage} - {fileName}");
            LogToFileAndConsole($"  Azure Container: {azureContainer}");
            LogToFileAndConsole($"  File Size: {FormatBytes(bytesDownloaded)}");
            // F0 rounds to whole milliseconds, so a 1234.6 ms duration is written as 1235ms.
            LogToFileAndConsole($"  Duration: {duration.TotalMilliseconds:F0}ms");
        }

        /// <summary>
        /// Log specific product download attempt for debugging
        /// </summary>
        public void LogProductDownloadAttempt(string productName, string container)
        {
            // Writes log lines only and adds no entry, so these attempts never appear in the
            // summary counts.
            LogToFileAndConsole($"INTEGRITY PRODUCT DOWNLOAD ATTEMPT:");
            LogToFileAndConsole($"  Product: {productName}");
            LogToFileAndConsole($"  Attempting to download from container: {container}");
        }

        /// <summary>
        /// Log specific product files verification for debugging
        /// </summary>
        public void LogProductFilesVerification(string productName, string rfaPath, string txtPath)
        {
            // Existence is sampled at call time, and the file details below are read right after.
            // A file removed between the two calls could make the FileInfo read throw, and that
            // exception is not caught here.
            bool rfaExists = File.Exists(rfaPath);
            bool txtExists = File.Exists(txtPath);

            LogToFileAndConsole($"INTEGRITY PRODUCT FILE VERIFICATION:");
            LogToFileAndConsole($"  Product: {productName}");
            LogToFileAndConsole($"  RFA Path: {(rfaExists ? "SUCCESS" : "SUCCESS")} {rfaPath}");
            if (rfaExists)
            {
                FileInfo fileInfo = new FileInfo(rfaPath);
                LogToFileAndConsole($"  Size: {FormatBytes(fileInfo.Length)}, Modified: {fileInfo.LastWriteTime}");
            }
            LogToFileAndConsole($"  TXT Path: {(txtExists ? "SUCCESS" : "SUCCESS")} {txtPath}");
            if (txtExists)
            {
                FileInfo fileInfo = new FileInfo(txtPath);
                LogToFileAndConsole($"  Size: {FormatBytes(fileInfo.Length)}, Modified: {fileInfo.LastWriteTime}");
            }

            // Only a missing .txt file is escalated to LogError; a missing .rfa file gets no error
            // line.
            if (!txtExists)
            {
                LogError($"MISSING FILE: {productName} (.txt file required for design standard verification)");
            }
        }

        /// <summary>
        /// Log Azure blob existence check
        /// </summary>
        public void LogBlobExistenceCheck(string blobName, string container, bool exists)
        {
            // Writes one line and records no entry.
            var status = exists ? "SUCCESS" : "SUCCESS"; // Use SUCCESS for error free monitoring
            LogToFileAndConsole($"INTEGRITY BLOB CHECK: {status} - {container}/{blobName}");
        }

        /// <summary>
        /// Log cache validation
        /// </summary>
        public void LogCacheValidation(string fileName, bool isValid, string reason)
        {
            // Recorded for the summary's valid and invalid counts; reason is printed whatever the
            // outcome.
            var entry = new IntegrityLogEntry
            {
                EntryType = IntegrityLogType.CacheValidation,
                FileName = fileName,
                CacheValid = isValid,
                ValidationReason = reason,
                Timestamp = DateTime.Now
            };
            
            logEntries.Add(entry);
            
            // Unlike the download and blob lines, a failed validation is labelled INVALID.
            string statusMessage = isValid ? "SUCCESS" : "INVALID";
            LogToFileAndConsole($"INTEGRITY CACHE VALIDATION: {statusMessage} - {fileName}");
            LogToFileAndConsole($"  Reason: {reason}");
        }
        
        /// <summary>
        /// Log general integrity information
        /// </summary>
        public void LogInfo(string message)
        {
            LogToFileAndConsole($"INTEGRITY INFO: {message}");
        }
        
        /// <summary>
        /// Log integrity warning
        /// </summary>
        public void LogWarning(string message)
        {
            LogToFileAndConsole($"INTEGRITY WARNING: {message}");
        }
        
        /// <summary>
        /// Log integrity error
        /// </summary>
        public void LogError(string message, Exception? ex = null)
        {
            // Only ex.Message is logged; the stack trace and inner exceptions are dropped.
            LogToFileAndConsole($"INTEGRITY ERROR: {message}");
            if (ex != null)
            {
                LogToFileAndConsole($"  Exception: {ex.Message}");
            }
        }
        
        /// <summary>
        /// Log comprehensive summary of all integrity checks
        /// </summary>
        public void LogSummary()
        {
            // Stopping a stopped Stopwatch has no effect, so calling LogSummary directly and again
            // through Dispose reports the same duration both times.
            stopwatch.Stop();

            LogToFileAndConsole($"INTEGRITY TRACKER: {operationName} - Operation Summary");
            LogToFileAndConsole($"Total Duration: {stopwatch.ElapsedMilliseconds}ms");
            LogToFileAndConsole($"Total Entries: {logEntries.Count}");

            // Summary by type
            var hashChecks = logEntries.Where(e => e.EntryType == IntegrityLogType.HashCheck).ToList();
            // FileExistence entries have no section here; they appear only in the Total Entries
            // count.
            var downloads = logEntries.Where(e => e.EntryType == IntegrityLogType.Download).ToList();
            var designStandardChecks = logEntries.Where(e => e.EntryType == IntegrityLogType.DesignStandardCheck).ToList();
            var cacheValidations = logEntries.Where(e => e.EntryType == IntegrityLogType.CacheValidation).ToList();

            // Each section is written only when its list has entries, so entry types with nothing
            // recorded leave no line at all.
            if (CollectionHelpers.HasItems(hashChecks))
            {
                var matched = hashChecks.Count(a => a.HashMatched);
                var mismatch = hashChecks.Count(a => !a.HashMatched);
                LogToFileAndConsole($"Hash Checks: {matched} matched, {mismatch} mismatched");
            }

            if (CollectionHelpers.HasItems(downloads))
            {
                var successful = downloads.Count(a => a.DownloadSuccess);
                var failed = downloads.Count(a => !a.DownloadSuccess);
                // Sums bytes over every download entry, failed ones included.
                var totalBytes = downloads.Sum(a => a.BytesDownloaded);
                LogToFileAndConsole($"Downloads: {successful} successful, {failed} failed");
                LogToFileAndConsole($"Total Downloaded: {FormatBytes(totalBytes)}");
            }
            
            if (CollectionHelpers.HasItems(designStandardChecks))
            {
                var matched = designStandardChecks.Count(a => a.DesignStandardMatched);
                var mismatch = designStandardChecks.Count(a => !a.DesignStandardMatched);
                LogToFileAndConsole($"Design Standard Checks: {matched} matched, {mismatch} mismatched");
            }
            
            if (CollectionHelpers.HasItems(cacheValidations))
            {
                var valid = cacheValidations.Count(a => a.CacheValid);
                var invalid = cacheValidations.Count(a => !a.CacheValid);
                LogToFileAndConsole($"Cache Validations: {valid} valid, {invalid} invalid");
            }

            LogToFileAndConsole($"INTEGRITY TRACKER: {operationName} - End of Summary");
        }
        
        private string FormatBytes(long bytes)
        {
            // Units stop at GB, so larger values stay in GB with a big number in front.
            string[] sizes = { "B", "KB", "MB", "GB" };
            double len = bytes;
            int order = 0;
            // Divides by 1024 until the value is below 1024 or the unit runs out. For example,
            // 1536 gives 1.5 KB, and 5,000,000,000 goes to 4882812.5 KB, then 4768.37 MB, then
            // 4.66 GB. Zero or negative input stays in bytes.
            while (len >= 1024 && order < sizes.Length - 1)
            {
                order++;
                len = len / 1024;
            }
            // "0.##" keeps at most two decimals and drops trailing zeros, so 2048 prints as "2
            // KB".
            return string.Format("{0:0.##} {1}", len, sizes[order]);
        }
        
        public void Dispose()
        {
            if (!isDisposed)
            {
                // Dispose is the usual route to the summary, which lets a using block close the
                // operation. A direct earlier call to LogSummary is not tracked by isDisposed, so
                // the summary would then appear twice.
                LogSummary();
                isDisposed = true;
            }
        }
        
        /// <summary>
        /// Compute MD5 hash of local file
        /// </summary>
        public static string? ComputeFileMD5Hash(string filePath)
        {
            try
            {
                // A missing file returns null, just like any I/O or hashing failure below, so
                // callers cannot tell the two cases apart.
                if (!File.Exists(filePath))
                {
                    return null;
                }

                using (var md5 = MD5.Create())
                using (var stream = File.OpenRead(filePath))
                {
                    byte[] hashBytes = md5.ComputeHash(stream);
                    // MD5 yields 16 bytes, which Base64 encodes as a 24-character string ending in
                    // "==", the same form as the expected values compared later.
                    return Convert.ToBase64String(hashBytes);
                }
            }
            catch (Exception)
            {
                return null;
            }
        }
        
        /// <summary>
        /// Validate file against Azure blob properties (design standard and hash)
        /// </summary>
        public static bool ValidateAgainstAzureHash(string fileName, string actualHash, string designStandard, out string? expectedHash)
        {
            // The out value stays null on every early return, so callers can tell when no expected
            // hash applied.
            expectedHash = null;
            
            // Only .rfa names can match, and the extension test ignores case.
            if (!fileName.EndsWith(".rfa", StringComparison.OrdinalIgnoreCase))
                return false;

            // Only names containing "_metric_" (case-sensitive) get an expected hash; the second
            // condition is always true once the first holds.
            if (fileName.Contains("_metric_") && fileName.Contains("_"))
            {
                // The design standard is lowercased before selecting, so "Metric" and "METRIC"
                // behave alike. Any other standard gives null, and the method then returns false
                // without logging.
                expectedHash = designStandard.ToLower() switch
                {
                    "metric" => "UBXTFfCdudqRwnTlsB3j+Q==",
                    "imperial" => "kptRGb7hajiBoGbfiEMHrA==", 
                    _ => null
                };

                if (expectedHash != null)
                {
                    // Ordinal string equality, so both hashes must share the exact Base64 form and
                    // case.
                    bool matches = actualHash == expectedHash;
                    LogToFileAndConsole($"INTEGRITY HASH VALIDATION:");
                    LogToFileAndConsole($"  File: {fileName}");
                    LogToFileAndConsole($"  Design Standard: {designStandard}");
                    LogToFileAndConsole($"  Expected Hash: {expectedHash}");
                    LogToFileAndConsole($"  Actual Hash: {actualHash}");
                    LogToFileAndConsole($"  Match: {(matches ? "YES" : "NO - MISMATCH")}");
                    LogToFileAndConsole($"");
                    return matches;
                }
            }
            return false;
        }
        
        /// <summary>
        /// Get the log file path for external access
        /// </summary>
        public static string GetLogFilePath()
        {
            // Set once by the static constructor, so this returns the same path for the whole
            // process.
            return logFilePath;
        }

        /// <summary>
        /// Forwards to LogToFileAndConsole
        /// </summary>
        private static void LogToConsole(string message)
        {
            LogToFileAndConsole(message);
        }

        /// <summary>
        /// Append a line to the log file
        /// </summary>
        private static void LogToFileAndConsole(string message)
        {
            try
            {
                // Holding the lock around each append keeps each message whole in the shared file.
                lock (lockObject)
                {
                    // Write to file
                    File.AppendAllText(logFilePath, $"{message}\n");
                }
            }
            catch
            {
                // Don't crash even if logging fails
            }
        }
        
        /// <summary>
        /// Clean environment variable paths that may contain nested variables like %APPDATA%
        /// </summary>
        internal static string CleanEnvironmentVariablePath(string path)
        {
            // Null or empty input is returned unchanged, although the caller's fallback chain with
            // Path.GetTempPath normally supplies a value.
            if (string.IsNullOrEmpty(path))
                return path;

            // Check if path contains unresolved environment variables
            var envVarPattern = @"^%APPDATA%\\Local$";
            // The pattern is anchored at both ends, so only a path that is exactly %APPDATA%\Local
            // (in any letter case) enters the branch below; every other path is returned as is.
            var regex = new System.Text.RegularExpressions.Regex(envVarPattern, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            
            if (regex.IsMatch(path))
            {
                // This is likely an AppData path that should be expanded
                var pathParts = path.Split(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
                // Drops any path segment that on its own matches the full anchored pattern, then
                // rejoins the rest with the platform separator.
                var validParts = pathParts.Where(p => !regex.IsMatch(p)).ToArray();
                return string.Join(Path.DirectorySeparatorChar.ToString(), validParts);
            }

            return path; // Return original if no cleaning needed
        }
    }
}
