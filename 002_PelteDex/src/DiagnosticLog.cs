/// <summary>
/// Writes timestamped diagnostic lines to one log file that the static constructor creates under a
/// root folder taken from one of two environment variables or the temp path. Every public method
/// formats a label padded to 20 columns with its values and passes it to WriteEntry, which adds the
/// local time and hands it to AppendRaw. AppendRaw appends under a lock and drops the line if the
/// file path was never set or the write throws. BeginTiming must run before EndTiming or
/// ReportTiming for a name to get an elapsed time. LogStatistics and ResetTimestamps share two
/// timestamps that flag statistics repeated within ten seconds.
/// </summary>
internal static class DiagnosticLog {
    private static string logFilePath;
    private static readonly object syncRoot;
    private static System.DateTime lastDefaultStatisticsTime;
    private static System.DateTime lastKeywordStatisticsTime;
    private static readonly System.TimeSpan repeatWindow;
    /// <summary>
    /// Keys compare case-insensitively, so "Load" and "load" share one start time.
    /// </summary>
    private static readonly System.Collections.Generic.Dictionary<string, System.DateTime> timingStarts;
    static DiagnosticLog() {
        syncRoot = new object();
        lastDefaultStatisticsTime = System.DateTime.MinValue;
        lastKeywordStatisticsTime = System.DateTime.MinValue;
        repeatWindow = System.TimeSpan.FromSeconds(10d);
        timingStarts = new System.Collections.Generic.Dictionary<string, System.DateTime>(System.StringComparer.OrdinalIgnoreCase);
        // Any failure here is swallowed and leaves logFilePath null, which turns every later write
        // into a no-op.
        try {
            // The first environment variable wins, the second is the fallback, and the temp path
            // is used only when both are unset.
            string root = System.Environment.GetEnvironmentVariable(StringTable.bwk(-1962649415)) ?? System.Environment.GetEnvironmentVariable(StringTable.bwk(-1962649418)) ?? System.IO.Path.GetTempPath();
            root = RemoveExcludedSegments(root);
            string folder = System.IO.Path.Combine(root, StringTable.bwk(-1962649460));
            System.IO.Directory.CreateDirectory(folder);
            string stamp = System.DateTime.Now.ToString(StringTable.bwk(-1962561961));
            // The file name embeds the time at type initialization, so each start of the process
            // writes to its own file unless two starts format to the same stamp.
            logFilePath = System.IO.Path.Combine(folder, StringTable.bwk(-1962562010) + stamp + StringTable.bwk(-1962649249));
            // The header lines go through AppendRaw directly, so unlike WriteEntry lines they
            // carry no time prefix.
            AppendRaw($"{StringTable.bwk(-1962642582)}{'=',80}");
            AppendRaw(StringTable.bwk(-1962562038) + System.DateTime.Now.ToString(StringTable.bwk(-1962649336)));
            AppendRaw($"{'=',80}");
        } catch {
        }
    }
    public static void BeginTiming(string name) {
        // Calling this again for the same name overwrites the earlier start.
        timingStarts[name] = System.DateTime.UtcNow;
        WriteEntry($"{StringTable.bwk(-1962561811)}{name,-20}{StringTable.bwk(-1962561794)}");
    }
    public static void EndTiming(string name) {
        System.DateTime start;
        if (timingStarts.TryGetValue(name, out start)) {
            // The cast truncates, so 1234.9 ms logs as 1234, right-aligned in five columns.
            long elapsed = (long)(System.DateTime.UtcNow - start).TotalMilliseconds;
            WriteEntry($"{StringTable.bwk(-1962561811)}{name,-20}{StringTable.bwk(-1962561843)}{elapsed,5}{StringTable.bwk(-1962561879)}");
        } else {
            WriteEntry($"{StringTable.bwk(-1962561811)}{name,-20}{StringTable.bwk(-1962561860)}");
        }
    }
    /// <summary>
    /// Like EndTiming, this reads the start without removing it, so repeated reports all measure
    /// from the same BeginTiming.
    /// </summary>
    public static void ReportTiming(string name) {
        System.DateTime start;
        if (timingStarts.TryGetValue(name, out start)) {
            long elapsed = (long)(System.DateTime.UtcNow - start).TotalMilliseconds;
            WriteEntry($"{StringTable.bwk(-1962561811)}{name,-20}{StringTable.bwk(-1962561683)}{elapsed,5}{StringTable.bwk(-1962561719)}");
        } else {
            WriteEntry($"{StringTable.bwk(-1962561811)}{name,-20}{StringTable.bwk(-1962561753)}");
        }
    }
    public static void LogStatistics(string name, double value, long count, int total) {
        // The recent check runs before MarkTimestamp, so a first call is never flagged and a
        // second call within ten seconds in the same category gets the suffix.
        string suffix = IsRecent(name) ? StringTable.bwk(-1962561763) : string.Empty;
        WriteEntry($"{StringTable.bwk(-1962561602)}{name,-20}{StringTable.bwk(-1962561649)}{value.ToString(StringTable.bwk(-1962665251))}{StringTable.bwk(-1962561639)}{count,5}{StringTable.bwk(-1962563479)}{total,5}{StringTable.bwk(-1962584009)}{suffix}");
        MarkTimestamp(name);
    }
    public static void LogPair(string name, string value) {
        WriteEntry($"{StringTable.bwk(-1962563483)}{name,-20}{StringTable.bwk(-1962563466)}{value}");
    }
    public static void LogCounts(string name, long count, int total) {
        WriteEntry($"{StringTable.bwk(-1962563516)}{name,-20}{StringTable.bwk(-1962563499)}{count,6}{StringTable.bwk(-1962563479)}{total,5}{StringTable.bwk(-1962563547)}");
    }
    public static void LogSize(string name, long count, long sizeBytes) {
        // Bytes are divided by 1024 to give kilobytes, e.g. 3072 bytes becomes 3 before
        // formatting.
        WriteEntry($"{StringTable.bwk(-1962563572)}{name,-20}{StringTable.bwk(-1962563555)}{count,5}{StringTable.bwk(-1962563479)}{(sizeBytes / 1024d).ToString(StringTable.bwk(-1962649001))}{StringTable.bwk(-1962563347)}");
    }
    /// <summary>
    /// Both timestamps go back to MinValue, so the next statistics line in either category is not
    /// flagged as recent.
    /// </summary>
    public static void ResetTimestamps(string reason) {
        lastDefaultStatisticsTime = System.DateTime.MinValue;
        lastKeywordStatisticsTime = System.DateTime.MinValue;
        WriteEntry(StringTable.bwk(-1962563341) + reason);
    }
    public static void LogNamed(string name, string value) {
        WriteEntry($"{StringTable.bwk(-1962563365)}{name,-20}{StringTable.bwk(-1962647632)}{value}");
    }
    public static void LogResult(string name, double actual, double expected, bool passed) {
        string outcome = passed ? StringTable.bwk(-1962563418) : StringTable.bwk(-1962563372);
        WriteEntry($"{StringTable.bwk(-1962563406)}{name,-20}{StringTable.bwk(-1962647632)}{outcome}{StringTable.bwk(-1962563453)}{actual.ToString(StringTable.bwk(-1962665251))}{StringTable.bwk(-1962563426)}{expected}{StringTable.bwk(-1962563221)}");
    }
    public static void LogLine(string message) {
        WriteEntry(StringTable.bwk(-1962563225) + message);
    }
    public static void LogException(string context, System.Exception exception) {
        // A null exception leaves both the type and the message fields empty instead of throwing.
        WriteEntry($"{StringTable.bwk(-1962563216)}{context}{StringTable.bwk(-1962563453)}{exception?.GetType().Name}{StringTable.bwk(-1962649176)}{exception?.Message}");
    }
    private static bool IsRecent(string name) {
        // Names containing the StringTable keyword, in any case, use their own timestamp, and all
        // other names share the default one.
        System.DateTime last = name.IndexOf(StringTable.bwk(-1962563263), System.StringComparison.OrdinalIgnoreCase) >= 0 ? lastKeywordStatisticsTime : lastDefaultStatisticsTime;
        // MinValue means no statistics have been logged in that category since startup or since
        // the last reset.
        return last != System.DateTime.MinValue && System.DateTime.UtcNow - last < repeatWindow;
    }
    private static void MarkTimestamp(string name) {
        if (name.IndexOf(StringTable.bwk(-1962563263), System.StringComparison.OrdinalIgnoreCase) >= 0) {
            lastKeywordStatisticsTime = System.DateTime.UtcNow;
        } else {
            lastDefaultStatisticsTime = System.DateTime.UtcNow;
        }
    }
    private static void WriteEntry(string message) {
        AppendRaw($"{System.DateTime.Now.ToString(StringTable.bwk(-1962648954))}{StringTable.bwk(-1962649000)}{message}");
    }
    private static void AppendRaw(string text) {
        // Null here means the constructor failed, so logging is silently disabled.
        if (logFilePath == null) {
            return;
        }
        try {
            // The lock serializes appends across threads, and each call opens, writes and closes
            // the file.
            lock (syncRoot) {
                System.IO.File.AppendAllText(logFilePath, text + StringTable.bwk(-1962642582));
            }
        } catch {
        }
    }
    /// <summary>
    /// If the path matches the pattern, it is split on both separator characters, every matching
    /// segment is dropped, and the rest is rejoined with the primary separator, e.g. A\B\C becomes
    /// A\C when only B matches.
    /// </summary>
    private static string RemoveExcludedSegments(string path) {
        PathFilter filter = new PathFilter();
        if (string.IsNullOrEmpty(path)) {
            return path;
        }
        filter.ExcludePattern = new System.Text.RegularExpressions.Regex(StringTable.bwk(-1962649051), System.Text.RegularExpressions.RegexOptions.IgnoreCase);
        if (!filter.ExcludePattern.IsMatch(path)) {
            return path;
        }
        string[] segments = path.Split(new char[]{System.IO.Path.DirectorySeparatorChar, System.IO.Path.AltDirectorySeparatorChar});
        System.Collections.Generic.IEnumerable<string> kept = System.Linq.Enumerable.Where(segments, filter.IsNotExcluded);
        return string.Join(System.IO.Path.DirectorySeparatorChar.ToString(), kept);
    }
    /// <summary>
    /// Holds the compiled pattern so that IsNotExcluded can be passed to Where as a method group.
    /// </summary>
    private sealed class PathFilter {
        public System.Text.RegularExpressions.Regex ExcludePattern;
        internal bool IsNotExcluded(string segment) {
            return !ExcludePattern.IsMatch(segment);
        }
    }
}
