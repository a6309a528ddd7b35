/*
 * Appends timestamped diagnostic lines to a per-day log file whose path is fixed once by the
 * static constructor. Every public method formats its arguments through WriteEntry, which prefixes
 * the local time, and then through LogToFile, which appends under a lock. Named timers share a
 * case-insensitive dictionary of UTC start times that BeginTimer fills and the EndTimer methods
 * read. LogOperation also keeps two category timestamps, chosen by a substring test on the
 * operation name, to flag a call that follows another of the same category within ten seconds.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.Text.RegularExpressions;

/// <summary>
/// Writes timer, counter and diagnostic entries to a daily log file
/// </summary>
internal static class DiagnosticLog
{
    /// <summary>
    /// Stays null if the static constructor fails, which turns every later write into a no-op.
    /// </summary>
    private static string LogFile;
    private static readonly object s_lockObject = new object();
    private static DateTime lastUpdateTimeNet = DateTime.MinValue;
    private static DateTime lastUpdateTimeVba = DateTime.MinValue;
    /// <summary>
    /// A marker set less than 10 seconds ago counts as recent in IsRecentMarker.
    /// </summary>
    private static readonly TimeSpan TOOL_ACTIVE_TIMEOUT = TimeSpan.FromSeconds(10);
    private static readonly Dictionary<string, DateTime> _eventTimers = new Dictionary<string, DateTime>(StringComparer.OrdinalIgnoreCase);

    static DiagnosticLog()
    {
        // Any failure in these steps is swallowed and leaves LogFile null, so logging is silently
        // off for the whole process.
        try
        {
            // Check environment variable first, then fall back to the temp folder
            string tempPath = Environment.GetEnvironmentVariable("ALVAVEX_LOG_PATH") ?? 
                             Environment.GetEnvironmentVariable("TEMP") ?? 
                             Path.GetTempPath();
            
            // Drop path segments that match the invalid pattern
            tempPath = SanitizePath(tempPath);
            
            string basePath = Path.Combine(tempPath, "AlvaVex_StatusBarPopups");
            Directory.CreateDirectory(basePath);
            
            // Create log file for debugging
            string dateStr = DateTime.Now.ToString("yyyy-MM-dd");
            // The date is taken only once here, so a process running past midnight keeps appending
            // to the file of the day it started.
            LogFile = Path.Combine(basePath, $"AlvaVex_API_{dateStr}.log");
            
            LogToFile(string.Format(StringTable.zs(-510989940), '='));
            LogToFile($"GxAPI initialized at {DateTime.Now}");
            LogToFile(string.Format(StringTable.zs(-510989882), '='));
        }
        catch
        {
            // Silent failure for logging
        }
    }

    /// <summary>
    /// Starts a named timer
    /// </summary>
    public static void BeginTimer(string name)
    {
        // Overwrites any earlier start for the same name. UTC keeps the elapsed time free of local
        // clock shifts.
        _eventTimers[name] = DateTime.UtcNow;
        WriteEntry(string.Format(StringTable.zs(-510990789), name));
    }

    /// <summary>
    /// Logs the elapsed time of a named timer
    /// </summary>
    public static void EndTimer(string name)
    {
        DateTime startTime;
        if (_eventTimers.TryGetValue(name, out startTime))
        {
            // The entry is not removed, so a second EndTimer measures again from the same start.
            // The cast truncates, so 1234.9 ms is logged as 1234.
            long elapsedMs = (long)(DateTime.UtcNow - startTime).TotalMilliseconds;
            WriteEntry(string.Format(StringTable.zs(-510990821), name, elapsedMs));
        }
        else
        {
            WriteEntry(string.Format(StringTable.zs(-510990759), name));
        }
    }

    /// <summary>
    /// Logs the elapsed time of a named timer in the verbose form
    /// </summary>
    public static void EndTimerVerbose(string name)
    {
        DateTime startTime;
        if (_eventTimers.TryGetValue(name, out startTime))
        {
            long elapsedMs = (long)(DateTime.UtcNow - startTime).TotalMilliseconds;
            WriteEntry(string.Format(StringTable.zs(-510990689), name, elapsedMs));
        }
        else
        {
            WriteEntry(string.Format(StringTable.zs(-510990646), name));
        }
    }

    public static void LogOperation(string operation, double value, long count, int number)
    {
        // This is checked before UpdateMarker, so the call is compared with the previous operation
        // of its category. For example, calls at 0 s and 4 s flag the second one, but calls at 0 s
        // and 12 s do not, and the first call after a reset is never flagged.
        bool isRecent = IsRecentMarker(operation);
        string suffix = isRecent ? StringTable.zs(-510990573) : string.Empty;
        WriteEntry(string.Format(StringTable.zs(-510990414), operation, value, count, number, suffix));
        UpdateMarker(operation);
    }

    public static void LogNamedValue(string name, string value)
    {
        WriteEntry(string.Format(StringTable.zs(-510990359), name, value));
    }

    public static void LogCount(string name, long count, int total)
    {
        WriteEntry(string.Format(StringTable.zs(-510990395), name, count, total));
    }

    public static void LogSizeInKb(string name, long count, long sizeInBytes)
    {
        // Dividing by 1024 as a double keeps the fraction, so 1536 bytes gives 1.5.
        WriteEntry(string.Format(StringTable.zs(-510991355), name, count, sizeInBytes / 1024d));
    }

    public static void ResetMarkers(string reason)
    {
        // Clearing both markers leaves the next LogOperation of either category unflagged.
        lastUpdateTimeNet = DateTime.MinValue;
        lastUpdateTimeVba = DateTime.MinValue;
        WriteEntry(StringTable.zs(-510991281) + reason);
    }

    public static void LogLabeledText(string label, string text)
    {
        WriteEntry(string.Format(StringTable.zs(-510991177), label, text));
    }

    public static void LogResult(string name, double expected, double actual, bool passed)
    {
        string status = passed ? StringTable.zs(-510991223) : StringTable.zs(-510991205);
        WriteEntry(string.Format(StringTable.zs(-510991107), name, status, expected, actual));
    }

    public static void LogInfo(string message)
    {
        WriteEntry(StringTable.zs(-510991072) + message);
    }

    public static void LogError(string message, Exception ex)
    {
        // A null ex leaves the type-name and message parts empty, because null concatenates as an
        // empty string.
        WriteEntry(StringTable.zs(-510991081) + message + StringTable.zs(-510991098) + ex?.GetType().Name + StringTable.zs(-510947506) + ex?.Message);
    }

    #region Private Methods

    private static bool IsRecentMarker(string name)
    {
        // This uses the same substring test as UpdateMarker to pick the category, so the two
        // methods must stay in step.
        DateTime lastUpdate = name.IndexOf(StringTable.zs(-510990981), StringComparison.OrdinalIgnoreCase) >= 0 ? lastUpdateTimeVba : lastUpdateTimeNet;
        // MinValue means never set, and it never counts as recent.
        return lastUpdate != DateTime.MinValue && DateTime.UtcNow - lastUpdate < TOOL_ACTIVE_TIMEOUT;
    }

    private static void UpdateMarker(string name)
    {
        if (name.IndexOf(StringTable.zs(-510990981), StringComparison.OrdinalIgnoreCase) >= 0)
        {
            lastUpdateTimeVba = DateTime.UtcNow;
        }
        else
        {
            lastUpdateTimeNet = DateTime.UtcNow;
        }
    }

    private static void WriteEntry(string message)
    {
        LogToFile(string.Format(StringTable.zs(-510991002), DateTime.Now, message));
    }

    /// <summary>
    /// Appends a line to the log file
    /// </summary>
    private static void LogToFile(string message)
    {
        if (LogFile == null)
        {
            return;
        }

        try
        {
            lock (s_lockObject)
            {
                // The lock serialises appends within this process, and IO errors are swallowed.
                File.AppendAllText(LogFile, message + StringTable.zs(-510981827));
            }
        }
        catch
        {
            // Silent failure for logging
        }
    }

    private static string SanitizePath(string path)
    {
        if (string.IsNullOrEmpty(path))
            return path;

        // The path is returned unchanged unless the pattern matches somewhere in it.
        var invalidCharPattern = new Regex(StringTable.zs(-510975689), RegexOptions.IgnoreCase);
        if (!invalidCharPattern.IsMatch(path))
            return path;

        // Splits on both separator kinds, drops each segment the pattern matches, and rejoins with
        // the platform separator. A path whose third segment alone matches therefore loses just
        // that segment.
        string[] segments = path.Split(new char[] { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar });
        IEnumerable<string> cleanSegments = segments.Where(segment => !invalidCharPattern.IsMatch(segment));
        return string.Join(Path.DirectorySeparatorChar.ToString(), cleanSegments);
    }
    
    #endregion
}
