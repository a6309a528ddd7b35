/*
 * Appends timestamped diagnostic lines to one text file per process start, which the static
 * constructor creates in an SD_debug folder under the temp directory. Every public method builds a
 * message and passes it to Log, which prefixes the local time and hands it to WriteToFile for a
 * locked append. BeginTiming stores a UTC start time per operation name, and EndTiming and
 * ReportElapsed read it back. LogTransfer adds a flag when a similar transfer was logged within
 * the last ten seconds. File errors are swallowed inside WriteToFile.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

/// <summary>
/// Lightweight debug logger.
/// Logs to %TEMP%\SD_debug\SD_perf_log_YYYY-MM-DD_HH-mm-ss.txt
/// </summary>
internal static class FileLogger
{
    /// <summary>
    /// Stays null if the static constructor fails, and WriteToFile then returns early, so every log
    /// call does nothing.
    /// </summary>
    private static string _logFilePath;
    private static readonly object _fileLock = new object(); // bara en lock — enkel och tráadsáker
    /// <summary>
    /// MinValue means nothing has been marked yet; IsRecentlyFlagged treats it as not recent.
    /// </summary>
    private static DateTime _lastFlagTime = DateTime.MinValue;
    /// <summary>
    /// Used instead of _lastFlagTime for operations whose name contains the looked-up key text, so
    /// the two kinds of operation are throttled apart.
    /// </summary>
    private static DateTime _lastKeyedFlagTime = DateTime.MinValue;
    private static readonly TimeSpan WarningThrottle = TimeSpan.FromSeconds(10);

    // Track active operations with timings
    private static readonly Dictionary<string, DateTime> _activeOperations =
        new Dictionary<string, DateTime>(StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// Runs once, before the first use of any member, so the log file path is fixed for the whole
    /// process.
    /// </summary>
    static FileLogger()
    {
        try
        {
            // ===============================================
            // PLACERING: %TEMP%\SD_debug\SD_perf_log_<datum>.txt
            // ===============================================
            var baseTemp = Environment.GetEnvironmentVariable("TEMP")
                        ?? Environment.GetEnvironmentVariable("TMP")
                        ?? Path.GetTempPath();

            // SanitizePath returns the path unchanged unless it matches its pattern.
            baseTemp = SanitizePath(baseTemp);

            var debugFolder = Path.Combine(baseTemp, "SD_debug");
            Directory.CreateDirectory(debugFolder);

            // The name is precise only to the second, so two starts within the same second append
            // to the same file.
            var timestamp = DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss");
            _logFilePath = Path.Combine(debugFolder, $"SD_perf_log_{timestamp}.txt");

            // {'=',80} right-aligns one character in a width of 80, which gives 79 spaces followed
            // by a single '='.
            WriteToFile($"{Environment.NewLine}{'=',80}");
            WriteToFile($"SD DEBUG LOG STARTED - {DateTime.Now:yyyy-MM-dd HH:mm:ss}");
            WriteToFile($"{'=',80}");
        }
        catch
        {
            // Silent fail
        }
    }

    /// <summary>Markera start för en operation</summary>
    public static void BeginTiming(string operation)
    {
        // The key is case-insensitive and a repeated begin overwrites the earlier start; UTC keeps
        // durations unaffected by local clock changes.
        _activeOperations[operation] = DateTime.UtcNow;
        Log($"{StringLookup.cob(996085827)}{operation,-20}{StringLookup.cob(996085840)}");
    }

    /// <summary>Markera slut för en operation och logga tid</summary>
    public static void EndTiming(string operation)
    {
        // The entry is not removed here, so ReportElapsed still works after EndTiming.
        if (_activeOperations.TryGetValue(operation, out var beginTime))
        {
            // The cast truncates: 12.9 ms is logged as 12.
            var duration = (long)(DateTime.UtcNow - beginTime).TotalMilliseconds;
            Log($"{StringLookup.cob(996085827)}{operation,-20}{StringLookup.cob(996085859)}{duration,5}{StringLookup.cob(996085767)}");
        }
        else
        {
            Log($"{StringLookup.cob(996085827)}{operation,-20}{StringLookup.cob(996085778)}");
        }
    }

    /// <summary>
    /// Logs the time since BeginTiming without ending the timing.
    /// </summary>
    public static void ReportElapsed(string operation)
    {
        if (!_activeOperations.TryGetValue(operation, out var beginTime))
        {
            Log($"{StringLookup.cob(996085827)}{operation,-20}{StringLookup.cob(996086153)}");
            return;
        }

        var elapsed = (long)(DateTime.UtcNow - beginTime).TotalMilliseconds;
        Log($"{StringLookup.cob(996085827)}{operation,-20}{StringLookup.cob(996086211)}{elapsed,5}{StringLookup.cob(996086247)}");
    }

    public static void LogTransfer(string operation, double ms, long memoryMB, int threads)
    {
        var flagged = IsRecentlyFlagged(operation);
        var flagStr = flagged ? StringLookup.cob(996086195) : "";

        var message = $"{StringLookup.cob(996086032)}{operation,-20}{StringLookup.cob(996086049)}{ms.ToString(StringLookup.cob(996058227))}{StringLookup.cob(996086071)}{memoryMB,5}{StringLookup.cob(996087495)}{threads,5}{StringLookup.cob(996140697)}{flagStr}";
        Log(message);

        // The mark comes after the log line, so a transfer is only flagged when an earlier one ran
        // within ten seconds: with marks at 0 s and 4 s the second is flagged, and one at 16 s is
        // not.
        MarkOperationDone(operation);
    }

    public static void LogPair(string operation, string info)
    {
        Log($"{StringLookup.cob(996087499)}{operation,-20}{StringLookup.cob(996087512)}{info}");
    }

    public static void LogCount(string operation, long count, int parts)
    {
        Log($"{StringLookup.cob(996087530)}{operation,-20}{StringLookup.cob(996087547)}{count,6}{StringLookup.cob(996087495)}{parts,5}{StringLookup.cob(996087435)}");
    }

    public static void LogSize(string label, long count, long totalBytes)
    {
        // Fractional kilobytes: 1536 bytes gives 1.5.
        var totalKB = totalBytes / 1024d;
        Log($"{StringLookup.cob(996087458)}{label,-20}{StringLookup.cob(996087475)}{count,5}{StringLookup.cob(996087495)}{totalKB.ToString(StringLookup.cob(996074745))}{StringLookup.cob(996087363)}");
    }

    public static void ResetTimes(string reason)
    {
        // After this, the next LogTransfer of either kind is not flagged.
        _lastFlagTime = DateTime.MinValue;
        _lastKeyedFlagTime = DateTime.MinValue;
        Log(StringLookup.cob(996087389) + reason);
    }

    public static void LogDetail(string operation, string info)
    {
        Log($"{StringLookup.cob(996087413)}{operation,-20}{StringLookup.cob(996073758)}{info}");
    }

    public static void LogOutcome(string operation, double ms, double limit, bool success)
    {
        var status = success ? StringLookup.cob(996087304) : StringLookup.cob(996087418);
        Log($"{StringLookup.cob(996087324)}{operation,-20}{StringLookup.cob(996073758)}{status}{StringLookup.cob(996087341)}{ms.ToString(StringLookup.cob(996058227))}{StringLookup.cob(996087344)}{limit}{StringLookup.cob(996087749)}");
    }

    public static void LogNote(string info)
    {
        Log(StringLookup.cob(996087753) + info);
    }

    /// <summary>Logga undantag</summary>
    public static void LogException(string operation, Exception ex)
    {
        // With a null ex, the type name and message are empty.
        Log($"{StringLookup.cob(996087774)}{operation}{StringLookup.cob(996087341)}{ex?.GetType().Name}{StringLookup.cob(996075270)}{ex?.Message}");
    }

    private static bool IsRecentlyFlagged(string operation)
    {
        // Chooses the keyed timestamp when the operation name contains the looked-up text,
        // ignoring case; a null operation throws here.
        var lastFlag = operation.IndexOf(StringLookup.cob(996087791), StringComparison.OrdinalIgnoreCase) >= 0
            ? _lastKeyedFlagTime
            : _lastFlagTime;

        return lastFlag != DateTime.MinValue && DateTime.UtcNow - lastFlag < WarningThrottle;
    }

    private static void MarkOperationDone(string operation)
    {
        if (operation.IndexOf(StringLookup.cob(996087791), StringComparison.OrdinalIgnoreCase) >= 0)
        {
            _lastKeyedFlagTime = DateTime.UtcNow;
        }
        else
        {
            _lastFlagTime = DateTime.UtcNow;
        }
    }

    private static void Log(string message)
    {
        // Uses local time for readability, while durations come from UTC.
        var line = $"{DateTime.Now:HH:mm:ss.fff} | {message}";
        WriteToFile(line);
    }

    private static void WriteToFile(string message)
    {
        try
        {
            if (_logFilePath == null) return;
            lock (_fileLock)
            {
                // The lock serialises appends within this process; each call opens and closes the
                // file.
                File.AppendAllText(_logFilePath, message + Environment.NewLine);
            }
        }
        catch
        {
            // Silent fail
        }
    }

    /// <summary>
    /// Saniterar sökvägar så att OneDrive/molnsynkade sökningar inte används
    /// </summary>
    private static string SanitizePath(string path)
    {
        if (string.IsNullOrEmpty(path))
            return path;

        // Matches " Sync" or a OneDrive name bounded by word breaks or backslashes, ignoring case.
        var segmentPattern = new Regex(@"\ Sync|(\b|\\)(OneDrive|onedrive)(\b|\\)", RegexOptions.IgnoreCase);

        // OneDrive-kontrol
        if (!segmentPattern.IsMatch(path))
            return path;

        // Filtrera ut OneDrive-segment
        var parts = path.Split(new[] { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar });
        // Each segment is tested alone, so C:\x\OneDrive\Temp becomes C:\x\Temp.
        var filtered = parts.Where(p => !segmentPattern.IsMatch(p));
        return string.Join(Path.DirectorySeparatorChar.ToString(), filtered);
    }
}
